namespace XFE.Client.Domain.Instrument
{
    /// <summary>The LED limits of the calibration (tolerance in hundredths of a percent).</summary>
    public class LedSettings
    {
        public int maximumLedExcitation { get; set; }

        public int calibrationTolerance { get; set; }
    }
}
