using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ProtocolItemRemoveInterruptEventArgs.</summary>
    public class ProtocolItemRemoveInterruptEvent : CompositePresentationEvent<ProtocolItemRemoveInterruptEventArgs>
    {
    }
}
