namespace XFE.Client.Domain.Instrument
{
    /// <summary>The instrument's own configuration, kept by the configuration service beside its keyed settings.</summary>
    public class XfeConfigurationData
    {
        public AgitatorSettings Agitator { get; set; } = new AgitatorSettings();

        public BarcodeSettings BarcodeSettings { get; set; } = new BarcodeSettings();

        public CalibrationSettings Calibration { get; set; } = new CalibrationSettings();

        public CurrentSettings CurrentSettings { get; set; } = new CurrentSettings();

        public InjectionSettings InjectionSettings { get; set; } = new InjectionSettings();

        public InstrumentManifest InstrumentManifest { get; set; } = new InstrumentManifest();

        public LedSettings LedSettings { get; set; } = new LedSettings();

        public MotorPositionsSettings MotorPositionsX { get; set; } = new MotorPositionsSettings();

        public PowerSettings PowerSettings { get; set; } = new PowerSettings();

        public ReferenceGains ReferenceGains { get; set; } = new ReferenceGains();

        public TemperatureSettings TemperatureSettings { get; set; } = new TemperatureSettings();

        public VersionsSettings VersionsSettings { get; set; } = new VersionsSettings();

        public bool CreateDebugFile { get; set; }

        public int MaximumBootIntervalDurationHours { get; set; }

        /// <summary>Minutes until the reboot reminder comes back; negative when the user dismissed it.</summary>
        public int RebootWarningDelayMinutes { get; set; }

        /// <summary>The longest an assay may run, in hours.</summary>
        public int AssayDurationLimit { get; set; } = 24;
    }
}
