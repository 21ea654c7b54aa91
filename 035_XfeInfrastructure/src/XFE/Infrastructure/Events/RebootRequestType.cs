namespace XFE.Infrastructure.Events
{
    public enum RebootRequestType
    {
        Dismiss,
        DelayReboot,
        RebootTomorrow,
        RebootNow,
        Later
    }
}
