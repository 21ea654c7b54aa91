using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ClientAttentionRequestedEventArgs.</summary>
    public class ClientAttentionRequestedEvent_BG : CompositePresentationEvent<ClientAttentionRequestedEventArgs>
    {
    }
}
