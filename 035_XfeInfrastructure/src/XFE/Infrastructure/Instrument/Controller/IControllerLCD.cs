namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The instrument's character display: text rows and a progress mode.</summary>
    public interface IControllerLCD
    {
        int ProgressPosition { get; set; }

        bool LCDTemperatureDisplayStatus { get; set; }

        void LCDWrite(int Row, string Text, bool EraseFirst = true);

        void StartProgressMode(string Action, int Range);

        void EndProgressMode();
    }
}
