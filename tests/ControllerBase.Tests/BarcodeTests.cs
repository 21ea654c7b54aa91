using System;
using System.IO;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ControllerBase.Tests
{
    /// <summary>The cartridge and plate barcodes: their decoding, and reading them with the barcode reader.</summary>
    public class BarcodeTests : IDisposable
    {
        // The simulated 96-well instrument's cartridge and plate (006): groups pH (B), CO2 (F), O2 (A), extra (V).
        private const string Cartridge = "W8018911014B**+473-6-980-4300F+231-2***000A***+450-1150V***+450-1150";
        /// <summary>
        /// As the asserts show, character 0 is the type V, characters 1 to 5 the serial 45456, 6 to
        /// 10 the lot 78901, and the last one the orientation B.
        /// </summary>
        private const string Plate = "V4545678901B";

        /// <summary>
        /// The name is unique per test instance, and the file isn't created here, so no scanner is
        /// attached until a test writes it.
        /// </summary>
        private readonly string scannerFile = Path.Combine(Path.GetTempPath(), "snapi-" + Guid.NewGuid().ToString("N") + ".txt");

        public BarcodeTests()
        {
            // ScannerFile reads this variable on each access, so the reader created later in the
            // test sees this file.
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", scannerFile);
        }

        public void Dispose()
        {
            // File.Delete doesn't throw when the file was never written, as in the test without a
            // scanner.
            File.Delete(scannerFile);
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", null);
        }

        [Fact]
        public void CodesGiveTypeSerialLotAndOrientation()
        {
            // The serial is characters 1 to 5 and the lot characters 6 to 10 of the cartridge
            // code.
            Assert.Equal("80189", BarcodeDecoder.GetCartridgeSerial(Cartridge));
            Assert.Equal("11014", BarcodeDecoder.GetCartridgeLot(Cartridge));
            Assert.Equal("V", BarcodeDecoder.GetPlateType(Plate));
            Assert.Equal("45456", BarcodeDecoder.GetPlateSerial(Plate));
            Assert.Equal("78901", BarcodeDecoder.GetPlateLot(Plate));
            Assert.Equal("B", BarcodeDecoder.GetPlateOrientation(Plate));
        }

        [Fact]
        public void SensorGroupsGiveTheirValuesAndLedTarget()
        {
            // SensorType.ph selects group B, whose values give 0.000473, -0.098 and an LED target
            // of 30000.
            BarcodeSensorInfo pH = BarcodeDecoder.GetSensorInfo(Cartridge, SensorType.ph);
            Assert.Equal("B", pH.SensorType);
            Assert.Equal(0.000473, pH.SensorVariable2, 9);
            Assert.Equal(-0.098, pH.SensorVariable3, 9);
            Assert.Equal(30000, pH.SensorTarget);

            // SensorType.solution selects group A, the O2 group.
            BarcodeSensorInfo o2 = BarcodeDecoder.GetSensorInfo(Cartridge, SensorType.solution);
            Assert.Equal("A", o2.SensorType);
            Assert.Equal(45.0, o2.SensorVariable3, 9);
            Assert.Equal(15000, o2.SensorTarget);
            Assert.Equal(0, o2.SensorOther);

            // A short code whose group A carries +231 gives 231 as SensorOther, where the full
            // cartridge's group A gives 0.
            Assert.Equal(231, BarcodeDecoder.GetSensorInfo("W8018911014&&A+231+0***%", SensorType.solution).SensorOther);
        }

        [Fact]
        public void LotGivesTheExpiryMonth()
        {
            // Lot 11014 gives year 2011 and month 01, and the expiry is that month's last day, 31
            // January 2011.
            Assert.Equal(new DateTime(2011, 1, 31), BarcodeDecoder.GetExpirationDate(Cartridge));
            Assert.True(BarcodeDecoder.IsExpired(Cartridge));
            // A lot made of next year's two digits followed by 124 ends in December of next year,
            // so it is not yet expired.
            Assert.False(BarcodeDecoder.IsExpired("W80189" + (DateTime.Today.Year % 100 + 1).ToString("00") + "124"));
            Assert.False(BarcodeDecoder.IsExpired(Plate, false));
        }

        private class Reader : ControllerBarcodeBase
        {
            public Reader() : base(null, new Settings(), new EventAggregator()) { }
        }

        /// <summary>The reader's settings: a one-second decode timeout.</summary>
        private class Settings : IConfigurationService
        {
            /// <summary>
            /// Both timeouts are 1. Every Get returns default(T), so any other setting the reader
            /// asks for is 0, null or false.
            /// </summary>
            public object InstrumentConfigurationData { get; } = new XFE.Client.Domain.Instrument.XfeConfigurationData { BarcodeSettings = { barcodeTimeout = 1, barcodeRetryTimeout = 1 } };
            public T Get<T>(ConfigurationSetting setting) => default(T);
            public T Get<T>(string key) => default(T);
            public void Set(ConfigurationSetting setting, string value, string description = "") { }
            public void Set(string key, string value, string description) { }
            public string GetDefault(string key) => null;
            public void SaveInstrumentConfigurationData() { }
            public void ReloadInstrumentConfigurationData() { }
            public void Reload() { }
        }

        private class SimulatedReader : ControllerBarcodeSimulationBase
        {
            /// <summary>
            /// The simulated reader is given the plate code and the cartridge code.
            /// </summary>
            public SimulatedReader(IConfigurationService settings) : base(Plate, Cartridge, settings, new EventAggregator()) { }
        }

        [Fact]
        public void SimulatedReaderKeepsEachTimeoutInItsOwnSetting()
        {
            var settings = new Settings();
            var data = (XFE.Client.Domain.Instrument.XfeConfigurationData)settings.InstrumentConfigurationData;
            var reader = new SimulatedReader(settings);
            // Each timeout is set to a different value, so a setter writing the wrong field shows
            // up in the asserts below.
            reader.BarcodeTimeout = 3;
            reader.BarcodeRetryTimeout = 7;
            Assert.Equal(3, reader.BarcodeTimeout);
            // The retry timeout lands in the configuration's barcode settings, and the injection
            // timeout stays 0.
            Assert.Equal(7, data.BarcodeSettings.barcodeRetryTimeout);
            Assert.Equal(0, data.InjectionSettings.timeoutInSeconds);
        }

        [Fact]
        public void ReaderReadsTheCartridgeAndPlateLabelsInView()
        {
            File.WriteAllText(scannerFile, "plate=" + Plate + "\ncartridge=" + Cartridge + "\n");
            using (var reader = new Reader())
            {
                reader.Init();
                // The file exists, so Init finds an attached scanner.
                Assert.True(reader.Connected);
                Assert.Equal(Cartridge, reader.ReadCartridgeBarcode());
                Assert.Equal(Plate, reader.ReadPlateBarcode());
                // The cartridge type is the code's first character, W. The plate's last character
                // B gives vertical orientation.
                Assert.Equal("W", reader.GetCartridgeType());
                Assert.Equal(PlateOrientation.vert, reader.GetCurrentOrientation());
            }
        }

        [Fact]
        public void WithoutAScannerTheReaderIsNotConnectedAndReadsNothing()
        {
            // No file is written here, so no scanner is attached.
            using (var reader = new Reader())
            {
                reader.Init();
                Assert.False(reader.Connected);
                // A read without a scanner gives an empty string, not null.
                Assert.Equal("", reader.ReadCartridgeBarcode());
            }
        }
    }
}
