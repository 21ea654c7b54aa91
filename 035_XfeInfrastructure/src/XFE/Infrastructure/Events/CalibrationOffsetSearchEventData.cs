namespace XFE.Infrastructure.Events
{
    /// <summary>One step of the dark offset search.</summary>
    public class CalibrationOffsetSearchEventData
    {
        public string Analyte { get; set; }

        public int Channel { get; set; }

        public int Offset { get; set; }

        public int Emission { get; set; }
    }
}
