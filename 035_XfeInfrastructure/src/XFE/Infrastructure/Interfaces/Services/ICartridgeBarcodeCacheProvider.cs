using System.Collections.Generic;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The cartridges seen by the instrument: their usage counts and the plates they were paired with.</summary>
    public interface ICartridgeBarcodeCacheProvider
    {
        void AddBarcode(string barcode, bool manual);

        /// <summary>The lots of the cartridges seen.</summary>
        List<string> GetLotNumbers();

        /// <summary>What the barcode of a cartridge of that lot says; null when no cartridge of the lot was seen.</summary>
        CartridgeBarcodeInfo GetBarcode(string lotNumber);

        int GetCartridgeUsgaeCount(string cartridgeSerial, string cartridgeLot);

        void IncrementUsageCount(string cartridgeSerial, string cartridgeLot, string plateSerial, PlateBarcodeInfo plate);

        CartridgePlatePairingResult CanPairCartridgeAndPlate(string cartridgeLot, string cartridgeSerial, string plateLot, string plateSerial,
            bool userEntered, PlateOrientation orientation);
    }
}
