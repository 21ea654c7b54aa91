/*
 * Loads and unloads a sensor cartridge and runs a timed pre-calibration mix/wait sequence by
 * setting X and Z motor positions and polling the instrument between moves. Each motion method
 * checks the connection, starts a named action with an LCD progress banner, and moves one axis at
 * a time. After most moves it calls MonitorInstrument; a true return makes it end the action with
 * a numeric code and record a result. LoadCartridge stores its outcome in _lastCartridgeResult
 * rather than returning it, while StripCartridge both returns its outcome and stores it in
 * LastStripCartridgeResult. ExecuteStripCartridge calls StripCartridge without letting it end the
 * action, so it can add error prompts and a door-aware eject loop before ending the action itself.
 * ExecutePreCalibration reports a protocol item, waits, and cycles mixing and waiting; it returns
 * true when stopped early and false when it runs to the end.
 */
using System;
using System.Threading;

using XFE.Infrastructure.Diagnostics;
using XFEInfrastructure= XFE.Infrastructure;
using Xfe.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;

using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
using XFE.Infrastructure.Events;

namespace ControllerBase
{
    public abstract partial class XFeControllerBase
    {
        #region plate and Cartridge Methods
        
        /// <summary>
        /// Reports its outcome only through _lastCartridgeResult, so callers read that field after
        /// the call. The sequence is: move X to Input, skip everything if a cartridge is already
        /// detected, check the tray, optionally read barcodes, move X Home then First, lower Z,
        /// home Z, detect the cartridge, re-seat X and Z, and optionally move X to InputExp. Each
        /// failure path sets a distinct result and ends the action with its own code.
        /// </summary>
        public virtual void LoadCartridge(bool EjectSupportPlate = true, bool ReadBarcode = true, bool HomeAtEnd = true, bool ReadCalibrationTargets = true, String BarcodeImage="", bool FailOnBarcode = true)
        {
            TraceHelper.WriteInfo("ControllerBase.LoadCartridge; Load Cartridge was called {0} {1} {2} {3}", EjectSupportPlate, ReadBarcode, HomeAtEnd, ReadCalibrationTargets);

            AskForBarcode = false;
            EventWaitHandle wh = new EventWaitHandle(false, EventResetMode.ManualReset);

            // Without a connection the method stops at once with LoadCartridgeError, before any
            // action is started and without calling EndAction.
            if (!ControllerCommunication.Connected)
            {
                _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeError;
                return;
            }

            try
            {
                string ActionName = "LoadCartridge";

                ActionEngine actionEngine = new ActionEngine(ActionName, ControllerMonitoring, ControllerLCD);

                // This first move runs before StartAction, so a failure here ends the action with
                // code 197 while no action banner has been shown yet. LastMoveResult keeps the
                // failing move type for callers.
                XFEMoveResultType MoveResult = PerformeMove(new MoveInfo(MotorAxis.X, MotorPosition.Input, false, false, false), false);
                LastMoveResult = MoveResult;
                if (MoveResult != XFEMoveResultType.Success)
                {
                    EndAction(false, 197);
                    RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(MoveResult), ClientAttentionRequest.RepeatOperation);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeFailure;
                    return;
                }

                // A cartridge is already present before loading
                if (DetectCartridge("O2", 0, 0, true, 5000))
                {
                    // This early return happens before StartAction, so no banner is shown and
                    // EndAction is not called; the flag still marks the cartridge as loaded.
                    _cartridgeWasLoaded = true;
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAlreadyLoaded;
                    return;
                }

                // Start the Load cartridge action with LCD and a progress bar
                StartAction(ActionName);

                // Display banner
                actionEngine.StartActionProgressMode("Load Cartridge", -1);

                // A tray check that does not return Success ends the action with code 97 and asks
                // the user to repeat the operation.
                XFEMoveResultType TrayMoveResult = CheckTrayContent(false);
                LastMoveResult = TrayMoveResult;
                if (TrayMoveResult != XFEMoveResultType.Success)
                {
                    EndAction(false, 97);
                    RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(TrayMoveResult), ClientAttentionRequest.RepeatOperation);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeFailure;
                    return;
                }

                if (ReadBarcode)
                {
                    XFELoadCartridgeResultType loadCartResult =
                        ReadCartridgeBarcode(ReadCalibrationTargets, RunningProtocolList);
                    // A barcode image is captured only when no cartridge barcode was read and a
                    // non-empty image path was given. The default empty BarcodeImage therefore
                    // skips the capture.
                    if ((ControllerBarcode.CurrentCartridgeBarcode.Length == 0) && (BarcodeImage.Length > 0))
                    {
                        TraceHelper.WriteError("ControllerBase.LoadCartridge; NO BARCODE - IMAGE CAPTURED at X = ", ControllerMotor.XMotorPositionValue.ToString());
                        ControllerBarcode.SnapBarcodeImage(BarcodeImage);
                    }
                    // FailOnBarcode decides whether a missing barcode stops the load. When it is
                    // false, FailedWithBarcodeNotFound falls through the switch below and loading
                    // continues. Any result other than Success or FailedWithBarcodeNotFound always
                    // ends the action with code 98.
                    if ((loadCartResult == XFELoadCartridgeResultType.FailedWithBarcodeNotFound) && FailOnBarcode)
                    {
                        EndAction(false, 98);
                        _lastCartridgeResult = loadCartResult;
                        return;
                    }
                    switch (loadCartResult)
                    {
                        case XFELoadCartridgeResultType.Success:
                        case XFELoadCartridgeResultType.FailedWithBarcodeNotFound:
                            break;
                        default:

                            EndAction(false, 98);
                            _lastCartridgeResult = loadCartResult;
                            return;

                    }

                    // The plate barcode is read only after the cartridge barcode result has been
                    // accepted.
                    ReadPlateBarcode(true);
                }

                // X moves Home and then First, with an instrument check after each move. The two
                // checks end with codes 40 and 45.
                ControllerMotor.XMotorPosition = MotorPosition.Home;

                if (MonitorInstrument(false) == true)
                {
                    EndAction(false, 40);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAborted;
                    return;
                }

                ControllerMotor.XMotorPosition = MotorPosition.First;

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; MonitorInstrument returned TRUE.");

                    EndAction(false, 45);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAborted;
                    return;
                }

                // The loaded flag is set right after Z moves Down. Any abort from here on still
                // leaves _cartridgeWasLoaded true.
                ControllerMotor.ZMotorPosition = MotorPosition.Down;

                _cartridgeWasLoaded = true;

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; MonitorInstrument returned TRUE.");

                    EndAction(false, 47);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAborted;
                    return;
                }

                // Here a true return from HomeAxis is treated as a homing error. It is recorded as
                // LoadCartridgeFailure rather than Aborted, with code 49.
                if (ControllerMotor.HomeAxis(MotorAxis.Z))
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; Home Z Error.");

                    EndAction(false, 49);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeFailure;
                    return;
                }

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; MonitorInstrument returned TRUE.");

                    EndAction(false, 40);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAborted;
                    return;
                }

                // Detection runs after Z homing, but the result is only acted on after the X Home,
                // X First and Z First moves below. Those moves therefore happen even when no
                // cartridge is found. The result is kept in CartridgeDetected for other callers.
                CartridgeDetected = DetectCartridge("O2", 0, 0, false, 5000);

                ControllerMotor.XMotorPosition = MotorPosition.Home;

                ControllerMotor.XMotorPosition = MotorPosition.First;
                ControllerMotor.ZMotorPosition = MotorPosition.First;

                // Check if the cartridge needs to be detected
                if (_useCartridgeDetection == true && CartridgeDetected == false)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; No Cartridge Detected.");

                    EndAction(false, 50);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeNoCartridgeFound;
                    return;
                }

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; MonitorInstrument returned TRUE.");

                    EndAction(false, 51);
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAborted;
                    return;
                }

                // With EjectSupportPlate false, X stays at First and only the last instrument
                // check runs.
                if (EjectSupportPlate)
                {
                    ControllerMotor.XMotorPosition = MotorPosition.InputExp;
                }

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; MonitorInstrument returned TRUE.");

                    EndAction(false, 52);
                    // A true result from this last check is recorded as LoadCartridgeMoveFailure
                    // rather than LoadCartridgeAborted, unlike the earlier checks.
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the action with code 53. Only an XFEApplicationException of
                // type MotionError maps to LoadCartridgeFailure; every other exception maps to
                // LoadCartridgeError.
                ControllerCommunication.PublishError("XFeControllerBase.LoadCartridge; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                EndAction(false, 53);
                if (ex is XFEApplicationException &&
                    ((XFEApplicationException)ex).XFEApplicationExceptionType == XFEApplicationExceptionType.MotionError)
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeFailure;
                else
                    _lastCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeError;

                return;
            }
            // Reached only when the try block finishes without returning, so Success is recorded
            // only after every step has passed.
            EndAction(true);

            _lastCartridgeResult=XFELoadCartridgeResultType.Success;
        }

        /// <summary>
        /// Takes an untyped argument and casts it to StripCartridgeInfo before the try block. A
        /// wrong type therefore throws InvalidCastException to the caller instead of ending the
        /// action. EndCurrentAction and ForceStop are cleared first so that a cancel or stop from
        /// an earlier action cannot end this one at once.
        /// </summary>
        public virtual void ExecuteStripCartridge(object Data)
        {
            StripCartridgeInfo info = (StripCartridgeInfo)Data;
            EndCurrentAction = false;
            ControllerMotor.ForceStop = false; // Clear previous force stop.
            TraceHelper.WriteInfo("ControllerBase.ExecuteStripCartridge; ExecuteStripCartridge was called");

            try
            {
                XFEStripCartridgeResultType Result = XFEStripCartridgeResultType.Success;
                // The utility-plate prompt result is stored in LastLoadPlateResult but does not
                // gate the unload that follows.
                if (info.AskForUtilityPlate)
                {
                    LastLoadPlateResult = PreLoadPlateOperation("Please put a utility plate on the thermal tray.", ClientAttentionRequest.PutUtilityPlateOnThermalTray);
                }

                // Passing false for CallEndAction leaves the action open on success so that this
                // method ends it after its own eject steps. info.EjectPlate is also passed
                // through, so StripCartridge itself may already move X to InputExp.
                Result = StripCartridge(info.EjectPlate, false);
                if ((Result != XFEStripCartridgeResultType.Success) && info.ReportErrors)
                {
                    // Error Box
                    if (info.NeedUser)
                    {
                        // Maps the strip result to a specific attention request. Results not
                        // listed, such as Aborted or UnexpectedError, leave None, so no dialog is
                        // shown, but the action still ends with code 100.
                        ClientAttentionRequest client2 = ClientAttentionRequest.None;
                        string ErrorMessage = XFEStripCartridgeResult.XFEStripCartridgeResultDescription(Result);
                        switch (Result)
                        {
                            case XFEStripCartridgeResultType.XFEStripCartridgeCommunicationError:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadCommunicationError;
                                break;

                            case XFEStripCartridgeResultType.XFEStripCartridgeDriveError:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadMotorError;
                                break;
                            case XFEStripCartridgeResultType.XFEStripCartridgeMoveError:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadMoveError;
                                break;
                            case XFEStripCartridgeResultType.XFEStripCartridgeHomingError:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadHomingError;
                                break;
                            case XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadNotRemoved;
                                break;
                            case XFEStripCartridgeResultType.XFEStripCartridgeCalibrationError:
                                client2 = ClientAttentionRequest.CustomMessageCartridgeUnloadCalibrationError;
                                break;
                        }
                        if (client2 != ClientAttentionRequest.None)
                        {
                            RequestDisplayError("Unload Cartridge Failure", ErrorMessage, client2);
                        }
                    }
                    EndAction(false, 100);
                }
                else if ((Result != XFEStripCartridgeResultType.Success) && !info.ReportErrors)
                {
                    // When errors are not to be reported, a failed strip ends the action with the
                    // same code 100 but shows no dialog.
                    EndAction(false, 100);
                }
                else
                {
                    if (info.EjectPlate == true)
                    {
                        // Drives X to InputExp and then waits for the user. The loop repeats while
                        // X does not report InputExp, for example when an opened door stopped the
                        // move and the user has since closed it. A cancel from the UI between the
                        // move and the prompt ends the action with code 101.
                        do
                        {
                            MoveInfo MoveInfoValue = new MoveInfo(MotorAxis.X, MotorPosition.InputExp, false, false, true);// Parameter 4 = true to avoid motor reset
                            ControllerMotor.XMotorPosition = MotorPosition.InputExp;

                            if (EndCurrentAction == true)
                            {
                                EndAction(false, 101);
                                return;// Support for canceling in UI
                            }

                            WaitForUserAction(info.Message, false, info.Request,"",true);
                        }
                        while (ControllerMotor.XMotorPosition != MotorPosition.InputExp);// Repeat if the door was opened but now closed.

                        ControllerMotor.ForceStop = false; // After user closed the door, clear previous force stop.
                        EndCurrentAction = false; // after user closes the door

                        // Home X
                        MoveInfo MoveInfoValue2 = new MoveInfo(MotorAxis.X, MotorPosition.Home, false, false, true);// Parameter 4 = true to avoid motor reset
                        // After the user responds, X returns Home. A cancel raised during that
                        // move ends the action with code 102.
                        ControllerMotor.XMotorPosition = MotorPosition.Home;


                        if (EndCurrentAction == true)
                        {
                            EndAction(false, 102);
                            return; // Support for canceling in  UI
                        }
                        else
                        {
                            // An extra Home move is made only when DoHomeIfAbort is set and
                            // DoorStatus is true.
                            if (info.DoHomeIfAbort && ControllerMonitoring.DoorStatus)
                            {
                                ControllerMotor.XMotorPosition = MotorPosition.Home; // Forces a Home at the end just in case the door was closed manually
                            }
                        }
                    }
                    EndAction(true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions end the action with code 5. No strip result is stored here beyond
                // what StripCartridge already recorded.
                ControllerCommunication.PublishError("XFeControllerBase.StripCart; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                EndAction(false, 5);

                return;
            }



        }

        /// <summary>
        /// Returns the outcome and also stores it in LastStripCartridgeResult. Every failure path
        /// calls EndAction(false, ...) whatever CallEndAction is; CallEndAction only controls the
        /// ending on success. The sequence is: X to First, Z Home then Down, release the gripper,
        /// pause, home Z, move X back to Input, confirm the cartridge is gone, reset the offset,
        /// and optionally eject.
        /// </summary>
        public virtual XFEStripCartridgeResultType StripCartridge(bool EjectCartridge= true, bool CallEndAction = true) // new method So it can be used in continuous scenarios.
        {
            TraceHelper.WriteInfo("ControllerBase.StripCartridge; StripCartridge was called");

            if (!ControllerCommunication.Connected)
            {
                EndAction(false, 1);
                // A missing connection is reported as a communication error, which the caller maps
                // to its communication error prompt.
                LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeCommunicationError;
                return LastStripCartridgeResult;
            }

            try
            {
                EventWaitHandle wh = new EventWaitHandle(false, EventResetMode.ManualReset);

                StartAction("StripCartridge");
                // Display banner
                ActionEngine actionEngine = new ActionEngine("StripCartridge", ControllerMonitoring, ControllerLCD);
                actionEngine.StartActionProgressMode("Unload Cartridge", -1);

                // X goes to First before Z moves Home and then Down. An instrument check follows
                // each of these moves, ending with codes 60, 61 and 61.
                ControllerMotor.XMotorPosition = MotorPosition.First;
                if (MonitorInstrument(false) == true) // false = don't re-focus eventproxies
                {
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; MonitorInstrument returned true.");

                    EndAction(false, 60);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                    return XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                }

                // Lower Cart
                ControllerMotor.ZMotorPosition = MotorPosition.Home;

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; MonitorInstrument returned true.");

                    EndAction(false, 61);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                    return XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                }

                ControllerMotor.ZMotorPosition = MotorPosition.Down;

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; MonitorInstrument returned true.");

                    EndAction(false, 61);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                    return XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                }

                // Hardware 2.0: Negate by software as well because sensors are written on as "0" in sensors logic.
                ControllerMonitoring.GripperStatus = false;

                // The handle is local and never set, so WaitOne always times out. This gives a
                // fixed one-second pause after the gripper is released and before Z is homed.
                wh.Reset();
                wh.WaitOne(1000);

                // As in LoadCartridge, a true return from HomeAxis is treated as a homing error,
                // with code 3.
                if (ControllerMotor.HomeAxis(MotorAxis.Z))
                {

                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; Home error.");

                    EndAction(false, 3);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeHomingError;
                    return XFEStripCartridgeResultType.XFEStripCartridgeHomingError;
                }

                ControllerMotor.XMotorPosition = MotorPosition.Input;
                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; MonitorInstrument returned true.");

                    // This abort reuses ending code 3, the same code as the homing error above.
                    EndAction(false, 3);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                    return XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                }

                // After X is back at Input, a cartridge that is still detected means it was not
                // removed from the gripper. This ends the action with code 99.
                CartridgeDetected = DetectCartridge("O2", 0, 0, false, 5000);
                if (CartridgeDetected)
                {
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; a cartridge is still detected.");

                    EndAction(false, 99);
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved;
                    return XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved;
                }

                // The cartridge offset is reset to zero only after the cartridge is confirmed
                // gone.
                ControllerMotor.CurrentCartridgeOffset = 0;

                // Eject Cartridge
                if (EjectCartridge)
                {
                    ControllerMotor.XMotorPosition = MotorPosition.InputExp;
                }

                if (MonitorInstrument(false) == true)
                {
                    EndAction(false, 64);
                    ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; MonitorInstrument returned true.");
                    LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                    return XFEStripCartridgeResultType.XFEStripCartridgeAborted;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the sequence ends the action with code 4 and is reported as
                // XFEStripCartridgeUnexpectedError.
                ControllerCommunication.PublishError("XFeControllerBase.StripCartridge; Exception Caught. Ending Assay  {0} {1}", ex.Message, ex.InnerException);
                EndAction(false, 4);
                LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeUnexpectedError;
                return XFEStripCartridgeResultType.XFEStripCartridgeUnexpectedError;
            }

            if (CallEndAction)
            {
                 EndAction(true);
            }

            LastStripCartridgeResult = XFEStripCartridgeResultType.Success;
            return XFEStripCartridgeResultType.Success;
        }

        #endregion
        #region Pre-calibration Methods
        // Pre Calibration Method
        public void ClearCalibration()
        {
            // Reset runs first and the two start LED values (O2 1000, pH 8000) are written after
            // it. SaveCalibrationSettings runs last so that it saves the new values.
            Calibration.Reset();

             InstrumentConfigurationData.Calibration.O2StartLEDValue = 1000;
            InstrumentConfigurationData.Calibration.pHStartLEDValue = 8000;
            InstrumentType.SaveCalibrationSettings();

        }


        /// <summary>
        /// Returns true when stopped early by a cancel or a failed instrument check, unless a
        /// protocol is running, in which case it throws WaitFailure or MixFailure instead. Returns
        /// false after all cycles finish. PreCalibrating stays true while the steps run and is
        /// cleared on every exit path that does not throw.
        /// </summary>
        public virtual bool ExecutePreCalibration(CalibrationInfo CalibData)
        {
            PreCalibrating = false;
            // Starts at zero and is updated only at the end of each full mix/wait cycle. With zero
            // cycles it stays zero.
            PreCalibrationDuration = TimeSpan.FromSeconds(0);

            long wTime;
            DateTime pStart = DateTime.Now;
            PreCalibrating = true;

            TraceHelper.WriteInfo("ControllerBase.RunCalibrate; Pre-Calibration steps");

            DateTime protocolNow = DateTime.Now;
            // Time elapsed since the protocol started, passed to the status item below.
            TimeSpan diff = protocolNow - _protocolStartTime;
            // Estimate Duration
            int MinutesDuration = _PreCalibrationStepsSettings.WaitAfterLoading +
                                  (_PreCalibrationStepsSettings.NumMixWaitCycles * (_PreCalibrationStepsSettings.WaitTime + _PreCalibrationStepsSettings.MixTime));

            // The estimate sums the initial wait and each cycle's wait and mix, adding the
            // adjustment when the configured target temperature is not 37. The total is then
            // divided by 60 with integer division. For example, 720 + 3 × (180 + 60) = 1440 gives
            // 24, and any remainder below 60 is dropped. The actual wait below checks the tray's
            // current target temperature instead of the configured one.
            if ( ConfigurationService.Get<double>(ConfigurationSetting.TemperatureTarget)!= 37)
            {
                MinutesDuration += PreCalibrationWaitAfterLoadingAdjustment;
               
            }
            
            MinutesDuration = MinutesDuration / 60;
            // In simulation mode the estimate is zero, matching the skipped waits and mixes.
            if (ControllerCommunication.SimulationMode)
            {
                MinutesDuration = 0;
            }

            // Announces the CalibrateSensors step with its elapsed time, start time, command
            // index, name and estimated minutes before any waiting begins.
            CControllerProtocolItemStatus s = new CControllerProtocolItemStatus(
                (int)ProtocolSubInstruction.CalibrateSensors,
                diff,
                protocolNow,
                CalibData.CalibrationCommandIndex,
                "PreCalibration", MinutesDuration);

            doControllerNextProtocolItem(s, true);

            // The initial wait uses the same adjustment rule as the estimate, but tests the tray's
            // current target temperature.
            wTime = _PreCalibrationStepsSettings.WaitAfterLoading;

            // Adjustment when temperature is not 37
            if (_controllerTemperature.CurrentTrayTargetTemperature != 37)
                wTime += PreCalibrationWaitAfterLoadingAdjustment;

            // A wait of zero or less skips this block and its cancel check. In simulation mode the
            // wait is skipped but the cancel flag is still checked.
            if (wTime > 0)
            {
                TraceHelper.WriteInfo("ControllerBase (RunCalibrate) Pre-Calibration Wait {0}", wTime);
                
                if (!ControllerCommunication.SimulationMode)
                {
                    Wait(wTime);
                }

                // On cancel, the step is marked "Command Aborted" only when the calibration is
                // added to the current assay. Inside a running protocol the method throws
                // WaitFailure; otherwise it returns true.
                if (EndCurrentAction == true)
                {
                    PreCalibrating = false;	// Kill the UI status circle activity

                    ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");

                    if (CalibData.AddToCurrentAssay == true)
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CalibrateSensors, "Command Aborted", -1);

                    if (RunningProtocol)
                    {
                        throw new XFEApplicationException("Wait Not completed", XFEApplicationExceptionType.WaitFailure);
                    }

                    return true;
                }
            }


            // Cycle the Mix/Wait steps
            for (int i = 0; i < _PreCalibrationStepsSettings.NumMixWaitCycles; i++)
            {
                wTime = _PreCalibrationStepsSettings.MixTime;
                TraceHelper.WriteInfo("ControllerBase.RunCalibrate; Pre-Calibration Mix {0}", wTime);

                if (!ControllerCommunication.SimulationMode)
                {
                    Mix(wTime);
                }

                // A true instrument check is reported as "Error", unlike the cancel paths, which
                // report "Command Aborted". Inside a protocol it throws MixFailure.
                if (MonitorInstrument(false) == true)
                {
                    PreCalibrating = false;	// Kill the UI status circle activity

                    ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");

                    if (CalibData.AddToCurrentAssay == true)
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CalibrateSensors, "Error", -1);

                    if (RunningProtocol)
                    {
                        throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
                    }

                    return true;
                }

                if (EndCurrentAction == true)
                {
                    PreCalibrating = false;	// Kill the UI status circle activity

                    ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");

                    // Because we're in a Mix state, make sure the motor is done before we return.
                    _controllerMotor.WaitWhileMoving(MotorAxis.Z);

                    if (CalibData.AddToCurrentAssay == true)
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CalibrateSensors, "Command Aborted", -1);

                    if (RunningProtocol)
                    {
                        throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
                    }

                    return true;
                }

                wTime = _PreCalibrationStepsSettings.WaitTime;

                TraceHelper.WriteInfo("ControllerBase.RunCalibrate; Pre-Calibration Wait {0}", wTime);

                if (!ControllerCommunication.SimulationMode)
                {
                    Wait(wTime);
                }

                if (EndCurrentAction == true)
                {
                    PreCalibrating = false;	// Kill the UI status circle activity

                    ControllerCommunication.PublishError("ControllerBase.RunCalibrate; End operation was asked");

                    if (CalibData.AddToCurrentAssay == true)
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.CalibrateSensors, "Command Aborted", -1);

                    if (RunningProtocol)
                    {
                        throw new XFEApplicationException("Wait Not completed", XFEApplicationExceptionType.WaitFailure);
                    }

                    return true;
                }

                // The duration is updated only after a full cycle completes, so it covers the time
                // up to the last completed cycle.
                DateTime pEnd = DateTime.Now;
                PreCalibrationDuration = pEnd - pStart;

            }

            PreCalibrating = false;
            // Completion is always reported as "Success", whether or not AddToCurrentAssay is set.
            // The false return tells callers the sequence ran to the end.
            doControllerProtocolItemCompleted(ProtocolSubInstruction.CalibrateSensors, "Success", -1);
            return false;
        }
        #endregion          
    }
}
