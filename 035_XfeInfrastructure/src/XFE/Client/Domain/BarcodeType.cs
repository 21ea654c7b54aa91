namespace XFE.Client.Domain
{
    /// <summary>What the barcode reader is set to read.</summary>
    public enum BarcodeType
    {
        cartridge,
        plate,
        snapshot
    }
}
