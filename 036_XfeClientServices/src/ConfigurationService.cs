/*
 * Answers keyed settings from two dictionaries: a value stored in the settings file wins,
 * otherwise the default an imported part registered. Start-up order matters: defaults first, then
 * the file, then each part's fix-ups through this service. Every Set rewrites the whole file. The
 * instrument configuration is a separate serialized object that is loaded on first read. One lock
 * guards both dictionaries, that object and the file access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The configuration store: the keyed settings in Config.xml under the data directory, each read back as stored or,
    /// when never set, as the default the configuration parts (the instrument types) register; and the instrument's
    /// configuration data in InstrumentConfiguration.xml beside it.
    /// </summary>
    [Export(typeof(IConfigurationService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ConfigurationService : IConfigurationService, IPartImportsSatisfiedNotification
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Defaults come only from the parts. A stored value is kept in the DefaultValue field of
        /// its ConfigDefault.
        /// </summary>
        private readonly Dictionary<string, ConfigDefault> _defaults = new Dictionary<string, ConfigDefault>();
        private readonly Dictionary<string, ConfigDefault> _settings = new Dictionary<string, ConfigDefault>();
        /// <summary>
        /// Null until the first read or reload; the getter loads it on demand.
        /// </summary>
        private XfeConfigurationData _instrumentConfigurationData;

        [ImportMany(typeof(IConfigurationServicePart))]
        public IEnumerable<IConfigurationServicePart> Parts { get; set; }

        public static string SettingsFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "Config.xml"); }
        }

        public static string InstrumentConfigurationFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "InstrumentConfiguration.xml"); }
        }

        /// <summary>Registers the parts' defaults, reads the stored settings, then lets each part fix them up.</summary>
        public void OnImportsSatisfied()
        {
            // Parts that were never imported count as none.
            var parts = (Parts ?? Enumerable.Empty<IConfigurationServicePart>()).ToList();
            lock (_lock)
            {
                _defaults.Clear();
                foreach (var part in parts)
                    part.LoadDefaults(_defaults);
            }
            // Runs after the defaults are registered and before FixDefaults, so the parts see the
            // stored values.
            Reload();
            foreach (var part in parts)
                part.FixDefaults(this);
        }

        public T Get<T>(ConfigurationSetting setting)
        {
            return Get<T>(setting.ToString());
        }

        /// <summary>The stored value, else the registered default, converted invariantly; default(T) when neither exists.</summary>
        public T Get<T>(string key)
        {
            string value;
            lock (_lock)
            {
                ConfigDefault entry;
                // A stored entry hides the default entirely. For example, a stored "" for an int
                // key gives 0, not the registered default.
                if (!_settings.TryGetValue(key, out entry) && !_defaults.TryGetValue(key, out entry))
                    return default(T);
                value = entry.DefaultValue;
            }
            if (value == null)
                return default(T);
            // Nullable targets convert as their underlying type, so Get<int?> parses like
            // Get<int>.
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string))
                return (T)(object)value;
            // Enum names match without regard to case.
            if (type.IsEnum)
                return (T)Enum.Parse(type, value, true);
            // Strings return before this check, so an empty string setting stays empty rather than
            // null.
            if (value.Length == 0)
                return default(T);
            // Invariant culture means "1.5" reads as 1.5 whatever the machine's decimal separator
            // is.
            return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public void Set(ConfigurationSetting setting, string value, string description = "")
        {
            Set(setting.ToString(), value, description);
        }

        /// <summary>Stores the value and writes the settings file at once.</summary>
        public void Set(string key, string value, string description)
        {
            lock (_lock)
            {
                _settings[key] = new ConfigDefault { DefaultValue = value, Decription = description };
                // Saving inside the lock keeps the file matching the dictionary as of this set.
                Save();
            }
        }

        public string GetDefault(string key)
        {
            lock (_lock)
            {
                ConfigDefault entry;
                // Looks only at registered defaults and ignores stored values.
                return _defaults.TryGetValue(key, out entry) ? entry.DefaultValue : null;
            }
        }

        public object InstrumentConfigurationData
        {
            get
            {
                lock (_lock)
                {
                    // The reload takes the same lock again, which Monitor allows because it is
                    // re-entrant.
                    if (_instrumentConfigurationData == null)
                        ReloadInstrumentConfigurationData();
                    return _instrumentConfigurationData;
                }
            }
        }

        public void SaveInstrumentConfigurationData()
        {
            lock (_lock)
            {
                var serializer = new XmlSerializer(typeof(XfeConfigurationData));
                using (var stream = File.Create(InstrumentConfigurationFile))
                    serializer.Serialize(stream, _instrumentConfigurationData ?? new XfeConfigurationData());
            }
        }

        public void ReloadInstrumentConfigurationData()
        {
            lock (_lock)
            {
                if (!File.Exists(InstrumentConfigurationFile))
                {
                    _instrumentConfigurationData = new XfeConfigurationData();
                    return;
                }
                var serializer = new XmlSerializer(typeof(XfeConfigurationData));
                using (var stream = File.OpenRead(InstrumentConfigurationFile))
                    _instrumentConfigurationData = (XfeConfigurationData)serializer.Deserialize(stream);
            }
        }

        /// <summary>Reads the settings file again; the settings it does not hold fall back to their defaults.</summary>
        public void Reload()
        {
            lock (_lock)
            {
                // Clearing first means a setting removed from the file falls back to its default.
                _settings.Clear();
                if (!File.Exists(SettingsFile))
                    return;
                foreach (var element in XDocument.Load(SettingsFile).Root.Elements("Setting"))
                {
                    // When the file repeats a key, its last occurrence wins.
                    _settings[(string)element.Attribute("Key")] = new ConfigDefault
                    {
                        DefaultValue = (string)element.Attribute("Value"),
                        Decription = (string)element.Attribute("Description")
                    };
                }
            }
        }

        private void Save()
        {
            // Ordinal key order keeps the file stable between saves. Null values are written as
            // empty attributes, which Get later reads as empty.
            var root = new XElement("Configuration",
                _settings.OrderBy(pair => pair.Key, StringComparer.Ordinal).Select(pair => new XElement("Setting",
                    new XAttribute("Key", pair.Key),
                    new XAttribute("Value", pair.Value.DefaultValue ?? ""),
                    new XAttribute("Description", pair.Value.Decription ?? ""))));
            new XDocument(root).Save(SettingsFile);
        }
    }
}
