/*
 * Kinds of entry written to the audit log; AddEntryToAuditLog in IControllerCommunication takes
 * one of them with its details text.
 */
namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>The kinds of audit log entries.</summary>
    public enum AuditLogEntryType
    {
        CONNECT,
        ClientAction,
        EOS,
        Error,
        ErrorCondition,
        Info,
        Information,
        LogError,
        Other,
        SET_PLATE_EXPIRED,
        TestStopped,
        UserIntervention_Warning,
        Warning
    }
}
