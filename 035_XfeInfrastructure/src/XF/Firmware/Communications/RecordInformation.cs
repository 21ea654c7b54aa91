using System.Collections.Generic;

namespace XF.Firmware.Communications
{
    /// <summary>The measurements of one cell record, one per analyte.</summary>
    public class RecordInformation
    {
        public List<AnalyteMeasurement> AnalyteMeasurements;
    }
}
