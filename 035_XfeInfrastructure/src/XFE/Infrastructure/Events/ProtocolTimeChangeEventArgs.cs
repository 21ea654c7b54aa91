using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>The running protocol's duration changed by TimeChange, added or taken off.</summary>
    public class ProtocolTimeChangeEventArgs
    {
        public bool IsAddition { get; set; }
        public TimeSpan TimeChange { get; set; }
    }
}
