using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class RebootRequestEvent : CompositePresentationEvent<RebootRequestEventArgs>
    {
    }
}
