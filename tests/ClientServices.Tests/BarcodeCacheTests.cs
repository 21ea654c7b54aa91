/*
 * Exercises the cartridge and plate barcode caches. The tests cover adding barcodes, counting how
 * often a cartridge is used with a plate, reading a lot's barcode back as analyte fields, and the
 * pairing checks run before a cartridge and a plate are used together. Each test first calls
 * Services.Fresh on the cache files it touches, so barcodes and counts start empty.
 */
using System.Linq;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class BarcodeCacheTests
    {
        // Cartridge W, serial 12345, lot 99121 (expires December 2099); plates of lot 99011.
        private const string Cartridge = "W1234599121B**+473-6-980-4300F+231-2***000A***+450-1150V***+450-1150";

        /// <summary>
        /// Builds the plate part of a use record, with lot 99011 and the given orientation.
        /// </summary>
        private static PlateBarcodeInfo Plate(PlateOrientation orientation)
        {
            return new PlateBarcodeInfo { LotNumber = "99011", Orientation = orientation, Type = "V" };
        }

        [Fact]
        public void ABarcodeIsCachedAndItsUsesCounted()
        {
            Services.Fresh("CartridgeBarcodes.xml");
            Services.Fresh("PlateBarcodes.txt");
            var cartridges = Services.Get<ICartridgeBarcodeCacheProvider>();
            // Two increments for the same serial, lot and plate id 00001 give a count of 2, and an
            // unknown serial counts 0.
            cartridges.AddBarcode(Cartridge, false);
            cartridges.IncrementUsageCount("12345", "99121", "00001", Plate(PlateOrientation.horz));
            cartridges.IncrementUsageCount("12345", "99121", "00001", Plate(PlateOrientation.horz));
            var plates = Services.Get<IPlateBarcodeCacheProvider>();
            // The same plate barcode added twice is kept once.
            plates.Add("V0000199011B");
            plates.Add("V0000199011B");

            var restarted = Services.Get<ICartridgeBarcodeCacheProvider>();
            Assert.Equal(2, restarted.GetCartridgeUsgaeCount("12345", "99121"));
            Assert.Equal(0, restarted.GetCartridgeUsgaeCount("54321", "99121"));
            // Each lot is listed only once.
            Assert.Equal(new[] { "99121" }, restarted.GetLotNumbers());
            Assert.Equal(new[] { "V0000199011B" }, new XFE.Client.Services.PlateBarcodeCacheProvider().Barcodes());
        }

        [Fact]
        public void ALotsBarcodeIsReadBackForManualEntry()
        {
            Services.Fresh("CartridgeBarcodes.xml");
            var cartridges = Services.Get<ICartridgeBarcodeCacheProvider>();
            Assert.Null(cartridges.GetBarcode("99121"));
            // true marks the entry as user-entered, as the read-back shows.
            cartridges.AddBarcode(Cartridge, true);

            CartridgeBarcodeInfo info = Services.Get<ICartridgeBarcodeCacheProvider>().GetBarcode("99121");

            Assert.Equal("W", info.Type);
            Assert.True(info.IsUserEntered);
            // The B, F and A groups give pH, BufferFactor and O2, in that order. Each asterisk
            // after a group's letter leaves one variable null, so B** fills only Variable2 and
            // Variable3 and A*** fills only Variable3. The three digits after the variables are
            // the target.
            Assert.Equal(new[] { AnalyteType.PpH, AnalyteType.BufferFactor, AnalyteType.PpO2 }, info.Analytes.Select(a => a.Type).ToArray());
            AnalyteInfo pH = info.Analytes[0], buffer = info.Analytes[1], o2 = info.Analytes[2];
            Assert.Equal(new[] { null, null, "+473-6", "-980-4" }, new[] { pH.Variable0, pH.Variable1, pH.Variable2, pH.Variable3 });
            Assert.Equal("300", pH.Target);
            Assert.Equal("+231-2", buffer.Variable0);
            Assert.Equal("000", buffer.Target);
            Assert.Equal(new[] { null, null, null, "+450-1" }, new[] { o2.Variable0, o2.Variable1, o2.Variable2, o2.Variable3 });
            Assert.Equal("150", o2.Target);
        }

        [Fact]
        public void ACartridgePairsOnlyWithItsFirstPlateTheWayRoundItWasAndWarnsOfItsLastUse()
        {
            Services.Fresh("CartridgeBarcodes.xml");
            var cache = Services.Get<ICartridgeBarcodeCacheProvider>();
            // Before the cartridge is cached, pairing reports it as missing.
            Assert.Equal(CartridgePlatePairingResult.MismatchNotUniqueCartridgeMissing,
                cache.CanPairCartridgeAndPlate("99121", "12345", "99011", "00001", false, PlateOrientation.horz));
            cache.AddBarcode(Cartridge, false);
            Assert.Equal(CartridgePlatePairingResult.NoPairingErrors, cache.CanPairCartridgeAndPlate("99121", "12345", "99011", "00001", false, PlateOrientation.horz));
            // The same cartridge with plate lot 11011 instead of 99011 is refused as expired.
            Assert.Equal(CartridgePlatePairingResult.PlateExpired, cache.CanPairCartridgeAndPlate("99121", "12345", "11011", "00001", false, PlateOrientation.horz));

            cache.IncrementUsageCount("12345", "99121", "00001", Plate(PlateOrientation.horz));
            // After one use with plate 00001 held horizontally, both a different plate id and the
            // vertical orientation are refused.
            Assert.Equal(CartridgePlatePairingResult.UniqueIdMismatch, cache.CanPairCartridgeAndPlate("99121", "12345", "99011", "00002", false, PlateOrientation.horz));
            Assert.Equal(CartridgePlatePairingResult.MismatchWrongOrientation, cache.CanPairCartridgeAndPlate("99121", "12345", "99011", "00001", false, PlateOrientation.vert));
            // Range(2, 8) yields 2 to 9, eight more uses for nine in all, after which the next
            // pairing is reported as the cartridge's final use.
            foreach (int use in Enumerable.Range(2, 8))
                cache.IncrementUsageCount("12345", "99121", "00001", Plate(PlateOrientation.horz));
            Assert.Equal(CartridgePlatePairingResult.FinalUseOfCartridge, cache.CanPairCartridgeAndPlate("99121", "12345", "99011", "00001", false, PlateOrientation.horz));

            // A cartridge of lot 11014 instead of 99121 pairs with an expiry warning.
            cache.AddBarcode("W1234511014B&&&&", false);
            Assert.Equal(CartridgePlatePairingResult.ExpirationWarning, cache.CanPairCartridgeAndPlate("11014", "12345", "99011", "00001", false, PlateOrientation.horz));
        }
    }
}
