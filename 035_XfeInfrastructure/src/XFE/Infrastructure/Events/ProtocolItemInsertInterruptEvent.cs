using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ProtocolInsertInterruptEventArgs.</summary>
    public class ProtocolItemInsertInterruptEvent : CompositePresentationEvent<ProtocolInsertInterruptEventArgs>
    {
    }
}
