/*
 * Drives the instrument's tray and probe motors for the load-plate, measure, mix and wait steps of
 * a run, and reports progress and failures through the shared controller objects. PerformeMove is
 * the common move step: it sends Z moves to the probes and every other axis to the tray, and on
 * failure it shows an error prompt and retries until EndCurrentAction is set. Mix and Wait start
 * an action with StartAction and close it with EndAction, passing a numeric code on failure. Both
 * poll MonitorInstrument in a loop and show the time left as HH:MM:SS through an ActionEngine.
 * Failures are logged with ControllerCommunication.PublishError, then either returned as result
 * codes or raised as XFEApplicationException.
 */
using System;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// Moves one axis and turns each result other than success into a user prompt, then retries
        /// the move until EndCurrentAction becomes true. The move always runs at least once,
        /// because EndCurrentAction is only checked after a failed attempt has been reported.
        /// Success returns at once, and MoveAborted returns at once with no prompt. A door-open
        /// result is reported once and then returned as DoorOpen instead of being retried. If the
        /// loop ends because EndCurrentAction is set, the method returns MoveAborted.
        /// </summary>
        public XFEMoveResultType PerformeMove(MoveInfo mInfo, bool showAction)
        {
            // Set only for the DoorOpened result, so that the method leaves after the prompt
            // instead of looping again.
            bool exitbecauseofdoor = false;
            do
            {
                XFEMoveResultType result;
                // Z is routed to the probe mover; every other axis value, X included, goes to the
                // tray mover.
                if (mInfo.Axis == MotorAxis.Z)
                {
                    result = this.MoveProbes(mInfo, showAction);
                }
                else
                {
                    result = this.MoveTray(mInfo, showAction);
                }
                if (result == XFEMoveResultType.Success)
                {
                    return XFEMoveResultType.Success;
                }
                // Maps the failure to the buttons offered in the prompt: a plain failure offers
                // retry, a rail overtravel offers reset, a blocked device offers OK, and any
                // result not listed just shows the error.
                ClientAttentionRequest request = ClientAttentionRequest.None;
                XFEMoveResultType xFEMoveResultType = result;
                if (xFEMoveResultType == XFEMoveResultType.Failed)
                {
                    request = ClientAttentionRequest.RetryCancel;
                }
                else if (xFEMoveResultType == XFEMoveResultType.DriveOvertQuadRails)
                {
                    request = ClientAttentionRequest.ResetCancel;
                }
                else if (xFEMoveResultType == XFEMoveResultType.BlockedDevice)
                {
                    request = ClientAttentionRequest.OkCancel;
                }
                else if (xFEMoveResultType == XFEMoveResultType.DoorOpened)
                {
                    request = ClientAttentionRequest.DoorOpen;
                    exitbecauseofdoor = true;
                }
                else if (xFEMoveResultType == XFEMoveResultType.MoveAborted)
                {
                    return XFEMoveResultType.MoveAborted;
                }
                else
                {
                    request = ClientAttentionRequest.ShowError;
                }
                // The title is the same for every caller and axis; only the message text comes
                // from the result's description.
                RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(result), request);
                if (exitbecauseofdoor)
                {
                    return XFEMoveResultType.DoorOpen;
                }
            }
            while (!this.EndCurrentAction);
            // Reached only after a failed move was reported and EndCurrentAction was true when the
            // loop condition was checked.
            return XFEMoveResultType.MoveAborted;
        }
        /// <summary>
        /// Brings the tray to the front and waits for the user to place the plate, repeating both
        /// until the X motor reports Front. It returns Failed without trying when the controller is
        /// not connected. Every error inside the try ends in the catch and becomes
        /// LoadOperationFailure, including the exceptions thrown below for a failed move or an end
        /// request, so callers get a result code rather than an exception.
        /// </summary>
        public XFELoadPlateResultType NewPreLoadPlateOperation(LoadPlateInfo info)
        {
            TraceHelper.WriteInfo("ControllerBase.NewPreLoadPlateOperation; NewPreLoadPlateOperation was called");
            if (!this.ControllerCommunication.Connected)
            {
                this.EndAction(false, 53);
                return XFELoadPlateResultType.Failed;
            }
            try
            {
                // A LoadPlate action is started only when the call does not come from a protocol;
                // otherwise none is started here.
                if (!info.CalledFromProtocol)
                {
                    this.StartAction("LoadPlate");
                }
                this.ActionCanBeRetried = false;
                this.AskForBarcode = false;
                // Moves X to Front with all three flags false; the same MoveInfo is reused on
                // every pass of the loop below.
                MoveInfo moveInfo = new MoveInfo(MotorAxis.X, MotorPosition.Front, false, false, false);
                // The loop repeats while the X motor is not at Front after the prompt, so the tray
                // is moved out and the prompt is shown again.
                do
                {
                    // Any result other than success ends the load, including DoorOpen and
                    // MoveAborted; the throw is caught further down in this same method.
                    if (this.PerformeMove(moveInfo, showAction: false) != XFEMoveResultType.Success)
                    {
                        this.ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadBlock, "Load was aborted");
                        throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadPlateFailure);
                    }
                    // An empty Message selects the built-in placement prompt. A null Message
                    // throws here and ends in the catch as LoadOperationFailure.
                    if (info.Message.Length == 0)
                    {
                        this.WaitForUserAction(" Please place the the cell plate on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to terminate the run.", true, info.Request);
                    }
                    else
                    {
                        this.WaitForUserAction(info.Message, true, info.Request);
                    }
                    // Checked after the prompt returns, so an end request raised while waiting
                    // stops the load before the X position is checked again.
                    if (this.EndCurrentAction)
                    {
                        this.ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                        this.doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadBlock, "Load was aborted");
                        throw new XFEApplicationException("Load Plate failure", XFEApplicationExceptionType.LoadPlateFailure);
                    }
                }
                while (this.ControllerMotor.XMotorPosition != MotorPosition.Front);
            }
            catch (Exception ex)
            {
                this.ControllerCommunication.PublishError("ControllerBase.PreLoadPlateOperation; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                // ForceStop is cleared only when DoorStatus is true; otherwise it is left as it
                // was.
                if (this.ControllerMonitoring.DoorStatus)
                {
                    this.ControllerMotor.ForceStop = false;
                }
                this.EndAction(false, 53);
                return XFELoadPlateResultType.LoadOperationFailure;
            }
            return XFELoadPlateResultType.Success;
        }
        /// <summary>
        /// Both properties return the same field; RunningInstruction exposes it typed as object.
        /// </summary>
        public InstructionBase CurrentRunningInstruction => this._runningCurrentInstruction;
        public object RunningInstruction => this._runningCurrentInstruction;
        public DateTime ProtocolStartTime
        {
            get
            {
                return this._protocolStartTime;
            }
            set
            {
                this._protocolStartTime = value;
            }
        }
        public bool PauseProtocol
        {
            get
            {
                return this._pauseProtocol;
            }
            set
            {
                this._pauseProtocol = value;
            }
        }
        public bool ChangingProtocol
        {
            get
            {
                return this._ChangingProtocol;
            }
            set
            {
                this._ChangingProtocol = value;
            }
        }

        /// <summary>
        /// Sets X and then Z to HalfWay, checking MonitorInstrument after each step, and then
        /// measures for measTime. A true result from MonitorInstrument aborts with a MeasureFailure
        /// exception. Nothing here catches it, so the caller has to handle it.
        /// </summary>
        public virtual void RunMeasure(long measTime)
        {
            // Built from the calibration descriptors and measTime; the remaining arguments are
            // fixed for this measurement.
            MeasureInfo info = new MeasureInfo(this.CalibrationConfig.Descriptors, measTime, 800, false, false, false, true);
            // Sets the position through the motor property directly, so the PerformeMove retry
            // prompts are not offered here.
            this._controllerMotor.XMotorPosition = MotorPosition.HalfWay;
            if (this.MonitorInstrument(false))
            {
                this.ControllerCommunication.PublishError("ControllerBase.RunCustom; End operation was asked");
                this.doControllerProtocolItemCompleted(ProtocolSubInstruction.CustomMeasure, "Command Aborted");
                throw new XFEApplicationException("Measure Not completed", XFEApplicationExceptionType.MeasureFailure);
            }
            this._controllerMotor.ZMotorPosition = MotorPosition.HalfWay;
            if (this.MonitorInstrument(false))
            {
                this.ControllerCommunication.PublishError("ControllerBase.RunCustom; End operation was asked");
                this.doControllerProtocolItemCompleted(ProtocolSubInstruction.CustomMeasure, "Command Aborted");
                throw new XFEApplicationException("Measure Not completed", XFEApplicationExceptionType.MeasureFailure);
            }
            this.Measure(info);
        }
        /// <summary>
        /// Moves the tray to X HalfWay and the probes to Z Nine, turns agitation on, and keeps it
        /// on for Duration seconds while updating the time-left display about once a second. Any
        /// exception goes to the catch, including the ones thrown for a failed move or a blocked Z
        /// motor. The catch ends the action with code 8, reports the exception, and rethrows it
        /// only when it was not already reported.
        /// </summary>
        public virtual void Mix(object Duration)
        {
            try
            {
                string command = "Mix";
                // Duration is converted with Convert.ToInt32 and compared against whole elapsed
                // seconds. A null Duration converts to 0, and a value that cannot be converted
                // throws into the catch.
                long value = Convert.ToInt32(Duration);
                this.StartAction(command);
                TraceHelper.WriteInfo("ControllerBase.Mix; Mixing {0}", value);
                ActionEngine engine = new ActionEngine(command, this.ControllerMonitoring, this.ControllerLCD);
                MoveInfo info = new MoveInfo(MotorAxis.X, MotorPosition.HalfWay, false, false, false);
                // A failed move ends the action with its own code (70 for X, 71 for Z) and then
                // throws, so the catch also ends it with code 8.
                if (this.PerformeMove(info, showAction: false) != XFEMoveResultType.Success)
                {
                    this.ControllerCommunication.PublishError("ControllerBase.Mix; MonitorInstrument returned true.");
                    this.EndAction(false, 70);
                    throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
                }
                MoveInfo info2 = new MoveInfo(MotorAxis.Z, MotorPosition.Nine, false, false, false);
                if (this.PerformeMove(info2, showAction: false) != XFEMoveResultType.Success)
                {
                    this.ControllerCommunication.PublishError("ControllerBase.Mix; MonitorInstrument returned true.");
                    this.EndAction(false, 71);
                    throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
                }
                engine.StartActionProgressMode("Mixing", -1);
                // Agitation starts before the timer is taken, and the loop below turns it off once
                // the time is up.
                this._controllerMotor.AgitateStatus = true;
                bool bMix = true;
                DateTime dateTime = DateTime.Now;
                // The loop ends when the time has run out or EndCurrentAction is set. If
                // MonitorInstrument returns true, the method returns from inside the loop instead.
                while (bMix && !this.EndCurrentAction)
                {
                    if (this.MonitorInstrument(false))
                    {
                        return;
                    }
                    TimeSpan ts = ((TimeSpan)(DateTime.Now - dateTime));
                    long MixElapsedTimeInSeconds = (long)ts.TotalSeconds;
                    // Mixing continues while elapsed is less than or equal to value. With value 30
                    // it stops on the first pass that sees 31 whole seconds, and that pass still
                    // updates the display once more.
                    if (MixElapsedTimeInSeconds <= value)
                    {
                        bMix = true;
                    }
                    else
                    {
                        this._controllerMotor.AgitateStatus = false;
                        bMix = false;
                    }
                    long TimeLeftInSeconds = value - MixElapsedTimeInSeconds;
                    // On that last pass the time left is negative, so its absolute value is shown:
                    // value 30 and elapsed 31 give -1, displayed as 00:00:01.
                    if (TimeLeftInSeconds < 0)
                    {
                        TimeLeftInSeconds *= -1;
                    }
                    // Splits the seconds into fields. For example 3725 gives hours 1, minutes
                    // (3725 - 3600) / 60 = 2 and seconds 3725 - 3600 - 120 = 5, shown as 01:02:05.
                    // Each field below 10 gets a leading zero, and hours of 100 or more print all
                    // their digits.
                    long hours = TimeLeftInSeconds / 3600;
                    long minutes = (TimeLeftInSeconds - hours * 3600) / 60;
                    long seconds = TimeLeftInSeconds - hours * 3600 - minutes * 60;
                    string timeHours;
                    if (hours < 10)
                    {
                        timeHours = "0" + hours.ToString() + ":";
                    }
                    else
                    {
                        timeHours = hours.ToString() + ":";
                    }
                    string timeMinutes;
                    if (minutes < 10)
                    {
                        timeMinutes = "0" + minutes.ToString() + ":";
                    }
                    else
                    {
                        timeMinutes = minutes.ToString() + ":";
                    }
                    string timeSeconds;
                    if (seconds < 10)
                    {
                        timeSeconds = "0" + seconds.ToString();
                    }
                    else
                    {
                        timeSeconds = seconds.ToString();
                    }
                    string time = timeHours + timeMinutes + timeSeconds;
                    engine.SetActionProgress(time);
                    // A BLOCKED Z motor ends mixing with an exception, which the catch below
                    // handles.
                    XFE.Client.Domain.MotorStatus motorStatus = this._controllerMotor.GetMotorStatus(MotorAxis.Z);
                    if (motorStatus == XFE.Client.Domain.MotorStatus.BLOCKED)
                    {
                        this.ControllerCommunication.PublishError("ControllerBase.Mix; MIX MOTOR STATUS {0}", motorStatus.ToString());
                        throw new XFEApplicationException("Mix failure Throw 1", XFEApplicationExceptionType.MixFailure);
                    }
                    // The handle is reset right before WaitOne, so each pass pauses a full second
                    // unless another thread signals the handle during the wait. That limits the
                    // loop to about one pass per second.
                    this._waitHandle.Reset();
                    this._waitHandle.WaitOne(1000);
                }
                this._controllerMotor.AgitateStatus = false;
                TraceHelper.WriteInfo("ControllerBase.Mix; Mixing Completed");
                this.EndAction(true);
            }
            catch (Exception ex)
            {
                this.ControllerCommunication.PublishError("ControllerBase.Mix; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                this.EndAction(false, 8);
                // Whether the exception is rethrown depends on this call: it is rethrown only when
                // the call returns false.
                bool exceptionAlreadyReported = this.ReportInstrumentControlerAndApplicationExceptions(ex);
                this.ReportLocalApplicationException("Mix failure", XFEApplicationExceptionType.MeasureFailure);
                if (!exceptionAlreadyReported)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Moves the tray to X HalfWay and the probes to Z Seven, then counts down Duration seconds
        /// on the display while polling MonitorInstrument. Unlike Mix, a MonitorInstrument stop
        /// ends the action with a failure code (80, 81 or 82) and returns instead of throwing. The
        /// countdown loop also does not check EndCurrentAction.
        /// </summary>
        public virtual void Wait(object Duration)
        {
            try
            {
                // Converted the same way as in Mix: null gives 0, and a value that cannot be
                // converted throws into the catch.
                long value = Convert.ToInt32(Duration);
                TraceHelper.WriteInfo("ControllerBase.Wait; Waiting {0}", value);
                string command = "Wait";
                this.StartAction(command);
                ActionEngine engine = new ActionEngine(command, this.ControllerMonitoring, this.ControllerLCD);
                this._controllerMotor.XMotorPosition = MotorPosition.HalfWay;
                if (this.MonitorInstrument(false))
                {
                    this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                    this.EndAction(false, 80);
                    return;
                }
                this._controllerMotor.ZMotorPosition = MotorPosition.Seven;
                if (this.MonitorInstrument(false))
                {
                    this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                    this.EndAction(false, 81);
                    return;
                }
                engine.StartActionProgressMode("Waiting", -1);
                bool bshakewait = true;
                DateTime StartTime = DateTime.Now;
                DateTime LastTempTime = DateTime.Now;
                // The loop has no pause, so it polls MonitorInstrument and refreshes the progress
                // text continuously until the time is up or MonitorInstrument returns true.
                while (bshakewait)
                {
                    DateTime now = DateTime.Now;
                    TimeSpan ts = (TimeSpan)(now - StartTime);
                    TimeSpan tp = (TimeSpan)(now - LastTempTime);
                    bool temp = false;
                    // MonitorInstrument is passed true on the first pass after more than 60
                    // seconds since the last such pass, and false otherwise. LastTempTime starts
                    // at the loop start, so the first true comes just after one minute.
                    if (tp.TotalSeconds > 60)
                    {
                        temp = true;
                        LastTempTime = now;
                    }
                    if (this.MonitorInstrument(temp))
                    {
                        this.EndAction(false, 82);
                        return;
                    }
                    long ElapsedTimeInSeconds = (long)ts.TotalSeconds;
                    // Same end rule as Mix: the loop stops on the first pass where the elapsed
                    // whole seconds exceed value.
                    if (ElapsedTimeInSeconds <= value)
                    {
                        bshakewait = true;
                    }
                    else
                    {
                        // AgitateStatus is cleared as the wait ends, although this method never
                        // sets it to true.
                        this._controllerMotor.AgitateStatus = false;
                        bshakewait = false;
                    }
                    // The countdown uses the same arithmetic and zero padding as Mix; for example,
                    // 59 seconds left shows as 00:00:59.
                    long TimeLeftInSeconds = value - ElapsedTimeInSeconds;
                    if (TimeLeftInSeconds < 0)
                    {
                        TimeLeftInSeconds *= -1;
                    }
                    long hours = TimeLeftInSeconds / 3600;
                    long minutes = (TimeLeftInSeconds - hours * 3600) / 60;
                    long seconds = TimeLeftInSeconds - hours * 3600 - minutes * 60;
                    string timeHours;
                    if (hours < 10)
                    {
                        timeHours = "0" + hours + ":";
                    }
                    else
                    {
                        timeHours = hours + ":";
                    }
                    string timeMinutes;
                    if (minutes < 10)
                    {
                        timeMinutes = "0" + minutes + ":";
                    }
                    else
                    {
                        timeMinutes = minutes + ":";
                    }
                    string timeSeconds;
                    if (seconds < 10)
                    {
                        timeSeconds = "0" + seconds;
                    }
                    else
                    {
                        timeSeconds = seconds.ToString();
                    }
                    string time = timeHours + timeMinutes + timeSeconds;
                    engine.SetActionProgress(time);
                }
                TraceHelper.WriteInfo("ControllerBase.Wait; Waiting Completed");
                this.EndAction(true);
            }
            catch (Exception ex)
            {
                // Any exception ends the action with code 9 and is rethrown only if
                // ReportInstrumentControlerAndApplicationExceptions returns false.
                this.ControllerCommunication.PublishError("ControllerBase.Wait; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                this.EndAction(false, 9);
                bool exceptionAlreadyReported = this.ReportInstrumentControlerAndApplicationExceptions(ex);
                this.ReportLocalApplicationException("Wait failure", XFEApplicationExceptionType.WaitFailure);
                if (!exceptionAlreadyReported)
                {
                    throw ex;
                }
            }
        }
    }
}
