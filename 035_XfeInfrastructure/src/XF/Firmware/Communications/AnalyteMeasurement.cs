namespace XF.Firmware.Communications
{
    /// <summary>One analyte's reading in a cell record: its response and baseline.</summary>
    public class AnalyteMeasurement
    {
        public double Response;

        public double Baseline;
    }
}
