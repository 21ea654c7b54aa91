using System;

namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>
    /// One command of a custom cycle.
    /// </summary>
    public abstract class InstrumentCommandBase
    {
        public int IndexPosition { get; set; }
        public TimeSpan Duration { get; set; }

        internal InstrumentCommandBase Clone()
        {
            return (InstrumentCommandBase)MemberwiseClone();
        }
    }
}
