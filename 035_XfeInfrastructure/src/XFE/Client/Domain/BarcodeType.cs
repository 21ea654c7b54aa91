namespace XFE.Client.Domain
{
    public enum BarcodeType
    {
        cartridge,
        plate,
        snapshot
    }
}
