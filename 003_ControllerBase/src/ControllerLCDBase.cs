using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
    /// <summary>
    /// Base of the real instruments' front-panel displays. Each model writes its own display (the subclass holds
    /// every display member); the base keeps the monitoring it is built with and the progress position.
    /// </summary>
    public abstract class ControllerLCDBase : IControllerLCD
    {
        protected ControllerLCDBase(IControllerMonitoring InstrMon)
        {
            ControllerMonitoring = InstrMon;
        }

        public IControllerMonitoring ControllerMonitoring { get; private set; }

        public int ProgressPosition { get; set; }

        public abstract bool LCDTemperatureDisplayStatus { get; set; }

        public abstract int LCDCursorPositionX { get; set; }

        public abstract int LCDCursorPositionY { get; set; }

        public abstract void LCDEraseToEnd();

        public abstract void LCDEraseToStart();

        public abstract void LCDWrite(int Row, string Text, bool EraseFirst = true);

        public abstract void LCDClear();

        public abstract void LCDEraseRow(int Row);

        public abstract void StartProgressMode(string Action, int Range);

        public abstract void EndProgressMode();
    }
}
