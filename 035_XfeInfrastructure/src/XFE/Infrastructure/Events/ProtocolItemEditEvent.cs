using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>The cycles of a running protocol step were changed.</summary>
    public class ProtocolItemEditEvent : CompositePresentationEvent<ProtocolEditEventArgs>
    {
    }
}
