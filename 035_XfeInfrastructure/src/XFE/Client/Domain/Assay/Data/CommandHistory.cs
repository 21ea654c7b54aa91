using System;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// One protocol command as it ran: when it started and ended and how it completed.
    /// </summary>
    public class CommandHistory
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string InstructionName { get; set; }
        public string CommandName { get; set; }
        public int CommandIndex { get; set; }
        public string CompletionStatus { get; set; }
    }
}
