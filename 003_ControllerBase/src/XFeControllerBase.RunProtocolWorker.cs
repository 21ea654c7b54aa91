/*
 * Runs an assay protocol on the instrument from start to finish. It copies the incoming
 * instruction list, resets the per-run flags and picks the analyte descriptors to use. Unless the
 * run starts with calibration, it then checks the cartridge, the calibration data and the plate
 * expiry. Next it loads the cartridge (and sometimes the plate) and sends each entry of
 * _runningProtocolList to the calibrate, measure, custom-cycle or injection routine. Two nested
 * try blocks split the outcomes: the inner one clears the calibration flags, reports the error and
 * rethrows; the outer one performs the cancel sequence and returns normally. Both paths restore
 * the configured agitation and unload the cartridge, and both raise the delete-last-measurement
 * event when the last measurement is not valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Diagnostics;
using Xfe.Instrument.Controller.Exceptions;
using XFE.Infrastructure.Events;
using Microsoft.Win32;
using XFECore;
using Xfe.Instrument.Controller.Enums;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain.Assay;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// Handler signature for ControllerDeleteLastMeasurementEvent; the args carry a measurement
        /// index, and every call in this file passes 0.
        /// </summary>
        public delegate void ControllerDeleteLastMeasurementEventHandler(object sender, ControllerDeleteLastMeasurementEventArgs args);


        /// <summary>
        /// Static, so one event is shared by every controller instance; it is created unsignaled,
        /// so a WaitOne on it blocks until Set is called.
        /// </summary>
        public static ManualResetEvent requestPauseCompletedManualResetEvent = new ManualResetEvent(false);

        /// <summary>
        /// handles the Protocol sent by the Main view.
        /// </summary>
        /// <param name="Protocol"></param>
        public virtual void RunProtocolWorker(object Protocol)
        {
            TraceHelper.WriteInfo("ControllerBase.RunProtocolWorker; RunProtocolWorker was called");
            _protocolStartTime = DateTime.Now;
            List<InstructionBase> _protocol = new List<InstructionBase>();
            foreach (InstructionBase line in (List<Object>)Protocol)
            {
                _protocol.Add(line);
            }
            // An empty list returns here, before StartAction, so no EndAction, audit entry or
            // unload happens and RunningProtocol keeps its previous value.
            if (_protocol.Count == 0)
                return;

            _actionName = "";

            RunningProtocol = true;
            _cartridgeWasLoaded = false;
            _cartridgeOnTray = false;
            // These two flags are passed by ref to every load and run routine, so state set by one
            // instruction carries into the next.
            bool _StartFlag = false;
            bool _PreviousMeasure = true;
            StartAction("RunProtocol");
            // The main loop iterates _runningProtocolList built here; the raw _protocol copy is
            // used only for the first-instruction checks and the cartridge-load loop.
            PrepareRunningProtocolList(_protocol);
            _listOfProtocolChanges.Clear();
            IList<string> _listOfDescriptor;

            // With no analyte set, every calibration descriptor is used; otherwise only names also
            // present in CalibrationConfig.Descriptors are kept, in the analyte set's order.
            // Example: descriptors {O2, pH} and analytes {pH, X} give {pH}.
            if (_AnalytesSetForRun == null)
                _listOfDescriptor = CalibrationConfig.Descriptors;
            else
            {
                _listOfDescriptor = new List<string>();
                foreach (string s in _AnalytesSetForRun)
                {
                    if (CalibrationConfig.Descriptors.Contains(s))
                        _listOfDescriptor.Add(s);
                }
            }

            _TemperatureMonitoringInfo.Alarms.Clear(); // remove any pending alarms;
            _TemperatureMonitoringInfo.ResetAlarm();

            // Both the success and cancel paths subtract this local copy from DateTime.Now to log
            // the run duration.
            DateTime protocolStartTime = _protocolStartTime;
            ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.Other, "Starting Assay");

            // The agitator speed and stroke length come from configuration at the start, and the
            // same values are written back on both the success and failure paths.
            _controllerMotor.AgitationSpeed = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.Speed;
            _controllerMotor.AgitationStrokeLength = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.StrokeLength;

            // A run that does not start with calibration and already has a cartridge treats it as
            // loaded; otherwise stored barcodes are cleared so values from an earlier run are not
            // reused.
            if (!(_protocol[0] is CalibrationInstruction) && CartridgeDetected == true)
            {
                _cartridgeWasLoaded = true;
            }
            else
            {
                _controllerBarcode.ResetBarcodes();
            }
            // Any exception in this block, including one rethrown by the inner catch, ends in the
            // cancel sequence below, which returns instead of propagating.
            try
            {
                // Outside test mode, a non-calibration start with no cartridge marks LoadCartridge
                // as aborted with -1 and throws so the cancel sequence runs.
                if (!(_protocol[0] is CalibrationInstruction) && CartridgeDetected == false && !RunningTests)
                {
                    RequestDisplayError("Start Assay Warning.", "No cartridge loaded", ClientAttentionRequest.NoCartridgeDetected);
                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadCartridge, "Command Was aborted", -1);
                    throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                }

                if (!(_protocol[0] is CalibrationInstruction) && !RunningTests)
                {
                    // The check covers all calibration descriptors, not only the filtered run
                    // list.
                    CalibrationInfo Info = new CalibrationInfo(CalibrationConfig.Descriptors, false, false, true, true, false, false, false, false, false, false, 1);
                    if (DoWeHaveCalibrationData(Info) == false)
                    {
                        WaitForUserAction("Missing Calibration Data. The Assay cannot continue.",
                            true, ClientAttentionRequest.NoCalibrationData, "", true);
                        // EndCurrentAction is read after the prompt; when it is true the user
                        // chose to end, and the throw leads to the cancel sequence.
                        if (EndCurrentAction == true)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");
                            throw new XFEApplicationException("Calibration Failure", XFEApplicationExceptionType.CalibrationNotAcceptedByUser);
                        }
                    }

                    // An empty message means the calibration passed; any other text is shown, and
                    // the user may continue or end the run.
                    string SuccessMessage = CheckCalibration(Info);
                    if (SuccessMessage.Length > 0)
                    {
                        WaitForUserAction(SuccessMessage, true, ClientAttentionRequest.CalibrationIsNotValid, "", true);
                        if (EndCurrentAction == true)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");
                            throw new XFEApplicationException("Calibration Failure", XFEApplicationExceptionType.CalibrationNotAcceptedByUser);
                        }
                    }

                    // A failed temperature read is retried once after 50 ms; a second failure
                    // throws to the outer catch and cancels the run.
                    try
                    {
                        _currentAssay.AssayDataSet.CalibrationEndTemperature = ControllerTemperature.CurrentSampleTrayTemperature;
                    }
                    catch (Exception)
                    {
                        // Temp display not updated yet, so wait 50 ms and try again
                        Thread.Sleep(50);
                        _currentAssay.AssayDataSet.CalibrationEndTemperature = ControllerTemperature.CurrentSampleTrayTemperature;
                    }

                    // The plate checks run only when a plate barcode was read. An expired plate
                    // can still be used, which is logged as an error condition; cancelling marks
                    // LoadPlate as aborted.
                    if (ControllerBarcode.CurrentPlateBarcode.Length > 0)
                    {
                        if (ControllerBarcode.IsPlateExpired() == true)
                        {
                            WaitForUserAction("Warning! This plate has expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString()
                                + ". Press OK to continue or Cancel to terminate run.", true, ClientAttentionRequest.PlateExpired, ControllerBarcode.GetExpirationDate().ToShortDateString(), false);
                            if (EndCurrentAction == true)
                            {
                                ControllerCommunication.PublishError("ControllerBase.RunLoadPlate; End operation was asked");
                                doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadPlate, "Command Was aborted", -1);
                                throw new XFEApplicationException("Load Plate Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                            }
                            else
                            {
                                ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.ErrorCondition, "Plate is expired. Expiration date = "
                                    + ControllerBarcode.GetExpirationDate().ToShortDateString());
                            }
                        }


                        doPlateLoaded(_controllerBarcode.GetPlateType(null)); // Plate type
                    }


                    // The plate axis is homed before any instruction runs.
                    MoveInfo PlateHomeMove = new MoveInfo(MotorAxis.X, MotorPosition.Home);
                    PerformeMove(PlateHomeMove, false);
                }
                try
                {
                    // The pre-run tests are skipped when a calibration is already in progress.
                    if (Calibrating == false)
                        PreRunProtocolTests();
                    // Only the first CalibrationInstruction in _protocol is acted on: every path
                    // in its branch ends in break or a throw. Non-calibration lines are skipped,
                    // and if there is no calibration instruction nothing is loaded here.
                    foreach (InstructionBase line in _protocol)
                    {
                        InstructionBase first = _runningProtocolList[0];
                        if (line is CalibrationInstruction)
                        {
                            //first code in fist CalibrationInstruction
                            MoveInfo PlateReaderMove = new MoveInfo(MotorAxis.X, MotorPosition.READER);
                            PerformeMove(PlateReaderMove, false);
                            //detect cartrige
                            CartridgeDetected = DetectCartridge("O2", 0, 0, false, 5000);
                            // A cartridge found on the tray that should not be kept raises a
                            // warning; if the user does not end the run, it is unloaded and the
                            // flag is cleared so a fresh load follows.
                            if (CartridgeDetected && (_keepLoadedCartridge == false))
                            {
                                RequestDisplayError("Start Assay Warning.", "A cartridge is already loaded", ClientAttentionRequest.CartridgeAlreadyOnPlt);
                                if (EndCurrentAction == true)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                                    doControllerProtocolItemCompleted(ProtocolSubInstruction.LoadCartridge, "Command Was aborted", -1);
                                    throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadCartridgeFailure);
                                }
                                _cartridgeWasLoaded = true;
                                //unload cartridge and open stage 
                                RunUnloadCartridge(true, false, false);
                                _cartridgeWasLoaded = false;
                            }
                            else if (CartridgeDetected && (_keepLoadedCartridge == true))
                            {
                                _cartridgeWasLoaded = true;
                            }

                            //check if cartrige is loaded
                            if (_cartridgeWasLoaded == true)
                                break;

                            RunHomeCommand();


                            bool CalibrateExist = false;
                            // With no calibration step in the running list, cartridge and plate
                            // are loaded together; otherwise only the cartridge is loaded, and the
                            // calibration step handles the plate.
                            for (int index = 0; index < _runningProtocolList.Count; index++)
                            {
                                if (_runningProtocolList[index] is CalibrationInstruction)
                                {
                                    CalibrateExist = true;
                                    break;
                                }
                            }
                            if (CalibrateExist == false)
                            {
                                RunLoadCartridgeAndPlate(ref _StartFlag, (line as CalibrationInstruction).GetTargetsFromBarcode, true);
                                break;
                            }
                            RunLoadCartridge((line as CalibrationInstruction).GetTargetsFromBarcode, true);
                            break;
                        }
                    }
                    // The index is 1-based because it is passed to the run routines as the
                    // instruction number, and the list is read at index - 1. Count is re-read on
                    // each pass, so entries added to the list during the run are still reached.
                    for (int index = 1; index <= _runningProtocolList.Count; index++)
                    {
                        // Pending protocol changes are applied before each instruction is read,
                        // again inside some branches, and once more with false after each
                        // instruction.
                        DoProtocolChanges();
                        InstructionBase instruction = _runningProtocolList[index - 1];
                        _runningCurrentInstruction = instruction;

                        PauseProtocolWhileEditing();

                        if (instruction is CalibrationInstruction)
                        {
                            CalibrationInstruction first = instruction as CalibrationInstruction;

                            int _readLoopCount = ConfigurationService.Get<int>(ConfigurationSetting.DefaultSampleLoopCount);
                            int _timeToMixSec = ConfigurationService.Get<int>(ConfigurationSetting.DefaultSampleMixTimeMS);
                            int _timeToWaitSec = ConfigurationService.Get<int>(ConfigurationSetting.DefaultSampleWaitTimeMS);
                            int _timeToMeasureEachSec = ConfigurationService.Get<int>(ConfigurationSetting.DefaultMeasureTimeMS);

                            RunCalibrate(index, first.SkipPrecalibration, first.InstructionName, _listOfDescriptor);
                            DoProtocolChanges();
                            // If the plate is not loaded after calibration, the current plate
                            // barcode is reported and a LoadReagentsRequest is published on the
                            // background event.
                            if (first.LoadPlateAfterCalibration == true)
                                RunLoadPlate(ref _StartFlag);
                            else
                            {
                                doPlateLoaded(ControllerBarcode.CurrentPlateBarcode); // Plate type
                                ClientAttentionRequestedEventArgs args = null;
                                args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.LoadReagentsRequest, "", false, false, null);
                                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(args);
                            }

                            var _O2CalculationMethod = _currentAssay.AssayDataSet.O2DataModifiers.O2CalculationMethod;

                            // Define preCaclibration parameters.
                            _readLoopCount = ConfigurationService.Get<int>(ConfigurationSetting.PrecalibrateLoopsCount);
                            _timeToMixSec = ConfigurationService.Get<int>(ConfigurationSetting.PrecalibrateTimeToMixSec);
                            _timeToWaitSec = ConfigurationService.Get<int>(ConfigurationSetting.PrecalibrateTimeToWaitSec);
                            _timeToMeasureEachSec = 0;
                            // Normal precalibration
                            first.LoopCount = _readLoopCount;
                            first.MixTime = TimeSpan.FromSeconds(_timeToMixSec);
                            first.WaitTime = TimeSpan.FromSeconds(_timeToWaitSec);
                            first.MeasureTime = TimeSpan.FromSeconds(_timeToMeasureEachSec);

                            if (first.EqualibrateAfterCalibrate)
                                RunEquilibrate(first.LoopCount, first.MixTime, first.WaitTime, first.MeasureTime, ref _StartFlag, ref _PreviousMeasure);
                        }
                        else if (instruction is MeasurementInstruction)
                        {
                            DoProtocolChanges();
                            MeasurementInstruction first = instruction as MeasurementInstruction;
                            // The casts to long truncate the TimeSpans to whole seconds; for
                            // example, a MixTime of 2.7 s is passed as 2.
                            RunMeasure(index, first.InstructionName, first.LoopCount, (long)first.MixTime.TotalSeconds,
                                    (long)first.WaitTime.TotalSeconds, (long)first.MeasureTime.TotalSeconds, ref _StartFlag, ref _PreviousMeasure, _listOfDescriptor);
                        }
                        else if (instruction is CustomCycleInstruction)
                        {
                            CustomCycleInstruction first = instruction as CustomCycleInstruction;
                            RunCustom(index, first, ref _StartFlag, ref _PreviousMeasure, _listOfDescriptor);
                        }
                        else if (instruction is InjectionInstruction)
                        {
                            DoProtocolChanges();
                            InjectionInstruction first = instruction as InjectionInstruction;
                            RunInjection(index, first, ref _StartFlag, ref _PreviousMeasure, _listOfDescriptor);
                        }
                        DoProtocolChanges(false);

                    }
                    // Success teardown clears the barcodes, restores the configured agitation and
                    // turns on AutoSave before the end notification and unload.
                    _controllerBarcode.ResetBarcodes();
                    // Restore normal shaking frequency before ending and unloading
                    _controllerMotor.AgitationSpeed = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.Speed;
                    _controllerMotor.AgitationStrokeLength = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.StrokeLength;
                    _controllerMotor.AutoSave = true;

                    this.doWaitForUserAction(string.Empty, false, ClientAttentionRequest.AssayEndedWithSuccess, null);
                    TimeSpan totalDuration = DateTime.Now - protocolStartTime;
                    TraceHelper.WriteInfo("ControllerBase.RunProtocolWorker; Assay end success");
                    ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.Info, "Ending Assay with success. Duration: " + totalDuration.TotalMinutes.ToString() + " min");
                    // The unload is still inside the inner try, so a failure here goes through the
                    // cancel sequence instead.
                    RunUnloadCartridge(false, true, true);
                }
                catch (Exception ex)
                {
                    // The calibration flags are cleared and the error is published and reported
                    // before the rethrow hands control to the outer cancel sequence.
                    PreCalibrating = false;
                    Calibrating = false;
                    ControllerCommunication.PublishError("ControllerBase.RunProtocolWorker; Exception Caught. Ending Assay  {0} {1}",
                        new object[] { ex.Message, ex.GetType().ToString() });
                    ReportInstrumentControlerAndApplicationExceptions(ex);
                    throw;
                }
            }
            catch (Exception)
            {
                PreCalibrating = false;
                Calibrating = false;
                // The force-stop and end-request flags are cleared so a later action does not
                // begin with them still set.
                _controllerMotor.ForceStop = false; ;
                EndCurrentAction = false;

                // An invalid last measurement is removed from the current assay, and subscribers
                // are told to remove it with index 0.
                if (_LastMeasureIsValid == false)
                {
                    this.DeleteLastMeasurementInCurrentAssay();
                    this.doControllerDeleteLastMeasurement(0);
                }

                // The cancel sequence notifies the client twice: AssayCanceled before the unload,
                // and AssayEndedWithError after EndAction marks the action as failed.
                this.doWaitForUserAction(string.Empty, false, ClientAttentionRequest.AssayCanceled, null);

                TimeSpan totalDuration = DateTime.Now - protocolStartTime;

                // The cancel path formats the duration to two decimals with F2; the success path
                // logs the unformatted TotalMinutes value.
                this.ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.Info, "Assay was canceled. Duration: " + totalDuration.TotalMinutes.ToString("F2") + " min");

                RunUnloadCartridge(false, true, true);

                RunningProtocol = false;
                EndAction(false, 26);

                TraceHelper.WriteInfo("ControllerBase.RunProtocolWorker; Assay end BAD");

                this.doWaitForUserAction(string.Empty, false, ClientAttentionRequest.AssayEndedWithError, null);

                // The worker thread reference is aborted if set and then cleared, so a later run
                // does not see a stale thread.
                if (_RunThreadProtocol != null)
                    _RunThreadProtocol.Abort();
                _RunThreadProtocol = null;

                _controllerBarcode.ResetBarcodes();

                // Restore normal shaking frequency after assay failure
                _controllerMotor.AgitationSpeed = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.Speed;
                _controllerMotor.AgitationStrokeLength = ((_configurationService.InstrumentConfigurationData) as XfeConfigurationData).Agitator.StrokeLength;
                _controllerMotor.AutoSave = true;
                // Returning here skips the tail below, so EndAction(true), AssayComplete and the
                // raw data reset happen only after a successful run.
                return;
            }
            if (_LastMeasureIsValid == false)
            {
                this.DeleteLastMeasurementInCurrentAssay();
                this.doControllerDeleteLastMeasurement(0);
            }

            RunningProtocol = false;
            EndAction(true, -1);

            this.doWaitForUserAction(string.Empty, false, ClientAttentionRequest.AssayComplete, null);

            // Raw data is cleared only at the end of a successful run.
            _RawData.Reset();
        }


        /// <summary>
        /// Notify were we add the last measurement that it needs to be removed.
        /// </summary>
        public event ControllerDeleteLastMeasurementEventHandler ControllerDeleteLastMeasurementEvent;
        /// <summary>
        /// The event is raised only when it has subscribers; handlers receive this controller as
        /// the sender, along with the given index.
        /// </summary>
        public void doControllerDeleteLastMeasurement(int MeasureIndex)
        {
            TraceHelper.WriteInfo("ControllerBase.doControllerDeleteLastMeasurement; Done");
            if (this.ControllerDeleteLastMeasurementEvent != null)
            {
                ControllerDeleteLastMeasurementEventArgs args = new ControllerDeleteLastMeasurementEventArgs(MeasureIndex);
                this.ControllerDeleteLastMeasurementEvent(this, args);
            }
        }
    }
}
