/*
 * Carries a temperature reading with the status reported alongside it.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class TemperatureReadingEventArgs : EventArgs
    {
        public double CurrentTemp { get; set; }

        public TemperatureStatus Status { get; set; }
    }
}
