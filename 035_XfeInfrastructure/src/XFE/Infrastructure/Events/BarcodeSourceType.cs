namespace XFE.Infrastructure.Events
{
    /// <summary>Where a barcode came from.</summary>
    public enum BarcodeSourceType
    {
        unknown,
        bcController
    }
}
