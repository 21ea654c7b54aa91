using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The protocol runner's status changed.
    /// </summary>
    public class ProtocolRunnerEvent : CompositePresentationEvent<ProtocolRunnerEventArgs>
    {
    }
}
