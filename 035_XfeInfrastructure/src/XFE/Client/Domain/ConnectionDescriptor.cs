namespace XFE.Client.Domain
{
    /// <summary>The connections whose state the controller reports.</summary>
    public enum ConnectionDescriptor
    {
        BarcodeReader,
        Instrument
    }
}
