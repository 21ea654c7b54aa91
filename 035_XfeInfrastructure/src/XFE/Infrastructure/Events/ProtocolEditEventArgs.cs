namespace XFE.Infrastructure.Events
{
    /// <summary>The cycles of a running protocol step were changed: its position (1-based), the counts and the minutes it adds.</summary>
    public class ProtocolEditEventArgs
    {
        public int ProtocolIndex { get; set; }
        public int OldCycleCount { get; set; }
        public int NewCycleCount { get; set; }
        public double TimeDelta { get; set; }
    }
}
