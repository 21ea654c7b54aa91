using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class ProtocolItemChangeEvent_BG : CompositePresentationEvent<ProtocolItemChange>
    {
    }
}
