namespace XfeInstrumentBase
{
    using System.Collections.Generic;
    using XFE.Infrastructure.Interfaces;
    using XFE.Infrastructure.Interfaces.Services;

    /// <summary>
    /// Base class for handling configuration versioning and conversions for Config.xml.
    /// </summary>
    public abstract class InstrumentConfigurationBase : IConfigurationServicePart
    {

        /// <summary>
        /// The shared defaults table handed in by LoadDefaults; both AddDefault overloads use it,
        /// so they must not run before LoadDefaults.
        /// </summary>
        private Dictionary<string, ConfigDefault> _defaults;

        /// <summary>
        /// Gets the suffix to use when looking up device specific configuration values.
        /// </summary>
        protected abstract string DeviceSuffix { get;  }

        /// <summary>
        /// Handle loading and fixing up of specific configuration elements.
        /// </summary>
        public virtual void LoadDefaults(Dictionary<string, ConfigDefault> defaults)
        {
            // The dictionary is kept so overrides can add their own defaults after calling the
            // base method.
            _defaults = defaults;
            // Dictionary.Add throws on a duplicate key, so a derived class must not register any
            // of these settings again with the same suffix.
            AddDefault(ConfigurationSetting.BufferCapacityg, "0.0078", string.Empty);
            AddDefault(ConfigurationSetting.Calibrate2_PH, "7.4", string.Empty);
            AddDefault(ConfigurationSetting.Bottom_Mix, "1", string.Empty);
            AddDefault(ConfigurationSetting.EquilibrationCount, "3", string.Empty);
            AddDefault(ConfigurationSetting.EquilibrateMixTime, "2", string.Empty);
            AddDefault(ConfigurationSetting.EquilibrateWaitTime, "2", string.Empty);
            AddDefault(ConfigurationSetting.InitialEquilibrationCount, "2", string.Empty);
            AddDefault(ConfigurationSetting.InitialEquilibrateMixTime, "3", string.Empty);
            // Zero is a valid default here, meaning no initial equilibration wait.
            AddDefault(ConfigurationSetting.InitialEquilibrateWaitTime, "0", string.Empty);
            AddDefault(ConfigurationSetting.InitialEquilibrateMeasureTime, "3", string.Empty);
        }
     
        /// <summary>
        /// Add to table of defaults.
        /// </summary>
        /// <param name="setting">Setting key of default.</param>
        /// <param name="defaultValue">Default value for setting.</param>
        /// <param name="description">Descriptive text.</param>
        protected void AddDefault(string setting, string defaultValue, string description)
        {
            // The key is used as given, with no DeviceSuffix, for settings shared by all models.
            // It throws if the key already exists or if LoadDefaults has not run.
            _defaults.Add(setting, new ConfigDefault { DefaultValue = defaultValue, Decription = description });
        }

        /// <summary>
        /// Add to table of defaults, suffixed by the DeviceSuffix.
        /// </summary>
        /// <param name="setting">Setting key of default.</param>
        /// <param name="defaultValue">Default value for setting.</param>
        /// <param name="description">Descriptive text.</param>
        protected void AddDefault(ConfigurationSetting setting, string defaultValue, string description)
        {
            // The enum name joined with DeviceSuffix, matching the key InstrumentBase.Get builds,
            // so the default applies to that model only.
            _defaults.Add(setting + DeviceSuffix, new ConfigDefault { DefaultValue = defaultValue, Decription = description });
        }

        /// <summary>
        /// Handle fixup of specific configuration elements.
        /// </summary>
        public virtual void FixDefaults(IConfigurationService configurationService)
        {
            
        }
    }
}
