namespace XFE.Infrastructure.Events
{
    /// <summary>The end of a calibration.</summary>
    public class CalibrationCompletedEventData
    {
        public bool Success { get; set; }
    }
}
