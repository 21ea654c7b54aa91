/*
 * Part of the instrument controller base class: it exposes the controller's hardware
 * sub-controllers, calibration and run-state flags, and turns cartridge and plate types into the
 * values that assays and O2/pH calculations need. Pre-calibration timings live in one settings
 * object and are copied to or from the instrument configuration data, which is then saved through
 * the configuration service. Setting the monitoring, motor or injection controllers wires or
 * unwires this class's event handlers, using simulation or hardware base types depending on the
 * communication object's simulation mode. Cartridge and plate queries fall back to fixed defaults
 * when the matching service is absent, and an empty plate type is replaced by the overridable
 * default plate type. StartAction and EndAction bracket a user action: they set and clear the
 * monitoring busy flag, show progress and publish start, end and error status events.
 */
using ControllerBase;
using System;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.Prism;

using Microsoft.Practices.Prism.Events;

using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;


using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Data;

using XFE.Client.Domain;


using XFE.Infrastructure.Events;


using XFECore;

namespace ControllerBase
{
	public abstract partial class XFeControllerBase
	{
        #region PreCalibration Setting Members

        /// <summary>
        /// Each pre-calibration property reads and writes the shared pre-calibration settings
        /// object directly; changes reach the instrument configuration only when
        /// SaveCalibrationSettingsToService runs.
        /// </summary>
        public int PreCalibrationWaitTime
        {
            get { return _PreCalibrationStepsSettings.WaitTime; }
            set { _PreCalibrationStepsSettings.WaitTime = value; }
        }

        public int PreCalibrationMixTime { get { return _PreCalibrationStepsSettings.MixTime; } set { _PreCalibrationStepsSettings.MixTime = value; } }
        public int PreCalibrationNumCycles { get { return _PreCalibrationStepsSettings.NumMixWaitCycles; } set { _PreCalibrationStepsSettings.NumMixWaitCycles = value; } }
        public int PreCalibrationWaitAfterLoading { get { return _PreCalibrationStepsSettings.WaitAfterLoading; } set { _PreCalibrationStepsSettings.WaitAfterLoading = value; } }
        public int PreCalibrationWaitAfterLoadingAdjustment { get { return _PreCalibrationStepsSettings.WaitAfterLoadingTempAdjustment; } set { _PreCalibrationStepsSettings.WaitAfterLoadingTempAdjustment = value; } }
        
        #endregion

        /// <summary>
        /// Assigning a calibration also syncs the pre-calibration timings with the instrument
        /// configuration, so the values seen afterwards can differ from the ones held before the
        /// assignment.
        /// </summary>
        public CXFECalibration Calibration
        {
            get
            {
                return _Calibration;
            }
            set
            {
                _Calibration = value;
                LoadCalibrationSettingsFromService();
            }
        }

        public CXFERawData CurrentData
        {
            get
            {
                return _RawData;
            }
            set
            {
                _RawData = value;
            }
        }
		
        public List<InstructionBase> RunningProtocolList { get { return _runningProtocolList; } }

        public IXFECalibrationConfiguration CalibrationConfig
        {
            get
            {
                return _CalibrationConfig;
            }
        }

        public double LastTrayTemperature { get { return _lastTrayTemperature; } }
        
        public bool NeedToOpenTray { get { return _needToOpenTray; } set { _needToOpenTray = value; } }

        public bool OpenTrayForBarcode { get { return _openTrayForBarcode; } set { _openTrayForBarcode = value; } }
        
        public CXFEProbesMonitor XFEProbesMonitor { get { return _ProbesMonitor; } }

        public CXFETrayMonitor XFETrayMonitor { get { return _TrayMonitor; } }

        public IConfigurationService ConfigurationService { get { return _configurationService; } }

        public IControllerCommunication ControllerCommunication { get { return _controllerCommunication; } set { _controllerCommunication = value; } }

        /// <summary>
        /// Reads from and writes to the instrument manifest; the setter saves the whole instrument
        /// configuration at once, so every assignment is persisted straight away.
        /// </summary>
        public string InstrumentSerialNumber
        {
            get { return this.InstrumentConfigurationData.InstrumentManifest.serialNumber; }
            set
            {
                this.InstrumentConfigurationData.InstrumentManifest.serialNumber = value;
                this._configurationService.SaveInstrumentConfigurationData();
            }
        }


        public bool RunningProtocol { get { return _runningProtocol; } set { _runningProtocol = value; } }

        /// <summary>
        /// Comes from the test service provider rather than a field of this class, so it is false
        /// here only when that provider reports no tests running.
        /// </summary>
        public bool RunningTests { get { return this.TestServiceProvider.RunningTests; } }
        
        public bool Calibrating { get { return _calibrating; } set { _calibrating = value; } }
        
        /// <summary>
        /// The setter reads ControllerCommunication.SimulationMode, so communication must be
        /// assigned first; the stored object must derive from the simulation base in simulation
        /// mode and from the hardware base otherwise, or the cast throws InvalidCastException.
        /// </summary>
        public IControllerMonitoring ControllerMonitoring
        {
            get { return _controllerMonitoring; }
            set
            {
                if (this.ControllerCommunication.SimulationMode)
                {
                    // Clearing unhooks the busy-status handler from the current instance before
                    // dropping the reference; removal works with a new delegate because delegates
                    // with the same target and method compare equal.
                    if (value == null)
                    {
                        ((ControllerMonitoringSimulationBase)_controllerMonitoring).ControllerBusyStatusChangedEvent -= new ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler(myBusyStatusChangedEventHandler);
                        _controllerMonitoring = value;
                    }
                    else
                    {
                        // The new instance is stored first so that the handler is attached to it
                        // rather than to the previous one.
                        _controllerMonitoring = value;
                        ((ControllerMonitoringSimulationBase)_controllerMonitoring).ControllerBusyStatusChangedEvent += new ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler(myBusyStatusChangedEventHandler);
                    }
                }
                else if (value == null)
                {
                    ((ControllerMonitoringBase)_controllerMonitoring).ControllerBusyStatusChangedEvent -= new ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler(myBusyStatusChangedEventHandler);
                    _controllerMonitoring = value;
                }
                else
                {
                    _controllerMonitoring = value;
                    ((ControllerMonitoringBase)_controllerMonitoring).ControllerBusyStatusChangedEvent += new ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler(myBusyStatusChangedEventHandler);
                }
            }
        }

        /// <summary>
        /// Same pattern as the monitoring setter, but two handlers are managed: the automatic door
        /// close event and the motor state event, each added after storing a new motor and removed
        /// before clearing it.
        /// </summary>
        public IControllerMotor ControllerMotor
        {
            get { return _controllerMotor; }
            set
            {
                if (this.ControllerCommunication.SimulationMode)
                {
                    if (value == null)
                    {
                        ((ControllerMotorSimulationBase)_controllerMotor).AutomaticDoorCloseEvent -= new ControllerMotorSimulationBase.AutomaticDoorCloseEventHandler(myAutomaticDoorCloseEventHandler);
                        ((ControllerMotorSimulationBase)_controllerMotor).MotorStateEvent -= new ControllerMotorSimulationBase.MotorStateChangeEventHandler(myMotorStateEventHandler);
                        _controllerMotor = value;
                    }
                    else
                    {
                        _controllerMotor = value;
                        ((ControllerMotorSimulationBase)_controllerMotor).AutomaticDoorCloseEvent += new ControllerMotorSimulationBase.AutomaticDoorCloseEventHandler(myAutomaticDoorCloseEventHandler);
                        ((ControllerMotorSimulationBase)_controllerMotor).MotorStateEvent += new ControllerMotorSimulationBase.MotorStateChangeEventHandler(myMotorStateEventHandler);
                    }
                }
                else if (value == null)
                {
                    ((ControllerMotorBase)_controllerMotor).AutomaticDoorCloseEvent -= new ControllerMotorBase.AutomaticDoorCloseEventHandler(myAutomaticDoorCloseEventHandler);
                    ((ControllerMotorBase)_controllerMotor).MotorStateEvent -= new ControllerMotorBase.MotorStateChangeEventHandler(myMotorStateEventHandler);
                    _controllerMotor = value;
                }
                else
                {
                    _controllerMotor = value;
                    ((ControllerMotorBase)_controllerMotor).AutomaticDoorCloseEvent += new ControllerMotorBase.AutomaticDoorCloseEventHandler(myAutomaticDoorCloseEventHandler);
                    ((ControllerMotorBase)_controllerMotor).MotorStateEvent += new ControllerMotorBase.MotorStateChangeEventHandler(myMotorStateEventHandler);
                }
            }
        }

        public IControllerLCD ControllerLCD
        {
            get { return _controllerLCD; }
            set { _controllerLCD = value; }
        }

        public IControllerTemperature ControllerTemperature
        {
            get { return _controllerTemperature; }
            set { _controllerTemperature = value; }
        }

        public IControllerEO ControllerEO
        {
            get { return _controllerEO; }
            set { _controllerEO = value; }
        }

        /// <summary>
        /// Injection follows the same pattern for the new-injection event: on null the handler is
        /// removed from the current instance, otherwise the new instance is stored and then
        /// subscribed.
        /// </summary>
        public IControllerInjection ControllerInjection
        {
            get { return _controllerInjection; }
            set
            {
                if (this.ControllerCommunication.SimulationMode)
                {
                    if (value == null)
                    {
                        ((ControllerInjectionSimulationBase)_controllerInjection).ControllerNewInjectionEvent -= new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                        ((ControllerInjectionSimulationBase)_controllerInjection).ControllerNewInjectionEvent -= new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                        _controllerInjection = value;
                    }
                    else
                    {
                        _controllerInjection = value;
                        ((ControllerInjectionSimulationBase)_controllerInjection).ControllerNewInjectionEvent += new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                    }
                }
                else if (value == null)
                {
                    ((ControllerInjectionBase)_controllerInjection).ControllerNewInjectionEvent -= new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                    ((ControllerInjectionBase)_controllerInjection).ControllerNewInjectionEvent -= new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                    _controllerInjection = value;
                }
                else
                {
                    _controllerInjection = value;
                    ((ControllerInjectionBase)_controllerInjection).ControllerNewInjectionEvent += new ControllerInjectionBase.ControllerNewInjectionHandler(myInjectionEventHandler);
                }
            }
        }

        public IControllerBarcode ControllerBarcode
        {
            get { return _controllerBarcode; }
            // Setting null disposes the current barcode controller before the reference is
            // cleared; a non-null value simply replaces the old one without disposing it.
            set { if (value == null) { _controllerBarcode.Dispose(); } _controllerBarcode = value; }
        }

        public IControllerLoader ControllerLoader
        {
            get { return _controllerLoader; }
            set { _controllerLoader = value; }
        }

        /// <summary>
        /// Restarts the motor's door timer and then resends the wait-for-user-action request, so
        /// the user prompt stays in step with the restarted timer.
        /// </summary>
        public void ResetDoorTimer()
        {
            _controllerMotor.ResetDoorTimer();
            doResendWaitForUserAction();
        }

        /// <summary>
        /// Copies the four sensor variables from barcode data into the gain equation coefficients
        /// C1 to C4 of the analyte's calibration data, in order; an analyte name that matches no
        /// descriptor changes nothing.
        /// </summary>
        public void SetGainEquation(string AnalyteName, BarcodeSensorInfo Info)
        {
            int I = 0;
            foreach (String Desc in CalibrationConfig.Descriptors)
            {
                if (AnalyteName == Desc)
                {
                    _Calibration.GetCalibrationData(AnalyteName).GainEquation.C1 = Info.SensorVariable0;
                    _Calibration.GetCalibrationData(AnalyteName).GainEquation.C2 = Info.SensorVariable1;
                    _Calibration.GetCalibrationData(AnalyteName).GainEquation.C3 = Info.SensorVariable2;
                    _Calibration.GetCalibrationData(AnalyteName).GainEquation.C4 = Info.SensorVariable3;
                    // Stops at the first matching descriptor, so a name listed twice is written
                    // once.
                    return;
                }
                I++;
            }
        }

        /// <summary>
        /// Pushes the calibration configuration's LED limits into the instrument configuration and
        /// saves it.
        /// </summary>
        public void SaveLEDSettingsToService()
        {
            this.InstrumentConfigurationData.LedSettings.maximumLedExcitation = _CalibrationConfig.MaximumLED;
            // The validity fraction is stored as a whole-number percentage, truncated by the int
            // cast: 0.05 becomes 5 and 0.057 also becomes 5.
            this.InstrumentConfigurationData.LedSettings.calibrationTolerance = (int)(_CalibrationConfig.ValidityPercentage * 100);
            _configurationService.SaveInstrumentConfigurationData();
        }

        /// <summary>
        /// Reloads both configuration stores and then reapplies every derived setting to the
        /// temperature, motor and injection controllers, so the stores must be reloaded before any
        /// value is read from them.
        /// </summary>
        public void ReloadConfigurationSettings()
        {

            _configurationService.Reload();
            _configurationService.ReloadInstrumentConfigurationData();
            // Four configuration values are passed in order: dynamic temperature correction on or
            // off, gain adjustment for tray prewarm, tray prewarm temperature and probe warming
            // start temperature.
            SetTemperatureMonitoringInfo(ConfigurationService.Get<bool>(ConfigurationSetting.DynamicTempCorrectEnabled),
                            ConfigurationService.Get<bool>(ConfigurationSetting.GainAdjustedForTrayPrewarm),
                            ConfigurationService.Get<double>(ConfigurationSetting.TrayPrewarmTempSetting),
                            ConfigurationService.Get<double>(ConfigurationSetting.ProbeWarmingStartTemperature));
            ControllerTemperature.InitTemperatures();
            // Electric motors get the new Z stall and operation currents, other motor types the
            // standard Z currents; the X currents are the same for both.
            if (ControllerMotor.MotorType == MotorType.ELECTRIC)
            {
                ControllerMotor.InitDefaultsForInstrument(InstrumentType.XStallCurrent, InstrumentType.ZNewStallCurrent, InstrumentType.XOperationCurrent, InstrumentType.ZNewOperationCurrent);
            }
            else
            {
                ControllerMotor.InitDefaultsForInstrument(InstrumentType.XStallCurrent, InstrumentType.ZStallCurrent, InstrumentType.XOperationCurrent, InstrumentType.ZOperationCurrent);
            }
            // Base positions for each axis are set before their offsets further down; the Z list
            // passes measure before calibrate, which differs from the X order, so the argument
            // order has to match each method's parameters.
            ControllerMotor.InitXDefaultPositions(InstrumentType.XHome, InstrumentType.XLoad, InstrumentType.XCalibrate, InstrumentType.XMeasure, InstrumentType.XBarcode);
            ControllerMotor.InitZDefaultPositions(InstrumentType.ZHome, InstrumentType.ZLoad, InstrumentType.ZMeasure, InstrumentType.ZCalibrate, InstrumentType.ZBarcode, InstrumentType.ZStrip, InstrumentType.ZInject, InstrumentType.ZWait, InstrumentType.ZTopMix, InstrumentType.ZBottomMix, InstrumentType.ZCalibrate2);
            ControllerMotor.InitAgitatorDefaultsForInstrument(InstrumentType.AgitatorDWell, InstrumentType.AgitatorSpeed, InstrumentType.AgitatorStrokeLength);
            ControllerInjection.InitDefaultsForInstrument(InstrumentType.InjectionTargetPressure, InstrumentType.InjectionOpenTimeInSeconds, InstrumentType.InjectionTimeoutInSeconds);
            ControllerMotor.InitXDefaultPositionsOffsets(InstrumentType.XHomeOffset, InstrumentType.XLoadOffset, InstrumentType.XCalibrateOffset, InstrumentType.XMeasureOffset, InstrumentType.XBarcodeOffset);
            ControllerMotor.InitZDefaultPositionsOffsets(InstrumentType.ZHomeOffset, InstrumentType.ZLoadOffset, InstrumentType.ZMeasureOffset, InstrumentType.ZCalibrateOffset, InstrumentType.ZBarcodeOffset, InstrumentType.ZStripOffset, InstrumentType.ZInjectOffset, InstrumentType.ZWaitOffset, InstrumentType.ZTopMixOffset, InstrumentType.ZBottomMixOffset, InstrumentType.ZCalibrate2Offset);
        }

        /// <summary>
        /// Synchronises pre-calibration timings in one direction or the other: a stored atmospheric
        /// pressure of zero or below marks the configuration as never having been saved, so the
        /// in-memory values are written out; otherwise the stored values overwrite the in-memory
        /// ones.
        /// </summary>
        public void LoadCalibrationSettingsFromService()
        {
            // if the pressure is 0 in the instrument settings, we need to load the ini values and puit them into service, otherwise, use the current ones  in service 
            if (InstrumentConfigurationData.Calibration.atmPressure <= 0)
            {
                TraceHelper.WriteInfo("ControllerBase.LoadCalibrationSettingsFromService; Loading from file");
                InstrumentConfigurationData.Calibration.mixTimeInSeconds = _PreCalibrationStepsSettings.MixTime;
                InstrumentConfigurationData.Calibration.numberOfMixWaitCycles = _PreCalibrationStepsSettings.NumMixWaitCycles;
                InstrumentConfigurationData.Calibration.waitAfterLoadingInSeconds = _PreCalibrationStepsSettings.WaitAfterLoading;
                InstrumentConfigurationData.Calibration.waitAfterLoadingTempAdjustmentInSeconds = _PreCalibrationStepsSettings.WaitAfterLoadingTempAdjustment;
                InstrumentConfigurationData.Calibration.waitTimeInSeconds = _PreCalibrationStepsSettings.WaitTime;
                // Saving here means the file-based values are kept, but atmPressure stays
                // unchanged, so this branch runs again next time until
                // SaveCalibrationSettingsToService writes a pressure.
                _configurationService.SaveInstrumentConfigurationData();
            }
            else
            {
                _PreCalibrationStepsSettings.MixTime = InstrumentConfigurationData.Calibration.mixTimeInSeconds;
                _PreCalibrationStepsSettings.NumMixWaitCycles = InstrumentConfigurationData.Calibration.numberOfMixWaitCycles;
                _PreCalibrationStepsSettings.WaitAfterLoading = InstrumentConfigurationData.Calibration.waitAfterLoadingInSeconds; ;
                _PreCalibrationStepsSettings.WaitAfterLoadingTempAdjustment = InstrumentConfigurationData.Calibration.waitAfterLoadingTempAdjustmentInSeconds;
                _PreCalibrationStepsSettings.WaitTime = InstrumentConfigurationData.Calibration.waitTimeInSeconds;
            }
        }

        /// <summary>
        /// Writes every pre-calibration timing plus the atmospheric pressure to the instrument
        /// configuration, saves it, and then saves the instrument type's calibration settings.
        /// </summary>
        public void SaveCalibrationSettingsToService()
        {
            InstrumentConfigurationData.Calibration.mixTimeInSeconds = _PreCalibrationStepsSettings.MixTime;
            InstrumentConfigurationData.Calibration.numberOfMixWaitCycles = _PreCalibrationStepsSettings.NumMixWaitCycles;
            InstrumentConfigurationData.Calibration.waitAfterLoadingInSeconds = _PreCalibrationStepsSettings.WaitAfterLoading;
            InstrumentConfigurationData.Calibration.waitAfterLoadingTempAdjustmentInSeconds = _PreCalibrationStepsSettings.WaitAfterLoadingTempAdjustment;
            InstrumentConfigurationData.Calibration.waitTimeInSeconds = _PreCalibrationStepsSettings.WaitTime;
            // Pressure is stored as an integer scaled by 100 and truncated, for example 1.0132
            // becomes 101; a positive result makes later loads read from the configuration instead
            // of writing to it.
            InstrumentConfigurationData.Calibration.atmPressure = (int)(_atmPressure * 100);
            _configurationService.SaveInstrumentConfigurationData();
            InstrumentType.SaveCalibrationSettings();
        }

        /// <summary>
        /// Fills O2 calculation inputs from the inserted cartridge and plate: Ksv from cartridge
        /// sensor data, plate correction constants, plate volumes and the calculation method.
        /// </summary>
        public virtual void FillO2DataModifier(ref O2DataModifiers o2DataModifiers)
        {
            double CartKSV = ControllerBarcode.KSVFromSensorInfo();
            String CartType = this.ControllerBarcode.GetCartridgeType(null);
            // With no cartridge type the method returns before touching any field, so the caller's
            // modifiers keep their previous values.
            if (CartType.Length == 0)
            {
                return;
            }

            // An empty plate type is replaced by the default; the base default is an empty string,
            // so without an override the helpers below are called with an empty type.
            String PlateType = this.ControllerBarcode.GetPlateType(null);
            if (PlateType.Length == 0)
            {
                PlateType = GetDefaultPlateType();
            }

            // Set Ksv
            if (CartKSV != 0)
            {
                o2DataModifiers.Ksv = CartKSV;
            }
            else
            {
                o2DataModifiers.Ksv = DefaultKsvFromCartridgeType(CartType);
            }

            // Both correction sets come back null when there is no plate service; each block below
            // copies its constants only when its lookup gave a result, so the other fields keep
            // their old values.
            IO2PlateCorrectionData w = this.AKOSPlateInfoFromType(PlateType);
            IO2TaberPlateCorrectionData zz = this.TaberPlateInfoFromType(PlateType);
            if (w != null)
            {
                o2DataModifiers.Plate.ChamberVolume = w.ChamberVolume;
                o2DataModifiers.Plate.TauAC = w.TauAC;
                o2DataModifiers.Plate.TauAW = w.TauAW;
                o2DataModifiers.Plate.TauC = w.TauC;
                o2DataModifiers.Plate.TauP = w.TauP;
                o2DataModifiers.Plate.TauW = w.TauW;
            }
            if (zz != null)
            {
                o2DataModifiers.Plate.ALams = zz.ALams;
                o2DataModifiers.Plate.CalFactor = zz.CalFactor;
                o2DataModifiers.Plate.DeltaT = zz.DeltaT;
                o2DataModifiers.Plate.StartTicks = zz.StartTicks;
                o2DataModifiers.Plate.StopTicks = zz.StopTicks;
                o2DataModifiers.Plate.Residues = zz.Residues;
            }
            o2DataModifiers.PlateVolume = VolumeFromType(PlateType);
            o2DataModifiers.KVolume = this.KVolumeFromType(PlateType);
            
            // LE is kept only when it is already selected, a plate service exists and that service
            // reports LEAP parameters for this plate; in every other case the method comes from
            // the plate type.
            if (o2DataModifiers.O2CalculationMethod != O2CalculationMethod.LE || PlateService == null || !PlateService.HasLeapParameters(PlateType))
            {
                o2DataModifiers.O2CalculationMethod = O2CalcMethodFromType(PlateType);
            }
        }
        
        /// <summary>
        /// Temperature gain correction is switched on when the tray heater set temperature is
        /// anything other than 37; at exactly 37 the flag is left as it was, not set to false.
        /// </summary>
        public virtual void FillpHDataModifier(ref pHDataModifiers pHDataModifiers)
        {
            if (ControllerTemperature.TrayHeaterSetTemperature != 37)
            {
                pHDataModifiers.DoTemperatureGainCorrection = true;
            }

        }

        /// <summary>
        /// Compares the cartridge's probe count with the wells per analyte of the connected EO
        /// boards; for example 24 probes against 96 wells gives false.
        /// </summary>
        public bool IsCartridgeCompatible(String cartridgeType)
        {
            // Everything is compatible if there is no cartridge service available
            bool isCompatible = true;
            if (this.CartridgeService == null)
            {
                return isCompatible;
            }
            // Returns true if number of wells is same for old as new connected eoboards
            if (CartridgeService.NumProbesFromCartridgeType(cartridgeType) != this._controllerEO.NumWellsPerAnalyte )
            {
                isCompatible = false;
            }

            return isCompatible;
        }

        /// <summary>
        /// Without a cartridge service a fixed fallback Ksv is returned; otherwise the service
        /// supplies the value for the type.
        /// </summary>
        public double DefaultKsvFromCartridgeType(String cartridgeType)
        {
            if (this.CartridgeService == null)
            {
                return 0.022;
            }
            else 
            {
                return CartridgeService.DefaultKsvFromCartridgeType(cartridgeType);
            }
        }

        /// <summary>
        /// Unlike the compatibility checks, which pass when there is no cartridge service, this
        /// returns false when the service is absent.
        /// </summary>
        public Boolean CartridgeExist(String cartridgeType)
        {
            bool exist = false;
            if (this.CartridgeService == null)
            {
                return exist;
            }
            if (CartridgeService.IsCartridgeTypeAvailable(cartridgeType))
            {
                exist = true;
            }

            return exist;
        }

        /// <summary>
        /// A null protocol list, a missing cartridge service or a four-port cartridge all pass
        /// without checking the injections.
        /// </summary>
        public bool IsCartridgeCompatibleWithAssay(String cartridgeType, List<InstructionBase> ProtocolList)
        {
            bool isCompatible = true;

            if (ProtocolList == null)
            {
                return isCompatible;
            }
            if (CartridgeService == null)
            {
                return isCompatible;
            }
            // 4-well cart has all ports available. KVT / CO2/ Modular
            if (CartridgeService.NumPortsFromCartridgeType(cartridgeType) == 4)
            {
                return isCompatible;
            }
            int NumProbes = ProtocolList.Count;
            List<int> UniquePorts = new List<int>();
            // Ports map to indexes A=0, B=1, C=2 and D=3. Repeated ports just add duplicates,
            // which is harmless because only membership is tested below.
            foreach (InstructionBase IB in ProtocolList)
            {
                if (IB is InjectionInstruction)
                {
                    foreach (PortLocations PortLoc in ((InjectionInstruction)IB).AssociatedPorts)
                    {
                        if (PortLoc == PortLocations.A)
                        {
                            UniquePorts.Add(0);
                        }
                        else if (PortLoc == PortLocations.B)
                        {
                            UniquePorts.Add(1);
                        }
                        else if (PortLoc == PortLocations.C)
                        {
                            UniquePorts.Add(2);
                        }
                        else if (PortLoc == PortLocations.D)
                        {
                            UniquePorts.Add(3);
                        }

                    }
                }
            }
            // On a cartridge with other than four ports, any injection that uses B or C makes
            // the assay incompatible. A and D alone are accepted.
            if (UniquePorts.Contains(1) || UniquePorts.Contains(2))
            {
                isCompatible = false;
            }

            return isCompatible;
        }

        /// <summary>
        /// Returns zero offset when there is no cartridge service, otherwise the service's offset
        /// for the type.
        /// </summary>
        public int HeightOffsetFromCartridge(String cartridgeType)
        {
            if (this.CartridgeService == null)
            {
                return 0;
            }
            return CartridgeService.OffsetFromCartridgeType(cartridgeType);
        }
        
        /// <summary>
        /// Only the TrayOpenHere status counts as open; every other tray monitor status returns
        /// false.
        /// </summary>
        public bool IsTrayOpen()
		{
            if (_TrayMonitor.Status == DeviceStatusChangeEventType.TrayOpenHere)
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// The base default plate type is empty; derived controllers can override it, and every
        /// plate lookup below uses it in place of an empty type.
        /// </summary>
        public virtual String GetDefaultPlateType()
        {
            return "";
        }

        /// <summary>
        /// Falls back to AKOS when there is no plate service; an empty type is swapped for the
        /// default before the lookup.
        /// </summary>
        public XFE.Client.Domain.O2CalculationMethod O2CalcMethodFromType(String plateType)
        {
            if (this.PlateService == null)
            {
                return O2CalculationMethod.AKOS;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }

            return PlateService.O2CalcMethodFromPlateType(plateType);
        }

        /// <summary>
        /// Falls back to a fixed volume of 7 without a plate service; KVolumeFromType below uses
        /// the same fallback.
        /// </summary>
        public double VolumeFromType(String plateType)
        {
            if (this.PlateService == null)
            {
                return 7;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }

            return PlateService.VolumeFromPlateType(plateType);
        }

        public double KVolumeFromType(String plateType)
        {
            if (this.PlateService == null)
            {
                return 7;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }

            return PlateService.KVolumeFromPlateType(plateType);
        }

        /// <summary>
        /// Returns false without a plate service, so no plate type is valid then.
        /// </summary>
        public bool ValidPlateType(String plateType)
        {
            if (this.PlateService == null)
            {
                return false;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }
            return PlateService.IsPlateTypeAvailable(plateType);
        }

        /// <summary>
        /// Checks the plate's well count against the EO boards' wells per analyte, in the same way
        /// the cartridge check compares probe counts.
        /// </summary>
        public virtual bool IsPlateCompatible(String plateType)
        {
            bool isCompatible = true;
            // With no plate service, every plate counts as compatible.
            if (this.PlateService == null)
            {
                return isCompatible;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }
            if (PlateService.NumberOfWellFromPlateType(plateType) != this._controllerEO.NumWellsPerAnalyte)
            {
                isCompatible = false;
            }
            return isCompatible;
        }

        /// <summary>
        /// Returns zero offset without a plate service, otherwise the offset for the plate type.
        /// </summary>
        public int HeightOffsetFromPlate(String plateType)
        {
            if (this.PlateService == null)
            {
                return 0;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }
            return PlateService.OffsetFromPlateType(plateType);
        }

        /// <summary>
        /// Returns null without a plate service; FillO2DataModifier then skips the AKOS constants.
        /// </summary>
        public IO2PlateCorrectionData AKOSPlateInfoFromType(String plateType)
        {
            if (this.PlateService == null)
            {
                return null;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }

            return PlateService.AKOSPlateInfoFromPlateType(plateType);
        }

        /// <summary>
        /// Returns null without a plate service; FillO2DataModifier then skips the Taber constants.
        /// </summary>
        public IO2TaberPlateCorrectionData TaberPlateInfoFromType(String plateType)
        {
            if (this.PlateService == null)
            {
                return null;
            }
            if (plateType.Length == 0)
            {
                plateType = GetDefaultPlateType();
            }

            return PlateService.TaberPlateInfoFromPlateType(plateType);
        }

        /// <summary>
        /// Begins a user action: records its name only when no action name is held and monitoring
        /// is not busy, then marks monitoring busy, so a nested call keeps the first name.
        /// </summary>
        public void StartAction(String ActionName)
        {
            TraceHelper.WriteInfo("ControllerBase.StartAction; Start Action was called {0}", ActionName);
            if (_actionName.Length == 0 && !_controllerMonitoring.Busy)
            {
                _actionName = ActionName;
            }

            _controllerMonitoring.Busy = true;
            // The wait handle is local and never signalled, so WaitOne always waits the full 500
            // milliseconds before going on.
            EventWaitHandle myEvent = new EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
            myEvent.Reset();
            myEvent.WaitOne(500, false);
            // Clears the end-action flag and the motor force-stop so that a stop left over from an
            // earlier action does not halt this one.
            _endAction = false;
            _controllerMotor.ForceStop = false;
            // Inside a running protocol no ActionStart event is sent, so listeners see one
            // protocol rather than each action within it.
            if (!RunningProtocol)
            {
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.ActionStart));
            }
        }

        /// <summary>
        /// Ends an action: on failure it stops the motors first, then leaves progress mode,
        /// releases the busy flag when allowed, and publishes end and error events.
        /// </summary>
        public void EndAction(bool Success, int errorNumber = -1)
        {
            TraceHelper.WriteInfo("ControllerBase.EndAction; End Action was called {0} {1}", Success, errorNumber);
            if (!Success)
            {
                _controllerMotor.StopMotors();
            }
            ActionEngine ACE = new ActionEngine(_actionName, _controllerMonitoring, _controllerLCD);
            // The last argument is true only when neither a protocol nor calibration is running.
            ACE.EndActionProgressMode(Success, errorNumber, (!_runningProtocol && !_calibrating));
            TraceHelper.WriteInfo("ControllerBase.EndAction; End action  2 was called {0} {1}", Success, errorNumber);
            _controllerMotor.ForceStop = false;
            // Busy stays set while a protocol or tests are running, so the instrument remains
            // marked busy between their actions.
            if ((!_runningProtocol) && (!TestServiceProvider.RunningTests))
            {
                _controllerMonitoring.Busy = false;
            }
            if (!RunningProtocol)
            { 
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.ActionEnd));
            }
            // A failure publishes ErrorOccurred with the error number as text; when the caller
            // gives none the default gives "-1".
            if (Success == false)
            {
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.ErrorOccurred,errorNumber.ToString(),""));
            }
        }

        /// <summary>
        /// Writes one audit log entry and a trace line per connection attempt; only instrument
        /// connections carry software version, serial number and, when successful, firmware
        /// revisions.
        /// </summary>
        public void doConnectionStatus(ConnectionDescriptor Connection, bool Success)
        {
            // The version is the product version of the running assembly's file, read on each
            // call.
            String Version = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            
            String AuditMessage;
            if (Connection == ConnectionDescriptor.Instrument)
            {
                AuditMessage = Connection.ToString() + " Version: " + Version + " Serial: " + InstrumentSerialNumber;
                if (Success)
                {
                    AuditMessage += " Firmware: " + this.ControllerCommunication.FirmwareRevision.ToString();
                    // EO board addresses start at 1, so with two boards the loop reads boards 1
                    // and 2 and labels them EOBoard1 and EOBoard2.
                    for (int I = 0; I < ControllerEO.NumEOBoards; I++)
                    {
                        AuditMessage += " EOBoard" + (I + 1).ToString() + " Firmware: " + this.ControllerCommunication.GetEOFirmwareRevision((BoardAddress)(I + 1)).ToString();
                    }
                    AuditMessage += " Success = " + Success.ToString();
                }
                else
                {
                    AuditMessage += " " + Success.ToString();
                }
                    
            }
            else
            {
                AuditMessage = Connection.ToString() + " " + Success.ToString();
            }
            this.ControllerCommunication.AddEntryToAuditLog(AuditLogEntryType.CONNECT, AuditMessage);
            TraceHelper.WriteInfo(AuditMessage);
        }
        
        /// <summary>
        /// Does nothing in the base class; derived controllers may override it.
        /// </summary>
        public virtual void SavePowerSettingsToService()
        {
        }

        /// <summary>
        /// Does nothing unless communication is connected; otherwise it fills firmware, serial and
        /// software versions and stores them in the instrument configuration as well.
        /// </summary>
        public virtual void FillVersionInfo(XFeVersionInfo vInfo)
        {
            if (!this.ControllerCommunication.Connected)
            {
                return;
            }

            vInfo.MainBoard = this.ControllerCommunication.FirmwareRevision.ToString("F2");

            // Board addresses run from 1 to the instrument type's board count; each revision is
            // formatted with two decimals, so 1.5 becomes "1.50".
            for (int I = 1; I <= InstrumentType.NumEOBoards; I++)
            {
                double EOFirmwareRev = this.ControllerCommunication.GetEOFirmwareRevision((BoardAddress)I);
               vInfo.EOBoards.Add(EOFirmwareRev.ToString("F2"));
            }
            vInfo.InstrumentSerial = InstrumentSerialNumber;

            InstrumentConfigurationData.VersionsSettings.MainBoard = this.ControllerCommunication.FirmwareRevision;
            // Only the first EO board's revision is stored in the configuration, whereas vInfo
            // gets every board.
            InstrumentConfigurationData.VersionsSettings.EOBoard = this.ControllerCommunication.GetEOFirmwareRevision(BoardAddress.EOBoard1);
            
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            InstrumentConfigurationData.VersionsSettings.Version = version.ProductVersion;
            vInfo.SoftwareVersion = version.ProductVersion;
            
            // Saving writes the whole instrument configuration, so any other pending changes to it
            // are persisted too.
            this._configurationService.SaveInstrumentConfigurationData();
            
        }

    }
}
