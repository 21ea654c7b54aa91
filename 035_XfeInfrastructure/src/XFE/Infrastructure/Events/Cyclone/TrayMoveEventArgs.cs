/*
 * Carries the status of the tray after a move.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class TrayMoveEventArgs : EventArgs
    {
        public TrayStatus Status { get; set; }
    }
}
