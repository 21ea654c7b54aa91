/*
 * Checks that configuration values persist and convert to typed values. Services.Fresh deletes the
 * stored files first, so the first read returns the default of 3 registered by
 * TestInstrumentConfiguration. Every Services.Get composes a new container, so the second service
 * reads only what the first one wrote to disk, much as after a restart.
 */
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class ConfigurationServiceTests
    {
        [Fact]
        public void ASettingIsKeptAcrossARestart()
        {
            Services.Fresh("Config.xml");
            Services.Fresh("InstrumentConfiguration.xml");
            var first = Services.Get<IConfigurationService>();
            Assert.Equal(3, first.Get<int>("EquilibrationCount_Test"));
            // Set takes a string value and a description. A later Get converts the stored text to
            // the type asked for.
            first.Set("EquilibrationCount_Test", "5", "cycles");
            ((XfeConfigurationData)first.InstrumentConfigurationData).InstrumentManifest.serialNumber = "XF-0042";
            // The serial number change reaches the disk only through this save. The restarted
            // instance checks that it did.
            first.SaveInstrumentConfigurationData();

            var restarted = Services.Get<IConfigurationService>();
            Assert.Equal(5, restarted.Get<int>("EquilibrationCount_Test"));
            // GetDefault still returns the registered default after the value has been changed.
            Assert.Equal("3", restarted.GetDefault("EquilibrationCount_Test"));
            Assert.Equal("XF-0042", ((XfeConfigurationData)restarted.InstrumentConfigurationData).InstrumentManifest.serialNumber);
        }

        [Fact]
        public void ValuesReadAsTheTypeAskedForAndUnknownKeysAsItsDefault()
        {
            Services.Fresh("Config.xml");
            var configuration = Services.Get<IConfigurationService>();
            configuration.Set(ConfigurationSetting.CreateDebugFile, "True");
            configuration.Set(ConfigurationSetting.DefaultAtmosphericPressure, "760.5");
            // A string value is returned as written, even when it happens to match a type name.
            configuration.Set(ConfigurationSetting.InstrumentType, "ConfigurationSetting");

            Assert.True(configuration.Get<bool>(ConfigurationSetting.CreateDebugFile));
            Assert.Equal(760.5, configuration.Get<double>(ConfigurationSetting.DefaultAtmosphericPressure));
            Assert.Equal("ConfigurationSetting", configuration.Get<string>(ConfigurationSetting.InstrumentType));
            // An unknown key returns default(T): 0 for int and null for string. GetDefault also
            // returns null for it.
            Assert.Equal(0, configuration.Get<int>("NoSuchSetting"));
            Assert.Null(configuration.Get<string>("NoSuchSetting"));
            Assert.Null(configuration.GetDefault("NoSuchSetting"));
        }
    }
}
