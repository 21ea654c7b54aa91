/*
 * Drives the wireless adapter by running netsh.exe and parsing its text: Lines splits each line at
 * its first colon, Interface keeps the first adapter's block, and GetState maps its State onto
 * InterfaceState. A scan replaces the cached network list and then publishes WirelessNetworkScan.
 * Connect and Disconnect publish only after netsh succeeded, since Netsh throws on a non-zero exit
 * code. Besides that list and the adapter, nothing is cached, so every read of CurrentNetwork,
 * IsSecure or the state starts a netsh process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The wireless adapter through Windows' netsh.exe (wlan show interfaces / show networks / add profile / connect /
    /// disconnect): a scan lists the networks netsh sees (SSID, cipher, signal), a connect stores a profile for a
    /// network given a key (or an open one) and connects to it; each ends with its WirelessNetwork* event.
    /// </summary>
    [Export(typeof(IXfeWirelessService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeWirelessService : IXfeWirelessService
    {
        /// <summary>Signalled when a disconnect is done; the settings page waits on it before it connects elsewhere.</summary>
        private const string DisconnectedEventName = "{DFAAE405-8B6B-4733-8063-8616D1AF52C8}";

        /// <summary>
        /// Found lazily by NetworkInterface and cleared by Initialize; without a wireless adapter
        /// it stays null, so each later read enumerates the adapters again.
        /// </summary>
        private NetworkInterface _adapter;
        /// <summary>
        /// Replaced whole by RefreshAvailableNetworks, never changed in place, so a caller's
        /// enumeration keeps the list it started on.
        /// </summary>
        private List<WirelessNetworkInfo> _networks = new List<WirelessNetworkInfo>();

        [Import]
        public IEventAggregator EventAggregator { get; set; }

        public NetworkInterface NetworkInterface
        {
            get
            {
                return _adapter ?? (_adapter = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211));
            }
        }

        public string CurrentNetwork
        {
            get
            {
                var state = Interface();
                // Only a Connected state reports the SSID; any other state, or output with no SSID
                // line, gives the empty string.
                return GetState(state) == InterfaceState.Connected && state.ContainsKey("SSID") ? state["SSID"] : string.Empty;
            }
        }

        public IEnumerable<WirelessNetworkInfo> AvailableWirelessNetworks
        {
            get { return _networks; }
        }

        public IPAddress[] CurrentIPAddresses
        {
            get
            {
                // Needs a wireless adapter, as NetworkInterface is null without one; only IPv4
                // unicast addresses are kept.
                return NetworkInterface.GetIPProperties().UnicastAddresses.Select(a => a.Address)
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray();
            }
        }

        public bool IsSecure
        {
            get
            {
                string authentication;
                // No Authentication line, as when netsh shows no interface, counts as not secure;
                // any value but Open counts as secure.
                return Interface().TryGetValue("Authentication", out authentication) && authentication != "Open";
            }
        }

        public void Initialize()
        {
            _adapter = null;
            TraceHelper.WriteInfo("XfeWirelessService.Initialize; adapter {0}", NetworkInterface == null ? "none" : NetworkInterface.Name);
            RefreshAvailableNetworks();
        }

        /// <summary>Lists the networks netsh sees ("SSID n : name" blocks with Authentication, Encryption and Signal).</summary>
        public void RefreshAvailableNetworks()
        {
            var networks = new List<WirelessNetworkInfo>();
            WirelessNetworkInfo network = null;
            // Both carry over between lines: Cipher needs the block's Authentication line, which
            // comes before Encryption, and signal keeps the Signal lines of later access points,
            // listed per BSSID in this mode, from overriding the first.
            string authentication = "";
            bool signal = false;
            foreach (var line in Lines(Netsh("wlan show networks mode=bssid")))
            {
                // A network starts at a key like "SSID 1"; "BSSID 1" keys don't start with "SSID
                // ", so access-point lines fall through to the checks below.
                if (line.Key.StartsWith("SSID "))
                {
                    network = new WirelessNetworkInfo { SSID = line.Value, Key = "" };
                    networks.Add(network);
                    signal = false;
                }
                else if (network == null)
                    continue;
                else if (line.Key == "Authentication")
                    authentication = line.Value;
                else if (line.Key == "Encryption")
                    network.Cipher = Cipher(authentication, line.Value);
                else if (line.Key == "Signal" && !signal)
                {
                    // The first access point's signal: 0-19 % is one bar, 80-100 % five.
                    network.SignalStrength = (SignalStrength)Math.Min(4, int.Parse(line.Value.TrimEnd('%')) / 20);
                    signal = true;
                }
            }
            // The event fires after the swap, so subscribers that read AvailableWirelessNetworks
            // get the new list.
            _networks = networks;
            EventAggregator.GetEvent<WirelessNetworkScan>().Publish(true);
        }

        private static CipherType Cipher(string authentication, string encryption)
        {
            // WPA2-Personal with CCMP gives RSN_CCMP and WPA-Personal with TKIP gives WPA_TKIP;
            // "WPA-" never matches a WPA2 value, and any other authentication falls to bare TKIP
            // or CCMP.
            if (encryption == "None")
                return CipherType.None;
            if (encryption.StartsWith("WEP"))
                return CipherType.WEP;
            bool tkip = encryption == "TKIP";
            if (authentication.StartsWith("WPA2"))
                return tkip ? CipherType.RSN_TKIP : CipherType.RSN_CCMP;
            if (authentication.StartsWith("WPA-"))
                return tkip ? CipherType.WPA_TKIP : CipherType.WPA_CCMP;
            return tkip ? CipherType.TKIP : CipherType.CCMP;
        }

        /// <summary>
        /// Stores the network's profile when it has a key or needs none (a keyed network without one connects with the
        /// profile Windows kept), then connects to it.
        /// </summary>
        public void Connect(WirelessNetworkInfo network)
        {
            if (network.Cipher == CipherType.None || !string.IsNullOrEmpty(network.Key))
            {
                // netsh adds a profile from a file, so the XML goes to a temporary file that the
                // finally deletes even when netsh throws.
                string profile = Path.GetTempFileName();
                try
                {
                    Profile(network).Save(profile);
                    Netsh("wlan add profile filename=\"" + profile + "\"");
                }
                finally
                {
                    File.Delete(profile);
                }
            }
            // The SSID doubles as the profile name that Profile writes; a keyed network given no
            // key depends on a stored profile of that name, and a failure comes back as an
            // exception from Netsh.
            Netsh("wlan connect name=\"" + network.SSID + "\" ssid=\"" + network.SSID + "\"");
            EventAggregator.GetEvent<WirelessNetworkConnection>().Publish(network.SSID);
        }

        private static XDocument Profile(WirelessNetworkInfo network)
        {
            XNamespace ns = "http://www.microsoft.com/networking/WLAN/profile/v1";
            // WEP uses open authentication, WPA_TKIP and WPA_CCMP give WPAPSK, and every other
            // keyed cipher gives WPA2PSK; encryption is TKIP for the three TKIP values and AES for
            // the CCMP ones.
            string authentication = network.Cipher == CipherType.None || network.Cipher == CipherType.WEP ? "open"
                : network.Cipher == CipherType.WPA_TKIP || network.Cipher == CipherType.WPA_CCMP ? "WPAPSK" : "WPA2PSK";
            string encryption = network.Cipher == CipherType.None ? "none" : network.Cipher == CipherType.WEP ? "WEP"
                : network.Cipher == CipherType.TKIP || network.Cipher == CipherType.WPA_TKIP || network.Cipher == CipherType.RSN_TKIP ? "TKIP" : "AES";
            var security = new XElement(ns + "security",
                new XElement(ns + "authEncryption", new XElement(ns + "authentication", authentication),
                    new XElement(ns + "encryption", encryption), new XElement(ns + "useOneX", "false")));
            // Open networks get no sharedKey; WEP's key is a networkKey and the others a
            // passPhrase, written as given since protected is false.
            if (network.Cipher != CipherType.None)
                security.Add(new XElement(ns + "sharedKey", new XElement(ns + "keyType", network.Cipher == CipherType.WEP ? "networkKey" : "passPhrase"),
                    new XElement(ns + "protected", "false"), new XElement(ns + "keyMaterial", network.Key)));
            return new XDocument(new XElement(ns + "WLANProfile", new XElement(ns + "name", network.SSID),
                new XElement(ns + "SSIDConfig", new XElement(ns + "SSID", new XElement(ns + "name", network.SSID))),
                new XElement(ns + "connectionType", "ESS"), new XElement(ns + "connectionMode", "auto"),
                new XElement(ns + "MSM", security)));
        }

        public void Disconnect()
        {
            // Read before disconnecting, since CurrentNetwork is empty afterwards; the event
            // carries the network that was left.
            string network = CurrentNetwork;
            Netsh("wlan disconnect");
            // An AutoReset named event releases one waiter; if this handle is disposed before any
            // other handle to the name is open, the signal is lost.
            using (var disconnected = new EventWaitHandle(false, EventResetMode.AutoReset, DisconnectedEventName))
                disconnected.Set();
            EventAggregator.GetEvent<WirelessNetworkDisconnected>().Publish(network);
        }

        public bool IsConnected()
        {
            return GetInterfaceState() == InterfaceState.Connected;
        }

        public InterfaceState GetInterfaceState()
        {
            return GetState(Interface());
        }

        /// <summary>netsh's state ("connected", "ad hoc network formed", ...); NotReady without a wireless interface.</summary>
        private static InterfaceState GetState(Dictionary<string, string> wirelessInterface)
        {
            string state;
            InterfaceState value;
            // Spaces are dropped and case ignored, so "ad hoc network formed" matches a member
            // spelled adhocnetworkformed in any case; no State line or an unknown word gives
            // NotReady.
            return wirelessInterface.TryGetValue("State", out state) && Enum.TryParse(state.Replace(" ", ""), true, out value)
                ? value : InterfaceState.NotReady;
        }

        /// <summary>The first wireless interface netsh shows: its "Name : value" lines.</summary>
        private static Dictionary<string, string> Interface()
        {
            var wirelessInterface = new Dictionary<string, string>();
            foreach (var line in Lines(Netsh("wlan show interfaces")))
            {
                // netsh prints each adapter's block with the same keys, so the first repeated key
                // marks the second adapter and ends the read.
                if (wirelessInterface.ContainsKey(line.Key))
                    break;
                wirelessInterface.Add(line.Key, line.Value);
            }
            return wirelessInterface;
        }

        private static IEnumerable<KeyValuePair<string, string>> Lines(string output)
        {
            // Only the first colon splits, so values holding colons, such as a BSSID, stay whole;
            // Trim also strips the carriage return of Windows line ends.
            return output.Split('\n').Where(l => l.Contains(':'))
                .Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf(':')).Trim(), l.Substring(l.IndexOf(':') + 1).Trim()));
        }

        /// <summary>Runs netsh.exe; its output, or an exception with it when netsh failed.</summary>
        private static string Netsh(string arguments)
        {
            var info = new ProcessStartInfo("netsh.exe", arguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
            using (Process netsh = Process.Start(info))
            {
                // Reading the output before WaitForExit keeps netsh from blocking on a full pipe
                // while this waits for it to exit.
                string output = netsh.StandardOutput.ReadToEnd();
                netsh.WaitForExit();
                if (netsh.ExitCode != 0)
                    throw new InvalidOperationException("netsh " + arguments + ": " + output.Trim());
                return output;
            }
        }
    }
}
