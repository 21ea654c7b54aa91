namespace XFE.Infrastructure.Events
{
    /// <summary>A barcode read, or a change of the reader's state.</summary>
    public class BarcodeEventArgs
    {
        public string Barcode { get; set; }

        public BarcodeEventType EventType { get; set; }

        public string Model { get; set; }

        public BarcodeSourceType Source { get; set; }
    }
}
