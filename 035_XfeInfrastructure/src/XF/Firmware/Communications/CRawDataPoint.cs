namespace XF.Firmware.Communications
{
    /// <summary>A raw data point: a response and its baseline.</summary>
    public class CRawDataPoint
    {
        public CRawDataPoint(double response, double baseline)
        {
            Response = response;
            Baseline = baseline;
        }

        public double Response { get; private set; }

        public double Baseline { get; private set; }
    }
}
