namespace XFE.Client.Domain.Instrument
{
    /// <summary>The agitator's speed and stroke length.</summary>
    public class AgitatorSettings
    {
        public int Speed { get; set; }

        public int StrokeLength { get; set; }
    }
}
