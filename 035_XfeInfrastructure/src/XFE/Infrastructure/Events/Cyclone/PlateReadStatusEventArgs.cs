/*
 * Carries the current status of a plate read as a PlateReadStatus.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class PlateReadStatusEventArgs : EventArgs
    {
        public PlateReadStatus ReadStatus { get; set; }
    }
}
