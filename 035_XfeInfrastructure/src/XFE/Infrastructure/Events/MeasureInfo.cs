using System.Collections.Generic;

namespace XFE.Infrastructure.Events
{
    /// <summary>
    /// What a measurement is to do: the analytes, its duration (seconds, or points for a calibration), the dwell
    /// between readings (ms), and whether it is a calibration, by the new method, shown to the user.
    /// </summary>
    public class MeasureInfo
    {
        public MeasureInfo(IList<string> analytesToMeasure, long duration, int dwellTime, bool manualCalibration = false, bool calibration = false,
            bool useNewCalibration = false, bool visibleMeasure = false)
        {
            AnalytesToMeasure = analytesToMeasure;
            Duration = duration;
            DwellTime = dwellTime;
            ManualCalibration = manualCalibration;
            Calibration = calibration;
            UseNewCalibration = useNewCalibration;
            VisibleMeasure = visibleMeasure;
        }

        public IList<string> AnalytesToMeasure { get; set; }
        public long Duration { get; set; }
        public int DwellTime { get; set; }
        public bool ManualCalibration { get; set; }
        public bool Calibration { get; set; }
        public bool UseNewCalibration { get; set; }
        public bool VisibleMeasure { get; set; }
    }
}
