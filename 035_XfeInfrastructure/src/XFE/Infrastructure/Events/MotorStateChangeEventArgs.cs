using System;
using XFE.Client.Domain;

namespace XFE.Infrastructure.Events
{
    /// <summary>A motor's new state: moving or not, its status and position, and whether it agitates.</summary>
    public class MotorStateChangeEventArgs : EventArgs
    {
        public MotorAxis Axis { get; set; }

        public bool Moving { get; set; }

        public MotorStatus Status { get; set; }

        public MotorPosition Position { get; set; }

        public bool Agitating { get; set; }
    }
}
