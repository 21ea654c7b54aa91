using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Events
{
    /// <summary>A protocol step as the controller reports it: what, when, which command, its loops.</summary>
    public interface IControllerProtocolItemStatus
    {
        int ProtocolIndex { get; }

        TimeSpan TimeSinceStart { get; }

        DateTime Occurred { get; }

        int CommandCount { get; }

        string InstructionName { get; }

        int Duration { get; }

        IList<CControllerLoopStatus> LoopStatus { get; }
    }
}
