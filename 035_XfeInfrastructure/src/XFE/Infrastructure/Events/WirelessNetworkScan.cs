using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>A wireless scan ended; true when it was asked for.</summary>
    public class WirelessNetworkScan : CompositePresentationEvent<bool>
    {
    }
}
