/*
 * Gatekeeps automation workflow transitions: a caller sets the current XFeState, then asks Request
 * whether an action may follow it. Accepted actions are passed to the active state object through
 * ChangeState, and rejected ones are written to AutomationService.ErrorList. An OL_Error action
 * skips the check and always installs an AssayCancelledState. The active state object is static,
 * so every instance of this class shares it, while the State value is kept per instance.
 */
using XFE.Infrastructure.Events.AutomationService;
using XFE.Infrastructure.Diagnostics;

namespace XFeAutomationService
{
    public class AutomationStateMachine
    {
        /// <summary>
        /// Shared by every instance because it is static. It stays null until Start, SwitchState or
        /// an OL_Error request assigns it.
        /// </summary>
        private static IXFeStateBase activeState;

        /// <summary>
        /// Request checks actions against this value. Only the State setter changes it; Start and
        /// SwitchState leave it as it is.
        /// </summary>
        private XFeState state;
        public XFeState State
        {
            get { return state; }
            set { state = value; }
        }

        private string status;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public void Start()
        {
            // Replaces any current active state with a new ReadyState bound to this machine. It
            // does not set State, so checks still use whatever State holds.
            activeState = new ReadyState(this);
            TraceHelper.WriteInfo("Starting Automation State Machine with state of type: " + activeState.ToString());
        }

        /// <summary>
        /// Returns whether the action was accepted, and only an accepted action reaches the active
        /// state. Example: with State Ready, AssayStarted is accepted and forwarded, while Start is
        /// refused and logged.
        /// </summary>
        public bool Request(AutomationTransition action)
        {
            // Starts as true, so a State value with no case in the switch accepts any action.
            bool goodTransition = true;
            switch (state)
            {
                case XFeState.Empty:
                    if (action != AutomationTransition.Initialize)
                        goodTransition = false;
                    break;
                case XFeState.Down:
                    if (action != AutomationTransition.Start)
                        goodTransition = false;
                    break;
                case XFeState.Ready:
                    if (action != AutomationTransition.AssayStarted)
                        goodTransition = false;
                    break;
                case XFeState.AssayDone:
                    if (action != AutomationTransition.OL_Done)
                        goodTransition = false;
                    break;
                case XFeState.OLNotRunning:
                    if (action != AutomationTransition.OL_Shutdown)
                        goodTransition = false;
                    break;
                case XFeState.AssayRequested:
                    if (action != AutomationTransition.Done_Analysis_Requested)
                        goodTransition = false;
                    break;
                case XFeState.AssayAwaitingSensor:
                    if (action != AutomationTransition.Done_Sensor_Requested)
                        goodTransition = false;
                    break;
                case XFeState.AssayAnalyzingData:
                    if (action != AutomationTransition.Analysis_Requested)
                        goodTransition = false;
                    break;
                case XFeState.AssayWaitingForAnalysis:
                    if (action != AutomationTransition.Analysis_Started)
                        goodTransition = false;
                    break;
                case XFeState.AssayAnalysisRunning:
                    // Either outcome of a running analysis is accepted here.
                    if (action != AutomationTransition.Analysis_Done && action != AutomationTransition.Analysis_Error)
                        goodTransition = false;
                    break;
                case XFeState.AssayEvaluatingFits:
                    if (action != AutomationTransition.Analysis_Output_Bad)
                        goodTransition = false;
                    break;
                case XFeState.AssayCalculatingValues:
                    if (action != AutomationTransition.Analysis_Output_OK)
                        goodTransition = false;
                    break;
                case XFeState.AssayPostingResults:
                    if (action != AutomationTransition.Analysis_Result_Posted && action != AutomationTransition.Analysis_Results_Not_Posted)
                        goodTransition = false;
                    break;
                case XFeState.AssayResultsPosted:
                    if (action != AutomationTransition.Spec_Violation)
                        goodTransition = false;
                    break;
                case XFeState.SpecViolation:
                    if (action != AutomationTransition.Processing_Completed)
                        goodTransition = false;
                    break;
                case XFeState.WorkflowComplete:
                    // A completed workflow may either shut down or request another analysis.
                    if (action != AutomationTransition.OL_Shutdown && action != AutomationTransition.Done_Analysis_Requested)
                        goodTransition = false;
                    break;

            }
            // Checked after the switch so it overrides the verdict. It does not call ChangeState
            // and logs no error, even when the current state would refuse the action.
            if (action == AutomationTransition.OL_Error)
            {
                activeState = new AssayCancelledState(this);
                goodTransition = true; // even if it was not in proper state, go to Assay Cancelled
                return goodTransition;
            }

            if (!goodTransition)
            {
                // Example entry: "ERROR!!! Illegal Transition: Current State: Ready, Requested
                // Action: Start."
                string str_error_details = string.Format("ERROR!!! Illegal Transition: Current State: {0}, Requested Action: {1}.", state.ToString(), action.ToString());
                AutomationService.ErrorList.Add(str_error_details);
            }
            else
            {
                // Before Start has run, an accepted action still returns true, but nothing is
                // forwarded.
                if (activeState != null)
                    activeState.ChangeState(action);
            }

            return goodTransition;
        }

        /// <summary>
        /// Sets the shared active state directly, with no transition check and no change to State.
        /// </summary>
        public void SwitchState(IXFeStateBase newState)
        {
            activeState = newState;
        }
    }
}
