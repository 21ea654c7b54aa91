namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The configuration store: keyed settings with their defaults, and the instrument's configuration data.</summary>
    public interface IConfigurationService
    {
        T Get<T>(ConfigurationSetting setting);

        T Get<T>(string key);

        void Set(ConfigurationSetting setting, string value, string description = "");

        void Set(string key, string value, string description);

        string GetDefault(string key);

        object InstrumentConfigurationData { get; }

        void SaveInstrumentConfigurationData();

        void ReloadInstrumentConfigurationData();

        void Reload();
    }
}
