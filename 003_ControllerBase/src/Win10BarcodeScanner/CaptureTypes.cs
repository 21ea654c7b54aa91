namespace Win10BarcodeScanner
{
    /// <summary>The kind of a scanner document-capture message (image event of the Win10 scanner driver); the code names no member.</summary>
    public enum CaptureTypes
    {
    }
}
