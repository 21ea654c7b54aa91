using System.Configuration;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The program's own settings (appSettings of its configuration file): the culture, the support address.</summary>
    public static class ProgramSettings
    {
        /// <summary>The value of the key; null when it is absent.</summary>
        public static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static string GetSetting(string key, string defaultValue)
        {
            return GetSetting(key) ?? defaultValue;
        }
    }
}
