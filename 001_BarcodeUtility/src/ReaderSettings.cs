/*
 * Reads four barcode settings from appSettings once, at construction, into one configuration
 * object that InstrumentConfigurationData returns; each other member of the service throws
 * NotSupportedException.
 */
using System;
using System.Configuration;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Interfaces.Services;

namespace BarcodeUtility
{
    /// <summary>
    /// The reader's settings, which the barcode reader takes from the instrument configuration: decode and retry
    /// timeouts (seconds), image resolution and enhancement, from the program's appSettings (BarcodeTimeout,
    /// BarcodeRetryTimeout, BarcodeImageResolution, BarcodeImageEnhancement). The utility keeps no other setting.
    /// </summary>
    public class ReaderSettings : IConfigurationService
    {
        private readonly XfeConfigurationData data = new XfeConfigurationData();

        public ReaderSettings()
        {
            // These are read at construction only, so appSettings edits made later are not seen by
            // this instance.
            data.BarcodeSettings.barcodeTimeout = Read("BarcodeTimeout");
            data.BarcodeSettings.barcodeRetryTimeout = Read("BarcodeRetryTimeout");
            data.BarcodeSettings.imageResolution = Read("BarcodeImageResolution");
            data.BarcodeSettings.imageEnhancement = Read("BarcodeImageEnhancement");
        }

        public object InstrumentConfigurationData
        {
            get { return data; }
        }

        private static int Read(string key)
        {
            // Convert.ToInt32 turns a missing key (null) into 0 and throws FormatException on text
            // such as "ten", so a bad value stops the constructor; "15" gives 15.
            return Convert.ToInt32(ConfigurationManager.AppSettings[key]);
        }

        /// <summary>
        /// A caller that reads or writes single settings, or saves or reloads them, gets
        /// NotSupportedException from these members.
        /// </summary>
        public T Get<T>(ConfigurationSetting setting) { throw new NotSupportedException(); }

        public T Get<T>(string key) { throw new NotSupportedException(); }

        public void Set(ConfigurationSetting setting, string value, string description = "") { throw new NotSupportedException(); }

        public void Set(string key, string value, string description) { throw new NotSupportedException(); }

        public string GetDefault(string key) { throw new NotSupportedException(); }

        public void SaveInstrumentConfigurationData() { throw new NotSupportedException(); }

        public void ReloadInstrumentConfigurationData() { throw new NotSupportedException(); }

        public void Reload() { throw new NotSupportedException(); }
    }
}
