namespace XFE.Infrastructure.Events
{
    /// <summary>The user's answer to a reboot reminder.</summary>
    public class RebootRequestEventArgs
    {
        public RebootRequestType Type { get; set; }

        public string Message { get; set; }
    }
}
