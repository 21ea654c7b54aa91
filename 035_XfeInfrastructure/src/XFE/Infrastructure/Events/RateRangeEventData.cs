namespace XFE.Infrastructure.Events
{
    /// <summary>The ticks a rate spans.</summary>
    public class RateRangeEventData
    {
        public int FirstTick { get; set; }

        public int LastTick { get; set; }

        public int RateID { get; set; }
    }
}
