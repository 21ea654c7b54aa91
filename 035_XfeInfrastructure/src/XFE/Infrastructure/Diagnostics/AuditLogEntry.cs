using System;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>One line of the instrument's audit log.</summary>
    public class AuditLogEntry
    {
        public DateTime TimeStamp { get; set; }

        public AuditLogEntryType LogType { get; set; }

        public string ProcessItem { get; set; }

        public string Details { get; set; }

        /// <summary>The process item an entry of the given type is filed under.</summary>
        public static string AuditLogItem(AuditLogEntryType type)
        {
            return type.ToString();
        }
    }
}
