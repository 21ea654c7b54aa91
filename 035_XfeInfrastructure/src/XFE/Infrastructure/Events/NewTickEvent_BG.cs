using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class NewTickEvent_BG : CompositePresentationEvent<TickEventData>
    {
    }
}
