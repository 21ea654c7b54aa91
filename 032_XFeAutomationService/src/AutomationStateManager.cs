/*
 * Gives an automation state machine a fixed cycle of states, and defines a certificate validator
 * that accepts a certificate only when its issuer name matches one configured string. Each state
 * object's constructor writes the machine's State value and Status text and traces its own
 * creation, so building the object is what publishes the state. ChangeState hands the machine the
 * next state object through SwitchState, and the argument is built before SwitchState runs, so
 * State and Status already show the new state by then. Only AssayCancelledState looks at the
 * transition value; every other state moves to one fixed successor whatever transition it is
 * given.
 */
using System;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Security.Cryptography.X509Certificates;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.AutomationService;

namespace XFeAutomationService
{
    /// <summary>
    /// A WCF-style client certificate check that throws to reject a certificate and returns
    /// normally to accept it.
    /// </summary>
    public class IssuerNameCertValidator : X509CertificateValidator
    {
        /// <summary>
        /// The exact issuer distinguished-name string that a certificate must carry; it is set once
        /// in the constructor.
        /// </summary>
        private string allowedIssuerName;

        public IssuerNameCertValidator(string allowedIssuerName)
        {
            // Only null is rejected here; any other string is stored as given and compared later.
            if (allowedIssuerName == null)
            {
                throw new ArgumentNullException("allowedIssuerName");
            }
            this.allowedIssuerName = allowedIssuerName;
        }

        public override void Validate(X509Certificate2 certificate)
        {
            // Check that there is a certificate.
            if (certificate == null)
            {
                throw new ArgumentNullException("certificate");
            }

            // Check that the certificate issuer matches the configured issuer.
            if (allowedIssuerName != certificate.IssuerName.Name)
            {
                throw new SecurityTokenValidationException("Certificate was not issued by a trusted issuer");
            }
        }
    }

    #region Running State Machine
    /// <summary>
    /// The state the cycle starts from and returns to, both after ReadyRunCompleteState and after a
    /// cancelled run.
    /// </summary>
    public class ReadyState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public ReadyState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            // These two writes happen in the constructor, so any code that creates a ReadyState
            // changes the machine's visible state, even before SwitchState is called.
            stateManager.State = XFeState.Ready;
            stateManager.Status = "Ready";         

            TraceHelper.WriteInfo("Creating ReadyState");
        }
        /// <summary>
        /// The transition argument is ignored, so any transition leaves Ready for RunningState.
        /// </summary>
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningState(stateManager));
        }
    }

    public class RunningState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.Running;
            stateManager.Status = "Running";

            TraceHelper.WriteInfo("Creating RunningState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            // Starting from Ready, fifteen ChangeState calls walk the whole chain once and arrive
            // back at a new ReadyState.
            stateManager.SwitchState(new RunningWaitingForReadyToLoadCartridgeAndCalibrantPlateState(stateManager));
        }
    }

    public class RunningWaitingForReadyToLoadCartridgeAndCalibrantPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForReadyToLoadCartridgeAndCalibrantPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.WaitingForReadyToLoadCartridgeAndCalibrantPlate;
            stateManager.Status = "Ready to Load Cartridge and Plate";

            TraceHelper.WriteInfo("Creating RunningWaitingForLoadCartridgeAndSupportingPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningWaitingForLoadCartridgeAndSupportingPlateState(stateManager));
        }
    }

    public class RunningWaitingForLoadCartridgeAndSupportingPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForLoadCartridgeAndSupportingPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            // The State value set here is WaitingForLoadCartridgeAndCalibrantPlate, so consumers
            // that read State see the calibrant-plate value for this step.
            stateManager.State = XFeState.WaitingForLoadCartridgeAndCalibrantPlate;
            stateManager.Status = "Waiting for Cartridge and Plate";

            TraceHelper.WriteInfo("Creating RunningWaitingForLoadCartridgeAndSupportingPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningLoadCartridgeAndCalibrantPlateState(stateManager));
        }
    }

    public class RunningLoadCartridgeAndCalibrantPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningLoadCartridgeAndCalibrantPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.LoadCartridgeAndCalibrantPlate;
            stateManager.Status = "Loading Cartridge and Plate";


            TraceHelper.WriteInfo("Creating RunningLoadCartridgeAndCalibrantPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            // Loading is followed directly by calibration, with no waiting state in between.
            stateManager.SwitchState(new RunningCalibrationState(stateManager));
        }
    }

    public class RunningCalibrationState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningCalibrationState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.Calibration;
            stateManager.Status = "Calibrating";

            TraceHelper.WriteInfo("Creating RunningCalibrationState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningCalibrationCompleteState(stateManager));
        }
    }

    public class RunningCalibrationCompleteState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningCalibrationCompleteState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.CalibrationComplete;
            stateManager.Status = "Finished Calibration";

            TraceHelper.WriteInfo("Creating RunningCalibrationCompleteState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            // After calibration the cycle goes into the cell-plate half, which repeats the same
            // ready, waiting and loading pattern as the cartridge half.
            stateManager.SwitchState(new RunningWaitingForReadyToLoadCellPlateState(stateManager));
        }
    }

    public class RunningWaitingForReadyToLoadCellPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForReadyToLoadCellPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.WaitingForReadyToLoadCellPlate;
            stateManager.Status = "Ready to Load Cell Plate";

            TraceHelper.WriteInfo("Creating RunningWaitingForReadyToLoadCellPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningWaitingForLoadCellPlateState(stateManager));
        }
    }

    public class RunningWaitingForLoadCellPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForLoadCellPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.WaitingForLoadCellPlate;
            stateManager.Status = "Waiting for Cell Plate";

            TraceHelper.WriteInfo("Creating RunningWaitingForLoadCellPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningLoadCellPlateState(stateManager));
        }
    }

    public class RunningLoadCellPlateState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningLoadCellPlateState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            // Status here is "Running", the same text that RunningState sets, so only State
            // (RunningAssay) tells the two steps apart.
            stateManager.State = XFeState.RunningAssay;
            stateManager.Status = "Running";


            TraceHelper.WriteInfo("Creating RunningLoadCellPlateState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningCompleteState(stateManager));
        }
    }

    public class RunningCompleteState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningCompleteState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.RunningAssayComplete;
            stateManager.Status = "Assay Finished";

            TraceHelper.WriteInfo("Creating RunningCompleteState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            // When the assay completes, the cycle enters the cartridge-unload steps;
            // AssayCancelledState's Retry re-enters at this same successor.
            stateManager.SwitchState(new RunningWaitingForReadyToStripCartridgeState(stateManager));
        }
    }

    public class RunningWaitingForReadyToStripCartridgeState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForReadyToStripCartridgeState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.WaitingForReadyToStripCartridge;
            stateManager.Status = "Ready to Unload Cartridge";

            TraceHelper.WriteInfo("Creating RunningWaitingForReadyToStripCartridgeState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningWaitingForStripCartridgeState(stateManager));
        }
    }

    public class RunningWaitingForStripCartridgeState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningWaitingForStripCartridgeState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.WaitingForStripCartridge;
            stateManager.Status = "Waiting for Unload Cartridge";

            TraceHelper.WriteInfo("Creating RunningWaitingForStripCartridgeState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new RunningStripCartridgeState(stateManager));
        }
    }

    public class RunningStripCartridgeState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public RunningStripCartridgeState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.StripCartridge;
            stateManager.Status = "Unloading Cartridge and Plate";

            TraceHelper.WriteInfo("Creating RunningStripCartridgeState");
        }
        public void ChangeState(AutomationTransition transition)
        {
            // After the cartridge is stripped the machine reports AssayComplete, and one more
            // transition returns it to Ready.
            stateManager.SwitchState(new ReadyRunCompleteState(stateManager));
        }
    }

    public class ReadyRunCompleteState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public ReadyRunCompleteState(AutomationStateMachine stateManager)
        {

            this.stateManager = stateManager;
            stateManager.State = XFeState.AssayComplete;
            stateManager.Status = "Assay Completed!";

            TraceHelper.WriteInfo("Creating ReadyRunCompleteState");
        }

        public void ChangeState(AutomationTransition transition)
        {
            stateManager.SwitchState(new ReadyState(stateManager));
        }
    }

    /// <summary>
    /// The only state that looks at the transition value; no state in this group switches to it.
    /// </summary>
    public class AssayCancelledState : IXFeStateBase
    {
        private AutomationStateMachine stateManager;

        public AssayCancelledState(AutomationStateMachine stateManager)
        {
            this.stateManager = stateManager;
            stateManager.State = XFeState.RunCancelled;
            stateManager.Status = "Assay Cancelled!";


            TraceHelper.WriteInfo("Creating AssayCancelledState");
        }

        public void ChangeState(AutomationTransition transition)
        {
            // Cancelled goes back to Ready. Retry resumes at the ready-to-strip-cartridge step, so
            // the unload steps still run. Any other transition makes no SwitchState call, so State
            // and Status keep their cancelled values.
            if (transition == AutomationTransition.Cancelled)
            {
                stateManager.SwitchState(new ReadyState(stateManager));
            }
            else if (transition == AutomationTransition.Retry)
            {
                stateManager.SwitchState(new RunningWaitingForReadyToStripCartridgeState(stateManager));
            }
        }
    }
    /// <summary>
    /// The single operation every state implements; each implementation keeps its own reference to
    /// the machine so it can install its successor.
    /// </summary>
    public interface IXFeStateBase
    {
        void ChangeState(AutomationTransition transition);
    }
    #endregion
}
