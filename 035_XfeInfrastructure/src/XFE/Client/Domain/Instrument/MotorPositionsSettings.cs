namespace XFE.Client.Domain.Instrument
{
    /// <summary>An axis' saved position settings: FixBarcode asks once for the X barcode offset to be reset.</summary>
    public class MotorPositionsSettings
    {
        public int FixBarcode { get; set; }
    }
}
