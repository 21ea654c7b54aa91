namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// Answer of the cartridge barcode cache when a plate is paired with the loaded cartridge.
    /// </summary>
    public enum CartridgePlatePairingResult
    {
        NoPairingErrors,
        FinalUseOfCartridge,
        ExpirationWarning,
        MismatchWrongOrientation,
        PlateExpired,
        MismatchNotUniqueCartridgeMissing,
        UniqueIdMismatch
    }
}
