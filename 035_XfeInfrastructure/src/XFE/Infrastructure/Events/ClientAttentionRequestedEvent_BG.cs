using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class ClientAttentionRequestedEvent_BG : CompositePresentationEvent<ClientAttentionRequestedEventArgs>
    {
    }
}
