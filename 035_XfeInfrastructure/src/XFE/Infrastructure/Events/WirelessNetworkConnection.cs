using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Connected to the wireless network of that SSID.</summary>
    public class WirelessNetworkConnection : CompositePresentationEvent<string>
    {
    }
}
