/*
 * Every ten seconds, reads the current temperature and status from Gen5Proxy and publishes them as
 * a TemperatureReadingEvent, pausing with the protocol runner through its base class.
 */
using System.Timers;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;

using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces.Services.Cyclone;

namespace Cyclone.Services.PlateReader.Gen5
{
    public class Gen5TemperatureMonitor : PausingBaseStatusMonitor, IMonitorTemperature
    {
        private static int MeasureInterval = 10000;

        public double CurrentTemperature { get; private set; }
        public XFE.Infrastructure.Events.Cyclone.TemperatureStatus TemperatureStatus { get; private set; }

        internal Gen5TemperatureMonitor(object statusObject = null) : base(statusObject)
        {
            StatusChecker.Interval = MeasureInterval;
        }

        internal override void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            var tr = Gen5Proxy.Instance.GetCurrentTemperature();
            var e = new TemperatureReadingEventArgs();
            e.CurrentTemp = tr.Item1;
            // The status integer is cast directly to TemperatureStatus, so the enum values must
            // match the codes Gen5 returns.
            e.Status = (TemperatureStatus)tr.Item2;
            EventAggregator.GetEvent<TemperatureReadingEvent>().Publish(e);
        }
    }
}
