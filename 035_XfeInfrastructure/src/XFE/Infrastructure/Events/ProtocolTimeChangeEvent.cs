using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>The running protocol got longer or shorter.</summary>
    public class ProtocolTimeChangeEvent : CompositePresentationEvent<ProtocolTimeChangeEventArgs>
    {
    }
}
