/*
 * One step of an analyte's LED search: the drive power tried, plus the emission and reference
 * readings it produced.
 */
namespace XFE.Infrastructure.Events
{
    /// <summary>One step of the LED drive search.</summary>
    public class CalibrationLEDSearchEventData
    {
        public string Analyte { get; set; }

        public int LEDIndex { get; set; }

        public long Power { get; set; }

        public long Emission { get; set; }

        public long Reference { get; set; }

        public int SearchPosition { get; set; }

        public int Type { get; set; }
    }
}
