using XFE.Client.Domain;

namespace XFE.Infrastructure.Events
{
    /// <summary>A calibration result of one channel: the step, the value set and the value read back.</summary>
    public class CalibrationEventData
    {
        public CalibrationStep Step { get; set; }

        public string Analyte { get; set; }

        public int Channel { get; set; }

        public CalibrationQuality Quality { get; set; }

        public long SetValue { get; set; }

        public long OutputValue { get; set; }

        public string Message { get; set; }
    }
}
