namespace Win10BarcodeScanner
{
    /// <summary>The image format of a scanner document capture (image event of the Win10 scanner driver); the code names no member.</summary>
    public enum SsiImageTypes
    {
    }
}
