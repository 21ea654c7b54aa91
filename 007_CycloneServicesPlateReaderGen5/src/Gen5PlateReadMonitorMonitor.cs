/*
 * Polls a Gen5 PlateReadMonitor COM object on the base class's StatusChecker timer and republishes
 * what it finds as a PlateReadMonitorStatusUpdate event. On each tick it reads the error count,
 * collects every error code and message into one text block, and reads whether a read is in
 * progress. It then hands these to OnReadEvent, which records LastReadingStatus and publishes.
 * Failures during polling are turned into a published event rather than thrown, so subscribers
 * keep receiving updates.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;

using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events.Cyclone;

using Gen5;

namespace Cyclone.Services.PlateReader.Gen5
{
    internal class Gen5PlateReadMonitorMonitor : BaseStatusMonitor
    {
        /// <summary>
        /// Null when the constructor argument is not a PlateReadMonitor; the timer handler then
        /// does nothing on each tick.
        /// </summary>
        private readonly PlateReadMonitor _theMonitor;

        /// <summary>
        /// Mirrors the Reading flag of the last published event, including the false sent after a
        /// COM failure.
        /// </summary>
        public bool LastReadingStatus { get; private set; }

        internal Gen5PlateReadMonitorMonitor(object statusObject)
            : base(statusObject)
        {
            _theMonitor = statusObject as PlateReadMonitor;
            if (_theMonitor == null)
            {
                TraceHelper.WriteError(
                    $"{nameof(Gen5PlateReadMonitorMonitor)} expected a PlateReadMonitor.");
            }
            // Interval in milliseconds, so the monitor polls every five seconds.
            StatusChecker.Interval = 5000;
        }

        private void OnReadEvent(bool reading, int numerrors, int errorcode, string errormessage)
        {
            var e = new PlateReadMonitorEventArgs
            {
                Reading = reading,
                ErrorCount = numerrors,
                ErrorCode = errorcode,
                ErrorMessage = errormessage
            };

            LastReadingStatus = reading;

            EventAggregator.GetEvent<PlateReadMonitorStatusUpdate>().Publish(e);
        }

        internal override void HandleStatusCheckerEvent(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            try
            {
                if (_theMonitor != null)
                {
                    // Stays -1 on the normal path; only the COM failure path below sends a real
                    // error code.
                    var errorCode = -1;

                    var count = _theMonitor.ErrorsCount;
                    var strBuilder = new StringBuilder();

                    for (var ec = 0; ec < count; ec++)
                    {
                        try
                        {
                            var code = _theMonitor.GetErrorCode(ec);
                            var emsg = _theMonitor.GetErrorMessage(ec);
                            // Each entry becomes one line, e.g. two errors give
                            // "[5]:first\r\n[7]:second\r\n".
                            strBuilder.Append($"[{code}]:{emsg}\r\n");
                        }
                        catch (COMException e)
                        {
                            TraceHelper.WriteError(
                                $"While gathering errors in the PlateReadMonitorMonitor: [{e.ErrorCode}]:{e.Message}");
                            // A COM failure on one entry is reported in place of that entry and
                            // the loop goes on; other exceptions below are only logged, so that
                            // entry is left out of the text.
                            strBuilder.Append($"[{e.ErrorCode}]:{e.Message}\r\n");
                        }
                        catch (Exception e)
                        {
                            TraceHelper.WriteError(
                                $"While gathering errors in the PlateReadMonitorMonitor: {e.Message}");
                        }
                    }

                    var status = _theMonitor.ReadInProgress;

                    OnReadEvent(status, count, errorCode, strBuilder.ToString());
                }
            }
            catch (COMException e)
            {
                TraceHelper.WriteError(
                    $"While Monitoring the Plate Read Monitor: {e.ErrorCode}, {e.Message}");

                // Reports not reading, one error and the COM error code.
                OnReadEvent(false, 1, e.ErrorCode, "COM Error");
            }
            catch (Exception e)
            {
                TraceHelper.WriteError($"While Monitoring the Plate Read Monitor: {e.Message}");

                OnReadEvent(_theMonitor.ReadInProgress, 1, 0, e.Message);
            }
        }
    }
}
