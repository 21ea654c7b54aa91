using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class HeaterStatusChangeEvent_BG : CompositePresentationEvent<bool>
    {
    }
}
