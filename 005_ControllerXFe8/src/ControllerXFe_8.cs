/*
 * Drives an eight-well instrument by composing monitoring, LCD, injection, barcode, motor,
 * temperature, loader and EO sub-controllers that share one ControllerMonitoring. Connect or
 * ReConnect builds them through InitInterfaces, pushes motor and injection defaults and homes Z
 * before X. Plate and cartridge routines move the tray (X) and the probes (Z) through named
 * positions, check MonitorInstrument or EndCurrentAction between moves, and finish through
 * EndAction with a numeric code. Measure and Measure2 take dark readings and then LED-on readings
 * per tick, for assay data or for fine LED calibration. Firmware methods route files to boards by
 * part number and revision, and the explicit IInstrumentController members forward to the base.
 */
using ControllerBase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFECore;
using System.IO;
using XFE.Infrastructure.Diagnostics;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Events;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;
using Microsoft.Practices.Prism.Events;
namespace Controller.XFe_8
{
    /// <summary>
    /// Exported through MEF as an IInstrumentController. The NonShared policy gives each import its
    /// own instance, so the door, manifold and Eclipse fields below are per-instance state and are
    /// not shared between importers.
    /// </summary>
    [ExportAttribute(typeof(IInstrumentController))]
    [PartCreationPolicyAttribute(CreationPolicy.NonShared)]
    public class ControllerXFe_8 : XFeControllerBase, IInstrumentController
    {
        /// <summary>
        /// Last door reading that MonitorDoor compared against. It is updated only when the tray is
        /// away from Load, both axes are homed and the controller is idle, so each open or close is
        /// reported once, on the first call that sees it.
        /// </summary>
        bool _lastDoorStatus = false;
        /// <summary>
        /// Starts true (constructor and InitDefaults). Measure and Measure2 set it false on the
        /// first tick of a non-calibration run. Nothing else in this class sets it back to true.
        /// </summary>
        public bool _LastMeasureIsValid = true;
        /// <summary>
        /// Latch for CheckManifoldTemperature. It makes the out-of-range warning and the
        /// back-in-range warning each appear once per transition instead of on every monitoring
        /// call.
        /// </summary>
        private bool _lastManifoldTemperatureError;
        /// <summary>
        /// Backing field for IsEclipse. Connect resets it to false on every connect, and
        /// IsPlateCompatible reads it to narrow the accepted plate types.
        /// </summary>
        private bool _isEclipse;

        /// <summary>
        /// Only prepares in-memory state; no hardware is touched until Connect. The raw-data buffer
        /// is sized for the eight wells that the measurement loops fill. The autozero engine stays
        /// null until Connect creates it, and ReConnect disposes the existing engine, so ReConnect
        /// relies on an earlier Connect.
        /// </summary>
        public ControllerXFe_8()
        {
            InitDefaults();
            base.Name = "ControllerXFe_8";
            base.CurrentData = new CXFERawData(8);
            _lastManifoldTemperatureError = false;
            base.AutoZeroCalibrationEngine = null;
        }

        /// <summary>
        /// Shared by the constructor for the two flags that MonitorDoor and the measurement loops
        /// later change.
        /// </summary>
        private void InitDefaults()
        {
            _lastDoorStatus = false;
            _LastMeasureIsValid = true;
        }

        /// <summary>
        /// Cleared by Connect. When true, IsPlateCompatible accepts only plate types "O" and "F"
        /// among those the base accepts.
        /// </summary>
        public bool IsEclipse
        {
            get { return _isEclipse; }
            set { _isEclipse = value; }
        }

        /// <summary>
        /// Identifies this controller as the xfe8 instrument type to callers that choose a
        /// controller by descriptor.
        /// </summary>
        public override InstrumentDescriptor Descriptor
        {
            get { return InstrumentDescriptor.xfe8; }
        }

        /// <summary>
        /// Hard-wired to false for this controller. The barcode controller has its own
        /// SimulationMode, which LoadPlate checks separately.
        /// </summary>
        public override bool SimulationMode
        {
            get { return false; }
        }

        /// <summary>
        /// Acts only when base.ReConnect succeeds. It rebuilds every sub-controller and both
        /// calibration engines, reloads calibration settings, re-initialises motors and homes the
        /// axes. Unlike Connect, it keeps the existing Calibration object and skips reading
        /// offsets, the autozero check, barcode Init and cartridge detection, so calibration data
        /// already held survives a reconnect. The connection status is published on both the
        /// success path and the failure path.
        /// </summary>
        public override bool ReConnect()
        {
            if (base.ReConnect())
            {
                // ControllerBarcode is not cleared here. InitInterfaces therefore keeps the
                // existing barcode controller and only rebinds it to the new monitoring object,
                // while every other sub-controller is recreated.
                base.ControllerMonitoring = null;
                base.ControllerLCD = null;
                base.ControllerInjection = null;
                base.ControllerMotor = null;
                base.ControllerTemperature = null;
                base.ControllerLoader = null;
                base.ControllerEO = null;
                InitInterfaces();
                // Busy is held from here until homing and temperature setup finish. MonitorDoor
                // skips all door handling while Busy is set.
                base.ControllerMonitoring.Busy = true;
                // Nothing signals this handle, so the WaitOne further down works as a plain 500 ms
                // delay.
                EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                // Disposes the engine that Connect created before it is replaced. If this runs on
                // an instance that was never connected, the engine is still null from the
                // constructor.
                base.AutoZeroCalibrationEngine.Dispose();
                base.AutoZeroCalibrationEngine = null;
                base.AutoLEDCalibrationEngine = null;
                // Settings must be loaded before the engines are built, because both constructors
                // read autozero limits, the dark target and other values from CalibrationConfig.
                base.LoadCalibrationSettingsFromService();
                base.AutoZeroCalibrationEngine = new ControllerBase.AutoZeroCalibrationEngine(base.ControllerEO, base.ControllerMonitoring, base.ControllerLCD, base.Calibration, (int)base.CalibrationConfig.AutozeroMin, (int)base.CalibrationConfig.AutozeroMax, (int)base.CalibrationConfig.AutozeroDefault, (int)base.CalibrationConfig.DarkTarget, base.EventAggregator);
                base.AutoLEDCalibrationEngine = new ControllerBase.AutoLEDCalibrationEngine(base.ControllerEO, base.ControllerMonitoring, base.ControllerLCD, base.Calibration, true, 8, base.CalibrationConfig, base.EventAggregator);
                // Switches the LEDs off through the new EO controller before the settle delay and
                // before any motor moves.
                base.ControllerEO.AllLEDOff("", true);
                waitHandle.Reset();
                waitHandle.WaitOne(500);
                // Defaults are pushed before homing, so the homing moves use this instrument's
                // currents and positions.
                InitMotorAndInjectionDefaults();
                // Z (probes) is homed before X (tray), in the same order Connect uses.
                base.ControllerMotor.HomeAxis(MotorAxis.Z);
                base.ControllerMotor.HomeAxis(MotorAxis.X);
                base.ControllerTemperature.InitTemperatures();
                base.ControllerMonitoring.Busy = false;
                // Busy is cleared just before the connection is reported, so the door monitor
                // resumes after ReConnect completes normally.
                base.doConnectionStatus(ConnectionDescriptor.Instrument, true);
                return true;
            }
            base.doConnectionStatus(ConnectionDescriptor.Instrument, false);
            return false;
        }

        /// <summary>
        /// Copies InstrumentType settings into the motor and injection controllers: stall and
        /// operation currents, named X and Z positions, and their offsets. It then remaps two X
        /// positions, sets agitator values, handles an open door and sets injection parameters.
        /// Connect and ReConnect call it after InitInterfaces and before homing.
        /// </summary>
        private void InitMotorAndInjectionDefaults()
        {
            // Stall and operation currents are set first, so any move made later in this method,
            // such as the X home below, runs with them.
            base.ControllerMotor.InitDefaultsForInstrument(base.InstrumentType.XStallCurrent, base.InstrumentType.ZStallCurrent, base.InstrumentType.XOperationCurrent, base.InstrumentType.ZOperationCurrent);
            base.ControllerMotor.InitXDefaultPositions(base.InstrumentType.XHome, base.InstrumentType.XLoad, base.InstrumentType.XMeasure, base.InstrumentType.XCalibrate, base.InstrumentType.XBarcode);
            base.ControllerMotor.InitZDefaultPositions(base.InstrumentType.ZHome, base.InstrumentType.ZLoad, base.InstrumentType.ZMeasure, base.InstrumentType.ZCalibrate, base.InstrumentType.ZBarcode, base.InstrumentType.ZStrip, base.InstrumentType.ZInject, base.InstrumentType.ZWait, base.InstrumentType.ZTopMix, base.InstrumentType.ZBottomMix, base.InstrumentType.ZCalibrate2);
            base.ControllerMotor.InitXDefaultPositionsOffsets(base.InstrumentType.XHomeOffset, base.InstrumentType.XLoadOffset, base.InstrumentType.XCalibrateOffset, base.InstrumentType.XMeasureOffset, base.InstrumentType.XBarcodeOffset);
            base.ControllerMotor.InitZDefaultPositionsOffsets(base.InstrumentType.ZHomeOffset, base.InstrumentType.ZLoadOffset, base.InstrumentType.ZMeasureOffset, base.InstrumentType.ZCalibrateOffset, base.InstrumentType.ZBarcodeOffset, base.InstrumentType.ZStripOffset, base.InstrumentType.ZInjectOffset, base.InstrumentType.ZWaitOffset, base.InstrumentType.ZTopMixOffset, base.InstrumentType.ZBottomMixOffset, base.InstrumentType.ZCalibrate2Offset);
            // The XFe8 lowers its probes over the plate with the tray at Measure (LoadPlate, LoadCartridge, StripCartridge);
            // the base's probe moves and injection send the tray to its Cartridge position first.
            base.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Cartridge, base.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Measure));
            // Its tray is out for the user's plate at Load; the base's plate prompts send the tray to LoadPlate.
            base.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.LoadPlate, base.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Load));
            // Agitator dwell, speed and stroke length come straight from InstrumentType, with no
            // scaling.
            base.ControllerMotor.InitAgitatorDefaultsForInstrument(base.InstrumentType.AgitatorDWell, base.InstrumentType.AgitatorSpeed, base.InstrumentType.AgitatorStrokeLength);
            // Runs only when DoorStatus is true (MonitorDoor treats true as the door being open).
            // The flag is cleared for this one X home and set back to true afterwards, so every
            // later X move runs with it set.
            if (base.ControllerMonitoring.DoorStatus)
            {
                base.ControllerMotor.HomZBeforeMovingX = false;
                base.ControllerMotor.HomeAxis(MotorAxis.X);
                base.ControllerMotor.HomZBeforeMovingX = true;
            }
            // Target pressure, open time and timeout for injection, passed in seconds as the
            // InstrumentType names show.
            base.ControllerInjection.InitDefaultsForInstrument(base.InstrumentType.InjectionTargetPressure, base.InstrumentType.InjectionOpenTimeInSeconds, base.InstrumentType.InjectionTimeoutInSeconds);
        }

        /// <summary>
        /// Full connect sequence. It returns false and publishes the failed status if base.Connect
        /// fails. On success it builds the sub-controllers and calibration, reads hardware offsets,
        /// runs an autozero check, homes the axes, detects a cartridge, reports tray and probe
        /// states to their monitors and writes "Ready" to the LCD. It returns true on every path
        /// that reaches the end.
        /// </summary>
        public override bool Connect(IInstrumentType Instrument)
        {
            if (!base.Connect(Instrument))
            {
                base.doConnectionStatus(ConnectionDescriptor.Instrument, false);
                return false;
            }

            // Reset on every connect, so Eclipse-only plate rules apply only if something sets the
            // flag after connecting.
            IsEclipse = false;
            EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Must come before any use of ControllerEO, ControllerMonitoring or ControllerMotor,
            // because InitInterfaces creates them.
            InitInterfaces();
            base.ControllerMonitoring.Busy = true;
            List<string> availableAnalytes = new List<string>();
            // The list of available analytes sizes the calibration object, which is created with 8
            // and 1 as its other arguments.
            availableAnalytes.AddRange(base.ControllerEO.GetAvailableAnalytes());
            // A new calibration object replaces any earlier one, so a fresh Connect drops
            // calibration data that ReConnect would keep.
            base.Calibration = new CXFECalibration(availableAnalytes, 8, 1);
            base.LoadCalibrationSettingsFromService();
            base.AutoZeroCalibrationEngine = new ControllerBase.AutoZeroCalibrationEngine(base.ControllerEO, base.ControllerMonitoring, base.ControllerLCD, base.Calibration, (int)base.CalibrationConfig.AutozeroMin, (int)base.CalibrationConfig.AutozeroMax, (int)base.CalibrationConfig.AutozeroDefault, (int)base.CalibrationConfig.DarkTarget, base.EventAggregator);
            base.AutoLEDCalibrationEngine = new ControllerBase.AutoLEDCalibrationEngine(base.ControllerEO, base.ControllerMonitoring, base.ControllerLCD, base.Calibration, true, 8, base.CalibrationConfig, base.EventAggregator);
            base.ControllerEO.AllLEDOff("", true);
            // Init is followed at once by a separate connection status for the barcode reader. A
            // barcode reader that is not connected does not stop the instrument from connecting.
            base.ControllerBarcode.Init();
            base.doConnectionStatus(ConnectionDescriptor.BarcodeReader, base.ControllerBarcode.Connected);
            waitHandle.Reset();
            waitHandle.WaitOne(500);

            // Copies each channel's high-gain offset from the hardware into the calibration data.
            // The values are indexed by channelIndex, not by the board channel. For example, if
            // MapChannelOnBoard("O2", 0) returns channel c, then Offsets[0] for O2 receives
            // GetHighGainOffset(board, c), truncated to int.
            foreach (string analyte in base.ControllerEO.GetAvailableAnalytes())
            {
                BoardAddress board = base.ControllerEO.MapBoard(analyte);
                for (int channelIndex = 0; channelIndex < base.ControllerEO.NumChannelsPerAnalyte; channelIndex++)
                {
                    int channel = base.ControllerEO.MapChannelOnBoard(analyte, channelIndex);
                    int offset = (int)base.ControllerEO.GetHighGainOffset(board, channel);
                    base.Calibration.GetCalibrationData(analyte).Offsets[channelIndex] = offset;
                }
            }

            // The startup autozero check covers only the O2 analyte and only its channel 0.
            List<string> autozeroAnalytes = new List<string>();
            autozeroAnalytes.Add("O2");
            List<int> autozeroChannels = new List<int>();
            autozeroChannels.Add(0);
            // Pattern repeated in ExecuteCalibrate, DetectCartridge and both measure methods. The
            // monitoring heartbeat LED state is saved, the heartbeat is turned off on both the
            // monitoring and EO controllers during the optical read, and then both are restored to
            // the saved monitoring value.
            bool heartbeatStatus = (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED;
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = false;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = false;
            base.CheckCurrentAutozero(false, autozeroAnalytes, autozeroChannels);
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;

            // Motor defaults, then Z home, then X home, then temperature setup, as in ReConnect.
            InitMotorAndInjectionDefaults();
            base.ControllerMotor.HomeAxis(MotorAxis.Z);
            base.ControllerMotor.HomeAxis(MotorAxis.X);
            base.ControllerTemperature.InitTemperatures();
            // Assigning XMotorPosition is how this class sends the tray to a named position. The
            // tray is placed at CartridgeDetection before the optical check.
            base.ControllerMotor.XMotorPosition = MotorPosition.CartridgeDetection;
            // Calls this class's override, which ignores the 5000 passed here and hands 2500 to
            // the base. With CheckAutozero true, the startup detection can also run the autozero
            // step.
            base.CartridgeDetected = DetectCartridge("O2", 0, 0, true, 5000);
            (base.ControllerMotor as ControllerMotorXFe_8).CartridgeLoaded = base.CartridgeDetected;
            // The tray is homed again after detection, so the tray and probe status read below
            // reflect a homed tray.
            base.ControllerMotor.HomeAxis(MotorAxis.X);
            base.ControllerMonitoring.Busy = false;
            // Runs the injection zero test through the generic property call. The returned value
            // is not used here; PreRunProtocolTests performs the enforced version.
            base.ControllerInjection.GetSpecialProperty("InjectionZeroTest");

            // Classifies the tray into one status event. A moving tray is reported as moving
            // during an experiment or during inactivity, depending on RunningProtocol. A still
            // tray is reported by position, as stopped, or as an error. The door state is read
            // only when the tray is still, so doorOpen stays false while it moves.
            bool trayMoving = base.ControllerMotor.IsMotorMoving(MotorAxis.X);
            MotorPosition position = MotorPosition.Unknown;
            MotorStatus status = MotorStatus.Unknown;
            bool doorOpen = false;
            bool motorError = false;
            DeviceStatusChangeEventType trayStatus = DeviceStatusChangeEventType.UnknownTray;
            status = base.ControllerMotor.GetMotorStatus(MotorAxis.X);
            if (!trayMoving)
            {
                // STALLED and DOOR_OPEN are separate members from Stalled and are treated here as
                // a tray at rest. Only Barcode, Load and Measure map to a specific event; any
                // other position leaves UnknownTray.
                if (status == MotorStatus.STALLED || status == MotorStatus.DOOR_OPEN)
                {
                    position = base.ControllerMotor.XMotorPosition;
                    switch (position)
                    {
                        case MotorPosition.Barcode:
                            trayStatus = DeviceStatusChangeEventType.TrayBarcode;
                            break;
                        case MotorPosition.Load:
                            trayStatus = DeviceStatusChangeEventType.TrayOpenHere;
                            break;
                        case MotorPosition.Measure:
                            trayStatus = DeviceStatusChangeEventType.TrayClosedHere;
                            break;
                    }
                }
                else if (status == MotorStatus.Stopped)
                {
                    trayStatus = DeviceStatusChangeEventType.TrayStopped;
                }
                else
                {
                    // Any status other than the three at-rest ones marks a motor error. Statuses
                    // not listed below, such as Unknown or NotHomed, still flag the error but
                    // leave the event as UnknownTray.
                    motorError = true;
                    switch (status)
                    {
                        case MotorStatus.Stalled:
                            trayStatus = DeviceStatusChangeEventType.TrayStalled;
                            break;
                        case MotorStatus.Timeout:
                            trayStatus = DeviceStatusChangeEventType.TrayElapsedTimedOut;
                            break;
                        case MotorStatus.LimitError:
                            trayStatus = DeviceStatusChangeEventType.TrayLimitError;
                            break;
                        case MotorStatus.Fault:
                            trayStatus = DeviceStatusChangeEventType.TrayFault;
                            break;
                    }
                }
                doorOpen = base.ControllerMonitoring.DoorStatus;
            }
            else if (base.RunningProtocol)
            {
                trayStatus = DeviceStatusChangeEventType.TrayMovingDuringExperiment;
            }
            else
            {
                trayStatus = DeviceStatusChangeEventType.TrayMovingInactivity;
            }
            // The error description is built from the raw status, even when the status did not
            // count as an error.
            base.XFETrayMonitor.SetStatus(trayStatus, motorError, doorOpen, XFEMotorErrorDescription.MotorErrorDescription(status));

            // Same classification for the probes (Z). Strip is reported as ProbesMeasure and
            // BottomMix as ProbesMix. The monitor receives CartridgeDetected instead of the door
            // state.
            bool probesMoving = base.ControllerMotor.IsMotorMoving(MotorAxis.Z);
            // The variables from the tray pass are reset, so the tray results cannot leak into the
            // probe classification.
            position = MotorPosition.Unknown;
            status = MotorStatus.Unknown;
            motorError = false;
            DeviceStatusChangeEventType probesStatus = DeviceStatusChangeEventType.UnknownProbes;
            status = base.ControllerMotor.GetMotorStatus(MotorAxis.Z);
            if (!probesMoving)
            {
                if (status == MotorStatus.STALLED || status == MotorStatus.DOOR_OPEN)
                {
                    position = base.ControllerMotor.ZMotorPosition;
                    switch (position)
                    {
                        case MotorPosition.Inject:
                            probesStatus = DeviceStatusChangeEventType.ProbesInject;
                            break;
                        case MotorPosition.Load:
                            probesStatus = DeviceStatusChangeEventType.ProbesLoad;
                            break;
                        case MotorPosition.Measure:
                            probesStatus = DeviceStatusChangeEventType.ProbesMeasure;
                            break;
                        case MotorPosition.Strip:
                            probesStatus = DeviceStatusChangeEventType.ProbesMeasure;
                            break;
                        case MotorPosition.Wait:
                            probesStatus = DeviceStatusChangeEventType.ProbesWait;
                            break;
                        case MotorPosition.BottomMix:
                            probesStatus = DeviceStatusChangeEventType.ProbesMix;
                            break;
                    }
                }
                else if (status == MotorStatus.Stopped)
                {
                    probesStatus = DeviceStatusChangeEventType.ProbesStopped;
                }
                else
                {
                    motorError = true;
                    switch (status)
                    {
                        case MotorStatus.Stalled:
                            probesStatus = DeviceStatusChangeEventType.ProbesStalled;
                            break;
                        case MotorStatus.Timeout:
                            probesStatus = DeviceStatusChangeEventType.ProbesElapsedTimedOut;
                            break;
                        case MotorStatus.LimitError:
                            probesStatus = DeviceStatusChangeEventType.ProbesLimitError;
                            break;
                        case MotorStatus.Fault:
                            probesStatus = DeviceStatusChangeEventType.ProbesFault;
                            break;
                    }
                }
            }
            else if (base.RunningProtocol)
            {
                probesStatus = DeviceStatusChangeEventType.ProbesMovingDuringExperiment;
            }
            else
            {
                probesStatus = DeviceStatusChangeEventType.ProbesMovingInactivity;
            }
            base.XFEProbesMonitor.SetStatus(probesStatus, motorError, base.CartridgeDetected, XFEMotorErrorDescription.MotorErrorDescription(status));

            // Written only after the homing and both status reports, so "Ready" appears once the
            // instrument state has been published.
            base.ControllerLCD.LCDWrite(0, "Ready", true);
            base.ControllerLCD.LCDTemperatureDisplayStatus = true;
            base.doConnectionStatus(ConnectionDescriptor.Instrument, true);
            return true;
        }

        /// <summary>
        /// Creates the sub-controllers. The monitoring object comes first because every other
        /// sub-controller receives it. Each call replaces monitoring, LCD, injection, motor,
        /// temperature, loader and EO. The barcode controller is created only the first time and is
        /// otherwise rebound to the new monitoring object.
        /// </summary>
        public override void InitInterfaces()
        {
            base.ControllerMonitoring = new ControllerMonitoringXFe_8(base.ControllerCommunication, base.EventAggregator);
            base.ControllerLCD = new ControllerLCDXFe_8(base.ControllerMonitoring);
            base.ControllerInjection = new ControllerInjectionXFe_8(base.ControllerMonitoring, base.ConfigurationService);
            if (base.ControllerBarcode == null)
            {
                // The choice depends on whether the operating system is 64-bit. A 32-bit system
                // gets MinotaurControllerBarcode. A 64-bit system gets the Win10 variant, which
                // also takes the plate service and a fixed identifier string.
                if (!Environment.Is64BitOperatingSystem)
                {
                    base.ControllerBarcode = new MinotaurControllerBarcode(base.ControllerMonitoring, base.ConfigurationService, base.EventAggregator);
                }
                else
                {
                    base.ControllerBarcode = new ControllerBarcodeXFeWin10_8(base.ControllerMonitoring, base.ConfigurationService, base.EventAggregator, base.PlateService, "PL-3307-B100R");
                }
            }
            else
            {
                // Keeps the existing barcode controller, and with it any state it holds, across
                // reconnects, while pointing it at the new monitoring instance.
                base.ControllerBarcode.ControllerMonitoring = base.ControllerMonitoring;
            }
            base.ControllerMotor = new ControllerMotorXFe_8(base.ControllerMonitoring, base.ConfigurationService);
            base.ControllerTemperature = new ControllerTemperatureXFe_8(base.ControllerMonitoring, base.ConfigurationService, base.EventAggregator);
            base.ControllerLoader = new ControllerLoaderXFe_8(base.ControllerMonitoring, base.EventAggregator);
            base.ControllerEO = new ControllerEOXFe_8(base.ControllerMonitoring, base.ConfigurationService);
        }

        /// <summary>
        /// Picks one attention request in fixed priority: X stalled, then Z stalled, then Z
        /// timeout, then X timeout, otherwise a generic MotorError. Each check queries the motor
        /// status again, so a status that changes between checks is read as it is at that moment.
        /// </summary>
        public override ClientAttentionRequest GetRequestForMovementError(bool LoadingCartridge)
        {
            ClientAttentionRequest request;
            if (base.ControllerMotor.GetMotorStatus(MotorAxis.X) == MotorStatus.Stalled)
            {
                request = ClientAttentionRequest.XMotorStalled;
            }
            else if (base.ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Stalled)
            {
                // A stalled Z is reported by its raw position in three bands: below 7500 is Top,
                // 7500 to 12199 is Middle, and 12200 or above is Bottom. For example, a position
                // of 10000 gives ZMotorStalledMiddle.
                long zPosition = base.ControllerMotor.ZMotorPositionValue;
                if (zPosition < 7500L)
                {
                    request = ClientAttentionRequest.ZMotorStalledTop;
                }
                else if (zPosition < 12200L)
                {
                    request = ClientAttentionRequest.ZMotorStalledMiddle;
                }
                else
                {
                    request = ClientAttentionRequest.ZMotorStalledBottom;
                }
            }
            else if (base.ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Timeout)
            {
                request = ClientAttentionRequest.ZMotorTimeout;
            }
            else if (base.ControllerMotor.GetMotorStatus(MotorAxis.X) == MotorStatus.Timeout)
            {
                request = ClientAttentionRequest.XMotorTimeout;
            }
            else
            {
                request = ClientAttentionRequest.MotorError;
            }
            return request;
        }

        /// <summary>
        /// Plate-load action body. data must be a LoadPlateInfo, otherwise the cast throws and is
        /// handled like any other exception (code 5). If the pre-load step does not succeed, the
        /// method returns without calling EndAction here. Otherwise it checks the tray, moves the
        /// tray Home then Measure, lowers the probes when a cartridge is present, and ends
        /// successfully.
        /// </summary>
        public override void ExecuteLoadPlate(object data)
        {
            try
            {
                LoadPlateInfo info = (LoadPlateInfo)data;
                base.LastLoadPlateResult = base.PreLoadPlateOperation(info.Message, info.Request);
                if (base.LastLoadPlateResult != XFELoadPlateResultType.Success)
                {
                    return;
                }
                // The tray contents must check out before any tray move. A failure shows the
                // move-result description to the user and ends the action with code 27.
                XFEMoveResultType moveResult = base.CheckTrayContent(true);
                base.LastMoveResult = moveResult;
                if (moveResult != XFEMoveResultType.Success)
                {
                    RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(moveResult), ClientAttentionRequest.LoadPlateFailure);
                    base.EndAction(false, 27);
                    return;
                }
                // The tray goes through Home on its way to Measure. EndCurrentAction is checked
                // after every move, and every early exit in this method uses code 27.
                base.ControllerMotor.XMotorPosition = MotorPosition.Home;
                if (base.EndCurrentAction)
                {
                    base.EndAction(false, 27);
                    return;
                }
                base.ControllerMotor.XMotorPosition = MotorPosition.Measure;
                if (base.EndCurrentAction)
                {
                    base.EndAction(false, 27);
                    return;
                }
                // Probes are lowered only when a cartridge was detected, and the gripper is
                // switched on before the Z move.
                if (base.CartridgeDetected)
                {
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).GripperStatus = true;
                    base.ControllerMotor.ZMotorPosition = MotorPosition.Measure;
                    if (base.EndCurrentAction)
                    {
                        base.EndAction(false, 27);
                        return;
                    }
                }
                base.EndAction(true, -1);
            }
            catch (Exception ex)
            {
                base.ControllerCommunication.PublishError("ControllerBase.ExecuteLoadPlate; Exception Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                base.EndAction(false, 5);
            }
        }

        /// <summary>
        /// Loads a plate and returns the result instead of storing it. The retry, barcode and
        /// PlateLoaded flags are cleared first. Without a connection it returns XInvalidDevice
        /// before StartAction is called. With ReadBarcode, the plate and cartridge barcodes are
        /// read and plate type "O" gets the insert prompt and re-check. Then the tray goes Barcode,
        /// Home, Measure, with MonitorInstrument checks, and the probes are lowered if a cartridge
        /// is present.
        /// </summary>
        public override XFELoadPlateResultType LoadPlate(bool ReadBarcode = true)
        {
            TraceHelper.WriteInfo("ControllerXFe_8.LoadPlate; LoadPlate was called");
            base.ActionCanBeRetried = false;
            base.AskForBarcode = false;
            base.PlateLoaded = false;
            if (!base.ControllerCommunication.Connected)
            {
                return XFELoadPlateResultType.XInvalidDevice;
            }
            try
            {
                base.StartAction("LoadPlate");
                // Progress mode is started with -1, the same value the other single-step actions
                // here use.
                new ActionEngine("LoadPlate", base.ControllerMonitoring, base.ControllerLCD).StartActionProgressMode("Load Plate", -1);
                // The user-entered barcode is captured before any read. It stands in for the plate
                // barcode if a later re-read returns nothing.
                string userBarcode = base.BarcodeFromUser;
                if (ReadBarcode)
                {
                    base.ControllerMotor.XMotorPosition = MotorPosition.Barcode;
                    // A failed plate barcode read is returned as is, without an EndAction call in
                    // this method.
                    XFELoadPlateResultType barcodeResult = base.ReadPlateBarcode(ReadBarcode);
                    if (barcodeResult != XFELoadPlateResultType.Success)
                    {
                        return barcodeResult;
                    }
                    string cartridgeBarcode = base.ControllerBarcode.ReadCartridgeBarcode(true, true);
                    // In barcode simulation the cartridge barcode is treated as empty, so the
                    // already-loaded check below cannot fire.
                    if (base.ControllerBarcode.SimulationMode)
                    {
                        cartridgeBarcode = "";
                    }
                    // Both conditions are needed: a cartridge barcode was read and a cartridge was
                    // optically detected. The action then ends with code 83 and XCartridgeOnTray.
                    if (cartridgeBarcode.Length > 0 && base.CartridgeDetected)
                    {
                        base.CartridgeOnTray = true;
                        base.ControllerCommunication.PublishError("ControllerBase.LoadPlate;Cartridge already loaded.");
                        base.EndAction(false, 83);
                        return XFELoadPlateResultType.XCartridgeOnTray;
                    }
                    // Only plate type "O" triggers the insert prompt and the barcode re-check.
                    if (base.ControllerBarcode.GetPlateType(null) == "O")
                    {
                        // The plate barcode is remembered before the prompt. After the user acts,
                        // the re-read must match it, so a swapped plate is caught.
                        string plateBarcode = base.ControllerBarcode.CurrentPlateBarcode;
                        WaitForUserAction("This type of cell plate has a silicon insert that must be removed with a special tool prior to loading the cell plate on the tray.If the silicone insert has not been removed, Cancel the Assay to eject the plate and remove the silicone insert. If the insert has been removed, touch OK.", true, ClientAttentionRequest.SiliconeInsert, "", true);
                        // Cancelling at the insert prompt ends with code 280 and Aborted.
                        if (base.EndCurrentAction)
                        {
                            base.ControllerCommunication.PublishError("ControllerBase.Interrupt; cancel requested.");
                            base.EndAction(false, 280);
                            return XFELoadPlateResultType.Aborted;
                        }
                        bool samePlate = false;
                        // Re-reads at the Barcode position until the barcode matches. An empty
                        // read falls back to the user barcode. On a mismatch the tray goes to Load
                        // and the user is prompted, and the loop repeats while MonitorInstrument
                        // returns false. If MonitorInstrument returns true first, samePlate stays
                        // false and the action ends with code 990. For example, barcode "A" at
                        // first, "B" on re-read, then the monitor stops the loop: Aborted.
                        do
                        {
                            base.ControllerMotor.XMotorPosition = MotorPosition.Barcode;
                            string newBarcode = base.ControllerBarcode.ReadPlateBarcode(true);
                            if (newBarcode.Length == 0)
                            {
                                newBarcode = userBarcode;
                            }
                            if (plateBarcode == newBarcode)
                            {
                                samePlate = true;
                                break;
                            }
                            base.ControllerMotor.XMotorPosition = MotorPosition.Load;
                            base.doWaitForUserAction("", true, ClientAttentionRequest.PlateBarcodeMismatch, null);
                        } while (!base.MonitorInstrument(false));
                        if (!samePlate)
                        {
                            base.EndAction(false, 990);
                            return XFELoadPlateResultType.Aborted;
                        }
                    }
                }
                // Runs whether or not barcodes were read. The tray passes Barcode, Home and
                // Measure, with the monitor checked after each move. The first two failures return
                // Aborted with code 53, and the Measure failure returns XMoveError with code 57.
                base.ControllerMotor.XMotorPosition = MotorPosition.Barcode;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 53);
                    return XFELoadPlateResultType.Aborted;
                }
                base.ControllerMotor.XMotorPosition = MotorPosition.Home;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 53);
                    return XFELoadPlateResultType.Aborted;
                }
                base.ControllerMotor.XMotorPosition = MotorPosition.Measure;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 57);
                    return XFELoadPlateResultType.XMoveError;
                }
                // PlateLoaded becomes true only after the tray reaches Measure. Because it was
                // cleared at the start, any earlier failure leaves it false.
                base.PlateLoaded = true;
                // With a cartridge detected, the gripper is switched on and the probes lowered to
                // Measure. A monitor failure here still returns XMoveError, although PlateLoaded
                // is already true.
                if (base.CartridgeDetected)
                {
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).GripperStatus = true;
                    base.ControllerMotor.ZMotorPosition = MotorPosition.Measure;
                    if (base.MonitorInstrument(false))
                    {
                        base.ControllerCommunication.PublishError("ControllerBase.LoadPlate; MonitorInstrument returned TRUE.");
                        base.EndAction(false, 57);
                        return XFELoadPlateResultType.XMoveError;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception ends the action with code 58. A MotorStall application exception
                // maps to MotorStall, and anything else maps to XInvalidDevice.
                base.ControllerCommunication.PublishError("ControllerBase.LoadPlate; Exception Caught. Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                base.EndAction(false, 58);
                XFEApplicationException applicationException = ex as XFEApplicationException;
                if (applicationException != null && applicationException.XFEApplicationExceptionType == XFEApplicationExceptionType.MotorStall)
                {
                    return XFELoadPlateResultType.MotorStall;
                }
                return XFELoadPlateResultType.XInvalidDevice;
            }
            base.EndAction(true, -1);
            return XFELoadPlateResultType.Success;
        }

        /// <summary>
        /// Cartridge-load action. The result goes only to LastLoadCartridgeResult. It first moves
        /// the tray to CartridgeDetection and returns LoadCartridgeAlreadyLoaded if a cartridge is
        /// seen, before StartAction. Otherwise it runs the injection test, checks the tray,
        /// optionally reads barcodes, sends the tray to Measure, strips down with the gripper,
        /// homes Z, detects again, re-seats tray and probes, and optionally ejects to Load.
        /// </summary>
        public override void LoadCartridge(bool EjectSupportPlate = true, bool ReadBarcode = true, bool HomeAtEnd = true, bool ReadCalibrationTargets = true, string BarcodeImage = "", bool FailOnBarcode = true)
        {
            TraceHelper.WriteInfo("ControllerXFe_8.LoadCartridge; Load Cartridge was called {0} {1} {2} {3}", new object[] { EjectSupportPlate, ReadBarcode, HomeAtEnd, ReadCalibrationTargets });
            base.AskForBarcode = false;
            EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (!base.ControllerCommunication.Connected)
            {
                // Without a connection the method returns at once: no action is started and no
                // EndAction is called.
                base.LastLoadCartridgeResult = XFELoadCartridgeResultType.CommunicationError;
                return;
            }
            try
            {
                ActionEngine actionEngine = new ActionEngine("LoadCartridge", base.ControllerMonitoring, base.ControllerLCD);
                MoveInfo moveInfo = new MoveInfo(MotorAxis.X, MotorPosition.CartridgeDetection, false, false, false);
                // This first move goes through PerformeMove rather than a direct position
                // assignment, and its result is stored in LastMoveResult. On failure
                // EndAction(false, 197) runs before the error display.
                XFEMoveResultType moveResult = base.PerformeMove(moveInfo, false);
                base.LastMoveResult = moveResult;
                if (moveResult != XFEMoveResultType.Success)
                {
                    base.EndAction(false, 197);
                    RequestDisplayError("Load Plate Failure", XFEMoveResult.XFEMoveResultDescription(moveResult), ClientAttentionRequest.LoadCartridgeFailure);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
                    return;
                }
                // Detection here runs with CheckAutozero true. A cartridge already present marks
                // CartridgeWasLoaded and returns before StartAction, so no EndAction call follows.
                if (DetectCartridge("O2", 0, 0, true, 5000))
                {
                    base.CartridgeWasLoaded = true;
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeAlreadyLoaded;
                    return;
                }
                base.StartAction("LoadCartridge");
                actionEngine.StartActionProgressMode("Load Cartridge", -1);
                base.ControllerInjection.GetSpecialProperty("InjectionZeroTest");
                // The tray check is called with false here, while ExecuteLoadPlate passes true. A
                // failure ends with code 27 and a move-failure result.
                XFEMoveResultType trayContentResult = base.CheckTrayContent(false);
                base.LastMoveResult = trayContentResult;
                if (trayContentResult != XFEMoveResultType.Success)
                {
                    base.EndAction(false, 27);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
                    return;
                }
                if (ReadBarcode)
                {
                    // Barcode results are handled in three ways. BarcodeFailure stops the load
                    // only when FailOnBarcode is set. Any other non-success result always stops
                    // it. Success, or a tolerated BarcodeFailure, continues to the plate barcode
                    // read.
                    XFELoadCartridgeResultType barcodeResult = base.ReadCartridgeBarcode(ReadCalibrationTargets, base.RunningProtocolList);
                    // An image is saved when no cartridge barcode was read and a target path was
                    // given, whatever barcodeResult is. The tray X position is logged for
                    // reference.
                    if (base.ControllerBarcode.CurrentCartridgeBarcode.Length == 0 && BarcodeImage.Length > 0)
                    {
                        TraceHelper.WriteError("ControllerXFe_8.LoadCartridge; NO BARCODE - IMAGE CAPTURED at X = ", new object[] { base.ControllerMotor.XMotorPositionValue.ToString() });
                        base.ControllerBarcode.SnapBarcodeImage(BarcodeImage);
                    }
                    if (barcodeResult == XFELoadCartridgeResultType.BarcodeFailure && FailOnBarcode)
                    {
                        base.EndAction(false, 27);
                        base.LastLoadCartridgeResult = barcodeResult;
                        return;
                    }
                    if (barcodeResult != XFELoadCartridgeResultType.Success && barcodeResult != XFELoadCartridgeResultType.BarcodeFailure)
                    {
                        base.EndAction(false, 27);
                        base.LastLoadCartridgeResult = barcodeResult;
                        return;
                    }
                    // The plate barcode is read after the cartridge barcode. Its result is not
                    // checked.
                    base.ReadPlateBarcode(true);
                }
                // Tray Home then Measure, with the monitor checked after each move (codes 40 and
                // 45).
                base.ControllerMotor.XMotorPosition = MotorPosition.Home;
                if (base.MonitorInstrument(false))
                {
                    base.EndAction(false, 40);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.XMonitorStopped;
                    return;
                }
                base.ControllerMotor.XMotorPosition = MotorPosition.Measure;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 45);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.XMonitorStopped;
                    return;
                }
                (base.ControllerMonitoring as ControllerMonitoringXFe_8).GripperStatus = false;
                base.ControllerMotor.ZMotorPosition = MotorPosition.Strip;
                // Set before the Strip move is confirmed, so a monitor failure just below still
                // leaves CartridgeWasLoaded true.
                base.CartridgeWasLoaded = true;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 47);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.XMonitorStopped;
                    return;
                }
                (base.ControllerMonitoring as ControllerMonitoringXFe_8).GripperStatus = true;
                waitHandle.Reset();
                waitHandle.WaitOne(1000);
                // HomeAxis returning true is treated as a homing error here (code 49), as in
                // StripCartridge.
                if (base.ControllerMotor.HomeAxis(MotorAxis.Z))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; Home Z Error.");
                    base.EndAction(false, 49);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
                    return;
                }
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 40);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.XMonitorStopped;
                    return;
                }
                // Second detection, after pick-up, with CheckAutozero false. The result is also
                // pushed to the motor controller.
                base.ControllerMotor.XMotorPosition = MotorPosition.CartridgeDetection;
                base.CartridgeDetected = DetectCartridge("O2", 0, 0, false, 5000);
                (base.ControllerMotor as ControllerMotorXFe_8).CartridgeLoaded = base.CartridgeDetected;
                // These three moves (tray Home, tray Measure, probes Measure) run back to back
                // with no monitor check between them.
                base.ControllerMotor.XMotorPosition = MotorPosition.Home;
                base.ControllerMotor.XMotorPosition = MotorPosition.Measure;
                base.ControllerMotor.ZMotorPosition = MotorPosition.Measure;
                // A missing cartridge fails the load (code 50) only when UseCartridgeDetection is
                // enabled. With it disabled, the load continues even if nothing was detected.
                if (base.UseCartridgeDetection && !base.CartridgeDetected)
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; No Cartridge Detected.");
                    base.EndAction(false, 50);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeNoCartridgeFound;
                    return;
                }
                // Cleared here; StripCartridge sets it back to true after a successful strip.
                base.CartridgeOnTray = false;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 51);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.XMonitorStopped;
                    return;
                }
                // Sends the tray to Load only when EjectSupportPlate is set. The monitor check
                // after it runs in both cases, and its failure is reported as EjectFailure (code
                // 52).
                if (EjectSupportPlate)
                {
                    base.ControllerMotor.XMotorPosition = MotorPosition.Load;
                }
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; MonitorInstrument returned TRUE.");
                    base.EndAction(false, 52);
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.EjectFailure;
                    return;
                }
            }
            catch (Exception ex)
            {
                // The result is overwritten in steps. It starts as ExceptionCaught. A MotorStall
                // exception then makes it LoadCartridgeMoveFailure, and anything else makes it
                // CommunicationError. A LostCommunication controller exception finally sets it
                // back to ExceptionCaught. EndAction is called with code 53 in every case.
                base.ControllerCommunication.PublishError("ControllerXFe_8.LoadCartridge; Exception Caught. Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                base.LastLoadCartridgeResult = XFELoadCartridgeResultType.ExceptionCaught;
                base.EndAction(false, 53);
                XFEApplicationException applicationException = ex as XFEApplicationException;
                if (applicationException != null && applicationException.XFEApplicationExceptionType == XFEApplicationExceptionType.MotorStall)
                {
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.LoadCartridgeMoveFailure;
                }
                else
                {
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.CommunicationError;
                }
                XFEInstrumentControllerException controllerException = ex as XFEInstrumentControllerException;
                if (controllerException != null && controllerException.XFEInstrumentControllerExceptionType == XFEInstrumentControllerExceptionType.LostCommunication)
                {
                    base.LastLoadCartridgeResult = XFELoadCartridgeResultType.ExceptionCaught;
                }
                return;
            }
            base.EndAction(true, -1);
            base.LastLoadCartridgeResult = XFELoadCartridgeResultType.Success;
        }

        /// <summary>
        /// Wraps the base calibration with the heartbeat LEDs off. The saved state is restored on
        /// success, and also in the catch block before the exception is rethrown, so a failed
        /// calibration does not leave the heartbeat disabled.
        /// </summary>
        public override void ExecuteCalibrate(object BoardToCalibrate)
        {
            bool heartbeatStatus = (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED;
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = false;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = false;
            try
            {
                base.ExecuteCalibrate(BoardToCalibrate);
            }
            catch (Exception)
            {
                (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
                (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;
                throw;
            }
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;
        }

        /// <summary>
        /// Picks a reference gain per well for each analyte. It returns silently when EO firmware
        /// is below 0.4. Pass one reads dark references with the LEDs off. Pass two lights each LED
        /// at its calibrated value and derives a power-of-two gain. Pass three applies that gain
        /// and re-reads the dark values. Pass four applies the gain, lights the LED again and
        /// stores the reference delta and the gain in the calibration data.
        /// </summary>
        public override void ExecuteReferenceGainAdjust(List<string> AnalytesToCalibrate)
        {
            // Never signalled, so every WaitOne on it below is a fixed settle delay.
            EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            if (base.ControllerCommunication.GetEOFirmwareRevision(BoardAddress.EOBoard1) < 0.4)
            {
                return;
            }
            ActionEngine actionEngine = new ActionEngine("Ref. Gain", base.ControllerMonitoring, base.ControllerLCD);
            foreach (string analyte in AnalytesToCalibrate)
            {
                // The LEDs of this analyte are switched off before the dark readings of pass one.
                base.ControllerEO.AllLEDOff(analyte, false);
                List<int> gains = new List<int>();
                BoardAddress board = base.ControllerEO.MapBoard(analyte);
                List<long> darkReferences = new List<long>();
                int well = 0;
                for (int row = 0; row < base.ControllerEO.NumRowsPerAnalyte; row++)
                {
                    actionEngine.SetActionProgress();
                    for (int column = 0; column < base.ControllerEO.NumColumnsPerAnalyte; column++)
                    {
                        // The mapping result is not used in this pass, and the special-property
                        // read below is not stored. Only the dark reference reading is kept, in
                        // well order.
                        base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                        int channel = base.ControllerEO.MapChannelOnBoard(analyte, row, column);
                        if (string.Equals("O2", analyte))
                        {
                            base.ControllerEO.GetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain");
                        }
                        else if (string.Equals("pH", analyte))
                        {
                            base.ControllerEO.GetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain");
                        }
                        darkReferences.Add(base.ControllerEO.GetReferencePINDiodeData(board, channel));
                        well++;
                    }
                }
                well = 0;
                for (int row = 0; row < base.ControllerEO.NumRowsPerAnalyte; row++)
                {
                    actionEngine.SetActionProgress();
                    for (int column = 0; column < base.ControllerEO.NumColumnsPerAnalyte; column++)
                    {
                        IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                        int channel = base.ControllerEO.MapChannelOnBoard(analyte, row, column);
                        int currentGain = base.ControllerEO.GetReferenceGain(board, channel);
                        base.ControllerEO.SetLEDValue(BoardAddress.EOBoard1, point.Row, point.Column, base.Calibration.GetCalibrationData(analyte).LEDValues[well]);
                        base.ControllerEO.SetLEDStatus(BoardAddress.EOBoard1, point.Row, point.Column, true);
                        waitHandle.Reset();
                        waitHandle.WaitOne(800);
                        long reference = base.ControllerEO.GetReferencePINDiodeData(board, channel);
                        base.ControllerEO.SetLEDStatus(BoardAddress.EOBoard1, point.Row, point.Column, false);
                        // Scales the reference reading to unit gain, then buckets 22232 divided by
                        // it down to the nearest power of two from 1 to 64. For example, reference
                        // 33768 at gain 1 gives unitSignal 1000 and ratio 22.232, which gives 16.
                        // A reading below 32768 makes the ratio negative, which gives 1. A reading
                        // of exactly 32768 divides by zero in double arithmetic, giving infinity,
                        // which gives 64.
                        double unitSignal = (double)(reference - 32768L) / (double)currentGain;
                        double gainRatio = 22232d / unitSignal;
                        if (gainRatio >= 2d && gainRatio < 4d)
                        {
                            gains.Add(2);
                        }
                        else if (gainRatio >= 4d && gainRatio < 8d)
                        {
                            gains.Add(4);
                        }
                        else if (gainRatio >= 8d && gainRatio < 16d)
                        {
                            gains.Add(8);
                        }
                        else if (gainRatio >= 16d && gainRatio < 32d)
                        {
                            gains.Add(16);
                        }
                        else if (gainRatio >= 32d && gainRatio < 64d)
                        {
                            gains.Add(32);
                        }
                        else if (gainRatio >= 64d)
                        {
                            gains.Add(64);
                        }
                        else
                        {
                            gains.Add(1);
                        }
                        // Reports the search with the gain that was in use and the delta against
                        // the pass-one dark value. The final argument, false, marks this as the
                        // provisional step, before the chosen gain is applied.
                        base.doCalibrationReferenceGainSearch(analyte, well, currentGain, (int)(reference - darkReferences[well]), false);
                        well++;
                    }
                }
                well = 0;
                // Dark values are discarded and re-read, because each well's new gain is applied
                // before its dark reading in the pass below.
                darkReferences.Clear();
                base.ControllerEO.AllLEDOff(analyte, false);
                for (int row = 0; row < base.ControllerEO.NumRowsPerAnalyte; row++)
                {
                    actionEngine.SetActionProgress();
                    for (int column = 0; column < base.ControllerEO.NumColumnsPerAnalyte; column++)
                    {
                        base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                        int channel = base.ControllerEO.MapChannelOnBoard(analyte, row, column);
                        if (string.Equals("O2", analyte))
                        {
                            // The gain is set per well, followed by a 400 ms settle before the
                            // dark reference is read.
                            base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain", gains[well]);
                        }
                        else if (string.Equals("pH", analyte))
                        {
                            base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain", gains[well]);
                        }
                        waitHandle.Reset();
                        waitHandle.WaitOne(400);
                        darkReferences.Add(base.ControllerEO.GetReferencePINDiodeData(board, channel));
                        well++;
                    }
                }
                well = 0;
                for (int row = 0; row < base.ControllerEO.NumRowsPerAnalyte; row++)
                {
                    actionEngine.SetActionProgress();
                    for (int column = 0; column < base.ControllerEO.NumColumnsPerAnalyte; column++)
                    {
                        IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                        int channel = base.ControllerEO.MapChannelOnBoard(analyte, row, column);
                        if (string.Equals("O2", analyte))
                        {
                            // The gain is set again before lighting, so the reading uses the same
                            // gain as the dark value from the previous pass.
                            base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain", gains[well]);
                        }
                        else if (string.Equals("pH", analyte))
                        {
                            base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain", gains[well]);
                        }
                        base.ControllerEO.SetLEDValue(BoardAddress.EOBoard1, point.Row, point.Column, base.Calibration.GetCalibrationData(analyte).LEDValues[well]);
                        base.ControllerEO.SetLEDStatus(BoardAddress.EOBoard1, point.Row, point.Column, true);
                        waitHandle.Reset();
                        waitHandle.WaitOne(800);
                        long reference = base.ControllerEO.GetReferencePINDiodeData(BoardAddress.EOBoard1, channel);
                        base.ControllerEO.SetLEDStatus(BoardAddress.EOBoard1, point.Row, point.Column, false);
                        // The delta from this pass, taken against the dark value at the same gain,
                        // is both reported as final (true) and stored as InitialReferenceDeltas.
                        // The measurement loops later read the assay copy of this value when they
                        // correct emissions.
                        base.doCalibrationReferenceGainSearch(analyte, well, gains[well], (int)(reference - darkReferences[well]), true);
                        base.Calibration.GetCalibrationData(analyte).InitialReferenceDeltas[well] = (int)(reference - darkReferences[well]);
                        base.Calibration.GetCalibrationData(analyte).GainValues[well] = gains[well];
                        well++;
                    }
                }
            }
        }

        /// <summary>
        /// Strips the cartridge off the probes. Without a connection it ends at once with code 1
        /// and NoConnection. Otherwise the tray goes to Measure and the probes go Home then Strip.
        /// It waits for the grippers to release, homes Z and checks optically that the cartridge is
        /// gone. It then optionally ejects the tray. Every result is both stored and returned, and
        /// a successful run calls EndAction only when CallEndAction is set.
        /// </summary>
        public override XFEStripCartridgeResultType StripCartridge(bool EjectCartridge = true, bool CallEndAction = true)
        {
            TraceHelper.WriteInfo("ControllerXFe_8 (StripCartridge) was called");
            if (!base.ControllerCommunication.Connected)
            {
                base.EndAction(false, 1);
                base.LastStripCartridgeResult = XFEStripCartridgeResultType.NoConnection;
                return XFEStripCartridgeResultType.NoConnection;
            }
            try
            {
                EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                base.StartAction("StripCartridge");
                new ActionEngine("StripCartridge", base.ControllerMonitoring, base.ControllerLCD).StartActionProgressMode("Unload Cartridge", -1);
                base.ControllerMotor.XMotorPosition = MotorPosition.Measure;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; MonitorInstrument returned true.");
                    base.EndAction(false, 60);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.MonitorFailure;
                    return XFEStripCartridgeResultType.MonitorFailure;
                }
                base.ControllerMotor.ZMotorPosition = MotorPosition.Home;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; MonitorInstrument returned true.");
                    base.EndAction(false, 61);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.MonitorFailure;
                    return XFEStripCartridgeResultType.MonitorFailure;
                }
                base.ControllerMotor.ZMotorPosition = MotorPosition.Strip;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; MonitorInstrument returned true.");
                    base.EndAction(false, 61);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.MonitorFailure;
                    return XFEStripCartridgeResultType.MonitorFailure;
                }
                // Polls the grippers once a second until GrippersActuated reads false. The loop
                // has no count limit, so Z is never homed while they are still actuated.
                while ((bool)base.ControllerMonitoring.GetSpecialProperty("GrippersActuated"))
                {
                    waitHandle.Reset();
                    waitHandle.WaitOne(1000);
                }
                // As in LoadCartridge, HomeAxis returning true counts as a failure here.
                if (base.ControllerMotor.HomeAxis(MotorAxis.Z))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; Home error.");
                    base.EndAction(false, 3);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeHomingError;
                    return XFEStripCartridgeResultType.XFEStripCartridgeHomingError;
                }
                base.ControllerMotor.XMotorPosition = MotorPosition.CartridgeDetection;
                if (base.MonitorInstrument(false))
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; MonitorInstrument returned true.");
                    base.EndAction(false, 3);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.MonitorFailure;
                    return XFEStripCartridgeResultType.MonitorFailure;
                }
                // Detection with CheckAutozero false. A cartridge still seen means the strip
                // failed (code 99). The motor controller is told the result either way.
                base.CartridgeDetected = DetectCartridge("O2", 0, 0, false, 5000);
                (base.ControllerMotor as ControllerMotorXFe_8).CartridgeLoaded = base.CartridgeDetected;
                if (base.CartridgeDetected)
                {
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; a cartridge is still detected.");
                    base.EndAction(false, 99);
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved;
                    return XFEStripCartridgeResultType.XFEStripCartridgeCartridgeNotRemoved;
                }
                // After a successful strip the cartridge offset is zeroed and CartridgeOnTray is
                // set, the opposite of what LoadCartridge leaves.
                base.ControllerMotor.CurrentCartridgeOffset = 0L;
                base.CartridgeOnTray = true;
                if (EjectCartridge)
                {
                    // Ejection goes through ExecuteMoveTray with a MoveInfo rather than a direct
                    // position assignment. The monitor check after it runs whether or not ejection
                    // was requested.
                    MoveInfo moveInfo = new MoveInfo(MotorAxis.X, MotorPosition.Load, false, false, true);
                    ExecuteMoveTray(moveInfo);
                }
                if (base.MonitorInstrument(false))
                {
                    base.EndAction(false, 64);
                    base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; MonitorInstrument returned true.");
                    base.LastStripCartridgeResult = XFEStripCartridgeResultType.MonitorFailure;
                    return XFEStripCartridgeResultType.MonitorFailure;
                }
            }
            catch (Exception ex)
            {
                base.ControllerCommunication.PublishError("ControllerXFe_8.StripCartridge; Exception Caught. Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                base.EndAction(false, 4);
                base.LastStripCartridgeResult = XFEStripCartridgeResultType.ExceptionCaught;
                return XFEStripCartridgeResultType.ExceptionCaught;
            }
            // With CallEndAction false, a successful strip leaves the action open, so a caller can
            // finish it with a later step. Failure paths above call EndAction regardless of this
            // flag.
            if (CallEndAction)
            {
                base.EndAction(true, -1);
            }
            base.LastStripCartridgeResult = XFEStripCartridgeResultType.Success;
            return XFEStripCartridgeResultType.Success;
        }

        /// <summary>
        /// Returns true only on the call that sees the door state change. It does nothing under
        /// tests and throws on lost communication. Door handling runs only when idle (not Busy, no
        /// protocol running), with both axes homed and the tray away from Load. For example, last
        /// state closed, door now open, tray at Measure: CloseDoor prompt, returns true; the next
        /// call with the door still open returns false.
        /// </summary>
        public override bool MonitorDoor()
        {
            if (TestServiceProvider.RunningTests)
            {
                return false;
            }
            if (!base.ControllerCommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (MonitorDoor)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            bool doorStatus = false;
            bool doorChanged = false;
            if (!base.ControllerMonitoring.Busy && !base.RunningProtocol)
            {
                // Automatic door closing is triggered before the homed check, so it can run even
                // while an axis is not homed.
                if (base.ControllerMotor.AutomaticClosing)
                {
                    base.ControllerMotor.AutomaticCloseDoor();
                }
                if (base.ControllerMotor.GetMotorStatus(MotorAxis.X) != MotorStatus.NotHomed && base.ControllerMotor.GetMotorStatus(MotorAxis.Z) != MotorStatus.NotHomed)
                {
                    MotorPosition trayPosition = base.ControllerMotor.XMotorPosition;
                    // While the tray sits at Load the stored door state is not updated, so an
                    // opening during that time is reported only after the tray leaves Load.
                    if (trayPosition != MotorPosition.Load)
                    {
                        doorStatus = base.ControllerMonitoring.DoorStatus;
                        if (_lastDoorStatus != doorStatus)
                        {
                            doorChanged = true;
                            _lastDoorStatus = doorStatus;
                            if (doorStatus)
                            {
                                // No close-door prompt is shown when the tray position is Unknown,
                                // but the new state is still recorded and true is returned.
                                if (trayPosition != MotorPosition.Unknown)
                                {
                                    base.doWaitForUserAction("Please Close the door to prevent temperature loss.", false, ClientAttentionRequest.CloseDoor, null);
                                }
                            }
                            else
                            {
                                // Closing the door posts DoorClosed and then re-sends the pending
                                // user-action request, so a prompt that the door dialog covered is
                                // shown again.
                                base.doWaitForUserAction("", false, ClientAttentionRequest.DoorClosed, null);
                                base.doResendWaitForUserAction();
                            }
                        }
                    }
                }
            }
            return doorChanged;
        }

        /// <summary>
        /// Returns early when there is no temperature controller or no connection. It then pushes
        /// _TemperatureMonitoringInfo's target and heater state to the tray heater whenever they
        /// differ, and checks the manifold. Only after that, and only when monitoring is Active,
        /// does it test the current temperature. An out-of-range result raises an attention event
        /// and an audit warning when FireAlararm is true. The heater sync and manifold check run
        /// even while monitoring is inactive.
        /// </summary>
        public override void MonitorTemperatureRange(double currentTemperature, bool FireAlararm = true)
        {
            if (base.ControllerTemperature == null)
            {
                return;
            }
            if (!base.ControllerCommunication.Connected)
            {
                return;
            }
            // Compared on every call, so a target changed on the instrument side is overwritten
            // with the monitoring target.
            if (base.ControllerTemperature.CurrentTrayTargetTemperature != _TemperatureMonitoringInfo.TemperatureTarget)
            {
                base.ControllerTemperature.TrayHeaterSetTemperature = _TemperatureMonitoringInfo.TemperatureTarget;
            }
            if ((base.ControllerTemperature as ControllerTemperatureXFe_8).TrayHeaterStatus != _TemperatureMonitoringInfo.HeaterStatus)
            {
                TraceHelper.WriteInfo("ControllerXFe_8.MonitorTemperatureRange; Changing heater status in MonitorTemperatureRange {0}", new object[] { _TemperatureMonitoringInfo.HeaterStatus.ToString() });
                base.ControllerTemperature.TrayHeaterStatus = _TemperatureMonitoringInfo.HeaterStatus;
            }
            CheckManifoldTemperature();
            if (!_TemperatureMonitoringInfo.Active)
            {
                return;
            }
            if (_TemperatureMonitoringInfo.CheckTemperature(currentTemperature) == TemperatureStatus.OutOfRange && FireAlararm)
            {
                ClientAttentionRequestedEventArgs args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.TemperatureOutOfRange, "Temperature is out of acceptable range.", false, false, null);
                base.EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(args);
                base.ControllerMonitoring.XFECommunication.AddEntryToAuditLog(AuditLogEntryType.Warning, "Temperature: " + currentTemperature.ToString() + " is out of range.");
            }
        }

        /// <summary>
        /// Runs only with main firmware 0.5 or newer and MonitorManifoldTemperature enabled. The
        /// allowed band is target ± tolerance, with both limits included. For example, target 37
        /// and tolerance 0.5: 37.6 latches the error and logs once, further readings out of range
        /// log nothing, and 37.4 clears the latch and logs the return once.
        /// </summary>
        private void CheckManifoldTemperature()
        {
            if (base.ControllerCommunication.FirmwareRevision < 0.5 || !base.ConfigurationService.Get<bool>(ConfigurationSetting.MonitorManifoldTemperature))
            {
                return;
            }
            double manifoldTemperature = (base.ControllerTemperature as ControllerTemperatureXFe_8).CurrentManifoldTemperature;
            double manifoldTarget = (base.ControllerTemperature as ControllerTemperatureXFe_8).ManifoldHeaterSetTemperature;
            double tolerance = base.ConfigurationService.Get<double>(ConfigurationSetting.ManifoldTemperatureTolerance);
            if (manifoldTemperature > manifoldTarget + tolerance || manifoldTemperature < manifoldTarget - tolerance)
            {
                if (!_lastManifoldTemperatureError)
                {
                    _lastManifoldTemperatureError = true;
                    TraceHelper.WriteWarning("ControllerXFe_8.CheckManifoldTemperature; Manifold Temperature {0} is out of range {1}", new object[] { manifoldTemperature.ToString(), DateTime.Now.ToShortTimeString() });
                    base.ControllerMonitoring.XFECommunication.AddEntryToAuditLog(AuditLogEntryType.Warning, "Manifold Temperature: " + manifoldTemperature.ToString() + " is out of range." + DateTime.Now.ToShortTimeString());
                }
            }
            if (manifoldTemperature <= manifoldTarget + tolerance && manifoldTemperature >= manifoldTarget - tolerance && _lastManifoldTemperatureError)
            {
                _lastManifoldTemperatureError = false;
                TraceHelper.WriteWarning("ControllerXFe_8.CheckManifoldTemperature; Manifold Temperature {0} is back in range {1}", new object[] { manifoldTemperature.ToString(), DateTime.Now.ToShortTimeString() });
                base.ControllerMonitoring.XFECommunication.AddEntryToAuditLog(AuditLogEntryType.Warning, "Manifold Temperature: " + manifoldTemperature.ToString() + " is back inrange." + DateTime.Now.ToShortTimeString());
            }
        }

        /// <summary>
        /// Turns the heartbeat LEDs off around the base detection and restores them afterwards. The
        /// LEDPower argument is not used: the base always receives 2500. For example, Connect
        /// passes 5000 and the base still gets 2500.
        /// </summary>
        public override bool DetectCartridge(string Analyte = "O2", int Row = 0, int Column = 0, bool CheckAutozero = false, int LEDPower = 5000)
        {
            bool heartbeatStatus = (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED;
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = false;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = false;
            bool detected = base.DetectCartridge(Analyte, Row, Column, CheckAutozero, 2500);
            (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
            (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;
            return detected;
        }

        /// <summary>
        /// Formats seconds as zero-padded hh:mm:ss. Hours are not wrapped, so 3725 gives "01:02:05"
        /// and 360000 gives "100:00:00". Callers pass an absolute value, so no minus sign appears.
        /// </summary>
        private static string FormatRemainingTime(long remainingSeconds)
        {
            long hours = remainingSeconds / 3600L;
            long minutes = (remainingSeconds - hours * 3600L) / 60L;
            long seconds = remainingSeconds - hours * 3600L - minutes * 60L;
            string hoursText;
            if (hours < 10L)
            {
                hoursText = "0" + hours.ToString() + ":";
            }
            else
            {
                hoursText = hours.ToString() + ":";
            }
            string minutesText;
            if (minutes < 10L)
            {
                minutesText = "0" + minutes.ToString() + ":";
            }
            else
            {
                minutesText = minutes.ToString() + ":";
            }
            string secondsText;
            if (seconds < 10L)
            {
                secondsText = "0" + seconds.ToString();
            }
            else
            {
                secondsText = seconds.ToString();
            }
            return hoursText + minutesText + secondsText;
        }

        /// <summary>
        /// Acquisition loop for assay readings or fine LED calibration. Per analyte it takes one
        /// dark reading before the loop. Each tick, each of the 8 wells is lit in turn, read after
        /// the dwell and darkened again. Assay ticks get corrected emissions and are published.
        /// Calibration ticks adjust LED values proportionally, and after the loop the best tick per
        /// well is chosen. Any exception is logged and rethrown as MeasureFailure. A normal run
        /// returns false.
        /// </summary>
        public override bool Measure(MeasureInfo MeasureData)
        {
            int tickCount = 0;
            try
            {
                // Defaults to true, and the heartbeat is touched only for assay runs. A
                // calibration run neither disables nor restores it.
                bool heartbeatStatus = true;
                if (!MeasureData.Calibration)
                {
                    heartbeatStatus = (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED;
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = false;
                    (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = false;
                }
                ActionEngine actionEngine = new ActionEngine("Measure", base.ControllerMonitoring, base.ControllerLCD);
                EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                bool visibleMeasure = MeasureData.VisibleMeasure;
                DateTime startTime = DateTime.Now;
                TimeSpan elapsed;
                // Fixed at 8 rows by 1 column, so each of the 8 acquisitions lights exactly one
                // well and the well index equals the acquisition index.
                int numRows = 8;
                int numColumns = 1;
                int numAcquisitions = numRows;
                List<string> analytes = new List<string>();
                BoardAddress board = BoardAddress.EOBoard1;
                // Analytes whose board maps to BoardUnknown are dropped without a message, and
                // every later loop works on the filtered list.
                foreach (string analyte in MeasureData.AnalytesToMeasure)
                {
                    if (base.ControllerEO.MapBoard(analyte) != BoardAddress.BoardUnknown)
                    {
                        analytes.Add(analyte);
                    }
                }
                TraceHelper.WriteInfo("ControllerXFe_8.Measur; Measure {0} duration {1}", new object[] { startTime.ToLongTimeString(), MeasureData.Duration.ToString() });
                CXFE_PlateTickData darkData = new CXFE_PlateTickData(8, analytes);
                int numAnalytes = analytes.Count;
                // The tests folder is two levels above CommonAppDataPath, followed by
                // "\_sh\Tests\". It is created even when no debug file will be written.
                string testsFolder = new DirectoryInfo(Application.CommonAppDataPath).Parent.Parent.FullName + "\\_sh\\Tests\\";
                if (!Directory.Exists(testsFolder))
                {
                    Directory.CreateDirectory(testsFolder);
                }
                string timingFileName = "";
                StreamWriter timingWriter = null;
                Stream timingStream = null;
                List<string> timingLines = new List<string>();
                // The timing file is truncated for calibration runs and appended to for assay
                // runs. Lines are buffered in memory and written only after the loop, so a run
                // that throws writes none of them.
                if (base.CreateCalibrationDebugFile)
                {
                    timingFileName = testsFolder + "TimingDataFile.csv";
                    if (MeasureData.Calibration)
                    {
                        timingStream = File.Open(timingFileName, FileMode.Create, FileAccess.Write);
                    }
                    else
                    {
                        timingStream = File.Open(timingFileName, FileMode.Append, FileAccess.Write);
                    }
                    timingLines.Add("ACTION,TIME SINCE START OF MEASUREMENT");
                }
                // Calibration and assay runs shorter than 30 get a counted progress bar of
                // analytes × Duration steps, for example 2 analytes × 10 = 20. Longer assays start
                // with 0 and later show the remaining time as text.
                if (MeasureData.Calibration)
                {
                    actionEngine.StartActionProgressMode("Calib. Meas.", numAnalytes * (int)MeasureData.Duration);
                }
                else if (MeasureData.Duration < 30L)
                {
                    actionEngine.StartActionProgressMode("Measuring", numAnalytes * (int)MeasureData.Duration);
                }
                else
                {
                    actionEngine.StartActionProgressMode("Measuring", 0);
                }
                // Only analytes that are calibrated, or any analyte during a calibration run, get
                // dark tick data. The same test decides which analytes are lit and read later.
                foreach (string analyte in analytes)
                {
                    if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                    {
                        CXFENewTickData tickData = new CXFENewTickData(analyte, base.ControllerEO.NumWellsPerAnalyte);
                        darkData.SetTickData(tickData);
                    }
                }
                foreach (string analyte in analytes)
                {
                    // An open door before the dark readings aborts the whole measurement with
                    // MeasureFailure, through the catch below.
                    if (base.ControllerMonitoring.DoorStatus)
                    {
                        throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                    }
                    if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                    {
                        elapsed = DateTime.Now - startTime;
                        // One reading per analyte, taken on the channel of its first well.
                        // values[0] (high gain) becomes Emission_OFF and values[1] (reference)
                        // becomes Reference_OFF, and the same pair is written to all 8 wells.
                        List<long> darkValues = base.ControllerEO.GetHighGainAndReferencePINDiodeData(board, base.ControllerEO.MapChannelOnBoard(analyte, 0));
                        if (base.CreateCalibrationDebugFile)
                        {
                            string line;
                            if (MeasureData.Calibration)
                            {
                                line = analyte + " Calibration Dark Ref and Dark HG," + elapsed.TotalMilliseconds.ToString();
                            }
                            else
                            {
                                line = analyte + " Measure Dark Ref and Dark HG," + elapsed.TotalMilliseconds.ToString();
                            }
                            timingLines.Add(line);
                        }
                        for (int row = 0; row < numRows; row++)
                        {
                            for (int column = 0; column < numColumns; column++)
                            {
                                int well = row * numColumns + column;
                                darkData.GetTickData(analyte).Reference_OFF[well] = (int)darkValues[1];
                                darkData.GetTickData(analyte).Emission_OFF[well] = (int)darkValues[0];
                            }
                        }
                        // For assay runs the LED drive values come from the current assay's
                        // calibration for this analyte, not from the controller's Calibration
                        // object. CurrentAssay must therefore be an XfeAssay with that analyte
                        // present.
                        if (!MeasureData.Calibration)
                        {
                            for (int row = 0; row < numRows; row++)
                            {
                                for (int column = 0; column < numColumns; column++)
                                {
                                    long ledValue = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].LedValues[row][column];
                                    IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                                    base.ControllerEO.SetLEDValue(board, point.Row, point.Column, ledValue);
                                }
                            }
                        }
                    }
                }

                long calibrationTicks = 0L;
                long elapsedSeconds = 0L;
                long measureTicks = 0L;
                bool keepMeasuring = true;
                bool firstTick = true;
                while (keepMeasuring)
                {
                    tickCount++;
                    // Called with true, so the instrument check reads temperature. A true result
                    // aborts the run.
                    if (base.MonitorInstrument(true))
                    {
                        throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                    }
                    CXFE_PlateTickData tick = new CXFE_PlateTickData(8, analytes);
                    tick.Temperature = base.ControllerTemperature.CurrentSampleTrayTemperature;
                    tick.EnvTemperature = base.ControllerTemperature.CurrentEnvTemperature;
                    tick.CreationTime = DateTime.Now;
                    foreach (string analyte in analytes)
                    {
                        if (base.ControllerMonitoring.DoorStatus)
                        {
                            base.ControllerCommunication.PublishError(" ControllerXFe_8.MeasureStressTester; Door was open");
                            throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                        }
                        if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                        {
                            CXFENewTickData tickData = new CXFENewTickData(analyte, base.ControllerEO.NumWellsPerAnalyte);
                            tickData.Temperature = tick.Temperature;
                            tickData.EnvTemperature = tick.EnvTemperature;
                            tick.SetTickData(tickData);
                            // The dark values taken once before the loop are attached to every
                            // tick, so all ticks of a run share the same baseline.
                            tick.GetTickData(analyte).Reference_OFF = darkData.GetTickData(analyte).Reference_OFF;
                            tick.GetTickData(analyte).Emission_OFF = darkData.GetTickData(analyte).Emission_OFF;
                        }
                    }
                    elapsed = DateTime.Now - startTime;
                    elapsedSeconds = (long)elapsed.TotalSeconds;
                    // Decided before this tick's acquisitions, so the tick that turns
                    // keepMeasuring false is still acquired. Calibration with Duration 3 checks
                    // 0<3, 1<3, 2<3 and then 3<3, giving 4 ticks. An assay with Duration 3 checks
                    // 0<2, 1<2 and then 2<2, giving 3 ticks. From Duration 30 upward, the loop
                    // instead runs until the elapsed whole seconds reach Duration.
                    if (MeasureData.Calibration)
                    {
                        keepMeasuring = calibrationTicks < MeasureData.Duration;
                    }
                    else if (MeasureData.Duration < 30L)
                    {
                        keepMeasuring = measureTicks < MeasureData.Duration - 1L;
                    }
                    else
                    {
                        keepMeasuring = elapsedSeconds < MeasureData.Duration;
                    }
                    // Made non-negative for display. The text is shown only when Duration is above
                    // 30, so a Duration of exactly 30 uses time-based stopping with a plain
                    // progress step.
                    long remainingSeconds = MeasureData.Duration - elapsedSeconds;
                    if (remainingSeconds < 0L)
                    {
                        remainingSeconds *= -1L;
                    }
                    string remainingText = FormatRemainingTime(remainingSeconds);
                    if (MeasureData.Duration > 30L)
                    {
                        actionEngine.SetActionProgress(remainingText);
                    }
                    else
                    {
                        actionEngine.SetActionProgress();
                    }
                    // LEDUsed records the LED values in effect at the start of this tick. The
                    // previous-tick logic and the best-tick choice after the loop read these
                    // values.
                    if (MeasureData.Calibration)
                    {
                        foreach (string analyte in analytes)
                        {
                            tick.GetTickData(analyte).LEDUsed.Clear();
                            tick.GetTickData(analyte).LEDUsed.AddRange(base.Calibration.GetCalibrationData(analyte).LEDValues);
                        }
                    }
                    for (int acquisition = 0; acquisition < numAcquisitions; acquisition++)
                    {
                        foreach (string analyte in analytes)
                        {
                            if (!(MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte)))
                            {
                                continue;
                            }
                            if (!MeasureData.Calibration)
                            {
                                // The per-acquisition gain comes from the assay, row index and
                                // column 0. A negative value means the gain is left unchanged.
                                // This method does not restore the earlier gain after the read;
                                // Measure2 does.
                                int gain = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].GainValues[acquisition][0];
                                if (gain >= 0)
                                {
                                    if (analyte == "O2")
                                    {
                                        base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain", gain);
                                    }
                                    else if (analyte == "pH")
                                    {
                                        base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain", gain);
                                    }
                                }
                            }
                            elapsed = DateTime.Now - startTime;
                            SetAcqLEDStatus(analyte, acquisition, true);
                            if (base.CreateCalibrationDebugFile)
                            {
                                string line;
                                if (MeasureData.Calibration)
                                {
                                    line = analyte + " Calibration LED(" + acquisition.ToString() + ") ON ," + elapsed.TotalMilliseconds.ToString();
                                }
                                else
                                {
                                    line = analyte + " Measure LED(" + acquisition.ToString() + ") ON," + elapsed.TotalMilliseconds.ToString();
                                }
                                timingLines.Add(line);
                            }
                            waitHandle.Reset();
                            // The LED dwells for DwellTime and then a further 10 ms before the
                            // high-gain and reference values are read.
                            waitHandle.WaitOne(MeasureData.DwellTime);
                            waitHandle.Reset();
                            waitHandle.WaitOne(10);
                            elapsed = DateTime.Now - startTime;
                            List<long> values = base.ControllerEO.GetHighGainAndReferencePINDiodeData(board, base.ControllerEO.MapChannelOnBoard(analyte, 0));
                            if (base.CreateCalibrationDebugFile)
                            {
                                string line;
                                if (MeasureData.Calibration)
                                {
                                    line = analyte + " Calibration Read Ref and HG," + elapsed.TotalMilliseconds.ToString();
                                }
                                else
                                {
                                    line = analyte + " Measure Read Ref and HG," + elapsed.TotalMilliseconds.ToString();
                                }
                                timingLines.Add(line);
                            }
                            int well = acquisition;
                            tick.GetTickData(analyte).Reference_ON[well] = (int)values[1];
                            tick.GetTickData(analyte).Emission_ON[well] = (int)values[0];
                            string dataText = "DATA : ";
                            for (int index = 0; index < 2; index++)
                            {
                                dataText = dataText + " " + values[index].ToString();
                            }
                            if (base.CreateCalibrationDebugFile && MeasureData.Calibration)
                            {
                                TraceHelper.WriteInfo(" Fine LED Calibration : " + dataText);
                            }
                            // When the analyte is calibrated and the reference delta is non-zero,
                            // emission is scaled by the initial delta over the current delta
                            // before the dark value is subtracted. For example, on 20000, off
                            // 1000, initial delta 5000 and current delta 4000 give 20000×5000/4000
                            // − 1000 = 24000. Otherwise the result is simply on − off.
                            if (!MeasureData.Calibration)
                            {
                                double emissionOn = tick.GetTickData(analyte).Emission_ON[well];
                                double emissionOff = tick.GetTickData(analyte).Emission_OFF[well];
                                double referenceDelta = tick.GetTickData(analyte).ReferenceDelta(well);
                                if (base.Calibration.GetCalibrationDone(analyte) && referenceDelta != 0d)
                                {
                                    double initialReferenceDelta = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].IntialReferenceDeltaValues[acquisition][0];
                                    tick.GetTickData(analyte).CorrectedEmission[well] = emissionOn * initialReferenceDelta / referenceDelta - emissionOff;
                                }
                                else
                                {
                                    tick.GetTickData(analyte).CorrectedEmission[well] = emissionOn - emissionOff;
                                }
                            }
                            elapsed = DateTime.Now - startTime;
                            SetAcqLEDStatus(analyte, acquisition, false);
                            if (base.CreateCalibrationDebugFile)
                            {
                                string line;
                                if (MeasureData.Calibration)
                                {
                                    line = analyte + " Calibration LED(" + acquisition.ToString() + ") OFF," + elapsed.TotalMilliseconds.ToString();
                                }
                                else
                                {
                                    line = analyte + " Measure LED(" + acquisition.ToString() + ") OFF," + elapsed.TotalMilliseconds.ToString();
                                }
                                timingLines.Add(line);
                            }
                        }
                        // Runs after each acquisition, for that acquisition's well in every
                        // analyte. Bad-quality wells are skipped. The emission delta, the search
                        // report and the initial reference delta are stored, and then, unless this
                        // is a manual calibration, the LED is stepped toward the target.
                        if (MeasureData.Calibration)
                        {
                            foreach (string analyte in analytes)
                            {
                                long ledTarget = base.AutoLEDCalibrationEngine.GetLEDTarget(analyte);
                                int well = acquisition;
                                if (base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] == CalibrationQuality.Bad)
                                {
                                    continue;
                                }
                                long currentLed = base.Calibration.GetCalibrationData(analyte).LEDValues[well];
                                long emissionDelta = tick.GetTickData(analyte).EmissionDelta(well);
                                base.Calibration.GetCalibrationData(analyte).Emissions[well] = (int)emissionDelta;
                                base.doCalibrationLEDSearch(analyte, well, currentLed, emissionDelta, tick.GetTickData(analyte).Reference_ON[well], -1, 1);
                                long emissionError = emissionDelta - ledTarget;
                                long referenceDelta = tick.GetTickData(analyte).ReferenceDelta(well);
                                base.Calibration.GetCalibrationData(analyte).InitialReferenceDeltas[well] = (int)referenceDelta;
                                // Relative error in percent. For example, target 30000 and delta
                                // 33000 give an error of 3000, which is 10%, so the LED drops by
                                // 10 × 10 = 100 units below.
                                double errorPercentage = Math.Abs((double)emissionError / (double)ledTarget * 100d);
                                int numTicks = (int)base.CurrentData.NumTicks;
                                long previousLed = 0L;
                                IXFE_NewTickData previousTick = null;
                                // The previous tick is the last one already in CurrentData,
                                // because this tick is added only after the acquisitions.
                                if (numTicks > 0)
                                {
                                    previousTick = base.CurrentData.RawData[numTicks - 1].GetTickData(analyte);
                                    previousLed = previousTick.LEDUsed[well];
                                }
                                if (!MeasureData.ManualCalibration)
                                {
                                    long newLed = currentLed;
                                    long previousError = 0L;
                                    if (numTicks > 0)
                                    {
                                        previousError = previousTick.EmissionDelta(well) - base.GetLEDTarget(analyte);
                                    }
                                    // When the error has exactly reversed sign since the last tick
                                    // (for example −600 then +600), the step is halved so the
                                    // search stops swinging between the same two values.
                                    if (previousError == -1L * emissionError)
                                    {
                                        errorPercentage /= 2d;
                                    }
                                    if (emissionError > 0L)
                                    {
                                        newLed -= (long)(errorPercentage * 10d);
                                    }
                                    else if (emissionError < 0L)
                                    {
                                        newLed += (long)(errorPercentage * 10d);
                                    }
                                    // A step that rounds to zero (below 0.1% error) would leave
                                    // the LED unchanged. It is nudged up by 1 so every tick tries
                                    // a new value.
                                    if (newLed == base.Calibration.GetCalibrationData(analyte).LEDValues[well])
                                    {
                                        newLed++;
                                    }
                                    // A step to MaximumLED or beyond falls back to the larger of
                                    // the current and previous LED values. A step below zero falls
                                    // back to the smaller one. Without a previous tick, both cases
                                    // keep the stored value.
                                    if (newLed >= base.CalibrationConfig.MaximumLED)
                                    {
                                        if (numTicks >= 1)
                                        {
                                            newLed = Math.Max(currentLed, previousLed);
                                        }
                                        else
                                        {
                                            newLed = base.Calibration.GetCalibrationData(analyte).LEDValues[well];
                                        }
                                    }
                                    if (newLed < 0L)
                                    {
                                        if (numTicks >= 1)
                                        {
                                            newLed = Math.Min(currentLed, previousLed);
                                        }
                                        else
                                        {
                                            newLed = base.Calibration.GetCalibrationData(analyte).LEDValues[well];
                                        }
                                    }
                                    base.Calibration.GetCalibrationData(analyte).LEDValues[well] = (int)newLed;
                                    // The new value goes into the calibration data and to the
                                    // board at (acquisition, 0), so the next tick's LEDUsed
                                    // snapshot picks it up.
                                    IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, acquisition, 0);
                                    base.ControllerEO.SetLEDValue(board, point.Row, point.Column, newLed);
                                    if (base.CreateCalibrationDebugFile && MeasureData.Calibration)
                                    {
                                        TraceHelper.WriteInfo(" Fine LED Calibration : " + analyte + " " + emissionDelta.ToString() + " " + emissionError.ToString() + " " + currentLed.ToString() + " " + newLed.ToString());
                                        TraceHelper.WriteInfo(" Fine LED Calibration : " + analyte + " " + darkData.GetTickData(analyte).Emission_OFF[well].ToString() + " " + darkData.GetTickData(analyte).Emission_ON[well].ToString());
                                    }
                                }
                            }
                        }
                    }
                    if (MeasureData.Calibration)
                    {
                        calibrationTicks++;
                    }
                    else
                    {
                        measureTicks++;
                    }
                    // Calibration ticks are stored as well, because the best-tick search after the
                    // loop reads them back from CurrentData.
                    base.CurrentData.AddTick(tick, firstTick);
                    if (!MeasureData.Calibration)
                    {
                        // Assay ticks are published with their data. Calibration ticks publish a
                        // null tick flagged true, which signals progress without data.
                        base.doControllerNewTick(tick, firstTick, false, visibleMeasure);
                        if (firstTick)
                        {
                            _LastMeasureIsValid = false;
                        }
                    }
                    else
                    {
                        base.doControllerNewTick((CXFE_PlateTickData)null, false, true, visibleMeasure);
                    }
                    firstTick = false;
                }

                // For each well that is not Bad, scans every tick in CurrentData for the smallest
                // absolute difference between EmissionDelta and the target. A strict comparison
                // keeps the earliest tick on ties. The LED, emission and reference delta of that
                // tick become the calibration values and are sent to the board. Good quality is
                // not assigned here; only Bad is.
                if (MeasureData.Calibration)
                {
                    foreach (string analyte in analytes)
                    {
                        long ledTarget = base.AutoLEDCalibrationEngine.GetLEDTarget(analyte);
                        if (!(MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte)))
                        {
                            continue;
                        }
                        for (int row = 0; row < numRows; row++)
                        {
                            for (int column = 0; column < numColumns; column++)
                            {
                                int well = row * numColumns + column;
                                if (base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] == CalibrationQuality.Bad)
                                {
                                    continue;
                                }
                                double bestError = 1e+07;
                                int bestTick = 0;
                                int numTicks = (int)base.CurrentData.NumTicks;
                                for (int tickIndex = 0; tickIndex < numTicks; tickIndex++)
                                {
                                    IXFE_NewTickData tickData = base.CurrentData.RawData[tickIndex].GetTickData(analyte);
                                    if (Math.Abs((double)tickData.EmissionDelta(well) - (double)ledTarget) < bestError)
                                    {
                                        bestError = Math.Abs((double)tickData.EmissionDelta(well) - (double)ledTarget);
                                        bestTick = tickIndex;
                                    }
                                    if (base.CreateCalibrationDebugFile)
                                    {
                                        TraceHelper.WriteInfo("Fine Autoled " + analyte + " (" + row.ToString() + ";" + column.ToString() + ") " + tickIndex.ToString() + " " + Math.Abs((double)tickData.EmissionDelta(well) - (double)base.GetLEDTarget(analyte)).ToString() + " " + base.CurrentData.RawData[bestTick].GetTickData(analyte).LEDUsed[well].ToString());
                                    }
                                }
                                base.Calibration.GetCalibrationData(analyte).LEDValues[well] = base.CurrentData.RawData[bestTick].GetTickData(analyte).LEDUsed[well];
                                base.Calibration.GetCalibrationData(analyte).Emissions[well] = base.CurrentData.RawData[bestTick].GetTickData(analyte).EmissionDelta(well);
                                base.Calibration.GetCalibrationData(analyte).InitialReferenceDeltas[well] = base.CurrentData.RawData[bestTick].GetTickData(analyte).ReferenceDelta(well);
                                // bestError / target is expressed as a percentage, as in Measure2,
                                // and compared against the same FinalValidityPercentage. Both
                                // methods therefore apply the threshold on the same scale.
                                double errorRatio = Math.Abs(bestError / base.AutoLEDCalibrationEngine.GetLEDTarget(analyte)) * 100d;
                                if (Math.Abs(errorRatio) > base.CalibrationConfig.FinalValidityPercentage)
                                {
                                    base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] = CalibrationQuality.Bad;
                                }
                                IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                                base.ControllerEO.SetLEDValue(board, point.Row, point.Column, base.Calibration.GetCalibrationData(analyte).LEDValues[well]);
                                if (base.CreateCalibrationDebugFile)
                                {
                                    TraceHelper.WriteInfo("FINE CALIBRATION; LED FOUND Channel : " + analyte + " LED = " + well.ToString() + " LED= " + base.Calibration.GetCalibrationData(analyte).LEDValues[well].ToString() + " Emission = " + base.Calibration.GetCalibrationData(analyte).Emissions[well].ToString() + " Q = " + base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well].ToString() + " PRCT: " + errorRatio.ToString() + " threshold: " + base.CalibrationConfig.ValidityPercentage.ToString());
                                }
                                base.doCalibrationFoundLED(analyte, well, base.Calibration.GetCalibrationData(analyte).LEDValues[well], base.Calibration.GetCalibrationData(analyte).Emissions[well], base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well], "Fine in Measure");
                            }
                        }
                        // Marked done for every analyte in the filtered list, including any that
                        // had Bad wells.
                        base.Calibration.GetCalibrationData(analyte).LEDCalibrationDone = true;
                    }
                }
                // The using block disposes the writer after the buffered lines have been written
                // and flushed.
                if (base.CreateCalibrationDebugFile)
                {
                    using (timingWriter = new StreamWriter(timingStream))
                    {
                        foreach (string line in timingLines)
                        {
                            timingWriter.WriteLine(line);
                        }
                        timingWriter.Flush();
                    }
                }
                // The heartbeat is restored only for assay runs and only on this normal path.
                if (!MeasureData.Calibration)
                {
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
                    (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;
                }
            }
            catch (Exception ex)
            {
                // Whatever failed inside, including door, monitor and hardware errors, callers
                // receive the same MeasureFailure application exception after the error is
                // published.
                base.ControllerCommunication.PublishError("ControllerXFe_8.MeasureStressTester; Exception Caught. Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
            }
            TraceHelper.WriteInfo("ControllerXFe_8.Measure; Measure COMPLETED {0} muber of ticks {1}", new object[] { DateTime.Now, tickCount.ToString() });
            return false;
        }

        /// <summary>
        /// Same tick skeleton as Measure, with a different calibration search. Each well keeps
        /// state across ticks: found flag, branch code, saturation, last valid LED, LED/emission
        /// history for a linear fit, and lowest saturating LED. Calibration stops when every well
        /// is found or the tick cap is reached. Assay runs restore each reference gain after its
        /// read. Final quality comes from the last tick alone and is set to Good or Bad.
        /// </summary>
        public override bool Measure2(MeasureInfo MeasureData)
        {
            bool firstPass = true;
            Dictionary<string, List<bool>> ledFound = null;
            Dictionary<string, List<int>> searchSteps = null;
            Dictionary<string, List<bool>> saturated = null;
            Dictionary<string, List<long>> lastValidLeds = null;
            Dictionary<string, List<List<long>>> emissionHistory = null;
            Dictionary<string, List<List<long>>> ledHistory = null;
            Dictionary<string, List<List<int>>> fitIndexes = null;
            Dictionary<string, List<long>> saturationLeds = null;
            // The search dictionaries are created only for calibration. They stay null in assay
            // runs, and every use below sits inside a calibration branch.
            if (MeasureData.Calibration)
            {
                ledFound = new Dictionary<string, List<bool>>();
                searchSteps = new Dictionary<string, List<int>>();
                emissionHistory = new Dictionary<string, List<List<long>>>();
                ledHistory = new Dictionary<string, List<List<long>>>();
                saturated = new Dictionary<string, List<bool>>();
                lastValidLeds = new Dictionary<string, List<long>>();
                fitIndexes = new Dictionary<string, List<List<int>>>();
                saturationLeds = new Dictionary<string, List<long>>();
            }
            int tickCount = 0;
            bool visibleMeasure = MeasureData.VisibleMeasure;
            try
            {
                bool heartbeatStatus = true;
                if (!MeasureData.Calibration)
                {
                    heartbeatStatus = (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED;
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = false;
                    (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = false;
                }
                ActionEngine actionEngine = new ActionEngine("Measure", base.ControllerMonitoring, base.ControllerLCD);
                EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                DateTime startTime = DateTime.Now;
                int numRows = 8;
                int numColumns = 1;
                int numAcquisitions = numRows;
                List<string> analytes = new List<string>();
                BoardAddress board = BoardAddress.EOBoard1;
                foreach (string analyte in MeasureData.AnalytesToMeasure)
                {
                    if (base.ControllerEO.MapBoard(analyte) != BoardAddress.BoardUnknown)
                    {
                        analytes.Add(analyte);
                    }
                }
                TraceHelper.WriteInfo("ControllerXFe_8.Measure2; Measure {0} duration {1}", new object[] { startTime.ToLongTimeString(), MeasureData.Duration.ToString() });
                CXFE_PlateTickData darkData = new CXFE_PlateTickData(8, analytes);
                int numAnalytes = analytes.Count;
                if (MeasureData.Calibration)
                {
                    actionEngine.StartActionProgressMode("Calib. Meas.", numAnalytes * (int)MeasureData.Duration);
                }
                else if (MeasureData.Duration < 30L)
                {
                    actionEngine.StartActionProgressMode("Measuring", numAnalytes * (int)MeasureData.Duration);
                }
                else
                {
                    actionEngine.StartActionProgressMode("Measuring", 0);
                }
                TraceHelper.WriteDebug("Measure Dark Data");
                foreach (string analyte in analytes)
                {
                    if (MeasureData.Calibration)
                    {
                        List<bool> foundList = new List<bool>();
                        List<int> stepList = new List<int>();
                        List<bool> saturatedList = new List<bool>();
                        List<long> lastValidList = new List<long>();
                        List<long> saturationList = new List<long>();
                        for (int well = 0; well < base.ControllerEO.NumWellsPerAnalyte; well++)
                        {
                            foundList.Add(false);
                            // Branch codes start at -1. Later ticks store -2 (stored slope), -3
                            // (linear fit), -4 (saturation bisection) or -5 (fixed ±20 nudge), and
                            // doCalibrationLEDSearch receives the code of the branch that chose
                            // the current LED.
                            stepList.Add(-1);
                            saturatedList.Add(false);
                            // The last valid LED starts at 350, the floor used by the range check
                            // below. The saturation ceiling starts at MaximumLED + 10, so no LED
                            // up to the maximum counts as saturating until a saturated reading has
                            // been seen.
                            lastValidList.Add(350L);
                            saturationList.Add(base.CalibrationConfig.MaximumLED + 10);
                        }
                        ledFound.Add(analyte, foundList);
                        searchSteps.Add(analyte, stepList);
                        saturated.Add(analyte, saturatedList);
                        lastValidLeds.Add(analyte, lastValidList);
                        saturationLeds.Add(analyte, saturationList);
                        ledHistory.Add(analyte, new List<List<long>>());
                        emissionHistory.Add(analyte, new List<List<long>>());
                        fitIndexes.Add(analyte, new List<List<int>>());
                        for (int well = 0; well < base.ControllerEO.NumWellsPerAnalyte; well++)
                        {
                            ledHistory[analyte].Add(new List<long>());
                            emissionHistory[analyte].Add(new List<long>());
                            fitIndexes[analyte].Add(new List<int>());
                        }
                    }
                    if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                    {
                        CXFENewTickData tickData = new CXFENewTickData(analyte, base.ControllerEO.NumWellsPerAnalyte);
                        darkData.SetTickData(tickData);
                    }
                }
                foreach (string analyte in analytes)
                {
                    if (base.ControllerMonitoring.DoorStatus)
                    {
                        throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                    }
                    if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                    {
                        List<long> darkValues = base.ControllerEO.GetHighGainAndReferencePINDiodeData(board, base.ControllerEO.MapChannelOnBoard(analyte, 0));
                        for (int row = 0; row < numRows; row++)
                        {
                            for (int column = 0; column < numColumns; column++)
                            {
                                int well = row * numColumns + column;
                                darkData.GetTickData(analyte).Reference_OFF[well] = (int)darkValues[1];
                                darkData.GetTickData(analyte).Emission_OFF[well] = (int)darkValues[0];
                            }
                        }
                        if (!MeasureData.Calibration)
                        {
                            for (int row = 0; row < numRows; row++)
                            {
                                for (int column = 0; column < numColumns; column++)
                                {
                                    long ledValue = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].LedValues[row][column];
                                    IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                                    base.ControllerEO.SetLEDValue(board, point.Row, point.Column, ledValue);
                                }
                            }
                        }
                    }
                }

                long calibrationTicks = 0L;
                long elapsedSeconds = 0L;
                long measureTicks = 0L;
                bool keepMeasuring = true;
                bool firstTick = true;
                while (keepMeasuring)
                {
                    tickCount++;
                    if (base.MonitorInstrument(true))
                    {
                        throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                    }
                    CXFE_PlateTickData tick = new CXFE_PlateTickData(8, analytes);
                    tick.Temperature = base.ControllerTemperature.CurrentSampleTrayTemperature;
                    tick.EnvTemperature = base.ControllerTemperature.CurrentEnvTemperature;
                    tick.CreationTime = DateTime.Now;
                    foreach (string analyte in analytes)
                    {
                        if (base.ControllerMonitoring.DoorStatus)
                        {
                            base.ControllerCommunication.PublishError(" ControllerXFe_8.MeasureStressTester; Door was open");
                            throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
                        }
                        if (MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte))
                        {
                            CXFENewTickData tickData = new CXFENewTickData(analyte, base.ControllerEO.NumWellsPerAnalyte);
                            tickData.Temperature = tick.Temperature;
                            tickData.EnvTemperature = tick.EnvTemperature;
                            tick.SetTickData(tickData);
                            tick.GetTickData(analyte).Reference_OFF = darkData.GetTickData(analyte).Reference_OFF;
                            tick.GetTickData(analyte).Emission_OFF = darkData.GetTickData(analyte).Emission_OFF;
                        }
                    }
                    TimeSpan elapsed = DateTime.Now - startTime;
                    elapsedSeconds = (long)elapsed.TotalSeconds;
                    // First pass always continues. After that, it continues while any well is not
                    // found, with a hard stop once calibrationTicks reaches Duration − 1. Unlike
                    // Measure, the break comes before acquisition, so Duration 5 gives at most 4
                    // ticks and an assay with Duration 3 gives 2 ticks (0<2, 1<2, then break at
                    // 2).
                    if (MeasureData.Calibration)
                    {
                        keepMeasuring = true;
                        if (!firstPass)
                        {
                            keepMeasuring = false;
                            foreach (string analyte in analytes)
                            {
                                for (int well = 0; well < base.ControllerEO.NumWellsPerAnalyte; well++)
                                {
                                    if (!ledFound[analyte][well])
                                    {
                                        keepMeasuring = true;
                                        break;
                                    }
                                }
                            }
                        }
                        firstPass = false;
                        if (calibrationTicks >= MeasureData.Duration - 1L)
                        {
                            keepMeasuring = false;
                        }
                    }
                    else if (MeasureData.Duration < 30L)
                    {
                        keepMeasuring = measureTicks < MeasureData.Duration - 1L;
                    }
                    else
                    {
                        keepMeasuring = elapsedSeconds < MeasureData.Duration;
                    }
                    if (!keepMeasuring)
                    {
                        break;
                    }
                    long remainingSeconds = MeasureData.Duration - elapsedSeconds;
                    if (remainingSeconds < 0L)
                    {
                        remainingSeconds *= -1L;
                    }
                    string remainingText = FormatRemainingTime(remainingSeconds);
                    if (MeasureData.Duration > 30L)
                    {
                        actionEngine.SetActionProgress(remainingText);
                    }
                    else
                    {
                        actionEngine.SetActionProgress();
                    }
                    // Reads each LED's current value back from the board into the calibration data
                    // before acquiring. The value set at the end of the previous tick becomes
                    // currentLed this way, so the search below writes only to the board.
                    if (MeasureData.Calibration)
                    {
                        foreach (string analyte in analytes)
                        {
                            for (int row = 0; row < numRows; row++)
                            {
                                for (int column = 0; column < numColumns; column++)
                                {
                                    int well = row * numColumns + column;
                                    IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                                    long ledValue = base.ControllerEO.GetLEDValue(board, point.Row, point.Column);
                                    base.Calibration.GetCalibrationData(analyte).LEDValues[well] = (int)ledValue;
                                }
                            }
                            tick.GetTickData(analyte).LEDUsed.Clear();
                            tick.GetTickData(analyte).LEDUsed.AddRange(base.Calibration.GetCalibrationData(analyte).LEDValues);
                        }
                    }
                    for (int acquisition = 0; acquisition < numAcquisitions; acquisition++)
                    {
                        foreach (string analyte in analytes)
                        {
                            if (!(MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte)))
                            {
                                continue;
                            }
                            // The gain in use before the change is read and restored after the
                            // read. -1 means no gain was changed, so nothing is restored.
                            int previousGain = -1;
                            if (!MeasureData.Calibration)
                            {
                                int gain = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].GainValues[acquisition][0];
                                if (gain >= 0)
                                {
                                    if (analyte == "O2")
                                    {
                                        previousGain = (int)base.ControllerEO.GetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain");
                                        base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain", gain);
                                    }
                                    else if (analyte == "pH")
                                    {
                                        previousGain = (int)base.ControllerEO.GetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain");
                                        base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain", gain);
                                    }
                                }
                            }
                            SetAcqLEDStatus(analyte, acquisition, true);
                            waitHandle.Reset();
                            waitHandle.WaitOne(MeasureData.DwellTime);
                            waitHandle.Reset();
                            waitHandle.WaitOne(10);
                            List<long> values = base.ControllerEO.GetHighGainAndReferencePINDiodeData(board, base.ControllerEO.MapChannelOnBoard(analyte, 0));
                            int well = acquisition;
                            tick.GetTickData(analyte).Reference_ON[well] = (int)values[1];
                            tick.GetTickData(analyte).Emission_ON[well] = (int)values[0];
                            string dataText = "DATA : ";
                            for (int index = 0; index < 2; index++)
                            {
                                dataText = dataText + " " + values[index].ToString();
                            }
                            if (base.CreateCalibrationDebugFile && MeasureData.Calibration)
                            {
                                TraceHelper.WriteInfo("Fine Autoled " + dataText);
                            }
                            if (!MeasureData.Calibration)
                            {
                                double emissionOn = tick.GetTickData(analyte).Emission_ON[well];
                                double emissionOff = tick.GetTickData(analyte).Emission_OFF[well];
                                double referenceDelta = tick.GetTickData(analyte).ReferenceDelta(well);
                                if (base.Calibration.GetCalibrationDone(analyte) && referenceDelta != 0d)
                                {
                                    double initialReferenceDelta = (base.CurrentAssay as XfeAssay).AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].IntialReferenceDeltaValues[acquisition][0];
                                    tick.GetTickData(analyte).CorrectedEmission[well] = emissionOn * initialReferenceDelta / referenceDelta - emissionOff;
                                }
                                else
                                {
                                    tick.GetTickData(analyte).CorrectedEmission[well] = emissionOn - emissionOff;
                                }
                            }
                            SetAcqLEDStatus(analyte, acquisition, false);
                            if (!MeasureData.Calibration && previousGain >= 0)
                            {
                                if (analyte == "O2")
                                {
                                    base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "O2ReferenceGain", previousGain);
                                }
                                else if (analyte == "pH")
                                {
                                    base.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "pHReferenceGain", previousGain);
                                }
                            }
                        }
                        if (MeasureData.Calibration)
                        {
                            foreach (string analyte in analytes)
                            {
                                long ledTarget = base.AutoLEDCalibrationEngine.GetLEDTarget(analyte);
                                int well = acquisition;
                                long currentLed = base.Calibration.GetCalibrationData(analyte).LEDValues[well];
                                long emissionDelta = tick.GetTickData(analyte).EmissionDelta(well);
                                base.Calibration.GetCalibrationData(analyte).Emissions[well] = (int)emissionDelta;
                                base.doCalibrationLEDSearch(analyte, well, currentLed, emissionDelta, tick.GetTickData(analyte).Reference_ON[well], searchSteps[analyte][well], 1);
                                long emissionError = emissionDelta - ledTarget;
                                long referenceDelta = tick.GetTickData(analyte).ReferenceDelta(well);
                                base.Calibration.GetCalibrationData(analyte).InitialReferenceDeltas[well] = (int)referenceDelta;
                                double errorPercentage = Math.Abs((double)emissionError / (double)ledTarget * 100d);
                                // A delta above 64000 marks the reading as saturated. Saturated
                                // readings are kept out of the fit history and do not update the
                                // last valid LED.
                                if (emissionDelta > 64000L)
                                {
                                    saturated[analyte][well] = true;
                                }
                                else
                                {
                                    saturated[analyte][well] = false;
                                    lastValidLeds[analyte][well] = currentLed;
                                    ledHistory[analyte][well].Add(currentLed);
                                    emissionHistory[analyte][well].Add(emissionDelta);
                                }
                                // A well counts as found when within ValidityPercentage, or when
                                // it is already Bad, so a Bad well does not keep the loop running.
                                // The flag is recomputed every tick, so a well can become unfound
                                // again.
                                if (Math.Abs(errorPercentage) <= base.CalibrationConfig.ValidityPercentage || base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] == CalibrationQuality.Bad)
                                {
                                    ledFound[analyte][well] = true;
                                }
                                else
                                {
                                    ledFound[analyte][well] = false;
                                }
                                // In manual calibration the flags and histories are still updated,
                                // but the LED is not changed.
                                if (MeasureData.ManualCalibration)
                                {
                                    continue;
                                }
                                long newLed = currentLed;
                                // Saturated: records the lowest saturating LED and bisects toward
                                // the last valid one. For example, last valid 350 and current 4350
                                // give 350 + 4000/2 = 2350.
                                if (saturated[analyte][well])
                                {
                                    if (currentLed < saturationLeds[analyte][well])
                                    {
                                        saturationLeds[analyte][well] = currentLed;
                                    }
                                    searchSteps[analyte][well] = -4;
                                    newLed = lastValidLeds[analyte][well] + (currentLed - lastValidLeds[analyte][well]) / 2L;
                                }
                                else if (ledHistory[analyte][well].Count < 2)
                                {
                                    searchSteps[analyte][well] = -2;
                                    if (Math.Abs(base.Calibration.GetCalibrationData(analyte).Slopes[well] - 0d) > 0.001)
                                    {
                                        newLed = (long)((ledTarget - base.Calibration.GetCalibrationData(analyte).SlopeOffsets[well]) / base.Calibration.GetCalibrationData(analyte).Slopes[well]);
                                        if (newLed == currentLed)
                                        {
                                            newLed = (long)((ledTarget - emissionDelta) / base.Calibration.GetCalibrationData(analyte).Slopes[well] + currentLed);
                                        }
                                    }
                                }
                                else
                                {
                                    // With two or more points, DoLinearFit over the history gives
                                    // slope and offset, and the LED is solved for the target. A
                                    // zero fitted slope keeps the current LED, and a failed fit
                                    // falls back to the stored slope and offset.
                                    searchSteps[analyte][well] = -3;
                                    double slope = 0d;
                                    double offset = 0d;
                                    if (ControllerBase.AutoLEDCalibrationEngine.DoLinearFit(ledHistory[analyte][well], emissionHistory[analyte][well], fitIndexes[analyte][well], ref slope, ref offset, (double)ledTarget, true))
                                    {
                                        if (slope != 0d)
                                        {
                                            newLed = (long)((ledTarget - offset) / slope);
                                        }
                                        else
                                        {
                                            newLed = currentLed;
                                        }
                                    }
                                    else
                                    {
                                        newLed = (long)((ledTarget - base.Calibration.GetCalibrationData(analyte).SlopeOffsets[well]) / base.Calibration.GetCalibrationData(analyte).Slopes[well]);
                                    }
                                }
                                // Any value above MaximumLED, or at or below 350, is replaced by
                                // MaximumLED. For example, a computed 200 becomes MaximumLED.
                                if (newLed > base.CalibrationConfig.MaximumLED || newLed <= 350L)
                                {
                                    newLed = base.CalibrationConfig.MaximumLED;
                                }
                                // A prediction that repeats the current LED early in the search
                                // (fewer than two history points, not at the maximum) is pushed 20
                                // units toward the target so the next tick gives new data.
                                if (newLed == currentLed && newLed != base.CalibrationConfig.MaximumLED && ledHistory[analyte][well].Count < 2)
                                {
                                    searchSteps[analyte][well] = -5;
                                    if (emissionDelta < ledTarget)
                                    {
                                        newLed += 20L;
                                    }
                                    else
                                    {
                                        newLed -= 20L;
                                    }
                                }
                                // Reaching or passing the lowest LED value already seen to
                                // saturate marks the well Bad, which also counts it as found on
                                // the next tick.
                                if (newLed >= saturationLeds[analyte][well])
                                {
                                    base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] = CalibrationQuality.Bad;
                                }
                                IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, acquisition, 0);
                                base.ControllerEO.SetLEDValue(board, point.Row, point.Column, newLed);
                                if (base.CreateCalibrationDebugFile && MeasureData.Calibration)
                                {
                                    TraceHelper.WriteInfo("Fine Autoled " + analyte + " " + emissionDelta.ToString() + " " + emissionError.ToString() + " " + currentLed.ToString() + " " + newLed.ToString());
                                    TraceHelper.WriteInfo("Fine Autoled " + analyte + " " + darkData.GetTickData(analyte).Emission_OFF[well].ToString() + " " + darkData.GetTickData(analyte).Emission_ON[well].ToString());
                                }
                            }
                        }
                    }
                    if (MeasureData.Calibration)
                    {
                        calibrationTicks++;
                    }
                    else
                    {
                        measureTicks++;
                    }
                    base.CurrentData.AddTick(tick, firstTick);
                    if (!MeasureData.Calibration)
                    {
                        base.doControllerNewTick(tick, firstTick, false, visibleMeasure);
                        if (firstTick)
                        {
                            _LastMeasureIsValid = false;
                        }
                    }
                    else
                    {
                        base.doControllerNewTick((CXFE_PlateTickData)null, false, true, visibleMeasure);
                    }
                    firstTick = false;
                }

                // Quality is judged only on the last stored tick's EmissionDelta against
                // FinalValidityPercentage and set to Good or Bad. LEDValues stay as read back at
                // the start of that tick, which are the values that produced it.
                if (MeasureData.Calibration)
                {
                    foreach (string analyte in analytes)
                    {
                        long ledTarget = base.AutoLEDCalibrationEngine.GetLEDTarget(analyte);
                        if (!(MeasureData.Calibration || base.Calibration.GetCalibrationDone(analyte)))
                        {
                            continue;
                        }
                        for (int row = 0; row < numRows; row++)
                        {
                            for (int column = 0; column < numColumns; column++)
                            {
                                int well = row * numColumns + column;
                                int numTicks = (int)base.CurrentData.NumTicks;
                                double errorPercentage = Math.Abs(Math.Abs((double)base.CurrentData.RawData[numTicks - 1].GetTickData(analyte).EmissionDelta(well) - (double)ledTarget) / base.AutoLEDCalibrationEngine.GetLEDTarget(analyte)) * 100d;
                                if (Math.Abs(errorPercentage) > base.CalibrationConfig.FinalValidityPercentage)
                                {
                                    base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] = CalibrationQuality.Bad;
                                }
                                else
                                {
                                    base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well] = CalibrationQuality.Good;
                                }
                                if (base.CreateCalibrationDebugFile)
                                {
                                    TraceHelper.WriteInfo("FINE CALIBRATION; LED FOUND Channel : " + analyte + " LED = " + well.ToString() + " LED= " + base.Calibration.GetCalibrationData(analyte).LEDValues[well].ToString() + " Emission = " + base.Calibration.GetCalibrationData(analyte).Emissions[well].ToString() + " Q = " + base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well].ToString() + " PRCT: " + errorPercentage.ToString() + " threshold: " + base.CalibrationConfig.ValidityPercentage.ToString());
                                }
                                base.doCalibrationFoundLED(analyte, well, base.Calibration.GetCalibrationData(analyte).LEDValues[well], base.Calibration.GetCalibrationData(analyte).Emissions[well], base.Calibration.GetCalibrationData(analyte).LEDCalibrationQuality[well], "Fine in Measure2");
                            }
                        }
                        base.Calibration.GetCalibrationData(analyte).LEDCalibrationDone = true;
                    }
                }
                if (!MeasureData.Calibration)
                {
                    (base.ControllerMonitoring as ControllerMonitoringXFe_8).HeartbeatLED = heartbeatStatus;
                    (base.ControllerEO as ControllerEOXFe_8).HeartbeatLED = heartbeatStatus;
                }
            }
            catch (Exception ex)
            {
                base.ControllerCommunication.PublishError("ControllerXFe_8.MeasureStressTester; Exception Caught. Ending Assay  {0} {1}", new object[] { ex.Message, ex.InnerException });
                throw new XFEApplicationException("Measure Failure", XFEApplicationExceptionType.MeasureFailure);
            }
            TraceHelper.WriteInfo("ControllerXFe_8.Measure2; Measure COMPLETED {0} muber of ticks {1}", new object[] { DateTime.Now, tickCount.ToString() });
            return false;
        }

        /// <summary>
        /// Plate type used when none is given; IsPlateCompatible accepts it on Eclipse as well.
        /// </summary>
        public override string GetDefaultPlateType()
        {
            return "F";
        }

        /// <summary>
        /// Scans an S-record file for the three values at addresses 16426 to 16428 and combines
        /// them as d0 + d1/10 + d2/100, so values 1, 2 and 5 give 1.25. Records whose type
        /// character is '0' (S0) are skipped. Reading stops once three values are collected, and
        /// fewer than three makes the final indexing throw.
        /// </summary>
        public override double GetRevisionFromS19File(string FileName)
        {
            List<int> digits = new List<int>();
            string line;
            StreamReader reader = new StreamReader(FileName);
            while ((line = reader.ReadLine()) != null)
            {
                if (line[1] == '0')
                {
                    continue;
                }
                // Data byte count for a record with a two-character type, count, 4-character
                // address and checksum: a line of 10 + 2n characters gives n. The data byte at
                // offset k starts at character (4 + k) × 2.
                int byteCount = line.Length / 2 - 5;
                long address = long.Parse(line.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
                for (long digitAddress = 16426L; digitAddress <= 16428L; digitAddress++)
                {
                    if (digitAddress >= address && digitAddress < address + byteCount)
                    {
                        int offset = (int)(digitAddress - address);
                        // Each collected value is two characters read as a decimal integer, minus
                        // 30.
                        int value = int.Parse(line.Substring((4 + offset) * 2, 2));
                        digits.Add(value - 30);
                    }
                }
                if (digits.Count == 3)
                {
                    break;
                }
            }
            reader.Close();
            reader.Dispose();
            return digits[0] + digits[1] / 10d + digits[2] / 100d;
        }

        /// <summary>
        /// Same record scan as GetRevisionFromS19File, but it collects nine values at addresses
        /// 16416 to 16424 and concatenates their decimal text in address order. Fewer than nine
        /// values make the loop below throw.
        /// </summary>
        private string GetPartNumberFromS19File(string FileName)
        {
            string partNumber = "";
            List<int> digits = new List<int>();
            string line;
            StreamReader reader = new StreamReader(FileName);
            while ((line = reader.ReadLine()) != null)
            {
                if (line[1] == '0')
                {
                    continue;
                }
                int byteCount = line.Length / 2 - 5;
                long address = long.Parse(line.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
                for (long digitAddress = 16416L; digitAddress <= 16424L; digitAddress++)
                {
                    if (digitAddress >= address && digitAddress < address + byteCount)
                    {
                        int offset = (int)(digitAddress - address);
                        int value = int.Parse(line.Substring((4 + offset) * 2, 2));
                        digits.Add(value - 30);
                    }
                }
                if (digits.Count == 9)
                {
                    break;
                }
            }
            for (int index = 0; index < 9; index++)
            {
                partNumber += digits[index].ToString();
            }
            reader.Close();
            reader.Dispose();
            return partNumber;
        }

        /// <summary>
        /// Chooses boards by the part number taken from the file name. Like LoadFirmwareOnBoard it
        /// returns true on failure, and an unrecognised part number returns false without loading
        /// anything. The first motor part number also reloads the EEPROM, waits 5 s and publishes
        /// Completed. The EO part number loads boards 1 to NumEOBoards with a forced power cycle.
        /// The second motor part number loads without follow-up.
        /// </summary>
        public override bool LoadFirmwareFile(string FileName, bool askUserInput = true)
        {
            TraceHelper.WriteInfo("ControllerXFe_8.LoadFirmwareFile; Board = {0}", new object[] { FileName });
            string partNumber = base.GetPartNumberFromS19FileName(FileName);
            if (partNumber == "102276251")
            {
                bool failed = LoadFirmwareOnBoard(BoardAddress.MotorBoard, FileName, false, askUserInput);
                if (!failed)
                {
                    base.ControllerCommunication.ReloadEEPROM();
                    Thread.Sleep(5000);
                    FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                    LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.Completed, BoardAddress.MotorBoard, 1);
                    firmwareLoadEvent.Publish(change);
                }
                return failed;
            }
            if (partNumber == "102869251")
            {
                // Board indices are cast straight to BoardAddress starting at 1. Loading stops at
                // the first board that fails, and that board's failure is returned.
                for (int boardIndex = 1; boardIndex <= base.ControllerEO.NumEOBoards; boardIndex++)
                {
                    if (LoadFirmwareOnBoard((BoardAddress)boardIndex, FileName, true, askUserInput))
                    {
                        return true;
                    }
                }
            }
            else if (partNumber == "102276253")
            {
                return LoadFirmwareOnBoard(BoardAddress.MotorBoard, FileName, false, askUserInput);
            }
            return false;
        }

        /// <summary>
        /// Rejects a file whose part number does not belong to the board: the motor board accepts
        /// two part numbers and EOBoard1 accepts one. The file revision must then be at least the
        /// board's minimum. A part number matching neither specific branch is checked against the
        /// motor controller's MinimumFirmware.
        /// </summary>
        public override bool IsFirmwareCompatible(string FileName, BoardAddress Board)
        {
            TraceHelper.WriteDebug("ControllerXFe_8.IsFirmwareCompatible; Board = {0}", new object[] { FileName });
            string partNumber = base.GetPartNumberFromS19FileName(FileName);
            TraceHelper.WriteDebug("ControllerXFe_8.IsFirmwareCompatible; PartNumber = {0}", new object[] { partNumber });
            if (!string.Equals(partNumber, "102276251") && Board == BoardAddress.MotorBoard && !string.Equals(partNumber, "102276253"))
            {
                return false;
            }
            if (!string.Equals(partNumber, "102869251") && Board == BoardAddress.EOBoard1)
            {
                return false;
            }
            double revision = base.GetRevisionFromS19FileName(FileName);
            if (string.Equals(partNumber, "102276251"))
            {
                if (base.GetMinimumFirmware(BoardAddress.MotorBoard) > revision)
                {
                    return false;
                }
            }
            else if (string.Equals(partNumber, "102869251"))
            {
                if (base.GetMinimumFirmware(BoardAddress.EOBoard1) > revision)
                {
                    return false;
                }
            }
            else if (base.ControllerMotor.MinimumFirmware > revision)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same 0.4 EO firmware floor at which ExecuteReferenceGainAdjust gives up. The
        /// user is told only when SendMessage is set.
        /// </summary>
        public override bool IsEOFirmwareCompatible(bool SendMessage = false)
        {
            TraceHelper.WriteDebug("ControllerXFe_8.IsEOFirmwareCompatible; Called ");
            if (!base.ControllerCommunication.Connected)
            {
                return false;
            }
            if (base.ControllerCommunication.GetEOFirmwareRevision(BoardAddress.EOBoard1) < 0.4)
            {
                if (SendMessage)
                {
                    WaitForUserAction("EO Firmware is too old. Please update it", false, ClientAttentionRequest.EOFirmwareTooOld, "", true);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true on failure or abort. With no connection it publishes an abort (info 1) and
        /// throws. Incompatible files publish an abort (info 2). Unless a power cycle is forced or
        /// required, a revision not newer than the board's current one asks for confirmation. It
        /// then prepares, takes the relevant board offline, loads, and returns to the application
        /// (S19) or jumps to the PIC24 application (HEX).
        /// </summary>
        public override bool LoadFirmwareOnBoard(BoardAddress Board, string FileName, bool ForcePowerCycle = false, bool askForUserInput = true)
        {
            TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; Board = {0}, File = {1} force = {2}", new object[] { Board.ToString(), FileName, ForcePowerCycle.ToString() });
            if (!base.ControllerCommunication.Connected)
            {
                FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.FwLoadAborted, Board, 1);
                firmwareLoadEvent.Publish(change);
                throw new XFEInstrumentControllerException("Lost communication", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (!IsFirmwareCompatible(FileName, Board))
            {
                if (askForUserInput)
                {
                    RequestDisplayError("Load Firmware Failure", "Revision is not compatible.", ClientAttentionRequest.FirmwareNotCompatible);
                }
                FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.FwLoadAborted, Board, 2);
                firmwareLoadEvent.Publish(change);
                return true;
            }
            string partNumberFromFile = base.GetPartNumberFromS19FileName(FileName);
            double revisionFromFile = base.GetRevisionFromS19FileName(FileName);
            Console.WriteLine("Load Firmware Part number {0} Revision {1}", partNumberFromFile, revisionFromFile.ToString());
            TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; revisionFromFile = {0}, partNumberFromFile = {1} Part Number = {2}", new object[] { revisionFromFile.ToString(), partNumberFromFile, base.ControllerCommunication.GetFirmwarePartNumber(Board) });
            // A pending reload on the communication side forces the power-cycle path, which skips
            // the not-newer confirmation.
            if (base.ControllerCommunication.NeedReloadFirmware)
            {
                ForcePowerCycle = true;
            }
            bool isHexFile = false;
            // The extension test upper-cases the name first, so ".hex" and ".HEX" both count as
            // HEX files.
            if (FileName.ToUpper().EndsWith(".HEX"))
            {
                isHexFile = true;
            }
            if (!ForcePowerCycle)
            {
                if (Board == BoardAddress.MotorBoard)
                {
                    // An equal revision counts as not newer. Only this motor-board S19 path
                    // honours askForUserInput: with it false the load aborts without asking. The
                    // HEX and EO paths always ask.
                    if (!isHexFile && revisionFromFile <= base.ControllerCommunication.FirmwareRevision)
                    {
                        FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                        LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.AskForConfirmation, Board, 4);
                        firmwareLoadEvent.Publish(change);
                        if (askForUserInput)
                        {
                            WaitForUserAction("Firmware is not newer. Load it anyway?", true, ClientAttentionRequest.ConfirmationNotNewerRevision, "", true);
                            if (base.EndCurrentAction)
                            {
                                change.Type = LoadFirmwareChangeType.FwLoadAborted;
                                change.Info = 1;
                                firmwareLoadEvent.Publish(change);
                                return true;
                            }
                        }
                        else
                        {
                            change.Type = LoadFirmwareChangeType.FwLoadAborted;
                            change.Info = 1;
                            firmwareLoadEvent.Publish(change);
                            return true;
                        }
                    }
                    else if (isHexFile && revisionFromFile <= (base.ControllerMotor as ControllerMotorXFe_8).MotorBoardRevision)
                    {
                        FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                        LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.AskForConfirmation, Board, 4);
                        firmwareLoadEvent.Publish(change);
                        WaitForUserAction("Firmware is not newer. Load it anyway?", true, ClientAttentionRequest.ConfirmationNotNewerRevision, "", true);
                        if (base.EndCurrentAction)
                        {
                            change.Type = LoadFirmwareChangeType.FwLoadAborted;
                            change.Info = 1;
                            firmwareLoadEvent.Publish(change);
                            return true;
                        }
                    }
                }
                else if (revisionFromFile <= base.ControllerCommunication.GetEOFirmwareRevision(Board))
                {
                    FirmwareLoadEvent firmwareLoadEvent = base.EventAggregator.GetEvent<FirmwareLoadEvent>();
                    LoadFirmwareChange change = new LoadFirmwareChange(LoadFirmwareChangeType.AskForConfirmation, Board, 4);
                    firmwareLoadEvent.Publish(change);
                    WaitForUserAction("Firmware is not newer. Load it anyway?", false, ClientAttentionRequest.ConfirmationNotNewerRevision, "", true);
                    if (base.EndCurrentAction)
                    {
                        change.Type = LoadFirmwareChangeType.FwLoadAborted;
                        change.Info = 1;
                        firmwareLoadEvent.Publish(change);
                        return true;
                    }
                }
            }
            TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; Calling prepare load");
            // PrepareLoadFirmwareOnBoard returning true stops the load here. The method then
            // returns true, its failure result.
            if (base.ControllerLoader.PrepareLoadFirmwareOnBoard(Board, FileName))
            {
                return true;
            }
            TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; Calling gooffline");
            // Motor-board loads take EOBoard1 offline, with 10 for HEX files and 15 for S19 files.
            // Any other board takes the monitoring side offline with 5.
            if (Board == BoardAddress.MotorBoard)
            {
                if (isHexFile)
                {
                    (base.ControllerEO as ControllerEOXFe_8).GoOffline(BoardAddress.EOBoard1, 10);
                }
                else
                {
                    (base.ControllerEO as ControllerEOXFe_8).GoOffline(BoardAddress.EOBoard1, 15);
                }
            }
            else
            {
                (base.ControllerMonitoring as ControllerMonitoringXFe_8).GoOffline(5);
            }
            TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; Calling load");
            bool loadFailed = base.ControllerLoader.LoadFirmware(Board, FileName, false);
            // The return-to-application call runs only after a successful load; a failed load
            // returns straight to the caller.
            if (!loadFailed && !isHexFile)
            {
                TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; ReturnToApplication");
                (base.ControllerLoader as ControllerLoaderXFe_8).ReturnToApplication(Board);
            }
            if (!loadFailed && isHexFile)
            {
                TraceHelper.WriteDebug("ControllerBase.LoadFirmwareOnBoard; ReturnToApplication");
                (base.ControllerLoader as ControllerLoaderXFe_8).JumpToPIC24Application();
            }
            return loadFailed;
        }

        /// <summary>
        /// Declared with new, so it hides the base member rather than overriding it. A call through
        /// a base-typed reference runs the base version and skips these extra fields. Without a
        /// connection nothing is filled. Revisions are formatted to two decimals, and the motor
        /// board revision is also saved into the instrument configuration.
        /// </summary>
        public new virtual void FillVersionInfo(XFeVersionInfo vInfo)
        {
            if (!base.ControllerCommunication.Connected)
            {
                return;
            }
            base.FillVersionInfo(vInfo);
            vInfo.MainBoardBootBlock = (base.ControllerMonitoring as ControllerMonitoringXFe_8).MainBootBlockRevision.ToString("F2");
            vInfo.MotorBoard = (base.ControllerMotor as ControllerMotorXFe_8).MotorBoardRevision.ToString("F2");
            vInfo.MotorBoardBootBlock = (base.ControllerMotor as ControllerMotorXFe_8).MotorBootBlockRevision.ToString("F2");
            base.InstrumentConfigurationData.VersionsSettings.MotorBoard = (base.ControllerMotor as ControllerMotorXFe_8).MotorBoardRevision;
            base.ConfigurationService.SaveInstrumentConfigurationData();
        }

        /// <summary>
        /// Runs the injection zero test before a protocol. A count above 75 informs the user, logs
        /// the count and throws TestFailure, so 76 fails and 75 passes. On success it returns
        /// false.
        /// </summary>
        public override bool PreRunProtocolTests()
        {
            int injectionCount = (base.ControllerInjection as ControllerInjectionXFe_8).InjectionZeroTest();
            if (injectionCount > 75)
            {
                string message = "Injection Zero Test Failed. Injection count is " + injectionCount.ToString() + ". Please contact Agilent Cell Analysis Support.";
                base.doWaitForUserAction(message, false, ClientAttentionRequest.InjectionZeroTestFailed, null);
                base.ControllerMonitoring.XFECommunication.PublishError("ControllerXFe_8.PreRunProtocolTests; The Injection Zero Test Failed. Return count is : {0}", new object[] { injectionCount });
                throw new XFEApplicationException("Test Failure", XFEApplicationExceptionType.TestFailure);
            }
            return false;
        }

        /// <summary>
        /// Lights or darkens one acquisition's LED for an analyte. Acq maps to row Acq and column
        /// 0. Values of 8 or more are rejected with InvalidParameters, matching the eight
        /// acquisitions the measure loops use.
        /// </summary>
        public override void SetAcqLEDStatus(string AnalyteName, int Acq, bool Status)
        {
            if (!base.ControllerCommunication.Connected)
            {
                throw new XFEApplicationException("No Connection (SetAcqLEDStatus)", XFEApplicationExceptionType.NoConnection);
            }
            if (Acq >= 8)
            {
                throw new XFEApplicationException("Invalid Parameters (SetAcqLEDStatus)", XFEApplicationExceptionType.InvalidParameters);
            }
            BoardAddress board = base.ControllerEO.MapBoard(AnalyteName);
            IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(AnalyteName, Acq, 0);
            base.ControllerEO.SetLEDStatus(board, point.Row, point.Column, Status);
        }

        /// <summary>
        /// Configures LED acquisition slots for every available analyte. The outer loop is bounded
        /// by numColumns (1), so the first pass runs once and disables every LED in slot 1. The
        /// second pass enables each LED in slot 1. Only the first pass is wrapped, so its
        /// exceptions are logged and rethrown.
        /// </summary>
        public void PrepareAcqArrays()
        {
            int numRows = 8;
            int numColumns = 1;
            TraceHelper.WriteInfo("ControllerXFe_8.PrepareAcqArrays; xfe 8)");
            try
            {
                foreach (string analyte in base.ControllerEO.GetAvailableAnalytes())
                {
                    BoardAddress board = base.ControllerEO.MapBoard(analyte);
                    for (int acquisition = 0; acquisition < numColumns; acquisition++)
                    {
                        for (int row = 0; row < numRows; row++)
                        {
                            for (int column = 0; column < numColumns; column++)
                            {
                                IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                                TraceHelper.WriteDebug("ControllerBase.PrepareAcqArrays; " + board.ToString() + " " + point.Row.ToString() + " " + point.Column.ToString() + " " + acquisition.ToString());
                                base.ControllerEO.EnableLEDForAcquisition(board, point.Row, point.Column, acquisition + 1, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("ControllerBase.PrepareAcqArrays; Exception captured " + ex.Message);
                throw;
            }
            TraceHelper.WriteDebug("ControllerXFe_8.PrepareAcqArrays; xfe 8 Part 2");
            foreach (string analyte in base.ControllerEO.GetAvailableAnalytes())
            {
                BoardAddress board = base.ControllerEO.MapBoard(analyte);
                for (int row = 0; row < numRows; row++)
                {
                    for (int column = 0; column < numColumns; column++)
                    {
                        IXfePoint2D point = base.ControllerEO.MapAnalyteOnBoard(analyte, row, column);
                        base.ControllerEO.EnableLEDForAcquisition(board, point.Row, point.Column, 1, true);
                    }
                }
            }
        }

        /// <summary>
        /// Base compatibility comes first. Eclipse then narrows the accepted types to "O" and "F",
        /// so a type the base rejects is never accepted here.
        /// </summary>
        public override bool IsPlateCompatible(string plateType)
        {
            bool compatible = base.IsPlateCompatible(plateType);
            if (compatible && IsEclipse && plateType != "O" && plateType != "F")
            {
                compatible = false;
            }
            return compatible;
        }

        /// <summary>
        /// The explicit interface members from here on apply only when this controller is used
        /// through an IInstrumentController reference. Each forwards straight to the base member of
        /// the same name, with no extra logic.
        /// </summary>
        IControllerCommunication IInstrumentController.ControllerCommunication
        {
            get
            {
                return base.ControllerCommunication;
            }
            set
            {
                base.ControllerCommunication = value;
            }
        }
        IControllerBarcode IInstrumentController.ControllerBarcode
        {
            get
            {
                return base.ControllerBarcode;
            }
            set
            {
                base.ControllerBarcode = value;
            }
        }
        IControllerEO IInstrumentController.ControllerEO
        {
            get
            {
                return base.ControllerEO;
            }
            set
            {
                base.ControllerEO = value;
            }
        }
        IControllerMotor IInstrumentController.ControllerMotor
        {
            get
            {
                return base.ControllerMotor;
            }
            set
            {
                base.ControllerMotor = value;
            }
        }
        IControllerMonitoring IInstrumentController.ControllerMonitoring
        {
            get
            {
                return base.ControllerMonitoring;
            }
            set
            {
                base.ControllerMonitoring = value;
            }
        }
        IControllerTemperature IInstrumentController.ControllerTemperature
        {
            get
            {
                return base.ControllerTemperature;
            }
            set
            {
                base.ControllerTemperature = value;
            }
        }
        IControllerInjection IInstrumentController.ControllerInjection
        {
            get
            {
                return base.ControllerInjection;
            }
            set
            {
                base.ControllerInjection = value;
            }
        }
        IControllerLCD IInstrumentController.ControllerLCD
        {
            get
            {
                return base.ControllerLCD;
            }
            set
            {
                base.ControllerLCD = value;
            }
        }
        IControllerLoader IInstrumentController.ControllerLoader
        {
            get
            {
                return base.ControllerLoader;
            }
            set
            {
                base.ControllerLoader = value;
            }
        }
        /// <summary>
        /// The Last…Result members are read-only through the interface. They return whatever the
        /// most recent LoadCartridge, StripCartridge, LoadPlate or move stored on the base.
        /// </summary>
        XFELoadCartridgeResultType IInstrumentController.LastLoadCartridgeResult
        {
            get { return base.LastLoadCartridgeResult; }
        }
        XFEStripCartridgeResultType IInstrumentController.LastStripCartridgeResult
        {
            get { return base.LastStripCartridgeResult; }
        }
        XFELoadPlateResultType IInstrumentController.LastLoadPlateResult
        {
            get { return base.LastLoadPlateResult; }
        }
        XFEMoveResultType IInstrumentController.LastMoveResult
        {
            get { return base.LastMoveResult; }
        }
        TimeSpan IInstrumentController.AutozeroCalibrationDuration
        {
            get { return base.AutozeroCalibrationDuration; }
        }
        TimeSpan IInstrumentController.CoarseCalibrationDuration
        {
            get { return base.CoarseCalibrationDuration; }
        }
        TimeSpan IInstrumentController.FineCalibrationDuration
        {
            get { return base.FineCalibrationDuration; }
        }
        bool IInstrumentController.InitialAutozeroValid
        {
            get { return base.InitialAutozeroValid; }
        }
        string IInstrumentController.Name
        {
            get { return base.Name; }
        }
        /// <summary>
        /// PlateLoaded is writable through the interface, so callers can override the flag that
        /// LoadPlate sets only after the tray reaches Measure.
        /// </summary>
        bool IInstrumentController.PlateLoaded
        {
            get { return base.PlateLoaded; }
            set { base.PlateLoaded = value; }
        }
        IXFECalibrationConfiguration IInstrumentController.CalibrationConfig
        {
            get { return base.CalibrationConfig; }
        }
        IInstrumentType IInstrumentController.InstrumentType
        {
            get { return base.InstrumentType; }
        }
        Int64 IInstrumentController.CartridgeDetectionOFF
        {
            get { return base.CartridgeDetectionOFF; }
        }
        Int64 IInstrumentController.CartridgeDetectionON
        {
            get { return base.CartridgeDetectionON; }
        }
        bool IInstrumentController.RunningProtocol
        {
            get { return base.RunningProtocol; }
            set { base.RunningProtocol = value; }
        }
        bool IInstrumentController.RunningTests
        {
            get { return base.RunningTests; }
        }
        bool IInstrumentController.CreateCalibrationDebugFile
        {
            get { return base.CreateCalibrationDebugFile; }
            set { base.CreateCalibrationDebugFile = value; }
        }
        Object IInstrumentController.RunningInstruction
        {
            get { return base.RunningInstruction; }
        }
        int IInstrumentController.PreCalibrationWaitTime
        {
            get
            {
                return base.PreCalibrationWaitTime;
            }
            set
            {
                base.PreCalibrationWaitTime = value;
            }
        }
        int IInstrumentController.PreCalibrationMixTime
        {
            get
            {
                return base.PreCalibrationMixTime;
            }
            set
            {
                base.PreCalibrationMixTime = value;
            }
        }
        int IInstrumentController.PreCalibrationNumCycles
        {
            get
            {
                return base.PreCalibrationNumCycles;
            }
            set
            {
                base.PreCalibrationNumCycles = value;
            }
        }
        int IInstrumentController.PreCalibrationWaitAfterLoading
        {
            get
            {
                return base.PreCalibrationWaitAfterLoading;
            }
            set
            {
                base.PreCalibrationWaitAfterLoading = value;
            }
        }
        int IInstrumentController.PreCalibrationWaitAfterLoadingAdjustment
        {
            get
            {
                return base.PreCalibrationWaitAfterLoadingAdjustment;
            }
            set
            {
                base.PreCalibrationWaitAfterLoadingAdjustment = value;
            }
        }
        object IInstrumentController.CurrentAssay
        {
            get
            {
                return base.CurrentAssay;
            }
            set
            {
                base.CurrentAssay = value;
            }
        }
        string IInstrumentController.InstrumentSerialNumber
        {
            get
            {
                return base.InstrumentSerialNumber;
            }
            set
            {
                base.InstrumentSerialNumber = value;
            }
        }
        bool IInstrumentController.UseCartridgeDetection
        {
            get
            {
                return base.UseCartridgeDetection;
            }
            set
            {
                base.UseCartridgeDetection = value;
            }
        }
        /// <summary>
        /// Read-only through the interface. Only Connect, LoadCartridge and StripCartridge update
        /// it, from their optical detection.
        /// </summary>
        bool IInstrumentController.CartridgeDetected
        {
            get
            {
                return base.CartridgeDetected;
            }
        }
        bool IInstrumentController.CartridgeWasLoaded
        {
            get
            {
                return base.CartridgeWasLoaded;
            }
            set
            {
                base.CartridgeWasLoaded = value;
            }
        }

        /// <summary>
        /// The action-control members forward to the base, which decides how continuing or aborting
        /// affects the EndCurrentAction checks used in the load routines.
        /// </summary>
        void IInstrumentController.ContinueAction(bool Abort)
        {
            base.ContinueAction(Abort);
        }
        void IInstrumentController.SetContinueCondition(int Condition)
        {
            base.SetContinueCondition(Condition);
        }
        void IInstrumentController.PauseAssay()
        {
            base.PauseAssay();
        }
        double IInstrumentController.CalibrationValidityPercentage
        {
            get
            {
                return base.CalibrationValidityPercentage;
            }
            set
            {
                base.CalibrationValidityPercentage = value;
            }
        }
        int IInstrumentController.CalibrationMaximumLED
        {
            get
            {
                return base.CalibrationMaximumLED;
            }
            set
            {
                base.CalibrationMaximumLED = value;
            }
        }
        double IInstrumentController.DefaultAtmPressure
        {
            get
            {
                return base.DefaultAtmPressure;
            }
            set
            {
                base.DefaultAtmPressure = value;
            }
        }
        /// <summary>
        /// The Do… entry points forward unchanged to the base. The base decides threading
        /// (SeperatedThread) and, from there, reaches the overrides in this class such as
        /// LoadCartridge, StripCartridge and LoadPlate.
        /// </summary>
        bool IInstrumentController.DoStripCartridge(bool SeperatedThread, bool NeedUser, bool EjectPlate, string Message, ClientAttentionRequest Request, bool CloseDoorIfAbort, bool ReportErrors, bool AskForUtilityPlate)
        {
            return base.DoStripCartridge(SeperatedThread, NeedUser, EjectPlate, Message, Request, CloseDoorIfAbort, ReportErrors, AskForUtilityPlate);
        }
        bool IInstrumentController.DoLoadCartridge(bool ReadBarcode, bool AskCalibrant, bool SeperatedThread, bool NeedUser, bool EjectSupportPlate, string Message, ClientAttentionRequest Request, bool DoPreload, bool CloseDoorIfAbort, bool ReportErrors, string BarcodeImage, bool FailOnBarcode)
        {
            return base.DoLoadCartridge(ReadBarcode, AskCalibrant, SeperatedThread, NeedUser, EjectSupportPlate, Message, Request, DoPreload, CloseDoorIfAbort, ReportErrors, BarcodeImage, FailOnBarcode);
        }
        bool IInstrumentController.DoProtocol(List<object> Protocol, bool initializeDelegates, IList<string> AnalytesSet, bool SeperatedThread, bool KeepLoadedCartridge)
        {
            return base.DoProtocol(Protocol, initializeDelegates, AnalytesSet, SeperatedThread, KeepLoadedCartridge);
        }
        bool IInstrumentController.DoInject(List<int> PortList, bool SeperatedThread)
        {
            return base.DoInject(PortList, SeperatedThread);
        }
        bool IInstrumentController.DoCalibration(IList<string> AnalytesToCalibrate, bool DoOffset, bool DoLED, bool LoadCartridge, bool ReadBarcode, bool ManualAutozero, bool ManualLED, bool SeperatedThread, bool AddToCurrentAssay, bool UseNewCalibration, bool DoPreCalibration)
        {
            return base.DoCalibration(AnalytesToCalibrate, DoOffset, DoLED, LoadCartridge, ReadBarcode, ManualAutozero, ManualLED, SeperatedThread, AddToCurrentAssay, UseNewCalibration, DoPreCalibration);
        }
        bool IInstrumentController.DoLoadFirmwareOnBoard(BoardAddress Board, string FileName)
        {
            return base.DoLoadFirmwareOnBoard(Board, FileName);
        }
        bool IInstrumentController.DoMeasure(IList<string> AnalytesToMeasure, int NumPoints)
        {
            return base.DoMeasure(AnalytesToMeasure, NumPoints);
        }
        bool IInstrumentController.DoMoveTray(object Info, bool SeperatedThread)
        {
            return base.DoMoveTray(Info, SeperatedThread);
        }
        bool IInstrumentController.DoMoveProbes(object Info, bool SeperatedThread)
        {
            return base.DoMoveProbes(Info, SeperatedThread);
        }
        bool IInstrumentController.DoLoadPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request)
        {
            return base.DoLoadPlate(SeperatedThread, Message, Request);
        }
        bool IInstrumentController.DoEjectPlate(bool SeperatedThread, string Message, ClientAttentionRequest Request)
        {
            return base.DoEjectPlate(SeperatedThread, Message, Request);
        }
        bool IInstrumentController.DoSetAgitateStatus(bool Status)
        {
            return base.DoSetAgitateStatus(Status);
        }
        void IInstrumentController.AbortAction()
        {
            base.AbortAction();
        }
        void IInstrumentController.IgnoreErrorInAction()
        {
            base.IgnoreErrorInAction();
        }
        void IInstrumentController.EnableManualBarcodeInput()
        {
            base.EnableManualBarcodeInput();
        }
        bool IInstrumentController.SetOpenTrayForBarcode(bool open)
        {
            return base.SetOpenTrayForBarcode(open);
        }
        bool IInstrumentController.SetBarcodeAndContinueAction(string Barcode)
        {
            return base.SetBarcodeAndContinueAction(Barcode);
        }
        double IInstrumentController.GetCurrentTrayTemperature()
        {
            return base.GetCurrentTrayTemperature();
        }
        bool IInstrumentController.GetCurrentTemperatureAlarmStatus()
        {
            return base.GetCurrentTemperatureAlarmStatus();
        }
        void IInstrumentController.ResetTemperatureAlarm()
        {
            base.ResetTemperatureAlarm();
        }
        bool IInstrumentController.IsCurrentTemperatureValid()
        {
            return base.IsCurrentTemperatureValid();
        }
        bool IInstrumentController.IsTrayOpen()
        {
            return base.IsTrayOpen();
        }
        void IInstrumentController.SetLEDTarget(string AnalyteName, Int64 Target)
        {
            base.SetLEDTarget(AnalyteName, Target);
        }
        void IInstrumentController.SetDarkOffsetTarget(Int64 Target)
        {
            base.SetDarkOffsetTarget(Target);
        }
        Int64 IInstrumentController.GetDefaultOffsetTarget()
        {
            return base.GetDefaultOffsetTarget();
        }
        void IInstrumentController.SetDefaultOffsetTarget(int Default)
        {
            base.SetDefaultOffsetTarget(Default);
        }
        void IInstrumentController.SaveLEDSettingsToService()
        {
            base.SaveLEDSettingsToService();
        }
        Int64 IInstrumentController.GetLEDTarget(string AnalyteName)
        {
            return base.GetLEDTarget(AnalyteName);
        }
        Int64 IInstrumentController.GetDarkOffsetTarget(string AnalyteName)
        {
            return base.GetDarkOffsetTarget(AnalyteName);
        }
        void IInstrumentController.SetLedValueInCalibration(string AnalyteName, int Row, int Column, int LedValue)
        {
            base.SetLedValueInCalibration(AnalyteName, Row, Column, LedValue);
        }
        void IInstrumentController.SetOffsetInCalibration(string AnalyteName, int Channel, int Value)
        {
            base.SetOffsetInCalibration(AnalyteName, Channel, Value);
        }
        object IInstrumentController.GetCurrentCalibrationValue(string AnalyteName, string Name, int Index)
        {
            return base.GetCurrentCalibrationValue(AnalyteName, Name, Index);
        }
        void IInstrumentController.SaveCalibrationSettingsToService()
        {
            base.SaveCalibrationSettingsToService();
        }
        void IInstrumentController.SetTemperatureMonitoringInfo(bool HeaterStatus, bool Active, System.Double TemperatureDrift, System.Double TemperatureTarget)
        {
            base.SetTemperatureMonitoringInfo(HeaterStatus, Active, TemperatureDrift, TemperatureTarget);
        }
        bool IInstrumentController.IsAssayCompatible(IXfeAssay theAssay)
        {
            return base.IsAssayCompatible(theAssay);
        }
        /// <summary>
        /// Same check the load, strip and measure routines call after each move. There a true
        /// result ends the action or aborts the measurement.
        /// </summary>
        bool IInstrumentController.MonitorInstrument(bool ReadTemperature)
        {
            return base.MonitorInstrument(ReadTemperature);
        }
        Int16 IInstrumentController.AskForProtocolChange(object RequestedChange)
        {
            return base.AskForProtocolChange(RequestedChange);
        }
        bool IInstrumentController.CanDeleteInstruction(int InstructionPosition)
        {
            return base.CanDeleteInstruction(InstructionPosition);
        }
        bool IInstrumentController.CanModifyInstruction(int InstructionPosition)
        {
            return base.CanModifyInstruction(InstructionPosition);
        }
        bool IInstrumentController.CanInsertInstruction(int InstructionPosition)
        {
            return base.CanInsertInstruction(InstructionPosition);
        }
        int IInstrumentController.GetCurrentInstructionPosition()
        {
            return base.GetCurrentInstructionPosition();
        }
        void IInstrumentController.ResetDoorTimer()
        {
            base.ResetDoorTimer();
        }
        /// <summary>
        /// Forwards to the base disconnect. The sub-controllers created by InitInterfaces are not
        /// cleared here; the next ReConnect or Connect replaces them.
        /// </summary>
        void IInstrumentController.Disconnect()
        {
            base.Disconnect();
        }
        double IInstrumentController.GetMinimumFirmware(BoardAddress Board)
        {
            return base.GetMinimumFirmware(Board);
        }
        double IInstrumentController.GetRevisionFromS19FileName(string FileName)
        {
            return base.GetRevisionFromS19FileName(FileName);
        }
        string IInstrumentController.GetPartNumberFromS19FileName(string FileName)
        {
            return base.GetPartNumberFromS19FileName(FileName);
        }
        void IInstrumentController.ReloadEEPROMDefaults()
        {
            base.ReloadEEPROMDefaults();
        }
        void IInstrumentController.ReloadConfigurationSettings()
        {
            base.ReloadConfigurationSettings();
        }
        void IInstrumentController.SetAutozeroParameters(int DefaultOffset, int TargetEmission)
        {
            base.SetAutozeroParameters(DefaultOffset, TargetEmission);
        }
        /// <summary>
        /// Clears calibration through the base. Connect creates a new calibration object
        /// regardless, while ReConnect keeps whatever state this leaves.
        /// </summary>
        void IInstrumentController.ClearCalibration()
        {
            base.ClearCalibration();
        }
    }
}
