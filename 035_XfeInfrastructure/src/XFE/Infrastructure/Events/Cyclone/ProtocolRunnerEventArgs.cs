/*
 * Carries the kind of status change the protocol runner reports.
 */
using System;

namespace XFE.Infrastructure.Events.Cyclone
{
    public class ProtocolRunnerEventArgs : EventArgs
    {
        public ProtocolRunnerStatusType EventType { get; set; }
    }
}
