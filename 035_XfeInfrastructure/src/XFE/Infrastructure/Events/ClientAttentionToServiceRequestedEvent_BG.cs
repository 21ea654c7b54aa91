using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ClientAttentionRequestedEventArgs meant for the services.</summary>
    public class ClientAttentionToServiceRequestedEvent_BG : CompositePresentationEvent<ClientAttentionRequestedEventArgs>
    {
    }
}
