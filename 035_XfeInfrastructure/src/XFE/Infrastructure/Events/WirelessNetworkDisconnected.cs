using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Disconnected from the wireless network of that SSID.</summary>
    public class WirelessNetworkDisconnected : CompositePresentationEvent<string>
    {
    }
}
