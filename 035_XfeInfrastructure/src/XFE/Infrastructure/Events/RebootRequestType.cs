namespace XFE.Infrastructure.Events
{
    /// <summary>The answers to the reboot reminder.</summary>
    public enum RebootRequestType
    {
        Dismiss,
        DelayReboot,
        RebootTomorrow,
        RebootNow,
        Later
    }
}
