using System;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>When the tray temperature left or came back into its range.</summary>
    public class AlarmData
    {
        public DateTime AlarmTime { get; set; }

        public TemperatureStatus Status { get; set; }
    }
}
