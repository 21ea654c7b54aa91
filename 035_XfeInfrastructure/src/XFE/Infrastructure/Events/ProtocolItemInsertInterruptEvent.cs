using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class ProtocolItemInsertInterruptEvent : CompositePresentationEvent<ProtocolInsertInterruptEventArgs>
    {
    }
}
