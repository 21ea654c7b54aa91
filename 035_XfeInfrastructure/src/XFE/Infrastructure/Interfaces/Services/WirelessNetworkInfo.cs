using XFE.Infrastructure.Helpers;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>A wireless network found by a scan.</summary>
    public class WirelessNetworkInfo
    {
        public string SSID { get; set; }
        public CipherType Cipher { get; set; }
        public SignalStrength SignalStrength { get; set; }
        public bool IsConnected { get; set; }

        /// <summary>The key the user gave for it; empty until then.</summary>
        public string Key { get; set; }
    }
}
