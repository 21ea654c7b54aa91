using System;
using System.Configuration;
using System.IO;

namespace XFE.Infrastructure
{
    /// <summary>
    /// Machine and application settings of the instrument programs, read from the program's configuration file
    /// (appSettings), with the installation's defaults where a key is absent.
    /// </summary>
    public static class XfeSettings
    {
        /// <summary>The folder of the instrument's data files, ending in a path separator.</summary>
        public static string DataDirectory
        {
            get
            {
                string dir = Read("DataDirectory",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Syvaren Bioscience", "XF"));
                if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    dir += Path.DirectorySeparatorChar;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>The controller the programs load from the Controllers folder (the ControllerName appSetting).</summary>
        public static string ControllerName
        {
            get { return Read("ControllerName", "ControllerXFe_96"); }
        }

        /// <summary>True when the programs drive the simulated controller (the SimulationMode appSetting).</summary>
        public static bool IsSimulationMode
        {
            get { return bool.TryParse(Read("SimulationMode", "false"), out bool simulation) && simulation; }
        }

        /// <summary>The port of the automation service's HTTP address (the AutomationServicePort appSetting).</summary>
        public static int AutomationServicePort
        {
            get { return int.Parse(Read("AutomationServicePort", "8000")); }
        }

        /// <summary>True on the instrument's touchscreen PC, which runs the program as its kiosk shell (the KioskMode appSetting).</summary>
        public static bool IsKioskMode
        {
            get { return bool.TryParse(Read("KioskMode", "false"), out bool kiosk) && kiosk; }
        }

        /// <summary>The folder of the instrument licences (&lt;assembly name&gt;.lic), ending in a path separator.</summary>
        public static string LicenseDirectory
        {
            get { return WithSeparator(Read("LicenseDirectory", Path.Combine(DataDirectory, "Licenses"))); }
        }

        /// <summary>The folder the backup script keeps the instrument configuration in, ending in a path separator.</summary>
        public static string BackupDataDirectory
        {
            get { return WithSeparator(Read("BackupDataDirectory", Path.Combine(DataDirectory, "Backup"))); }
        }

        private static string WithSeparator(string dir)
        {
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        private static string Read(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
