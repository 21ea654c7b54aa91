namespace XFE.Infrastructure.Diagnostics
{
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
        UserIntervention_Warning,
        Warning
    }
}
