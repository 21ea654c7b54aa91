/*
 * Plate reader status with a message and details. Unlike the other Cyclone event data, its values
 * are get-only and fixed by the constructor.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class PlateReaderStatusEventArgs : EventArgs
    {
        public PlateReaderStatusEventArgs(PlateReaderStatusEventType status, string message, string details)
        {
            Status = status;
            Message = message;
            Details = details;
        }

        public PlateReaderStatusEventType Status { get; }

        public string Message { get; }

        public string Details { get; }
    }
}
