using System;

namespace XFE.Infrastructure.Interfaces.Assay
{
    /// <summary>A command of a protocol step as the run screen follows it.</summary>
    public interface IInstrumentCommandBase
    {
        TimeSpan Duration { get; }
        TimeSpan TimeLeft { get; }
        bool HasOccured { get; set; }
        DateTime StartingTime { get; set; }
        bool IsActive { get; set; }
    }
}
