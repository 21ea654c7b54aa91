namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The pH gain correction for a tray temperature other than 37 °C. The correction is a factor
    /// on the well gain, so it starts at 1 (no change).
    /// </summary>
    public class pHDataModifiers
    {
        public bool DoTemperatureGainCorrection { get; set; }
        public double TemperatureGainCorrection { get; set; } = 1.0;
    }
}
