namespace XfeInstrumentBase
{
    using System;
    using XFE.Client.Domain.Assay;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Globalization;
    using XFE.Infrastructure.Instrument.Controller;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services;
    using XFECore;

    /// <summary>
    /// Base class for instrument specific drivers.
    /// </summary>
    public abstract class InstrumentBase : IInstrumentType
    {
        private IXFECalibrationPreSteps _preSteps;
        private IXFECalibrationConfiguration _calibrationConfig;
        private IInstrumentController _instrumentController;

        /// <summary>
        /// Gets the suffix to use when looking up device specific configuration values.
        /// </summary>
        protected abstract string DeviceSuffix { get; }

        /// <summary>
        /// The model's name, device, well count and EO board count, given by each instrument type.
        /// </summary>
        public abstract string Name { get; }
        public abstract InstrumentTypeID Device { get; }
        public abstract int NumberOfWells { get; }
        public abstract int NumEOBoards { get; }
        public abstract IXfeAssay CreateAssay();
        public abstract Guid InstrumentId { get; }

        /// <summary>The blank template: no file, so an assay made from it comes from CreateAssay.</summary>
        public virtual IXfeAssayFileInfo GetTemplate()
        {
            return new XfeAssayFileInfo { Name = "Blank", Instrument = InstrumentId, LastChange = DateTime.MinValue };
        }

        /// <summary>
        /// Gets the wait time before measure.
        /// </summary>
        public TimeSpan DefaultWaitTime
        {
            // Stored values are whole seconds; Get<int> means a fractional value written by the
            // setter, such as "90.5", is read back through the configuration service as an
            // integer.
            get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.PreMeasureWaitTime)); }
            private set
            {
                // TotalSeconds is a double, so a TimeSpan of 90.5 seconds is written as "90.5" and
                // one of 90 seconds as "90". Invariant culture keeps the decimal point a dot
                // whatever the machine locale is.
                Set(ConfigurationSetting.PreMeasureWaitTime, value.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets the minimum wait time before measure.
        /// </summary>

        public TimeSpan MinWaitTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinPreMeasureWaitTime)); } }
        /// <summary>
        /// Gets the maximum wait time before measure.
        /// </summary>
        public TimeSpan MaxWaitTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxPreMeasureWaitTime)); } }

        /// <summary>
        /// Gets the default mix time before measure.
        /// </summary>
        public TimeSpan DefaultMixTime { get {
                // A stored mix time of exactly 100 seconds is rewritten to 120 the first time this
                // getter runs, so reading the property can change the saved configuration. Any
                // other value, including 0, is left alone.
                if (Get<int>(ConfigurationSetting.MixTime) == 100)
                    Set(ConfigurationSetting.MixTime, 120.ToString(CultureInfo.InvariantCulture));
                // Read again rather than returning 120 directly, so the result always reflects
                // what the configuration service now holds.
                return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MixTime));
            }
            private set
            {
                // Same seconds-as-double rule as DefaultWaitTime: 120 seconds is stored as "120".
                Set(ConfigurationSetting.MixTime, value.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets the minimum mix time before measure.
        /// </summary>

        public TimeSpan MinMixTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinMixTime)); } }
        /// <summary>
        /// Gets the maximum mix time before measure.
        /// </summary>
        public TimeSpan MaxMixTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxMixTime)); } }

        /// <summary>
        /// Gets the default time of measurement.
        /// </summary>
        public TimeSpan DefaultMeasureTime
        {
            // Stored as whole seconds, like the wait and mix times.
            get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MeasurementTime)); }
            private set
            {
                Set(ConfigurationSetting.MeasurementTime, value.TotalSeconds.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Gets the minimum time of measurement.
        /// </summary>
        public TimeSpan MinMeasureTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinMeasurementTime)); } }
        /// <summary>
        /// Gets the maximum time of measurement.
        /// </summary>
        public TimeSpan MaxMeasureTime { get { return TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxMeasurementTime)); } }

        /// <summary>
        /// Gets the default cycle count.
        /// </summary>
        public int DefaultCycleCount 
        {
            // The cycle count shares its key with the mix/wait count setting, so changing one
            // changes the other.
            get { return Get<int>(ConfigurationSetting.MixWaitCount); }
            private set { Set(ConfigurationSetting.MixWaitCount, value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets the minimum cycle count.
        /// </summary>
        public int MinCycleCount { get { return Get<int>(ConfigurationSetting.MinMixWaitCount); } }
        /// <summary>
        /// Gets the maximum cycle count.
        /// </summary>
        public int MaxCycleCount { get { return Get<int>(ConfigurationSetting.MaxMixWaitCount); } }
        /// <summary>
        /// Gets the defaults well measurement setting.
        /// </summary>
        public bool DefaultMeasureAfterInjection {
            // Bool settings are written with bool.ToString, giving "True" or "False", and read
            // back through Get<bool>.
            get { return Get<bool>(ConfigurationSetting.WellMeasureOnInjection); }
            private set { Set(ConfigurationSetting.WellMeasureOnInjection, value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets the defaults equilibrate setting.
        /// </summary>
        public bool DefaultEquilibrate => Get<int>(ConfigurationSetting.Bottom_Mix) == 1;

        /// <summary>
        /// Gets whether the Taber calculations section in the strup screens is disabled/hidden or not
        /// </summary>
        public bool HideTaberCalc => Get<bool>(ConfigurationSetting.HideTaberCalc);

        /// <summary>
        /// The equilibration counts are plain numbers; the times below are stored in minutes, not
        /// seconds.
        /// </summary>
        public int DefaultEquilibrateCycleCount => Get<int>(ConfigurationSetting.EquilibrationCount);
        public int DefaultInitialEquilibrateCycleCount => Get<int>(ConfigurationSetting.InitialEquilibrationCount);
        /// <summary>
        /// Unlike the pre-measure timings, equilibration times are whole minutes: a stored "2"
        /// gives a TimeSpan of 120 seconds.
        /// </summary>
        public TimeSpan DefaultEquilibrateMixTime => TimeSpan.FromMinutes(Get<int>(ConfigurationSetting.EquilibrateMixTime));
        public TimeSpan DefaultInitialEquilibrateMixTime => TimeSpan.FromMinutes(Get<int>(ConfigurationSetting.InitialEquilibrateMixTime));
        public TimeSpan DefaultEquilibrateWaitTime => TimeSpan.FromMinutes(Get<int>(ConfigurationSetting.EquilibrateWaitTime));
        public TimeSpan DefaultInitialEquilibrateWaitTime => TimeSpan.FromMinutes(Get<int>(ConfigurationSetting.InitialEquilibrateWaitTime));
        public TimeSpan DefaultInitialEquilibrateMeasureTime => TimeSpan.FromMinutes(Get<int>(ConfigurationSetting.InitialEquilibrateMeasureTime));

        /// <summary>
        /// Buffer concentration in g/L
        /// </summary>
        public double DefaultBufferCapacity => Get<double>(ConfigurationSetting.BufferCapacityg);

        /// <summary>
        /// Read through the service directly, without DeviceSuffix, so it is shared by every
        /// instrument model. BufferCapacityg and Calibrate2_PH are read with the suffix, the key
        /// LoadDefaults registers them under.
        /// </summary>
        public double DefaultBufferFactor => ConfigurationService.Get<double>(ConfigurationSetting.TabMultiplierComputation);

        /// <summary>
        /// Suffixed key, like DefaultBufferCapacity.
        /// </summary>
        public double DefaultCalibrationPH => Get<double>(ConfigurationSetting.Calibrate2_PH);

        /// <summary>
        /// Gets the instruments' default well volume (or sample volume) 
        /// </summary>
        public decimal WellVolume
        {
            // Volumes are decimal, so values such as "0.5" round-trip exactly through
            // invariant-culture text.
            get { return Get<decimal>(ConfigurationSetting.WellVolume); }
            private set { Set(ConfigurationSetting.WellVolume, value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets the instruments' minimum allowable well volume  (or sample volume) 
        /// </summary>
        public decimal MinWellVolume => Get<decimal>(ConfigurationSetting.MinWellVolume);

        /// <summary>
        /// Gets the instruments' maximum allowable well volume  (or sample volume) 
        /// </summary>
        public decimal MaxWellVolume => Get<decimal>(ConfigurationSetting.MaxWellVolume);

        /// <summary>
        /// Gets the instruments' default Port injection volume 
        /// </summary>
        public decimal PortVolume
        {
            // This is the only volume with a public setter, so callers may change the port volume
            // while the well volume stays read-only.
            get { return Get<decimal>(ConfigurationSetting.PortVolume); }
            set { Set(ConfigurationSetting.PortVolume, value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// Gets the instruments' minimum allowable injection volume 
        /// </summary>
        public decimal MinPortVolume => Get<decimal>(ConfigurationSetting.MinPortVolume);

        /// <summary>
        /// Gets the instruments' maximum allowable injection volume 
        /// </summary>
        public decimal MaxPortVolume => Get<decimal>(ConfigurationSetting.MaxPortVolume);

        /// <summary>
        /// Gets the X stall current.
        /// </summary>
        public int XStallCurrent => Get<int>(ConfigurationSetting.XStallCurrent);

        /// <summary>
        /// Gets the X home position.
        /// </summary>
        public int XHome => Get<int>(ConfigurationSetting.XHome);
        /// <summary>
        /// Gets the X load position.
        /// </summary>
        public int XLoad => Get<int>(ConfigurationSetting.XLoad);
        /// <summary>
        /// Gets the X calibrate position.
        /// </summary>
        public int XCalibrate => Get<int>(ConfigurationSetting.XCalibrate);
        /// <summary>
        /// Gets the X measure position.
        /// </summary>
        public int XMeasure => Get<int>(ConfigurationSetting.XMeasure);
        /// <summary>
        /// Gets the X barcode position.
        /// </summary>
        public int XBarcode => Get<int>(ConfigurationSetting.XBarcode);

        /// <summary>
        /// Gets the Z home position.
        /// </summary>
        public int ZHome => Get<int>(ConfigurationSetting.ZHome);
        /// <summary>
        /// Gets the Z load position.
        /// </summary>
        public int ZLoad => Get<int>(ConfigurationSetting.ZLoad);
        /// <summary>
        /// Gets the Z calibrate position.
        /// </summary>
        public int ZCalibrate => Get<int>(ConfigurationSetting.ZCalibrate);
        /// <summary>
        /// Gets the Z measure position.
        /// </summary>
        public int ZMeasure => Get<int>(ConfigurationSetting.ZMeasure);
        /// <summary>
        /// Gets the Z barcode position.
        /// </summary>
        public int ZBarcode => Get<int>(ConfigurationSetting.ZBarcode);
        /// <summary>
        /// Gets the Z mix position.
        /// </summary>
        public int ZBottomMix => Get<int>(ConfigurationSetting.ZBottomMix);
        /// <summary>
        /// Gets the Z mix position.
        /// </summary>
        public int ZTopMix => Get<int>(ConfigurationSetting.ZTopMix);
        /// <summary>
        /// Gets the Z calibrate2 position.
        /// </summary>
        public int ZCalibrate2 => Get<int>(ConfigurationSetting.ZCalibrate2);
        /// <summary>
        /// Gets the Z wait position.
        /// </summary>
        public int ZWait => Get<int>(ConfigurationSetting.ZWait);
        /// <summary>
        /// Gets the Z strip position.
        /// </summary>
        public int ZStrip => Get<int>(ConfigurationSetting.ZStrip);
        /// <summary>
        /// Gets the Z inject position.
        /// </summary>
        public int ZInject => Get<int>(ConfigurationSetting.ZInject);

        /// <summary>
        /// Get the X home offset
        /// </summary>
        public int XHomeOffset => Get<int>(ConfigurationSetting.XHomeOffset);

        /// <summary>
        /// Get the X load offset
        /// </summary>
        public int XLoadOffset => Get<int>(ConfigurationSetting.XLoadOffset);

        /// <summary>
        /// Get the X calibrate offset
        /// </summary>
        public int XCalibrateOffset => Get<int>(ConfigurationSetting.XCalibrateOffset);

        /// <summary>
        /// Get the XMeasure offset
        /// </summary>
        public int XMeasureOffset => Get<int>(ConfigurationSetting.XMeasureOffset);

        /// <summary>
        /// Get the X barcode offset
        /// </summary>
        public int XBarcodeOffset => Get<int>(ConfigurationSetting.XBarcodeOffset);

        /// <summary>
        /// Get the Z home offset
        /// </summary>
        public int ZHomeOffset => Get<int>(ConfigurationSetting.ZHomeOffset);

        /// <summary>
        /// Get the Z Load offset 
        /// </summary>
        public int ZLoadOffset => Get<int>(ConfigurationSetting.ZLoadOffset);

        /// <summary>
        /// Get the Z Calibrate offset
        /// </summary>
        public int ZCalibrateOffset => Get<int>(ConfigurationSetting.ZCalibrateOffset);

        /// <summary>
        /// Get the Z measure offset
        /// </summary>
        public int ZMeasureOffset => Get<int>(ConfigurationSetting.ZMeasureOffset);

        /// <summary>
        /// Get the Z barcode offset
        /// </summary>
        public int ZBarcodeOffset => Get<int>(ConfigurationSetting.ZBarcodeOffset);

        /// <summary>
        /// Get the Z Bottom Mix offset
        /// </summary>
        public int ZBottomMixOffset => Get<int>(ConfigurationSetting.ZBottomMixOffset);

        /// <summary>
        /// Get the Z Top Mix offset
        /// </summary>
        public int ZTopMixOffset => Get<int>(ConfigurationSetting.ZTopMixOffset);

        /// <summary>
        /// Get the Z Calibrate2 offset
        /// </summary>
        public int ZCalibrate2Offset => Get<int>(ConfigurationSetting.ZCalibrate2Offset);

        /// <summary>
        /// Get the Z wait offset 
        /// </summary>
        public int ZWaitOffset => Get<int>(ConfigurationSetting.ZWaitOffset);

        /// <summary>
        /// Get the Z strip offset
        /// </summary>
        public int ZStripOffset => Get<int>(ConfigurationSetting.ZStripOffset);

        /// <summary>
        /// Get the Z inject offset
        /// </summary>
        public int ZInjectOffset => Get<int>(ConfigurationSetting.ZInjectOffset);

        /// <summary>
        /// Gets Z stall current in microamps.
        /// </summary>
        public int ZStallCurrent => Get<int>(ConfigurationSetting.ZStallCurrent);

        /// <summary>
        /// Gets Z new position stall current in microamps.
        /// </summary>
        public int ZNewStallCurrent => Get<int>(ConfigurationSetting.ZNewStallCurrent);

        /// <summary>
        /// Gets X operation current in microamps.
        /// </summary>
        public int XOperationCurrent => Get<int>(ConfigurationSetting.XOperationCurrent);

        /// <summary>
        /// Gets Z operation current in microamps.
        /// </summary>
        public int ZOperationCurrent => Get<int>(ConfigurationSetting.ZOperationCurrent);

        /// <summary>
        /// Gets Z new position operation current in microamps.
        /// </summary>
        public int ZNewOperationCurrent => Get<int>(ConfigurationSetting.ZNewOperationCurrent);

        /// <summary>
        /// Gets whether or not to refresh the motor current at the end of a position move.
        /// </summary>
        public bool RefreshMotorCurrents => Get<bool>(ConfigurationSetting.RefreshMotorCurrents);

        /// <summary>
        /// Gets the default dark target PWM value.
        /// </summary>
        public int DarkTarget => Get<int>(ConfigurationSetting.DarkTarget);
        /// <summary>
        /// Gets the default minimum auto zero target PWM value.
        /// </summary>
        public int AutozeroMin => Get<int>(ConfigurationSetting.AutozeroMin);
        /// <summary>
        /// Gets the default autozero maximum PWM value.
        /// </summary>
        public int AutozeroMax => Get<int>(ConfigurationSetting.AutozeroMax);
        /// <summary>
        /// Gets the default autozero PWM value.
        /// </summary>
        public int AutozeroDefault => Get<int>(ConfigurationSetting.AutozeroDefault);

        /// <summary>
        /// Gets the maximum PWM value allowable for the autozero adjustment.
        /// </summary>
        public int MaximumLED =>  Get<int>(ConfigurationSetting.MaximumLED);

        /// <summary>
        /// Gets whether to create debug file or not.
        /// </summary>
        public bool CreateDebugFile => Get<bool>(ConfigurationSetting.CreateDebugFile);

        /// <summary>
        /// Gets the O2 calibration target value.
        /// </summary>
        public int O2Target => Get<int>(ConfigurationSetting.O2Target);

        /// <summary>
        /// Gets the pH calibration target value.
        /// </summary>
        public int PHTarget => Get<int>(ConfigurationSetting.pHTarget);

        /// <summary>
        /// Gets the seconds to wait before pre-calibration. This is the default, as loaded at start.
        /// </summary>
        public int PreCalibrationWaitAfterLoadTime => Get<int>(ConfigurationSetting.PreCalibrationWaitTimeAfterLoad);

        /// <summary>
        /// Gets the seconds to wait after temperature adjustment.
        /// This waits for the temperature inside of the calibrator to copy the one from the loaded SensorDish. 
        /// Uses the Temperature Adjust wait value to determine period of time.
        /// </summary>
        public int PreCalibrationWaitAfterTempAdjustmentLoadTime => Get<int>(ConfigurationSetting.PreCalibrationWaitTimeAfterTempAdjustmentLoad);

        /// <summary>
        /// Gets the number of pre-calibration mix cycles. This is the default, as loaded at start.
        /// </summary>
        public int PreCalibrationCycleCountTime => Get<int>(ConfigurationSetting.PreCalibrationCycleCount);

        /// <summary>
        /// Gets the duration in seconds of each mix for the pre-calibration mix cycle.
        /// </summary>
        public int PreCalibrationMixTime => Get<int>(ConfigurationSetting.PreCalibrationMixTime);

        /// <summary>
        /// Gets the period in seconds between mix cycles in pre-calibration.
        /// </summary>
        public int PreCalibrationWaitTime => Get<int>(ConfigurationSetting.PreCalibrationWaitTime);

        /// <summary>
        /// Gets the agitator motor's dwell. (in seconds) 
        /// </summary>
        public int AgitatorDWell => Get<int>(ConfigurationSetting.AgitatorDWell);

        /// <summary>
        /// Gets the agitator motor's speed in Hz.
        /// </summary>
        public int AgitatorSpeed => Get<int>(ConfigurationSetting.AgitatorSpeed);

        /// <summary>
        /// Gets the agitator's stroke length. 
        /// Reduce this value for assays requiring less agitation (e.g., the A1c assay).
        /// </summary>
        public int AgitatorStrokeLength => Get<int>(ConfigurationSetting.AgitatorStrokeLength);

        /// <summary>
        /// Gets the pressure the instrument will inject to (or maintain whilst injecting) 
        /// This value may also be in "Sat" units in which case it will be 1.0 or 2.0. If the value
        /// returned is in "Sat" units, the conversion to actual pressure must be calculated.
        /// </summary>
        public double InjectionTargetPressure => Get<double>(ConfigurationSetting.InjectPressureOpen);

        /// <summary>
        /// Gets the seconds the valve remains open (or injects liquid) during the injection cycle
        /// </summary>
        public int InjectionOpenTimeInSeconds => Get<int>(ConfigurationSetting.InjectSecondsOpen);

        /// <summary>
        /// Gets the maximum seconds the firmware will apply closing pressure to reach required pressure.
        /// </summary>
        public int InjectionTimeoutInSeconds => Get<int>(ConfigurationSetting.InjectMaxSecondsPressure);

        /// <summary>
        /// Gets the XFE Calibration Configuration by packaging the necessary settings
        /// </summary>
        public IXFECalibrationConfiguration CalibrationConfiguration
        {
            // Built once from configuration and then cached. Later configuration changes are not
            // seen until a new instance is made, and edits made on the returned object are only
            // persisted by SaveCalibrationSettings.
            get
            {
                if (_calibrationConfig == null)
                {
                    // The two LED targets are passed in O2 then pH order, matching the two analyte
                    // names, and SaveCalibrationSettings relies on that order.
                    var LedTargetO2 = Get<int>(ConfigurationSetting.O2Target);
                    var LedTargetpH = Get<int>(ConfigurationSetting.pHTarget);
                    // The count 2 must match the number of names and LED targets listed after it.
                    _calibrationConfig = new CXFECalibrationConfiguration("Std Calib 96_2",
                                                                          2,
                                                                          new List<string> {"O2", "pH"},
                                                                          new List<long> {LedTargetO2, LedTargetpH},
                                                                          Get<int>(ConfigurationSetting.DarkTarget),
                                                                          Get<double>(ConfigurationSetting.CalibrationValidityPercentage),
                                                                          Get<int>(ConfigurationSetting.MaximumLED),
                                                                          Get<bool>(ConfigurationSetting.CreateDebugFile),
                                                                          Get<double>(ConfigurationSetting.CalibrationFinalValidityPercentage),
                                                                          Get<int>(ConfigurationSetting.NumCalibrationPoints),
                                                                          Get<int>(ConfigurationSetting.AutozeroMin),
                                                                          Get<int>(ConfigurationSetting.AutozeroMax),
                                                                          Get<int>(ConfigurationSetting.AutozeroDefault),
                                                                          Get<bool>(ConfigurationSetting.UseNewCalibrationMethod)
                                                                         );
                }

                // Callers share this one instance; changes they make to it are what
                // SaveCalibrationSettings writes back.
                return _calibrationConfig;
            }
        }

        /// <summary>
        /// Gets the XFE Calibration pre-steps by packaging the necessary settings
        /// </summary>
        public IXFECalibrationPreSteps PreCalibrationSteps
        {
            // Lazily built once, like CalibrationConfiguration; a reload needs a new instance.
            get
            {
                if (_preSteps == null)
                {
                    // All values here are read as integers. The matching properties above describe
                    // them as seconds, or as a count for the cycle count.
                    var waitAfterLoading = Get<int>(ConfigurationSetting.PreCalibrationWaitTimeAfterLoad);
                    var mixCycleCount = Get<int>(ConfigurationSetting.PreCalibrationCycleCount);
                    var mixTime = Get<int>(ConfigurationSetting.PreCalibrationMixTime);
                    var waitTime = Get<int>(ConfigurationSetting.PreCalibrationWaitTime);
                    var waitAfterLoadingTempAdjustment = Get<int>(ConfigurationSetting.PreCalibrationWaitTimeAfterTempAdjustmentLoad);
                    // The constructor argument order is load wait, cycle count, mix time, wait
                    // time, then temperature-adjust wait; swapping any two ints would still
                    // compile.
                    _preSteps = new CXFECalibrationPreSteps(waitAfterLoading,
                        mixCycleCount, mixTime, waitTime, waitAfterLoadingTempAdjustment);
                }

                return _preSteps;
            }
        }

        /// <summary>
        /// Saves the current settings for calibration pre-steps and calibration to the configuration.
        /// </summary>
        public void SaveCalibrationSettings()
        {
            // Only objects that have been built are saved, so if neither property was ever read
            // this method writes nothing.
            if (_calibrationConfig != null)
            {
                 // AutozeroMin and AutozeroMax are read into the configuration but not written
                 // back here.
                 Set(ConfigurationSetting.DarkTarget, _calibrationConfig.DarkTarget.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.CalibrationValidityPercentage, _calibrationConfig.ValidityPercentage.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.MaximumLED, _calibrationConfig.MaximumLED.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.CreateDebugFile, _calibrationConfig.CreateDebugFile.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.CalibrationFinalValidityPercentage, _calibrationConfig.FinalValidityPercentage.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.NumCalibrationPoints, _calibrationConfig.NumCalibrationPoints.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.AutozeroDefault, _calibrationConfig.AutozeroDefault.ToString(CultureInfo.InvariantCulture));
                 Set(ConfigurationSetting.UseNewCalibrationMethod, _calibrationConfig.UseNewCalibrationMethod.ToString(CultureInfo.InvariantCulture));
                 // Targets are saved only when exactly two are present, taken as O2 at index 0 and
                 // pH at index 1. Any other count leaves both stored targets unchanged.
                 if (_calibrationConfig.LEDTargets != null && _calibrationConfig.LEDTargets.Count == 2)
                 {
                    Set(ConfigurationSetting.O2Target, _calibrationConfig.LEDTargets[0].ToString(CultureInfo.InvariantCulture));
                    Set(ConfigurationSetting.pHTarget, _calibrationConfig.LEDTargets[1].ToString(CultureInfo.InvariantCulture));
                }
            }
            // Each pre-step value goes back to the same key it was read from in
            // PreCalibrationSteps.
            if (_preSteps != null)
            {
                Set(ConfigurationSetting.PreCalibrationWaitTimeAfterLoad, _preSteps.WaitAfterLoading.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.PreCalibrationCycleCount, _preSteps.NumMixWaitCycles.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.PreCalibrationMixTime, _preSteps.MixTime.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.PreCalibrationWaitTime, _preSteps.WaitTime.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.PreCalibrationWaitTimeAfterTempAdjustmentLoad, _preSteps.WaitAfterLoadingTempAdjustment.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Every per-device key is the enum name followed by DeviceSuffix, so the same setting is
        /// kept separately for each instrument model.
        /// </summary>
        private T Get<T>(ConfigurationSetting setting)
        {
            return ConfigurationService.Get<T>(setting.ToString() + DeviceSuffix);
        }

        /// <summary>
        /// The description defaults to empty because none of the callers in this class supply one.
        /// </summary>
        private void Set(ConfigurationSetting setting, string settingValue, string description = "")
        {
            ConfigurationService.Set(setting.ToString() + DeviceSuffix, settingValue, description);
        }


        /// <summary>
        /// Gets the configuration service instance.
        /// </summary>
        [Import]
        protected IConfigurationService ConfigurationService { get; set; }

        /// <summary>
        /// Gets the runtime service instance.
        /// </summary>
        [Import]
        protected IRunTimeCalculator RuntimeCalculator { get; set; }
    }
}
