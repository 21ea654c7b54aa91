using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ProtocolItemChange.</summary>
    public class ProtocolItemChangeEvent_BG : CompositePresentationEvent<ProtocolItemChange>
    {
    }
}
