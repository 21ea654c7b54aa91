namespace XFE.Client.Domain
{
    /// <summary>A barcode read reported by a barcode sub-controller.</summary>
    public interface IBarcodeReadEvent
    {
    }
}
