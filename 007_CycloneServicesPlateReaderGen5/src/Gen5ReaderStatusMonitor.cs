/*
 * Polls the reader status through Gen5Proxy every five seconds and publishes it as a
 * PlateReaderStatusUpdate, pausing with the protocol runner through its base class.
 */
using System;
using System.Timers;

using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;

namespace Cyclone.Services.PlateReader.Gen5
{
    public class Gen5ReaderStatusMonitor : PausingBaseStatusMonitor
    {
        public Gen5ReaderStatusMonitor(object statusObject = null) : base(statusObject)
        {
            StatusChecker.Interval = 5000;
        }

        internal override void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                var s = XFE.Infrastructure.Events.Cyclone.PlateReaderStatusEventType.NotPresent;
                var rs = Gen5Proxy.Instance.GetReaderStatus();
                if (rs <= 0) // matches table in PlateReaderStatusEventType
                {
                    // Negates the code to get the enum value, e.g. -2 becomes 2. Zero and negative
                    // codes map by number, and positive codes map to HardwareFailure.
                    s = (PlateReaderStatusEventType)(0 - rs);
                }
                else
                    s = XFE.Infrastructure.Events.Cyclone.PlateReaderStatusEventType.HardwareFailure;
                EventAggregator.GetEvent<PlateReaderStatusUpdate>().Publish(new PlateReaderStatusEventArgs(s, "", ""));
            }
            catch (Exception e)
            {
                // Any failure, including the proxy not being connected, is published as
                // HardwareFailure with the exception message.
                TraceHelper.WriteError(
                    $"While checking reader status: {e.Message}");
                EventAggregator.GetEvent<PlateReaderStatusUpdate>().Publish(new PlateReaderStatusEventArgs(
                    PlateReaderStatusEventType.HardwareFailure, e.Message, ""));
            }
        }
    }
}
