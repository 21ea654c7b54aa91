using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a SystemStatusChange.</summary>
    public class SystemStatusChangeEvent : CompositePresentationEvent<SystemStatusChange>
    {
    }
}
