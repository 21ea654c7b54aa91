/*
 * Appends each audit entry as one tab-separated line and flattens the free-text fields so that an
 * entry never spans lines. The metrics log reuses OneLine for the same purpose.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The audit log: AuditLog.txt under the data directory, one tab-separated line per entry (time, type, process
    /// item, details).
    /// </summary>
    [Export(typeof(IAuditLogFileManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class AuditLogFileManager : IAuditLogFileManager
    {
        private readonly object _lock = new object();

        public IXfeMetricsLogService MetricsLogService { get; set; }

        public static string LogFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "AuditLog.txt"); }
        }

        public void AddAuditLogEntry(AuditLogEntry entry)
        {
            // The timestamp uses an invariant format, so the file reads the same under any machine
            // culture.
            string line = string.Join("\t", entry.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                entry.LogType.ToString(), OneLine(entry.ProcessItem), OneLine(entry.Details));
            // The lock keeps concurrent appends through this shared instance from interleaving.
            lock (_lock)
                File.AppendAllText(LogFile, line + Environment.NewLine);
        }

        internal static string OneLine(string text)
        {
            // Null becomes empty, and line breaks and tabs become spaces, so a field can neither
            // split a line nor shift the columns.
            return (text ?? "").Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
        }
    }
}
