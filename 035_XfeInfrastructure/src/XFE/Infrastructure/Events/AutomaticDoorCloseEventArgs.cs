using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>The automatic door close countdown: seconds left, 0 while closing, -1 closed, -2 reset.</summary>
    public class AutomaticDoorCloseEventArgs : EventArgs
    {
        public int TimeLeft { get; set; }
    }
}
