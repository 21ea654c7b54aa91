using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class SystemStatusChangeEvent : CompositePresentationEvent<SystemStatusChange>
    {
    }
}
