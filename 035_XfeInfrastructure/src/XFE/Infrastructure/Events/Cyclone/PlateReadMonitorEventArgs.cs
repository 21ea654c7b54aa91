/*
 * Reports whether a plate read is running, together with its error count, error code and error
 * message.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class PlateReadMonitorEventArgs : EventArgs
    {
        public bool Reading { get; set; }

        public int ErrorCount { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }
    }
}
