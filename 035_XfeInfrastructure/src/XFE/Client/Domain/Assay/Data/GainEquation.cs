namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The cubic gain of a sensor against its calibration emission e: C1·e³ + C2·e² + C3·e + C4.
    /// </summary>
    public class GainEquation
    {
        public double C1 { get; set; }
        public double C2 { get; set; }
        public double C3 { get; set; }
        public double C4 { get; set; }
    }
}
