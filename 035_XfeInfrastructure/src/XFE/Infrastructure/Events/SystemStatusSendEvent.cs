using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying the system's status, sent on request.</summary>
    public class SystemStatusSendEvent : CompositePresentationEvent<SystemStatusChangeEventType>
    {
    }
}
