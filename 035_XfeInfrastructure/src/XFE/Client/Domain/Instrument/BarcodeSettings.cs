namespace XFE.Client.Domain.Instrument
{
    /// <summary>The barcode reader's image and decode settings (timeouts in seconds).</summary>
    public class BarcodeSettings
    {
        public int imageResolution { get; set; }

        public int imageEnhancement { get; set; }

        public int barcodeTimeout { get; set; }

        public int barcodeRetryTimeout { get; set; }
    }
}
