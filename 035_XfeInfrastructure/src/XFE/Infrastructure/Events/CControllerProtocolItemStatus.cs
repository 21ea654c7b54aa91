/*
 * A snapshot of a protocol step as it starts, carried by ControllerNextProtocolItemEventArgs.
 * TimeSinceStart is measured from the start of the run, while Occurred is a clock time.
 */
using System;
using System.Collections.Generic;

namespace XFE.Infrastructure.Events
{
    /// <summary>A protocol step: its ProtocolSubInstruction code, time since the run started, command and loops.</summary>
    public class CControllerProtocolItemStatus : IControllerProtocolItemStatus
    {
        public CControllerProtocolItemStatus(int protocolIndex, TimeSpan timeSinceStart, DateTime occurred, int commandCount, string instructionName, int duration)
        {
            ProtocolIndex = protocolIndex;
            TimeSinceStart = timeSinceStart;
            Occurred = occurred;
            CommandCount = commandCount;
            InstructionName = instructionName;
            Duration = duration;
            // The list starts empty, so AddLoopStatus can append without a null check. The list
            // itself is exposed, so anyone holding LoopStatus sees later additions.
            LoopStatus = new List<CControllerLoopStatus>();
        }

        public int ProtocolIndex { get; private set; }

        public TimeSpan TimeSinceStart { get; private set; }

        public DateTime Occurred { get; private set; }

        public int CommandCount { get; private set; }

        public string InstructionName { get; private set; }

        public int Duration { get; private set; }

        public IList<CControllerLoopStatus> LoopStatus { get; private set; }

        /// <summary>
        /// Loop entries stay in the order they were added.
        /// </summary>
        public void AddLoopStatus(CControllerLoopStatus loopStatus)
        {
            LoopStatus.Add(loopStatus);
        }
    }
}
