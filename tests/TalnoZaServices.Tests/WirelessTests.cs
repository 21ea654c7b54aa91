/*
 * Exercises the wireless service against a shell script named netsh.exe, found first on the PATH.
 * The script logs every call and answers "wlan show" from text files the tests write. Each test
 * starts from an empty call log and a Wi-Fi interface connected to Lab, with three visible
 * networks. Assertions then compare the service's parsed networks, its state, the commands it sent
 * and the events it published.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Services;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace TalnoZaServices.Tests
{
    /// <summary>
    /// The wireless service over a recording netsh.exe put first on the PATH, which answers "wlan show" from files the
    /// test writes, keeps the profile it is given and fails a connect to "Far"; nothing reaches the machine's network.
    /// </summary>
    public class WirelessTests
    {
        /// <summary>
        /// A fresh folder per process, so the call log and the answer files of parallel or earlier
        /// runs never mix.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), "xfe-netsh-" + Guid.NewGuid().ToString("N"));

        static WirelessTests()
        {
            // The script matches its second and third arguments. "wlan show X" prints X.txt; "wlan
            // add profile filename=P" copies P to profile.xml; any call naming Far prints an error
            // and exits 1. Other calls, such as connecting to Lab or disconnecting, just succeed.
            Script.Write(Path.Combine(Dir, "netsh.exe"), "echo \"$@\" >> '" + Dir + "/calls'\n" +
                "case \"$2 $3\" in\n  show*) cat '" + Dir + "'/$3.txt ;;\n  add*) cp \"${4#filename=}\" '" + Dir + "/profile.xml' ;;\n" +
                "  *Far*) echo 'There is no profile \"Far\" assigned to the specified interface.'; exit 1 ;;\nesac");
            // The static constructor runs once, so the folder is prepended to PATH a single time
            // with the Unix ':' separator, and a bare netsh.exe resolves to the script.
            Environment.SetEnvironmentVariable("PATH", Dir + ":" + Environment.GetEnvironmentVariable("PATH"));
        }

        private readonly EventAggregator events = new EventAggregator();
        private readonly List<string> published = new List<string>();
        private readonly XfeWirelessService wireless;

        public WirelessTests()
        {
            // xUnit builds one instance per test, so the call log is cleared before each one;
            // File.Delete does nothing when the log is absent.
            File.Delete(Path.Combine(Dir, "calls"));
            // Each event is recorded as a tagged string on the publisher's thread, so the list
            // holds every publication, in order, by the time the call that raised it returns.
            events.GetEvent<WirelessNetworkScan>().Subscribe(r => published.Add("scan " + r), ThreadOption.PublisherThread, true);
            events.GetEvent<WirelessNetworkConnection>().Subscribe(s => published.Add("connected " + s), ThreadOption.PublisherThread, true);
            events.GetEvent<WirelessNetworkDisconnected>().Subscribe(s => published.Add("disconnected " + s), ThreadOption.PublisherThread, true);
            wireless = new XfeWirelessService { EventAggregator = events };
            Interface("connected", "Lab");
            // Lab is given two BSSIDs, at 92% and 40%; Guest has one at 35%, Old one at 5%.
            File.WriteAllText(Path.Combine(Dir, "networks.txt"), "\r\nInterface name : Wi-Fi\r\nThere are 3 networks currently visible.\r\n\r\n" +
                Network(1, "Lab", "WPA2-Personal", "CCMP", 92, 40) + Network(2, "Guest", "Open", "None", 35) + Network(3, "Old", "WPA-Personal", "TKIP", 5));
        }

        /// <summary>
        /// Builds one SSID block of netsh output with one BSSID entry per signal, numbered from 1.
        /// For example, Network(1, "Lab", ..., 92, 40) yields BSSID 1 at 92% and BSSID 2 at 40%.
        /// </summary>
        private static string Network(int n, string ssid, string authentication, string encryption, params int[] signals)
        {
            return "SSID " + n + " : " + ssid + "\r\n    Network type            : Infrastructure\r\n    Authentication          : " + authentication +
                "\r\n    Encryption              : " + encryption + "\r\n" + string.Concat(signals.Select((s, i) =>
                    "    BSSID " + (i + 1) + "                 : 00:11:22:33:44:5" + i + "\r\n         Signal             : " + s + "%  \r\n         Channel            : 36\r\n")) + "\r\n";
        }

        /// <summary>
        /// A null ssid leaves out the SSID, BSSID, authentication and cipher lines, as for an
        /// interface joined to no network.
        /// </summary>
        private static void Interface(string state, string ssid)
        {
            File.WriteAllText(Path.Combine(Dir, "interfaces.txt"), "\r\nThere is 1 interface on the system:\r\n\r\n    Name                   : Wi-Fi\r\n" +
                "    Physical address       : 11:22:33:44:55:66\r\n    State                  : " + state + "\r\n" +
                (ssid == null ? "" : "    SSID                   : " + ssid + "\r\n    BSSID                  : 00:11:22:33:44:50\r\n    Authentication         : WPA2-Personal\r\n    Cipher                 : CCMP\r\n"));
        }

        private static string[] Calls()
        {
            // Interface queries are dropped, so the assertions count only the commands a test
            // causes, however often the service reads the interface.
            return File.ReadAllLines(Path.Combine(Dir, "calls")).Where(c => !c.StartsWith("wlan show interfaces")).ToArray();
        }

        [Fact]
        public void AScanListsTheNetworksNetshSees()
        {
            wireless.RefreshAvailableNetworks();

            // The expectations pair Lab's 92/40 with Five, Guest's 35 with Two and Old's 5 with
            // One.
            Assert.Equal(new[] { "Lab RSN_CCMP Five", "Guest None Two", "Old WPA_TKIP One" },
                wireless.AvailableWirelessNetworks.Select(n => n.SSID + " " + n.Cipher + " " + n.SignalStrength));
            Assert.Equal(new[] { "scan True" }, published);
            Assert.Equal("Lab", wireless.CurrentNetwork);
            Assert.True(wireless.IsSecure);
            Assert.True(wireless.IsConnected());
            // The interface file is rewritten mid-test, so the state and CurrentNetwork that
            // follow must come from a fresh read.
            Interface("ad hoc network formed", null);
            Assert.Equal(InterfaceState.AdHocNetworkFormed, wireless.GetInterfaceState());
            Assert.Equal("", wireless.CurrentNetwork);
        }

        [Fact]
        public void ConnectingStoresTheKeyedProfileAndConnects()
        {
            wireless.Connect(new WirelessNetworkInfo { SSID = "Lab", Cipher = CipherType.RSN_CCMP, Key = "s3cret" });
            wireless.Connect(new WirelessNetworkInfo { SSID = "Home", Cipher = CipherType.WPA_TKIP, Key = "" });

            string profile = File.ReadAllText(Path.Combine(Dir, "profile.xml"));
            Assert.Contains("<authentication>WPA2PSK</authentication>", profile);
            Assert.Contains("<encryption>AES</encryption>", profile);
            Assert.Contains("<keyMaterial>s3cret</keyMaterial>", profile);
            string[] calls = Calls();
            // One profile add plus two connects: only the keyed Lab network stores a profile,
            // while Home, with an empty key, is connected by name alone.
            Assert.Equal(3, calls.Length);
            Assert.StartsWith("wlan add profile filename=", calls[0]);
            Assert.Equal(new[] { "wlan connect name=Lab ssid=Lab", "wlan connect name=Home ssid=Home" }, calls.Skip(1));
            Assert.Equal(new[] { "connected Lab", "connected Home" }, published);
            // The script fails any connect to Far with exit code 1, which must surface as
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => wireless.Connect(new WirelessNetworkInfo { SSID = "Far", Cipher = CipherType.WEP, Key = "" }));
        }

        /// <summary>The settings page waits on the named event after asking for a disconnect.</summary>
        [Fact]
        public void DisconnectingSignalsTheSettingsPage()
        {
            // The named auto-reset event exists before Disconnect, so a signal set during the call
            // is held. WaitOne(0) then checks it without blocking.
            using (var synchronizer = new EventWaitHandle(false, EventResetMode.AutoReset, "{DFAAE405-8B6B-4733-8063-8616D1AF52C8}"))
            {
                wireless.Disconnect();
                Assert.True(synchronizer.WaitOne(0));
            }
            Assert.Equal(new[] { "wlan disconnect" }, Calls());
            Assert.Equal(new[] { "disconnected Lab" }, published);
        }
    }
}
