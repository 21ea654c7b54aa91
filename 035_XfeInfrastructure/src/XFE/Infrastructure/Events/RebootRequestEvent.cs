using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a RebootRequestEventArgs.</summary>
    public class RebootRequestEvent : CompositePresentationEvent<RebootRequestEventArgs>
    {
    }
}
