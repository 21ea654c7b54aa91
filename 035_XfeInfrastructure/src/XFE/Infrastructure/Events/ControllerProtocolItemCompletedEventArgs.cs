/*
 * Event data for a finished protocol step: which step it was, when it ended, and its status text.
 * Unlike the integer index in the start event, the step here is typed as ProtocolSubInstruction.
 */
using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>A protocol step has ended, with its status text.</summary>
    public class ControllerProtocolItemCompletedEventArgs : EventArgs
    {
        public ControllerProtocolItemCompletedEventArgs(ProtocolSubInstruction protocolIndex, DateTime completionTime, string status)
        {
            ProtocolIndex = protocolIndex;
            CompletionTime = completionTime;
            Status = status;
        }

        public ProtocolSubInstruction ProtocolIndex { get; private set; }

        public DateTime CompletionTime { get; private set; }

        public string Status { get; private set; }
    }
}
