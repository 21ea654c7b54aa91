/*
 * Takes audit entries one at a time and holds a settable metrics log service beside them.
 */
using XFE.Infrastructure.Diagnostics;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Writes the instrument's audit log.</summary>
    public interface IAuditLogFileManager
    {
        IXfeMetricsLogService MetricsLogService { get; set; }

        void AddAuditLogEntry(AuditLogEntry entry);
    }
}
