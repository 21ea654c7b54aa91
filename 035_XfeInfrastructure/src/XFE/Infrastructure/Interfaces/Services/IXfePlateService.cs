/*
 * Answers plate-type lookups for well count, volumes, height offset, mixing and O2 correction
 * data; every lookup is keyed by the plate type string alone.
 */
using XFE.Client.Domain;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The cell plate types: wells, volumes, height offset, mixing, and the O2 correction data.</summary>
    public interface IXfePlateService
    {
        /// <summary>
        /// Checks that a type is known; this contract does not fix what the other lookups return
        /// for an unknown type.
        /// </summary>
        bool IsPlateTypeAvailable(string plateType);

        int NumberOfWellFromPlateType(string plateType);

        double VolumeFromPlateType(string plateType);

        double KVolumeFromPlateType(string plateType);

        int OffsetFromPlateType(string plateType);

        int MixSpeedFromPlateType(string plateType);

        int MixStrokeLengthFromPlateType(string plateType);

        O2CalculationMethod O2CalcMethodFromPlateType(string plateType);

        bool HasLeapParameters(string plateType);

        IO2PlateCorrectionData AKOSPlateInfoFromPlateType(string plateType);

        IO2TaberPlateCorrectionData TaberPlateInfoFromPlateType(string plateType);
    }
}
