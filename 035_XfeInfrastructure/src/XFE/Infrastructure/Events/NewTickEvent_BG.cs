using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a TickEventData.</summary>
    public class NewTickEvent_BG : CompositePresentationEvent<TickEventData>
    {
    }
}
