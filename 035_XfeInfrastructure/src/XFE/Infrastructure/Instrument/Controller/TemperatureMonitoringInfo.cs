using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>
    /// Watches the tray temperature against its target: with monitoring active, a temperature more than
    /// TemperatureDrift away from TemperatureTarget is out of range. Leaving the range raises the warning and records
    /// an alarm; coming back records another. ResetAlarm clears the warning.
    /// </summary>
    public class TemperatureMonitoringInfo
    {
        public TemperatureMonitoringInfo(bool heaterStatus, bool active, double temperatureDrift, double temperatureTarget)
        {
            HeaterStatus = heaterStatus;
            Active = active;
            TemperatureDrift = temperatureDrift;
            TemperatureTarget = temperatureTarget;
            Alarms = new List<AlarmData>();
        }

        public bool HeaterStatus { get; set; }

        public bool Active { get; set; }

        public double TemperatureDrift { get; set; }

        public double TemperatureTarget { get; set; }

        /// <summary>Set when the temperature left the range; cleared by ResetAlarm.</summary>
        public bool Warning { get; private set; }

        /// <summary>The range changes since the list was last cleared.</summary>
        public List<AlarmData> Alarms { get; private set; }

        private bool outOfRange;

        public bool IsTemperatureInRange(double temperature)
        {
            return !Active || Math.Abs(temperature - TemperatureTarget) <= TemperatureDrift;
        }

        /// <summary>OutOfRange when this reading leaves the range, else BackInRange.</summary>
        public TemperatureStatus CheckTemperature(double temperature)
        {
            bool inRange = IsTemperatureInRange(temperature);
            if (inRange == !outOfRange)
                return TemperatureStatus.BackInRange;
            outOfRange = !inRange;
            TemperatureStatus status = inRange ? TemperatureStatus.BackInRange : TemperatureStatus.OutOfRange;
            Alarms.Add(new AlarmData { AlarmTime = DateTime.Now, Status = status });
            if (!inRange)
                Warning = true;
            return status;
        }

        public void ResetAlarm()
        {
            Warning = false;
        }
    }
}
