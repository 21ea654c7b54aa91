using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>The protocol step a run has reached, for the assay file it writes.</summary>
    public class ProtocolItemChange
    {
        public ProtocolItemChange(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public TimeSpan TimeSinceStart { get; set; }

        public int Instruction { get; set; }

        public int LoopStatus { get; set; }

        public ProtocolSubInstruction ProtocolIndex { get; set; }

        public TimeSpan KineticTimeSpan { get; set; }

        public int EstimateDuration { get; set; }
    }
}
