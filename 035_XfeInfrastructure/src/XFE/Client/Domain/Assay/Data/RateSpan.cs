namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// A run of plate ticks (indexes into PlateTickDataSets, both ends included) that makes one
    /// rate measurement.
    /// </summary>
    public class RateSpan
    {
        public RateSpan(int startTickIndex, int endTickIndex, bool valideRate, bool visibleRate)
        {
            StartTickIndex = startTickIndex;
            EndTickIndex = endTickIndex;
            ValideRate = valideRate;
            VisibleRate = visibleRate;
        }

        public int StartTickIndex { get; set; }
        public int EndTickIndex { get; set; }
        /// <summary>Set once the measurement of the span has completed.</summary>
        public bool ValideRate { get; set; }
        public bool VisibleRate { get; set; }
    }
}
