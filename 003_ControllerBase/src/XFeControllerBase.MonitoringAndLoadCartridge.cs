// @formatter:off
namespace ControllerBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using Xfe.Instrument.Controller.Exceptions;
    using Xfe.Instrument.Controller.Enums;
    using XFE.Client.Domain;
    using XFE.Client.Domain.Assay;
    using XFE.Client.Domain.Assay.Data;
    using XFE.Infrastructure.Diagnostics;
    using XFE.Infrastructure.Events;
    using XFE.Infrastructure.Exceptions;
    using XFE.Infrastructure.Helpers;
    using XFE.Infrastructure.Instrument.Controller;
    using XFE.Infrastructure.Interfaces;
// @formatter:on

    public abstract partial class XFeControllerBase
    {
        /// <summary>
        /// Returns false while the door or cover is open, and true without measuring when cartridge
        /// detection is off. Otherwise it reads the high-gain PIN diode on each selected channel
        /// and compares it with AutoZeroCalibrationEngine.TargetEmission. Example: with a target of
        /// 1000, a reading of 1050 gives |50| * 100 / 1000 = 5%, which is above the 4% limit and
        /// marks the autozero as invalid. When DoAutoZero is set, an invalid autozero is redone,
        /// and the return value then reflects whether that run succeeded.
        /// </summary>
        public bool CheckCurrentAutozero(bool DoAutoZero = true, List<string> Analytes = null, List<int> ChannelList = null)
        {
            var usePd = true;
            const double PossibleDriftPrecent = 4.0;
            if (ControllerMonitoring.DoorStatus || ControllerMonitoring.CoverStatus)
                return false;
            if (!UseCartridgeDetection)
                return true;
            // A null channel list means every channel, 0 to NumChannelsPerAnalyte - 1. With 3
            // channels per analyte this gives [0, 1, 2].
            if (ChannelList == null)
            {
                ChannelList = new List<int>();
                for (int i = 0; i < ControllerEO.NumChannelsPerAnalyte; i++) ChannelList.Add(i);
            }

            // A null analyte list means every analyte the optics board reports as available.
            if (Analytes == null)
                Analytes = ControllerEO.GetAvailableAnalytes();
            // deltaPd is declared outside the loops so the audit message below can report the
            // deviation last computed.
            double deltaPd = 0;
            foreach (var analyte in Analytes)
            {
                // The board number depends only on the analyte, so it is looked up once per
                // analyte. The logical channel index still has to be mapped onto the board for
                // each channel.
                var nn = ControllerEO.MapBoard(analyte);
                foreach (var ch in ChannelList)
                {
                    var chan = ControllerEO.MapChannelOnBoard(analyte, ch);
                    deltaPd = Math.Abs(ControllerEO.GetHighGainPINDiodeData(nn, chan) - AutoZeroCalibrationEngine.TargetEmission) *
                              100.0 /
                              AutoZeroCalibrationEngine.TargetEmission;
                    if (deltaPd > PossibleDriftPrecent)
                    {
                        usePd = false;
                        // This break leaves only the channel loop for the current analyte. The
                        // remaining analytes are still measured.
                        break;
                    }
                }
            }

            // The field records the state before any recalibration, so it keeps false even if the
            // automatic autozero below succeeds.
            _initialAutozeroValid = usePd;
            if (!usePd)
            {
                _controllerCommunication.AddEntryToAuditLog(AuditLogEntryType.ClientAction, "Initial autozero is invalid by: " + deltaPd + "%");
            }
            // Both operands are plain bools, so the non-short-circuit & gives the same result as
            // &&.
            if ((!usePd) & (DoAutoZero))
            {
                _controllerCommunication.AddEntryToAuditLog(AuditLogEntryType.ClientAction, "Doing an automatic autozero. ");
                // Wall-clock time is taken around the autozero only to trace how many seconds it
                // ran.
                var beforeAutozeroTime = DateTime.Now;
                // The autozero uses the current sample tray temperature and the same analytes and
                // channels that were checked, so only the channels just measured are recalibrated.
                var retresult = AutoZeroCalibrationEngine.DoAutozero(ControllerTemperature.CurrentSampleTrayTemperature, Analytes, false, ChannelList, true);
                var autoZeroRunTime = DateTime.Now - beforeAutozeroTime;
                TraceHelper.WriteInfo("ControllerBase.CheckCurrentAutozero; Autozero time {0}", autoZeroRunTime.TotalSeconds);
                // A failed autozero leaves usePd false; a successful one sets it back to true,
                // so the caller sees true after a successful recalibration.
                if (retresult != CalibrationCompletionCode.Success)
                {
                    usePd = false;
                }
                else
                {
                    usePd = true;
                }

                _controllerCommunication.AddEntryToAuditLog(AuditLogEntryType.ClientAction, "The autozero result is : " + retresult);
            }

            return usePd;
        }

        /// <summary>
        /// This base version only checks its arguments and throws. It does nothing when they are
        /// valid, so overrides must do the actual LED switching and may call this first for the
        /// checks.
        /// </summary>
        public virtual void SetAcqLEDStatus(string AnalyteName, int Acq, bool Status)
        {
            if (!ControllerCommunication.Connected)
            {
                throw new XFEApplicationException("No Connection (SetAcqLEDStatus)",
                    XFEApplicationExceptionType.NoConnection);
            }

            // Only the upper bound is enforced. Acq values 0 to 7 pass, and negative values are
            // not rejected here.
            if (Acq >= 8)
            {
                throw new XFEApplicationException("Invalid Parameters (SetAcqLEDStatus)",
                    XFEApplicationExceptionType.InvalidParameters);
            }
        }

        /// <summary>
        /// Forwards one step of a calibration LED search to listeners of
        /// CalibrationLEDSearchEvent_BG. Position is published as SearchPosition, and the values
        /// are passed on unchanged.
        /// </summary>
        public void doCalibrationLEDSearch(string Analyte, int LED, long Power, long Emission, long Reference,
            int Position, int Type)
        {
            EventAggregator.GetEvent<CalibrationLEDSearchEvent_BG>().Publish(new CalibrationLEDSearchEventData()
            {
                Analyte = Analyte,
                LEDIndex = LED,
                Power = Power,
                Emission = Emission,
                Reference = Reference,
                SearchPosition = Position,
                Type = Type
            });
        }


        /// <summary>
        /// Computes the gain for one well from the pH calibration of the current assay. The value
        /// is the cubic C1*e^3 + C2*e^2 + C3*e + C4, where e is that well's calibration emission.
        /// It is multiplied by the temperature correction factor when that correction is enabled.
        /// It throws ArgumentException when the assay has no pH calibration.
        /// </summary>
        public double CalculatepHWellGain(int wellIndex)
        {
            const string pHAnalyteName = "pH";
            if (!_currentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.ContainsKey(pHAnalyteName))
                throw new ArgumentException("Missing analyte", nameof(_currentAssay));
            var pHCal = _currentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[pHAnalyteName];
            // Wells are numbered row by row. On a plate with 12 columns, well 25 gives row 25 / 12
            // = 2 and column 25 % 12 = 1.
            var rowIndex = wellIndex / _currentAssay.Plate.ColumnCount;
            var colIndex = wellIndex % _currentAssay.Plate.ColumnCount;
            var emission = pHCal.CalibrationEmissionValues[rowIndex][colIndex];
            var C1 = pHCal.GainEquation.C1;
            var C2 = pHCal.GainEquation.C2;
            var C3 = pHCal.GainEquation.C3;
            var C4 = pHCal.GainEquation.C4;
            var gain = ((C1 * Math.Pow(emission, 3)) +
                        (C2 * Math.Pow(emission, 2)) +
                        (C3 * emission) +
                        C4);
            if (_currentAssay.AssayDataSet.pHDataModifiers.DoTemperatureGainCorrection)
            {
                gain = gain * _currentAssay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection;
            }

            return gain;
        }

        /// <summary>
        /// Decides whether a cartridge is present by comparing the diode reading with one LED off
        /// against the reading with that LED on. It returns false when detection is disabled. Each
        /// early exit returns the previous CartridgeDetected value without measuring. Row and
        /// Column are indices within the analyte and are mapped to a board LED and a diode channel.
        /// </summary>
        public virtual bool DetectCartridge(string Analyte = "O2", int Row = 0, int Column = 0, bool CheckAutozero = false,
            int LEDPower =
                5000)
        {
            var detected = false;
            TraceHelper.WriteInfo("ControllerBase.DetectCartridge; Detect Cartridge was called");
            if (!UseCartridgeDetection)
                return false;
            // The measurement is only taken with Z at Home. In any other position, the motor
            // status and raw position are traced, and the last known result is returned.
            if (ControllerMotor.ZMotorPosition != MotorPosition.Home)
            {
                var ms = ControllerMotor.GetMotorStatus(MotorAxis.Z);
                var pos = ControllerMotor.ZMotorPositionValue;
                TraceHelper.WriteError("ControllerBase.DetectCartridge; Z not at home {0} {1} {2} {3}",
                    ControllerMotor.ZMotorPosition, ControllerMotor.ZMotorPositionValue, ms.ToString(), pos.ToString());
                return CartridgeDetected;
            }
            // Only the upper bounds are checked. Rows and columns are taken as zero-based.
            if ((Row >= ControllerEO.NumRowsPerAnalyte) || (Column >= ControllerEO.NumColumnsPerAnalyte))
            {
                TraceHelper.WriteError("ControllerBase.DetectCartridge; Invalid Row Or Column {0} {1}", Row, Column);
                return CartridgeDetected;
            }

            if (!ControllerEO.GetAvailableAnalytes().Contains(Analyte))
            {
                TraceHelper.WriteError("ControllerBase.DetectCartridge; Invalid Analyte {0} ", Analyte);
                return CartridgeDetected;
            }

            var analytes = new List<string> { Analyte };
            var channels = new List<int> { 0 };
            var point = ControllerEO.MapAnalyteOnBoard(Analyte, Row, Column);
            var Position = point.Row;
            var Probe = point.Column;
            var Channel = ControllerEO.MapChannelOnBoard(Analyte, Row, Column);
            var Board = ControllerEO.MapBoard(Analyte);
            // All LEDs are switched off first so that the dark reading below contains no light
            // from another LED.
            ControllerEO.AllLEDOff();
            // The handle is never signaled, so each WaitOne(800) acts as an 800 ms pause to let
            // the optics settle before a reading.
            var resetEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            resetEvent.Reset();
            resetEvent.WaitOne(800);

            var PDOff = ControllerEO.GetHighGainPINDiodeData(Board, Channel);
            // The LED's current drive value is saved so it can be restored once the measurement is
            // done.
            var ledValue = ControllerEO.GetLEDValue(Board, Position, Probe);
            ControllerEO.SetLEDValue(Board, Position, Probe, LEDPower);
            ControllerEO.SetLEDStatus(Board, Position, Probe, true);
            resetEvent.Reset();
            resetEvent.WaitOne(800);
            var PDOn = ControllerEO.GetHighGainPINDiodeData(Board, Channel);
            _cartridgeDetectionON = PDOn;
            // When the lit reading equals 65535, the LED is driven again at half of LEDPower. With
            // the default of 5000 this is 2500, and the lit reading is taken again.
            if (PDOn == 65535)
            {
                ControllerEO.SetLEDValue(Board, Position, Probe, LEDPower / 2);
                ControllerEO.SetLEDStatus(Board, Position, Probe, true);
                resetEvent.Reset();
                resetEvent.WaitOne(800);
                PDOn = ControllerEO.GetHighGainPINDiodeData(Board, Channel);
                _cartridgeDetectionON = PDOn;
            }

            // The LED is switched off and its saved drive value restored before the result is
            // judged, so detection leaves the LED as it was found.
            ControllerEO.SetLEDStatus(Board, Position, Probe, false);
            ControllerEO.SetLEDValue(Board, Position, Probe, ledValue);
            // The rise is expressed as a percentage of the dark reading. Example: off 1000 and on
            // 2500 give 150%, which counts as detected. On 2100 gives 110%, which does not.
            var prec = ((double)(PDOn - PDOff)) / ((double)PDOff) * 100.0;
            if (prec > 120)
            {
                detected = true;
            }
            _cartridgeDetectionOFF = PDOff;
            _cartridgeDetectionON = PDOn;
            // The probes monitor is told only when the detection result changes, not on every
            // call.
            if (CartridgeDetected != detected)
            {
                CartridgeDetected = detected;
                XFEProbesMonitor.SetCartridgeStatus(CartridgeDetected);
            }

            TraceHelper.WriteInfo("ControllerBase.DetectCartridge; OFF = {0} ON = {1} PRCT = {2} Detection = {3} Power = {4}", PDOff, PDOn,
                (((double)(PDOn - PDOff)) / ((double)PDOff) * 100.0), CartridgeDetected, LEDPower);
            return CartridgeDetected;
        }


        /// <summary>
        /// Runs one periodic monitoring pass. It opens the tray if asked, closes the door
        /// automatically when enabled, refreshes the tray temperature at most every 30 seconds and
        /// checks its range. It stops motors if an end was requested. It returns true when the
        /// caller should abandon its operation because of a motion error or an end request, and
        /// false otherwise. It returns false at once when not connected.
        /// </summary>
        public bool MonitorInstrument(bool ReadTemperature = true)
        {
            if (!ControllerCommunication.Connected)
                return false;
            // NeedToOpenTray is a one-shot request. It is cleared before the tray moves, so a
            // later pass does not move the tray again.
            if (NeedToOpenTray)
            {
                NeedToOpenTray = false;
                if (OpenTrayForBarcode)
                {
                    ControllerMotor.XMotorPosition = MotorPosition.Open;
                }
                else
                {
                    ControllerMotor.XMotorPosition = MotorPosition.Barcode;
                }
            }

            if (_controllerMotor.AutomaticClosing)
            {
                _controllerMotor.AutomaticCloseDoor();
            }

          

            // TimeEllapsed is computed before _LastMonitorTime is updated, so both 30-second
            // checks below see the same elapsed time within one pass.
            var DateTimeNow = DateTime.Now;
            var TimeEllapsed = DateTimeNow - _LastMonitorTime;
            if (ReadTemperature && (_controllerTemperature != null) && (TimeEllapsed.TotalSeconds > 30.0))
            {
                _LastMonitorTime = DateTimeNow;
                var retVal = 0;
                // retVal counts failed reads. After a short 200 ms pause each attempt reads the
                // tray temperature. The third failure rethrows to the caller.
                while (retVal < 3)
                {
                    try
                    {

                        _waitHandle.Reset();
                  
                        _waitHandle.WaitOne(200);
                        _lastTrayTemperature = (double)_controllerTemperature.CurrentSampleTrayTemperature;


                        break;
                    }
                    catch (Exception ex)
                    {
                        TraceHelper.WriteError("ControllerBase Monitor Instrument " + ex.Message);
                        
                        retVal++;
                        if (retVal == 3)
                            throw;
                    }

                }

                _lastTrayTemperature = (double)_controllerTemperature.CurrentSampleTrayTemperature;
            }

            // Handing the cached tray temperature to doTemperature only runs on the same 30-second
            // schedule as the read above, and only when temperature reading was asked for.
            if ((_controllerTemperature != null) & ReadTemperature && TimeEllapsed.TotalSeconds > 30.0)
            {

              
                _controllerTemperature.doTemperature(_lastTrayTemperature);
            }

            // A pending end request stops the motors before the checks below report it back to the
            // caller.
            if (_endAction)
            {
                _controllerMotor.StopMotors();
            }

            // A motion error takes precedence and is reported before an end request. In both cases
            // the temperature range check is skipped.
            if (_controllerMotor.MotionError)
            {
                TraceHelper.WriteInfo("ControllerBase MonitorInstrument MotionError detected");
                return true;
            }

            if (_endAction)
            {
                TraceHelper.WriteInfo("ControllerBase MonitorInstrument EndAction was asked ");
                return true;
            }

            if (ReadTemperature)
            {
                // The range check uses LastTrayTemperature from the temperature controller, and
                // the alarm may fire here.
                MonitorTemperatureRange(ControllerTemperature.LastTrayTemperature);
            }             

            return false;
        }

        /// <summary>
        /// Returns the tray temperature for display or polling. Under tests it returns the cached
        /// value without touching hardware. When not connected it returns the target temperature
        /// instead of a reading.
        /// </summary>
        public virtual double MonitorTemperature()
        {
            if (TestServiceProvider.RunningTests)
            {
                return _lastTrayTemperature;
            }

            if (!ControllerCommunication.Connected)
            {
                return ControllerTemperature.CurrentTrayTargetTemperature;
            }

            // only reading the temperature when the software is not doing anything else
            if (!ControllerMonitoring.Busy && !RunningProtocol)
            {
                _lastTrayTemperature = ControllerTemperature.CurrentSampleTrayTemperature;
                // A reading of 0 is not range-checked. When the range check does run, no alarm is
                // raised from this polling path.
                if (_lastTrayTemperature != 0) MonitorTemperatureRange(_lastTrayTemperature, false);
            }

            return _lastTrayTemperature;
        }

        /// <summary>
        /// The base controller reports the door as closed. Derived controllers override this when
        /// they have a door sensor.
        /// </summary>
        public virtual bool MonitorDoor()
        {
            return false;
        }

        /// <summary>
        /// The base controller reports the cover as closed. Derived controllers override this when
        /// they have a cover sensor.
        /// </summary>
        public virtual bool MonitorCover()
        {
            return false;
        }

        /// <summary>
        /// Enforces the settings held in _TemperatureMonitoringInfo. If the hardware target or
        /// heater status differs, it is written back, so these settings take precedence over the
        /// hardware state. When the temperature is out of range and FireAlararm is true, it then
        /// raises a client attention request and an audit log error.
        /// </summary>
        public virtual void MonitorTemperatureRange(double currentTemperature, bool FireAlararm = true)
        {
            if (ControllerTemperature == null)
                return;
            if (!ControllerCommunication.Connected)
                return;
            if (ControllerTemperature.CurrentTrayTargetTemperature != _TemperatureMonitoringInfo.TemperatureTarget)
            {
                ControllerTemperature.TrayHeaterSetTemperature = _TemperatureMonitoringInfo.TemperatureTarget;
            }

            if (ControllerTemperature.TrayHeaterStatus != _TemperatureMonitoringInfo.HeaterStatus)
            {
                TraceHelper.WriteInfo("ControllerBase Changing heater status in MonitorTemperatureRange {0}",
                    _TemperatureMonitoringInfo.HeaterStatus.ToString());
                ControllerTemperature.TrayHeaterStatus = _TemperatureMonitoringInfo.HeaterStatus;
            }

            // Because & does not short-circuit, CheckTemperature is called even when FireAlararm
            // is false.
            if ((_TemperatureMonitoringInfo.CheckTemperature(currentTemperature) == TemperatureStatus.OutOfRange) &
                FireAlararm)
            {
                ClientAttentionRequestedEventArgs eventArgs = null;
                eventArgs = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.TemperatureOutOfRange,
                    "Temperature is out of acceptable range.");
                this.EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(eventArgs);
                ControllerMonitoring.XFECommunication.AddEntryToAuditLog(AuditLogEntryType.Error,
                    "Temperature: " + currentTemperature + " is out of range.");
            }
        }

        /// <summary>
        /// Updates the monitoring settings only when at least one of the four values differs.
        /// Passing identical values leaves the object untouched.
        /// </summary>
        public void SetTemperatureMonitoringInfo(bool HeaterStatus, bool Active, double TemperatureDrift,
            double TemperatureTarget)
        {
            if (_TemperatureMonitoringInfo.HeaterStatus != HeaterStatus ||
                _TemperatureMonitoringInfo.Active != Active ||
                _TemperatureMonitoringInfo.TemperatureDrift != TemperatureDrift ||
                _TemperatureMonitoringInfo.TemperatureTarget != TemperatureTarget)
            {
                _TemperatureMonitoringInfo.HeaterStatus = HeaterStatus;
                _TemperatureMonitoringInfo.Active = Active;
                _TemperatureMonitoringInfo.TemperatureDrift = TemperatureDrift;
                _TemperatureMonitoringInfo.TemperatureTarget = TemperatureTarget;
            }
        }

        public void ResetTemperatureAlarm()
        {
            _TemperatureMonitoringInfo.ResetAlarm();
            TraceHelper.WriteInfo("ControllerBase ResetTemperatureAlarm Done");
        }

        /// <summary>
        /// Judges the last tray temperature against the current monitoring settings without raising
        /// any alarm.
        /// </summary>
        public bool IsCurrentTemperatureValid()
        {
            return _TemperatureMonitoringInfo.IsTemperatureInRange(LastTrayTemperature);
        }

        /// <summary>
        /// A temperature warning is reported only while a protocol is running. Outside a protocol
        /// this returns false even if the warning is set.
        /// </summary>
        public bool GetCurrentTemperatureAlarmStatus()
        {
            return RunningProtocol && _TemperatureMonitoringInfo.Warning;
        }

        /// <summary>
        /// Status must be a boxed bool. Any other value throws InvalidCastException, which the
        /// catch below handles like a mix failure. True starts mixing only when the tray is at Half
        /// or Closed: Z goes to BottomMix and agitation is switched on. With the tray anywhere
        /// else, only the progress display is started. False switches agitation off.
        /// </summary>
        public virtual void ExecuteSetAgitateStatus(object Status)
        {
            try
            {
                var actionstatus = (bool)Status;
                var ActionText = "Mix";
                StartAction(ActionText);
                ActionEngine actionEngine = new ActionEngine(ActionText, ControllerMonitoring, ControllerLCD);


                if (actionstatus)
                {
                    actionEngine.StartActionProgressMode("Mixing", 0);

                    if ((ControllerMotor.XMotorPosition == MotorPosition.Half) ||
                        (ControllerMotor.XMotorPosition == MotorPosition.Closed))
                    {
                        // Before Z moves, a full monitoring pass with a temperature read runs. A
                        // motion error or end request aborts the mix before anything moves.
                        if (MonitorInstrument())
                        {
                            ControllerCommunication.PublishError("XFeControllerBase.Agitate; MonitorInstrument returned true.");
                            EndAction(false, (int)XFEApplicationExceptionType.MixFailure);
                            throw new XFEApplicationException("Mix Not completed", XFEApplicationExceptionType.MixFailure);
                        }

                        TraceHelper.WriteInfo("ControllerBase.ExecuteSetAgitateStatus; Sending probes to bottom mix");
                        ControllerMotor.ZMotorPosition = MotorPosition.BottomMix;
                        // After the Z move, a second check runs without the temperature read and
                        // catches a motion error or end request caused by the move. Both aborts
                        // call EndAction here, and the catch calls it again with AgitateFailure.
                        if (MonitorInstrument(false))
                        {
                            ControllerCommunication.PublishError("XFeControllerBase.Agitate; MonitorInstrument returned true.");
                            EndAction(false, (int)XFEApplicationExceptionType.MixFailureEndLoader);
                            throw new XFEApplicationException("Mix Not completed",
                                XFEApplicationExceptionType.MixFailure);
                        }

                        ControllerMotor.AgitateStatus = true;
                    }
                }
                else
                {
                    ControllerMotor.AgitateStatus = false;
                }
            }
            catch (Exception ex)
            {
                ControllerCommunication.PublishError("XFeControllerBase.Agitate; Exception Caught. Ending Assay  {0} {1}", 
                    ex.Message, ex.InnerException);                    
                
                EndAction(false, (int)XFEApplicationExceptionType.AgitateFailure);
                TraceHelper.WriteError("ControllerBase.ExecuteSetAgitateStatus; Value of endoperation " + EndCurrentAction.ToString());
                // The exception is rethrown only when
                // ReportInstrumentControlerAndApplicationExceptions returns false.
                var retval = ReportInstrumentControlerAndApplicationExceptions(ex);
                ReportLocalApplicationException("Mix failure", XFEApplicationExceptionType.MeasureFailure);
                if (!retval)
                    throw ex;
            }
        }

        /// <summary>
        /// Shows an error to the user and blocks until requestPauseCompletedManualResetEvent is
        /// signaled, polling every 100 ms. Unlike WaitForUserAction, the loop does not stop on
        /// EndCurrentAction. It returns at once, without showing anything, if an end was already
        /// requested.
        /// </summary>
        public virtual void RequestDisplayError(string Message, string Qualifier, ClientAttentionRequest Request)
        {
            // The event is reset before the prompt is shown, so an older signal cannot end this
            // wait immediately.
            requestPauseCompletedManualResetEvent.Reset();
            if (EndCurrentAction) return;
            doWaitForUserAction(Message + " " + Qualifier, false, Request, Qualifier);
            var wait = false;
            try
            {
                while (!wait)
                {
                    wait = requestPauseCompletedManualResetEvent.WaitOne(100);
                    // While the wait goes on, monitoring passes without temperature reads keep
                    // running, except during firmware loading.
                    if (!ControllerLoader.LoadingFirmware)
                    {
                        MonitorInstrument(false);
                    }
                }
            }
            catch (Exception ex)
            {
                ControllerCommunication.PublishError("XFeControllerBase.RequestDisplayError; Exception Caught. Ending Assay  {0} {1}", 
                    ex.Message, ex.InnerException);
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Shows a prompt and, when Wait is true, blocks until the pause event is signaled or
        /// EndCurrentAction becomes true, polling every 100 ms. With Wait false it returns right
        /// after showing the prompt. Callers read EndCurrentAction afterwards to learn whether the
        /// user canceled.
        /// </summary>
        public virtual void WaitForUserAction(string Message, bool Cancel, ClientAttentionRequest Type,
            string Qualifier = "", bool Wait = true)
        {
            IgnoreError = false;
            requestPauseCompletedManualResetEvent.Reset();

            doWaitForUserAction(Message, Cancel, Type, Qualifier);
            var wait = false;
            // EndCurrentAction is cleared after the prompt has been issued. From here only a new
            // end request can stop the loop.
            EndCurrentAction = false;
            try
            {
                if (Wait)
                {
                    while (!wait && !EndCurrentAction)
                    {
                        wait = requestPauseCompletedManualResetEvent.WaitOne(100);
                        if (!ControllerLoader.LoadingFirmware)
                        {
                            MonitorInstrument(false);
                        }
                    }
                }

                // After the wait, an X axis left in MotorErrors is commanded back to Home, except
                // during firmware loading.
                if (!ControllerLoader.LoadingFirmware && ControllerMotor.XMotorPosition == MotorPosition.MotorErrors)
                {
                    // Restore position to Home (for now)
                    ControllerMotor.XMotorPosition = MotorPosition.Home;
                }
            }
            catch (Exception ex)
            {
                ControllerCommunication.PublishError("XFeControllerBase.WaitForUserAction; Exception Caught. Ending Assay  {0} {1}", 
                    ex.Message, ex.InnerException);
                ExceptionHelper.HandleException(ex);
            }
        }


        /// <summary>
        /// Prepares the instrument for a cartridge load. When NeedUser is true, it optionally asks
        /// for the calibrant plate, opens the tray and asks the user to place the cartridge,
        /// repeating while the tray is not at Open. A cancel or a failed move ends the action and
        /// returns PreLoadCartridgeCanceled. A lost connection returns PreLoadCartridgeFailure.
        /// With NeedUser false, only the LoadCartridge action is started.
        /// </summary>
        public XFELoadCartridgeResultType PreLoadCartridgeOperation(bool AskForCalibrant = true,
            bool NeedUser = true,
            ClientAttentionRequest Request = ClientAttentionRequest.ClientError, string Message = "")
        {
            TraceHelper.WriteInfo("ControllerBase.PreLoadCartridgeOperation; PreLoadCartridge was called");
            if (!ControllerCommunication.Connected)
            {
                EndAction(false, (int)XFEApplicationExceptionType.PreLoadCartridgeFailure);
                return XFELoadCartridgeResultType.PreLoadCartridgeFailure;
            }

            try
            {
                // Staritng Action
                StartAction("LoadCartridge");
              

                if (NeedUser)
                {
                    do
                    {
                        if (AskForCalibrant)
                        {
                            // Each cancel check below relies on WaitForUserAction leaving
                            // EndCurrentAction true when the user canceled.
                            WaitForUserAction("Are you ready to load the Calibrant Utility Plate and Sensor Cartridge?",
                                true, ClientAttentionRequest.ClientError);

                            if (EndCurrentAction)
                            {
                                throw new XFEApplicationException("Load Cartridge failure",
                                    XFEApplicationExceptionType.LoadCartridgeFailure);
                            }
                        }

                        var mv = new MoveInfo(MotorAxis.X, MotorPosition.Open, false, false, false);
                        var moveresult = PerformeMove(mv, false);
                        // The X position is set to Open as soon as the move returns, before its
                        // result is checked.
                        ControllerMotor.XMotorPosition = MotorPosition.Open;
                        if (EndCurrentAction || moveresult != XFEMoveResultType.Success)

                        {
                            throw new XFEApplicationException("Load Cartridge failure",
                                XFEApplicationExceptionType.LoadCartridgeFailure);

                        }
                        // An empty Message selects the built-in placement prompt with the
                        // Maintenance qualifier. Otherwise the caller's message and Request are
                        // shown with no qualifier.
                        if (Message.Length == 0)
                        {
                            WaitForUserAction(
                            "Please place the cartridge on a supporting plate and put them on the thermal tray. Make sure to remove the lid. Press OK when ready or Cancel to end.",
                            true,
                            ClientAttentionRequest.ClientQuestion, "Maintenance");
                        }
                        else
                        {
                            WaitForUserAction(Message, true,
                               Request, "");
                        }
                        if (EndCurrentAction)
                        {
                            throw new XFEApplicationException("Load Cartridge failure",
                                XFEApplicationExceptionType.LoadCartridgeFailure);

                        }
                    } while (ControllerMotor.XMotorPosition != MotorPosition.Open);
                }
            }
            catch (Exception ex)
            {
                ControllerCommunication.PublishError("XFeControllerBase.PreLoadCartridgeOperation; Exception Caught. Ending Assay  {0} {1}", 
                    ex.Message, ex.InnerException);
                // When the door status is set and no end was requested, ForceStop is cleared so
                // that the tray can be commanded Home.
                if (ControllerMonitoring.DoorStatus & !EndCurrentAction)
                {
                    ControllerMotor.ForceStop = false;
                    ControllerMotor.XMotorPosition = MotorPosition.Home;
                }

                EndAction(false, (int)XFEApplicationExceptionType.PreLoadCartridgeFailure);
                // A tray still at Open is sent Home so it does not stay extended after a cancel.
                if (ControllerMotor.XMotorPosition == MotorPosition.Open)
                {
                    ControllerMotor.XMotorPosition = MotorPosition.Home;
                }

                return XFELoadCartridgeResultType.PreLoadCartridgeCanceled;
            }

            return XFELoadCartridgeResultType.Success;
        }

        /// <summary>
        /// Runs a full cartridge load from a LoadCartridgeInfo, retrying as long as the user and
        /// ActionCanBeRetried allow. Each pass does an optional preload, then the load, an expiry
        /// warning and mapping of any failure to a user prompt. A cartridge left loaded from a
        /// failed pass is stripped before the next load, and a barcode can be asked for. Every
        /// exception, including a canceled barcode prompt, ends the action with
        /// LoadCartridgeFailure instead of propagating.
        /// </summary>
        public void ExecuteLoadCartridge(object LoadInfo)
        {
            try
            {
                var currentinfo = (LoadCartridgeInfo)LoadInfo;
                var striplCartridgeResult = XFEStripCartridgeResultType.Success;


                AskForBarcode = false;
                BarcodeFromUser = "";
                while (true)
                {
                    var preLoadResult = XFELoadCartridgeResultType.Success;
                    // The preload runs on the first pass and on retries without a typed barcode.
                    // Once the user has entered a barcode, retries skip it.
                    if (currentinfo.DoPreload && BarcodeFromUser.Length == 0)
                    {
                        preLoadResult = PreLoadCartridgeOperation(currentinfo.AskCalibrant, currentinfo.NeedUser, currentinfo.Request, currentinfo.Message);
                        LastLoadCartridgeResult = preLoadResult;
                    }

                    // A failed or canceled preload returns directly, since
                    // PreLoadCartridgeOperation has already ended the action.
                    if (preLoadResult != XFELoadCartridgeResultType.Success)
                    {
                        return;
                    }

                    // The default of CartridgeWasFound applies when the last strip failed. The
                    // load is then skipped, and the result maps to the still-loaded prompt below.
                    var mainLoadResult = XFELoadCartridgeResultType.CartridgeWasFound;
                    if (striplCartridgeResult == XFEStripCartridgeResultType.Success)
                    {
                        LoadCartridge(currentinfo.EjectSupportPlate, currentinfo.ReadBarcode, true, true, currentinfo.BarcodeImage, currentinfo.FailOnBarcode);
                        mainLoadResult = LastLoadCartridgeResult;
                    }


                    // The expiry warning appears only after a successful load of a cartridge with
                    // a barcode, and not under tests. Cancel is offered only while a protocol is
                    // running. Continuing writes the expiry to the audit log and the trace.
                    if ((mainLoadResult == XFELoadCartridgeResultType.Success) &
                        (ControllerBarcode.CurrentCartridgeBarcode.Length > 0) &&
                         (ControllerBarcode.IsCartridgeExpired()) && (!RunningTests))
                    {
                        WaitForUserAction("Warning! This cartridge is expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString() + ". Press OK to continue or Cancel to terminate run.", RunningProtocol, ClientAttentionRequest.CartridgeIsExpired, ControllerBarcode.GetExpirationDate().ToShortDateString());
                        if (EndCurrentAction)
                        {
                            ControllerCommunication.PublishError("ControllerBase.RunLoadCartridge; End operation was asked");
                            throw new XFEApplicationException("Load Cartridge Failure",
                                XFEApplicationExceptionType.LoadCartridgeFailure);
                        }

                        ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.Warning, "Cartridge is expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString());
                        TraceHelper.WriteWarning("ControllerBase.RunLoadCartridge; Cartridge is expired. Expiration date = " + ControllerBarcode.GetExpirationDate().ToShortDateString());
                    }

                    // In simulation mode a missing sensor cartridge is treated as a successful
                    // load.
                    if ((mainLoadResult == XFELoadCartridgeResultType.CantFindSensorCartidge) &
                        ControllerCommunication.SimulationMode)
                    {
                        mainLoadResult = XFELoadCartridgeResultType.Success;
                    }

                    // The method returns without prompting on success, or when the caller asked
                    // not to report errors or to run without a user.
                    if ((mainLoadResult == XFELoadCartridgeResultType.Success) ||
                        (!currentinfo.ReportErrors) ||
                        (!currentinfo.NeedUser))
                    {
                        return;
                    }

                    // Retry is the default for any result not listed below, and it means no error
                    // prompt is shown before the retry decision.
                    ClientAttentionRequest Request = ClientAttentionRequest.Retry;
                    switch (mainLoadResult)
                    {
                        case XFELoadCartridgeResultType.BarcodeFailure:
                            Request = ClientAttentionRequest.LoadCartridgeBarcodeFailure;
                            break;
                        case XFELoadCartridgeResultType.PlateIsNotFree:
                            Request = ClientAttentionRequest.LoadCartridgeIsNotFree;
                            break;
                        case XFELoadCartridgeResultType.PlateWasNotFound:
                            Request = ClientAttentionRequest.LoadCartridgeWasNotFound;
                            break;
                        case XFELoadCartridgeResultType.PreLoadCartridgeFailure:
                            Request = ClientAttentionRequest.LoadCartridgePackCartridgeFailed;
                            break;
                        case XFELoadCartridgeResultType.MoveFailure:
                            Request = GetRequestForMovementError(true);
                            break;
                        case XFELoadCartridgeResultType.CartridgeWasFound:
                            Request = ClientAttentionRequest.LoadCartridgeStillLoaded;
                            break;
                        case XFELoadCartridgeResultType.PackCartridgeFailure:
                            Request = ClientAttentionRequest.PackCartridgeFailure;
                            break;
                        case XFELoadCartridgeResultType.PackCartridgeFailureEndLoader:
                            Request = ClientAttentionRequest.PackCartridgeFailureEndLoader;
                            break;
                        case XFELoadCartridgeResultType.LoadProtocolEndException:
                            Request = ClientAttentionRequest.CartridgeProtocolCanceledLoader;
                            break;
                        case XFELoadCartridgeResultType.LoadProtocolCanceled:
                            Request = ClientAttentionRequest.CartridgeProtocolCanceledLoader;
                            break;
                        case XFELoadCartridgeResultType.CantFindSensorCartidge:
                            Request = ClientAttentionRequest.CantFindSensorCartidge;
                            break;
                        case XFELoadCartridgeResultType.SensorCartridgeNotStacked:
                            Request = ClientAttentionRequest.SensorCartridgeNotStacked;
                            break;
                        case XFELoadCartridgeResultType.CartridgeIntegrityIsBroken:
                            Request = ClientAttentionRequest.CartridgeIntegrityIsBroken;
                            break;
                        case XFELoadCartridgeResultType.TrayStoragePositionNotEmpty:
                            Request = ClientAttentionRequest.TrayStoragePositionNotEmpty;
                            break;
                        case XFELoadCartridgeResultType.CartridgeMismatch:
                            Request = ClientAttentionRequest.LoadCartridgeMismatch;
                            break;
                    }

                    // Under tests retrying is switched off, so a failed load ends after its one
                    // pass.
                    if (TestServiceProvider != null && TestServiceProvider.RunningTests)
                    {
                        ActionCanBeRetried = false;
                    }

                    if (Request != ClientAttentionRequest.Retry)
                    {
                        if (EndCurrentAction)
                                ActionCanBeRetried = false;

                        if (!EndCurrentAction)
                        {
                            // A failed last move takes precedence: the motion error description is
                            // shown instead of the load result description.
                            if (LastMoveResult != XFEMoveResultType.Success)
                                RequestDisplayError("Load Cartridge Failure",
                                    XFEMoveResult.XFEMoveResultDescription(LastMoveResult),
                                    ClientAttentionRequest.RetryMotionError);
                            else
                                RequestDisplayError("Load Cartridge Failure",
                                    XFELoadCartridgeResult.XFELoadCartridgeResultDescription(mainLoadResult),
                                    Request);
                            if (EndCurrentAction)
                                ActionCanBeRetried = false;
                        }
                    }

                    if (!ActionCanBeRetried)
                        return;

                    if (CartridgeWasLoaded)
                    {
                        // The strip result decides whether the next pass loads again. A failed
                        // strip leaves mainLoadResult at CartridgeWasFound.
                        striplCartridgeResult = StripCartridge(false, false);
                    }

                    if (AskForBarcode)
                    {
                        WaitForUserAction("Asking For plate barcode", true, ClientAttentionRequest.BarcodeQuestion,
                            "Please input a cartridge barcode");
                        // Canceling the barcode prompt leaves the loop and leads to the
                        // LoadPlateFailure exception below.
                        if (EndCurrentAction)
                            break;
                    }
                }

                // Reached only when the barcode request was canceled
                ControllerCommunication.PublishError("ControllerBase.ExecuteLoadCartridge; End operation was asked");
                throw new XFEApplicationException("Load Cartridge Failure", XFEApplicationExceptionType.LoadPlateFailure);
            }
            catch (Exception ex)
            {
                ControllerCommunication.PublishError("XFeControllerBase.LoadCart; Exception Caught. Ending Assay  {0} {1}", 
                    ex.Message, ex.InnerException);                
                EndAction(false, (int)XFEApplicationExceptionType.LoadCartridgeFailure);
            }
        }
    }
}
