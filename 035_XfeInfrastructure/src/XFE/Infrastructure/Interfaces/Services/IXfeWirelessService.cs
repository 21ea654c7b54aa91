using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The wireless adapter: scans, connects and disconnects (results come as WirelessNetwork* events).</summary>
    public interface IXfeWirelessService
    {
        NetworkInterface NetworkInterface { get; }

        /// <summary>The SSID of the network connected to; empty when none.</summary>
        string CurrentNetwork { get; }

        IEnumerable<WirelessNetworkInfo> AvailableWirelessNetworks { get; }

        IPAddress[] CurrentIPAddresses { get; }

        bool IsSecure { get; }

        void Initialize();

        void RefreshAvailableNetworks();

        void Connect(WirelessNetworkInfo network);

        void Disconnect();

        bool IsConnected();

        InterfaceState GetInterfaceState();
    }
}
