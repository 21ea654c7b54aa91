/*
 * Runs the controller's calibration and measurement sequences and the tray-content check that can
 * come before a run. ExecuteCalibrate drives the full calibration: it stamps metadata, then
 * optionally loads a cartridge and runs pre-calibration, moves the X then Z motors, and runs the
 * offset (autozero), coarse LED, fine LED (through ExecuteMeasure) and reference-gain steps.
 * ExecuteReferenceGainAdjust reads the reference diodes to pick a gain per well and reports each
 * reading through doCalibrationReferenceGainSearch. The methods share the Calibration object,
 * _currentAssay and the Calibrating flag. Calibrating decides whether ExecuteReferenceGainAdjust
 * closes the action itself. Each handled failure publishes an error, calls EndAction(false, code),
 * clears Calibrating, may raise a completion event and may throw.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Events;

namespace ControllerBase
{
    using XFE.Infrastructure.Instrument.Controller;
    using Xfe.Instrument.Controller.Enums;
    using Xfe.Instrument.Controller.Exceptions;

    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// The argument must be a CalibrationInfo, or the cast below throws. Each step that fails
        /// and is reported here ends the call: the action is closed with a step-specific EndAction
        /// code, an optional completion event is raised, and an exception is thrown only when
        /// ThrowError is set. With ThrowError false, the method simply returns.
        /// </summary>
        public virtual void ExecuteCalibrate(object BoardToCalibrate)
        {
            AssayHelper.ClearAssay(this._currentAssay);
            CalibrationInfo calibrateDescription = (CalibrationInfo)BoardToCalibrate;
            IList<string> analytesToCalibrate = calibrateDescription.AnalytesToCalibrate;
            // StartAction opens the "Calibrate" action, and each reported exit below closes it
            // with EndAction. Calibrating stays true until those exits clear it.
            StartAction("Calibrate");
            Calibrating = true;

            // Only the requested analytes have their flags reset. CalibrationDate is also the
            // experiment start time and the base of the CalibrationDuration computed at the end.
            Calibration.ResetFlags(analytesToCalibrate);
            Calibration.CalibrationDate = System.DateTime.Now;
            CurrentData.ExperimentStartTime = Calibration.CalibrationDate;
            CurrentData.InstrumentSerialNumber = this.InstrumentSerialNumber;

            // The cartridge identity is captured here, before the optional cartridge load further
            // down.
            Calibration.CartridgeBarcode = ControllerBarcode.CurrentCartridgeBarcode;
            Calibration.CartridgeType = ControllerBarcode.GetCartridgeType();
            Calibration.CartridgeSerial = ControllerBarcode.GetCartridgeSerial();
            Calibration.CartridgeLot = ControllerBarcode.GetCartridgeLot();
            Calibration.InstrumentSerial = InstrumentSerialNumber;

            bool useExtraTempFactor = false;
            double trayHeaterSetTemperature = ControllerTemperature.TrayHeaterSetTemperature;
            double saturationTimePerDegreeHigh = ConfigurationService.Get<double>(ConfigurationSetting.SaturationTimePerDegreeHigh); 
            // This is an exact comparison: a set point of 37.0 leaves Ksv temperature correction
            // off, while 36.9 or 30.0 turns it on.
            if (trayHeaterSetTemperature != 37.0)
            {
                useExtraTempFactor = true;
            }
            _currentAssay.AssayDataSet.O2DataModifiers.DoKsvTempCorrection = useExtraTempFactor;
            _currentAssay.AssayDataSet.EnvironmentDataModifiers.Temperature = trayHeaterSetTemperature;
            // TemperatureTolerance receives the configured SaturationTimePerDegreeHigh value
            // exactly as read.
            _currentAssay.AssayDataSet.EnvironmentDataModifiers.TemperatureTolerance = saturationTimePerDegreeHigh;

            // The assay records calibration method 2 when the new calibration is requested and 1
            // otherwise.
            if (calibrateDescription.UseNewCalibration == true)
            {
                _currentAssay.AssayDataSet.CalibrationMethod = 2;
            }
            else
            {
                _currentAssay.AssayDataSet.CalibrationMethod = 1;
            }

            // calStarTime is taken after the setup above. The durations in completion messages use
            // it, while the persisted CalibrationDuration uses CalibrationDate plus
            // PreCalibrationDuration.
            DateTime calStarTime = DateTime.Now;

            // In simulation mode, each requested analyte's LED target is written back with the
            // value GetLEDTarget returns for it.
            if (this.ControllerCommunication.SimulationMode == true)
            {
                foreach (string analyte in analytesToCalibrate)
                {
                    this.SetLEDTarget(analyte, this.GetLEDTarget(analyte));
                }
            }

            // All LEDs are switched off before any motion or calibration step.
            ControllerEO.AllLEDOff();

            // The cartridge load runs inside the Calibrate action, before pre-calibration. Only
            // ReadBarcode comes from the request; the other options are fixed.
            if (calibrateDescription.LoadCartridge)
            {
                LoadCartridgeInfo loadCartridgeDescription = new LoadCartridgeInfo(calibrateDescription.ReadBarcode, true, true, false,
                    "", ClientAttentionRequest.None, true, false, true, "", true);
                ExecuteLoadCartridge(loadCartridgeDescription);
            }

            // Because of short-circuit evaluation, ExecutePreCalibration runs only when
            // DoPreCalibration is set. A true result is treated as failure and reported as an
            // autozero failure, and no other step runs. Here the completion event depends on
            // RunningProtocol being false, not on AddToCurrentAssay, and the calibration is not
            // sent to the assay.
            if (calibrateDescription.DoPreCalibration == true && ExecutePreCalibration(calibrateDescription) == true)
            {
                EndAction(false);
                Calibrating = false;
                if (RunningProtocol == false)
                {
                    TimeSpan calDuration = DateTime.Now - calStarTime;
                    doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoZeroFailure, "Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false);
                }
                if (calibrateDescription.ThrowError == true)
                {
                    throw new XFEApplicationException("AutoZero failure", XFEApplicationExceptionType.AutoZeroFailure);
                }
            }
            else
            {
                // X moves first, then Z. MonitorInstrument(false) returning true is treated as a
                // problem after each move, and the two failures use distinct EndAction codes (10
                // and 11) so their origin can be told apart.
                ControllerMotor.XMotorPosition = MotorPosition.InCalibration;

                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("ControllerBase.Calibrate; MonitorInstrument returned true.");
                    EndAction(false, 10);
                    Calibrating = false;
                    TimeSpan calDuration = DateTime.Now - calStarTime;
                    // A completion event is raised only for runs that add to the current assay.
                    // Otherwise, the failure shows only through the published error and EndAction.
                    if (calibrateDescription.AddToCurrentAssay == true)
                    {
                        SendCalibrationToCurrentAssay(false);
                        doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoZeroFailure, "Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false);
                    }
                    if (calibrateDescription.ThrowError == true)
                    {
                        throw new XFEApplicationException("AutoZero failure", XFEApplicationExceptionType.AutoZeroFailure);
                    }
                }
                else
                {
                    // Z moves only after the X move passed its monitor check.
                    ControllerMotor.ZMotorPosition = MotorPosition.InCalibration;

                    if (MonitorInstrument(false) == true)
                    {
                        ControllerCommunication.PublishError("ControllerBase.Calibrate; MonitorInstrument returned true.");
                        EndAction(false, 11);
                        TimeSpan calDuration = DateTime.Now - calStarTime;
                        Calibrating = false;
                        if (calibrateDescription.AddToCurrentAssay == true)
                        {
                            SendCalibrationToCurrentAssay(false);
                            doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoZeroFailure, "Duration : " + calDuration.TotalMinutes.ToString("F2"), false);
                        }
                        if (calibrateDescription.ThrowError == true)
                        {
                            throw new XFEApplicationException("AutoZero failure", XFEApplicationExceptionType.AutoZeroFailure);
                        }
                    }
                    else
                    {
                        // calInitTime and progressTime, which is the time elapsed since
                        // _protocolStartTime, are captured once and reused by the offset and
                        // coarse items. progressTime is refreshed only before the fine step.
                        DateTime calInitTime = DateTime.Now;
                        TimeSpan progressTime = calInitTime - _protocolStartTime;
                        // There is a 50 ms pause before the first temperature read. If the read
                        // throws, the catch waits 50 ms and reads once more; a second failure is
                        // not caught here and leaves the method without EndAction and with
                        // Calibrating still true.
                        Thread.Sleep(50);
                        try
                        {
                            Calibration.Temperature = ControllerTemperature.CurrentSampleTrayTemperature;
                            if (calibrateDescription.AddToCurrentAssay == true)
                            {
                                _currentAssay.AssayDataSet.CalibrationStartTemperature = Calibration.Temperature;
                                _currentAssay.AssayDataSet.CalibrationValidityPercentage = CalibrationConfig.ValidityPercentage;
                                _currentAssay.AssayDataSet.CalibrationFinalValidityPercentage = CalibrationConfig.FinalValidityPercentage;
                                _currentAssay.AssayDataSet.CalibrationNumPoints = CalibrationConfig.NumCalibrationPoints;
                            }
                        }
                        catch (Exception e)
                        {
                            // The retry path copies only the start temperature to the assay, not
                            // the validity percentages or the point count.
                            Thread.Sleep(50);
                            Calibration.Temperature = ControllerTemperature.CurrentSampleTrayTemperature;
                            if (calibrateDescription.AddToCurrentAssay == true)
                            {
                                _currentAssay.AssayDataSet.CalibrationStartTemperature = Calibration.Temperature;
                            }
                        }

                        // The offset (autozero) step is skipped entirely when DoOffset is false.
                        if (calibrateDescription.DoOffset == true)
                        {
                            TraceHelper.WriteInfo("ControllerBase.Calibrate; DOING CALIBRATION OFFET");
                            // The flag marks the exception this block throws itself after a failed
                            // status. The catch then rethrows that exception unchanged, instead of
                            // reporting the failure a second time with another EndAction, another
                            // completion event and the AutoZeroException code replacing the
                            // engine's status.
                            bool autoZeroReported = false;
                            try
                            {
                                // The item count is channels per analyte times the number of
                                // available analytes, not requested ones. For example, 2 available
                                // analytes with 24 channels each give 48, even when only one
                                // analyte is being calibrated.
                                CControllerProtocolItemStatus itemSend = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.OffsetCalibrate, progressTime, calInitTime, _calibrationCommandIndex, "OffsetCalibrate", ControllerEO.NumChannelsPerAnalyte * ControllerEO.GetAvailableAnalytes().Count);
                                doControllerNextProtocolItem(itemSend);

                                AutoZeroCalibrationEngine.CreateDebugFile = CreateCalibrationDebugFile;

                                // DoAutozero receives a fresh tray temperature reading, the
                                // requested analytes and the request flags. Any code other than
                                // Success is forwarded unchanged to the completion event.
                                CalibrationCompletionCode EAutoZeroStatus = AutoZeroCalibrationEngine.DoAutozero(ControllerTemperature.CurrentSampleTrayTemperature, analytesToCalibrate, calibrateDescription.ManualOffsetCalibration, null, calibrateDescription.UseNewCalibration);

                                if (EAutoZeroStatus != CalibrationCompletionCode.Success)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Calibrate; Autozero returned an error {0}", EAutoZeroStatus);
                                    EndAction(false, 12);
                                    Calibrating = false;
                                    TimeSpan calDuration = DateTime.Now - calStarTime;

                                    if (calibrateDescription.AddToCurrentAssay == true)
                                    {
                                        SendCalibrationToCurrentAssay(false);
                                        doControllerCalibrationCompleted(false, EAutoZeroStatus, "Autozero returned an error. Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false);
                                    }
                                    if (calibrateDescription.ThrowError == true)
                                    {
                                        autoZeroReported = true;
                                        throw new XFEApplicationException("AutoZero failure", XFEApplicationExceptionType.AutoZeroFailure);
                                    }
                                    // With ThrowError false, returning here skips every later
                                    // step.
                                    return;
                                }
                            }
                            catch (Exception e)
                            {
                                if (autoZeroReported == true)
                                {
                                    throw;
                                }
                                // Any other exception is reported as
                                // ControllerFailure_AutoZeroException with EndAction code 13. This
                                // includes exceptions raised while posting the progress item or
                                // inside the engine.
                                ControllerCommunication.PublishError("ControllerBase.Calibrate; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                                EndAction(false, 13);
                                Calibrating = false;

                                TimeSpan calDuration = DateTime.Now - calStarTime;
                                if (calibrateDescription.AddToCurrentAssay == true)
                                {
                                    SendCalibrationToCurrentAssay(false);
                                    doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoZeroException, "Autozero Error thrown. Duration : " + calDuration.TotalMinutes.ToString("F2"), false);
                                }
                                if (calibrateDescription.ThrowError == true)
                                {
                                    throw new XFEApplicationException("AutoZero failure", XFEApplicationExceptionType.AutoZeroFailure);
                                }
                                return;
                            }

                            // The success notice is posted only when the try block finished
                            // without failing.
                            doControllerProtocolItemCompleted(ProtocolSubInstruction.OffsetCalibrate, "Success");
                        }

                        if (calibrateDescription.DoLed == true)
                        {
                            // This flag plays the same role for the LED block as autoZeroReported
                            // does for the offset block.
                            bool autoLedReported = false;
                            try
                            {
                                // The coarse item count is wells per analyte times the number of
                                // available analytes.
                                CControllerProtocolItemStatus itemSend = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.CoarseCalibrate, progressTime, calInitTime, _calibrationCommandIndex, "CoarseCalibrate", ControllerEO.NumWellsPerAnalyte * ControllerEO.GetAvailableAnalytes().Count);
                                doControllerNextProtocolItem(itemSend);

                                TraceHelper.WriteInfo("ControllerBase.Calibrate; DOING CALIBRATION LED");
                                AutoLEDCalibrationEngine.CreateDebugFile = _createCalibrationDebugFile;

                                // The engine's start LED values are seeded from the instrument
                                // configuration. Whatever the engine leaves in them is written
                                // back and saved before the status is checked, so the values
                                // persist even when AutoLED returns a failure code.
                                AutoLEDCalibrationEngine.O2StartDefault = this.InstrumentConfigurationData.Calibration.O2StartLEDValue;
                                AutoLEDCalibrationEngine.pHStartDefault = this.InstrumentConfigurationData.Calibration.pHStartLEDValue;

                                CalibrationCompletionCode EAutoLEDStatus = AutoLEDCalibrationEngine.DoAutoLED(analytesToCalibrate, calibrateDescription.ManualLEDCalibration, calibrateDescription.AcceptSaturation, calibrateDescription.UseNewCalibration);

                                this.InstrumentConfigurationData.Calibration.O2StartLEDValue = AutoLEDCalibrationEngine.O2StartDefault;
                                this.InstrumentConfigurationData.Calibration.pHStartLEDValue = AutoLEDCalibrationEngine.pHStartDefault;

                                this.InstrumentType.SaveCalibrationSettings();

                                if (EAutoLEDStatus != CalibrationCompletionCode.Success)
                                {
                                    ControllerCommunication.PublishError("ControllerBase.Calibrate; AutoLED returned an error");
                                    // The LED failure paths switch all LEDs off; the offset
                                    // failure paths do not.
                                    ControllerEO.AllLEDOff();
                                    EndAction(false, 14);
                                    Calibrating = false;
                                    TimeSpan calDuration = DateTime.Now - calStarTime;
                                    if (calibrateDescription.AddToCurrentAssay == true)
                                    {
                                        SendCalibrationToCurrentAssay(false);
                                        doControllerCalibrationCompleted(false, EAutoLEDStatus, "AutoLED returned an error. Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false);
                                    }
                                    if (calibrateDescription.ThrowError == true)
                                    {
                                        autoLedReported = true;
                                        throw new XFEApplicationException("AutoLED failure", XFEApplicationExceptionType.AutoLEDFailure);
                                    }
                                    return;
                                }
                            }
                            catch (Exception e)
                            {
                                if (autoLedReported == true)
                                {
                                    throw;
                                }
                                ControllerCommunication.PublishError("ControllerBase.Calibrate; AutoLED Error thrown");
                                ControllerEO.AllLEDOff();
                                EndAction(false, 15);
                                Calibrating = false;
                                TimeSpan calDuration = DateTime.Now - calStarTime;
                                if (calibrateDescription.AddToCurrentAssay == true)
                                {
                                    SendCalibrationToCurrentAssay(false);
                                    doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoLEDException, "AutoLED Error thrown. Duration : " + calDuration.TotalMinutes.ToString("F2"), false);
                                }
                                if (calibrateDescription.ThrowError == true)
                                {
                                    throw new XFEApplicationException("AutoLED failure", XFEApplicationExceptionType.AutoLEDFailure);
                                }
                                return;
                            }

                            doControllerProtocolItemCompleted(ProtocolSubInstruction.CoarseCalibrate, "Success");

                            //FINE LED Calibration
                            progressTime = DateTime.Now - _protocolStartTime;
                            // The fine step measures using the LED values from the coarse step.
                            // The new calibration uses a fixed 10 points plus extra flags, while
                            // the old one uses the configured NumCalibrationPoints; the 800 is the
                            // same in both.
                            MeasureInfo MeasureDescription;
                            if (calibrateDescription.UseNewCalibration)
                            {
                                MeasureDescription = new MeasureInfo(analytesToCalibrate, 10, 800, calibrateDescription.ManualLEDCalibration, true, true, true);
                            }
                            else
                            {
                                MeasureDescription = new MeasureInfo(analytesToCalibrate, CalibrationConfig.NumCalibrationPoints, 800, calibrateDescription.ManualLEDCalibration, true);
                            }

                            // The item count is MeasureDescription.Duration truncated to an int.
                            CControllerProtocolItemStatus itemSend2 = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.FineCalibrate, progressTime, DateTime.Now, _calibrationCommandIndex, "FineCalibrate", (int)MeasureDescription.Duration);
                            doControllerNextProtocolItem(itemSend2);
                            try
                            {
                                DateTime calFineStartTime = DateTime.Now;
                                // ExecuteMeasure opens and closes its own "Measure" action and
                                // catches its own exceptions. It rethrows only those that
                                // ReportInstrumentControlerAndApplicationExceptions does not
                                // handle, so a failure it handles does not reach this catch as an
                                // exception.
                                ExecuteMeasure(MeasureDescription);
                                // A problem the monitor reported during the measure fails the fine step.
                                if (MonitorInstrument(false) == true)
                                {
                                    throw new XFEApplicationException("MonitorInstrument returned true.", XFEApplicationExceptionType.MeasureFailure);
                                }
                                DateTime calFineEndTime = DateTime.Now;
                                // CalibFineDuration is set only when the fine step succeeds.
                                AutoLEDCalibrationEngine.CalibFineDuration = calFineEndTime - calFineStartTime;
                            }
                            catch (Exception e)
                            {
                                // There is no reported-flag here. The MeasureFailure thrown by the
                                // monitor check above lands in this catch too, and becomes
                                // ControllerFailure_AutoLEDFineException and, with ThrowError, an
                                // AutoLEDFailure.
                                ControllerCommunication.PublishError("XFeControllerBase.Calibrate; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                                TimeSpan calDuration = DateTime.Now - calStarTime;
                                ControllerEO.AllLEDOff();
                                EndAction(false, 16);
                                Calibrating = false;
                                if (calibrateDescription.AddToCurrentAssay == true)
                                {
                                    SendCalibrationToCurrentAssay(false);
                                    doControllerCalibrationCompleted(false, CalibrationCompletionCode.ControllerFailure_AutoLEDFineException, "DoMeasure Error thrown. Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false);
                                }
                                if (calibrateDescription.ThrowError == true)
                                {
                                    throw new XFEApplicationException("Fine AutoLED failure", XFEApplicationExceptionType.AutoLEDFailure);
                                }
                                return;
                            }

                            doControllerProtocolItemCompleted(ProtocolSubInstruction.FineCalibrate, "Success");
                        }

                        // LEDs are switched off before the gain step whether or not DoLed ran.
                        ControllerEO.AllLEDOff();

                        // The gain step always runs and has no catch, so an exception from
                        // ExecuteReferenceGainAdjust leaves without EndAction(false) or a
                        // completion event. Its progressTime is the fine-step value when DoLed
                        // ran, and the initial value otherwise.
                        CControllerProtocolItemStatus itemSend3 = new CControllerProtocolItemStatus((int)ProtocolSubInstruction.GainCalibrate, progressTime, DateTime.Now, _calibrationCommandIndex, "GainCalibrate", 0);
                        doControllerNextProtocolItem(itemSend3);
                        // Calibrating is still true at this point, so ExecuteReferenceGainAdjust
                        // leaves closing the action to this method.
                        ExecuteReferenceGainAdjust(calibrateDescription.AnalytesToCalibrate);
                        doControllerProtocolItemCompleted(ProtocolSubInstruction.GainCalibrate, "Success");

                        //============================= Recording Statistique information ==================================
                        TimeSpan CalibrationDuration = DateTime.Now - Calibration.CalibrationDate + PreCalibrationDuration;

                        // The duration counts from CalibrationDate and adds
                        // PreCalibrationDuration. For example, 20 minutes since the start plus 5
                        // minutes of pre-calibration stores 25. It is persisted only for runs that
                        // add to the current assay.
                        if (calibrateDescription.AddToCurrentAssay == true)
                        {
                            // Invariant culture keeps the decimal point fixed, so 12.5 minutes is
                            // written as "12.5" on any locale.
                            this._configurationService.Set(ConfigurationSetting.CalibrationDuration, CalibrationDuration.TotalMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
                            this._configurationService.SaveInstrumentConfigurationData();
                            //============================= Recording in current assay  ==================================

                            SendCalibrationToCurrentAssay(true);

                            // The end temperature uses the same single retry after 50 ms. A second
                            // failure propagates with Calibrating still true.
                            try
                            {
                                _currentAssay.AssayDataSet.CalibrationEndTemperature = ControllerTemperature.CurrentSampleTrayTemperature;
                            }
                            catch (Exception e)
                            {
                                Thread.Sleep(50);
                                _currentAssay.AssayDataSet.CalibrationEndTemperature = ControllerTemperature.CurrentSampleTrayTemperature;
                            }

                            TimeSpan calDuration = DateTime.Now - calStarTime;
                            // Only the success path passes the Calibration object with the event.
                            // A successful run that does not add to the assay raises no completion
                            // event.
                            doControllerCalibrationCompleted(true, CalibrationCompletionCode.Success, "Duration : " + calDuration.TotalMinutes.ToString("F2") + "min", false, Calibration);
                        }

                        // Calibrating is cleared before EndAction(true).
                        Calibrating = false;
                        EndAction(true);
                    }
                }
            }
        }

        /// <summary>
        /// Every well of each analyte needs an entry in Calibration's LEDValues, indexed row-major.
        /// Four passes run per analyte. The final gains and lit-minus-dark deltas are written into
        /// the calibration data. The action is ended here only when no calibration is running.
        /// </summary>
        public virtual void ExecuteReferenceGainAdjust(List<string> AnalytesToCalibrate)
        {
            // The event is never signaled, so each Reset followed by WaitOne(ms) acts as a fixed
            // delay of that many milliseconds.
            EventWaitHandle delayEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            ActionEngine actionEngine = new ActionEngine("Ref. Gain", ControllerMonitoring, ControllerLCD);
            int analyteCount = AnalytesToCalibrate.Count;
            // Each of the four passes advances progress once per row, so the total is analytes ×
            // rows × 4. For example, 2 analytes with 3 rows give 24 steps.
            int wellCount = (ControllerEO.NumRowsPerAnalyte * 4);
            actionEngine.StartActionProgressMode("Ref. Gain", analyteCount * wellCount);

            foreach (string analyte in AnalytesToCalibrate)
            {
                // All of this analyte's LEDs are switched off before any reading.
                ControllerEO.AllLEDOff(analyte);

                // gains is indexed by wellIndex. This works because values are appended in
                // row-then-column order, which matches row × columns + column.
                List<int> gains = new List<int>();
                List<int> newGains = new List<int>();

                BoardAddress board = ControllerEO.MapBoard(analyte);
                List<Int64> emitionsWithoutLight = new List<Int64>();
                for (int sensorRow = 0; sensorRow < ControllerEO.NumRowsPerAnalyte; sensorRow++)
                {
                    actionEngine.SetActionProgress();
                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);

                        ControllerEO.GetReferenceGain(board, sensorChannel);

                        emitionsWithoutLight.Add(ControllerEO.GetReferencePINDiodeData(board, sensorChannel));
                    }
                }
                // The second pass works one row at a time: it lights every well in the row at its
                // calibrated LED value, waits, then reads each well and turns it off.
                for (int sensorRow = 0; sensorRow < ControllerEO.NumRowsPerAnalyte; sensorRow++)
                {
                    actionEngine.SetActionProgress();
                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        //Turn on LED and set value.

                        IXfePoint2D point2D = ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);

                        // The well index is row-major. For example, row 1, column 2 with 6 columns
                        // gives index 8.
                        int wellIndex = sensorRow * ControllerEO.NumColumnsPerAnalyte + sensorCol;
                        ControllerEO.SetLEDValue(board, point2D.Row, point2D.Column, Calibration.GetCalibrationData(analyte).LEDValues[wellIndex]);
                        ControllerEO.SetLEDStatus(board, point2D.Row, point2D.Column, true);
                    }

                    //Wait for the LED ON

                    delayEvent.Reset();
                    // The wait gives the row's LEDs 800 ms before the readings are taken.
                    delayEvent.WaitOne(800);

                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        IXfePoint2D point2D = ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);
                        int currentGain = ControllerEO.GetReferenceGain(board, sensorChannel);

                        int wellIndex = sensorRow * ControllerEO.NumColumnsPerAnalyte + sensorCol;

                        //Read the emission and turn off the LED

                        Int64 emission = ControllerEO.GetReferencePINDiodeData(board, sensorChannel);
                        ControllerEO.SetLEDStatus(board, point2D.Row, point2D.Column, false);

                        //Calculate the new gain
                        double diff = ((double)(emission - 32768)) / ((double)currentGain);
                        // The reading above 32768, divided by the current gain, turns into a
                        // candidate gain. For example, emission 43884 at gain 2 gives diff 5558,
                        // and 22232 / 5558 gives 4.0, which falls in [4, 8) and selects gain 4.
                        // The ladder keeps the power of two at or below the candidate, capped at
                        // 64. An emission of exactly 32768 gives an infinite candidate and
                        // therefore 64.
                        double newCalculatedGain = 22232.0 / (diff);

                        //Adding some info for the calibration.Gain and find the best fitted gain.

                        if (newCalculatedGain >= 2.0 && newCalculatedGain < 4.0)
                        {
                            gains.Add(2);
                            newGains.Add(4);
                        }
                        else if (newCalculatedGain >= 4.0 && newCalculatedGain < 8.0)
                        {
                            gains.Add(4);
                            newGains.Add(8);
                        }
                        else if (newCalculatedGain >= 8.0 && newCalculatedGain < 16.0)
                        {
                            gains.Add(8);
                            newGains.Add(16);
                        }
                        else if (newCalculatedGain >= 16.0 && newCalculatedGain < 32.0)
                        {
                            gains.Add(16);
                            newGains.Add(32);
                        }
                        else if (newCalculatedGain >= 32.0 && newCalculatedGain < 64.0)
                        {
                            gains.Add(32);
                            newGains.Add(64);
                        }
                        else if (newCalculatedGain >= 64.0)
                        {
                            gains.Add(64);
                            newGains.Add(64);
                        }
                        else
                        {
                            // This branch catches candidates below 2, including negative ones from
                            // emissions under 32768, and NaN, since every comparison with NaN
                            // fails.
                            gains.Add(1);
                            newGains.Add(2);
                        }

                        // Search readings are published with Bad quality, and the well index is
                        // passed as the channel.
                        doCalibrationReferenceGainSearch(analyte, wellIndex, currentGain, (int)emission, false);
                    }
                }

                emitionsWithoutLight.Clear();

                ControllerEO.AllLEDOff(analyte);

                // The third pass keeps the LEDs off, applies each well's chosen gain, waits 400 ms
                // and reads the dark baseline at that gain. It refills emitionsWithoutLight in
                // row-major order.
                for (int sensorRow = 0; sensorRow < ControllerEO.NumRowsPerAnalyte; sensorRow++)
                {
                    actionEngine.SetActionProgress();
                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);
                        int wellIndex = sensorRow * ControllerEO.NumColumnsPerAnalyte + sensorCol;

                        ControllerEO.SetReferenceGain(board, sensorChannel, gains[wellIndex]);
                        delayEvent.Reset();
                        delayEvent.WaitOne(400);
                        emitionsWithoutLight.Add(ControllerEO.GetReferencePINDiodeData(board, sensorChannel));
                    }
                }

                // The fourth pass reapplies the chosen gain, lights the row at its calibrated LED
                // values and takes the lit reading.
                for (int sensorRow = 0; sensorRow < ControllerEO.NumRowsPerAnalyte; sensorRow++)
                {
                    actionEngine.SetActionProgress();
                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        //Turn on LED and set value.

                        IXfePoint2D point2D = ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);
                        int wellIndex = sensorRow * ControllerEO.NumColumnsPerAnalyte + sensorCol;

                        ControllerEO.SetReferenceGain(board, sensorChannel, gains[wellIndex]);
                        ControllerEO.SetLEDValue(board, point2D.Row, point2D.Column, Calibration.GetCalibrationData(analyte).LEDValues[wellIndex]);
                        ControllerEO.SetLEDStatus(board, point2D.Row, point2D.Column, true);
                    }

                    //Wait for the LED ON

                    delayEvent.Reset();
                    delayEvent.WaitOne(800);

                    for (int sensorCol = 0; sensorCol < ControllerEO.NumColumnsPerAnalyte; sensorCol++)
                    {
                        IXfePoint2D point2D = ControllerEO.MapAnalyteOnBoard(analyte, sensorRow, sensorCol);
                        int sensorChannel = ControllerEO.MapChannelOnBoard(analyte, sensorRow, sensorCol);
                        int wellIndex = sensorRow * ControllerEO.NumColumnsPerAnalyte + sensorCol;

                        //Read the emission and turn off the LED

                        Int64 emission = ControllerEO.GetReferencePINDiodeData(board, sensorChannel);
                        ControllerEO.SetLEDStatus(board, point2D.Row, point2D.Column, false);

                        // The final reading is published with Good quality and the chosen gain.
                        doCalibrationReferenceGainSearch(analyte, wellIndex, gains[wellIndex], (int)emission, true);

                        // The delta is the lit reading minus the dark baseline at the same gain,
                        // truncated to an int. For example, 50000 − 33000 gives 17000.
                        Calibration.GetCalibrationData(analyte).InitialReferenceDeltas[wellIndex] = (int)(emission - emitionsWithoutLight[wellIndex]);
                        Calibration.GetCalibrationData(analyte).GainValues[wellIndex] = gains[wellIndex];

                        if (CreateCalibrationDebugFile)
                        {
                            TraceHelper.WriteInfo("ExecuteReferenceGainAdjust " + analyte + " gain for well : " + wellIndex.ToString() + " is : " + gains[wellIndex].ToString());
                        }
                    }
                }

                ControllerEO.AllLEDOff(analyte);
            }
            // Inside ExecuteCalibrate, Calibrating is true, so the calling method closes the
            // action instead.
            if (Calibrating == false)
            {
                EndAction(true);
            }
        }

        /// <summary>
        /// Logs the reading and publishes it on CalibrationEvent_BG as a ReferenceGain step.
        /// Success maps to Good or Bad quality, Gain goes to SetValue and Emission to OutputValue.
        /// The callers here pass the well index as Channel.
        /// </summary>
        public void doCalibrationReferenceGainSearch(string Analyte, int Channel, int Gain, int Emission, bool Success)
        {
            TraceHelper.WriteDebug("ControllerXFe.doCalibrationReferenceGainSearch; Reference seartch {0} {1} {2} {3} {4}", Analyte, Channel.ToString(), Gain.ToString(), Emission.ToString(), Success.ToString());

            var evt = EventAggregator.GetEvent<CalibrationEvent_BG>();
            CalibrationQuality quality;

            if (Success)
            {
                quality = CalibrationQuality.Good;
            }
            else
            {
                quality = CalibrationQuality.Bad;
            }
            evt.Publish(new CalibrationEventData() { Step = CalibrationStep.ReferenceGain, Analyte = Analyte, Channel = Channel, Quality = quality, SetValue = Gain, OutputValue = Emission });
        }

        /// <summary>
        /// The argument must be a MeasureInfo. Failed motor checks end the action with codes 66 or
        /// 67 and return without throwing. An exception ends the action with code 5, switches LEDs
        /// off, reports it, and is rethrown only when
        /// ReportInstrumentControlerAndApplicationExceptions does not handle it.
        /// </summary>
        public virtual void ExecuteMeasure(object MeasureDataObject)
        {
            try
            {
                StartAction("Measure");
                MeasureInfo MeasureData = (MeasureInfo)MeasureDataObject;

                ControllerMotor.XMotorPosition = MotorPosition.InCalibration;
                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("ControllerBase.Measure; MonitorInstrument returned true.");
                    EndAction(false, 66);
                    return;
                }
                ControllerMotor.ZMotorPosition = MotorPosition.InCalibration;
                if (MonitorInstrument(false) == true)
                {
                    ControllerCommunication.PublishError("ControllerBase.Measure; MonitorInstrument returned true.");
                    EndAction(false, 67);
                    return;
                }
                // Measure2 is chosen only when both UseNewCalibration and Calibration are set;
                // every other combination uses Measure.
                if (MeasureData.UseNewCalibration && MeasureData.Calibration)
                {
                    Measure2(MeasureData);
                }
                else
                {
                    Measure(MeasureData);
                }
                // The bool returned by Measure or Measure2 is not inspected, so EndAction(true)
                // follows either result. ExecuteCalibrate runs its own MonitorInstrument check
                // after this returns.
                this.EndAction(true);
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase.Measure; Exception Caught. Ending Assay  {0} {1}", e.Message, e.InnerException);
                EndAction(false, 5);
                bool exceptionHandled = ReportInstrumentControlerAndApplicationExceptions(e);
                ControllerEO.AllLEDOff();
                ReportLocalApplicationException("Measure failure (Measure)", XFEApplicationExceptionType.MeasureFailure);
                if (!exceptionHandled)
                {
                    throw e;
                }
            }
        }

        /// <summary>
        /// Moves X to the calibration position, then Z to the measurement position, checking
        /// MonitorInstrument after each move. A true result means a check flagged a problem and
        /// EndAction(false, 80 or 81) has already been called; false means both moves passed.
        /// </summary>
        public virtual bool Measure(MeasureInfo MeasureData)
        {
            _controllerMotor.XMotorPosition = MotorPosition.InCalibration;
            if (MonitorInstrument(false) == true)
            {
                this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                EndAction(false, 80);
                return true;
            }
            _controllerMotor.ZMotorPosition = MotorPosition.InMeasurement;
            if (MonitorInstrument(false) == true)
            {
                this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                EndAction(false, 81);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same motor sequence, return meaning and EndAction codes as Measure.
        /// </summary>
        public virtual bool Measure2(MeasureInfo MeasureData)
        {
            _controllerMotor.XMotorPosition = MotorPosition.InCalibration;
            if (MonitorInstrument(false) == true)
            {
                this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                EndAction(false, 80);
                return true;
            }
            _controllerMotor.ZMotorPosition = MotorPosition.InMeasurement;
            if (MonitorInstrument(false) == true)
            {
                this.ControllerCommunication.PublishError("ControllerBase.Wait; MonitorInstrument returned true.");
                EndAction(false, 81);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks are done only when the barcode reader is connected. Without it, the method
        /// returns Success without moving the tray.
        /// </summary>
        public XFEMoveResultType CheckTrayContent(bool CheckPlate = false)
        {
            // Checks run in order: move X to the analyzer position, check for cancellation, check
            // the plate, then check the cartridge. The first non-success result is returned.
            try
            {
                if (ControllerBarcode.Connected)
                {
                    MoveInfo moveToQSensor = new MoveInfo(MotorAxis.X, MotorPosition.InAnalyzerPosition);

                    // A failed move's result is returned unchanged.
                    XFEMoveResultType resultType = PerformeMove(moveToQSensor, false);
                    if (resultType != XFEMoveResultType.Success)
                    {
                        return resultType;
                    }

                    // Cancellation is checked after the move, so a cancelled request leaves the
                    // tray where the move put it.
                    if (EndCurrentAction)
                    {
                        return XFEMoveResultType.ActionCanceled;
                    }

                    if (CheckPlate)
                    {
                        string newPlateBarcode = ControllerBarcode.ReadPlateBarcode();
                        // An empty plate barcode skips the plate checks without an error.
                        if (newPlateBarcode.Length > 0)
                        {
                            string plateType = ControllerBarcode.GetPlateType();
                            if (!ValidPlateType(plateType))
                            {
                                // On either plate error, the tray returns to the calibration
                                // position and ActionCanBeRetried is set.
                                ControllerMotor.XMotorPosition = MotorPosition.InCalibration;
                                ActionCanBeRetried = true;
                                ControllerCommunication.PublishError("ControllerBase(CheckTrayContent) The plate type is not found.");
                                return XFEMoveResultType.PlateTypeCouldNotBeFound;
                            }

                            if (!IsPlateCompatible(plateType))
                            {
                                ControllerMotor.XMotorPosition = MotorPosition.InCalibration;
                                ActionCanBeRetried = true;
                                ControllerCommunication.PublishError("ControllerBase(CheckTrayContent) The plate type is not Compatible.");
                                return XFEMoveResultType.ErrorIncompatiblePlate;
                            }
                            // The height offset and the AKOS plate information are applied only
                            // after both plate checks pass.
                            ControllerMotor.CurrentPlateHeightOffset = HeightOffsetFromPlate(plateType);
                            TraceHelper.WriteInfo("ControllerBase Offset from plate is : " + ControllerMotor.CurrentPlateHeightOffset.ToString());
                            AKOSPlateInfoFromType(plateType);
                        }
                    }

                    if (CartridgeDetected == true)
                    {
                        string newBarcode = ControllerBarcode.ReadCartridgeBarcode(true, true);
                        // In simulation the barcode is still read but then forced empty, so the
                        // already-loaded check never triggers.
                        if (SimulationMode == true)
                        {
                            newBarcode = "";
                        }

                        if (newBarcode.Length > 0)
                        {
                            // A cartridge barcode means a cartridge is already loaded: the tray
                            // moves to ClosedToLoading, the tray monitor status is raised and the
                            // action is marked retryable.
                            ControllerMotor.XMotorPosition = MotorPosition.ClosedToLoading;
                            XFETrayMonitor.SetStatus(DeviceStatusChangeEventType.Tray_CartridgeAlreadyLoaded, true, true, "Cartridge Already Loaded");
                            ActionCanBeRetried = true;
                            ControllerCommunication.PublishError("ControllerBase(CheckTrayContent) A Cartridge is already loaded.");
                            return XFEMoveResultType.CartridgeAlreadyLoaded;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ControllerCommunication.PublishError("ControllerBase Exception Caught in CheckTrayContent. Ending Assay  {0} {1}", e.Message, e.InnerException);

                // Both reads query the X axis. The tray codes are tested first against the first
                // read, so the X-motor codes are returned only when the second read reports a
                // condition the first did not. Any other status gives ErrorUnknown.
                MotorStatus motorStatus = ControllerMotor.GetMotorStatus(MotorAxis.X);
                MotorStatus motorStatus1 = ControllerMotor.GetMotorStatus(MotorAxis.X);
                if (motorStatus == MotorStatus.StallDetected)
                {
                    return XFEMoveResultType.ErrorTrayStallDetected;
                }
                if (motorStatus == MotorStatus.ObstacleDetected)
                {
                    return XFEMoveResultType.ErrorTrayObstacleDetected;
                }
                if (motorStatus1 == MotorStatus.StallDetected)
                {
                    return XFEMoveResultType.ErrorXMotorStallDetected;
                }
                if (motorStatus1 == MotorStatus.ObstacleDetected)
                {
                    return XFEMoveResultType.ErrorXMotorObstacleDetected;
                }
                return XFEMoveResultType.ErrorUnknown;
            }
            return XFEMoveResultType.Success;
        }
    }
}
