using XFE.Infrastructure.Interfaces.Assay;
using System;

namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// One command of a custom cycle.
    /// </summary>
    public abstract class InstrumentCommandBase : IInstrumentCommandBase
    {
        public int IndexPosition { get; set; }
        public TimeSpan Duration { get; set; }

        /// <summary>Set by the run view when the command starts.</summary>
        public bool HasOccured { get; set; }
        public bool IsActive { get; set; }
        public DateTime StartingTime { get; set; }

        /// <summary>All of Duration before the command starts, what is left of it while it runs, nothing after.</summary>
        public TimeSpan TimeLeft
        {
            get
            {
                if (!HasOccured)
                    return Duration;
                if (!IsActive)
                    return TimeSpan.Zero;
                TimeSpan left = Duration - (DateTime.Now - StartingTime);
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        internal InstrumentCommandBase Clone()
        {
            return (InstrumentCommandBase)MemberwiseClone();
        }
    }
}
