/*
 * Reads and changes one network adapter's settings through WMI. GetAdapterWrapperByConnectionID
 * finds the adapter by its connection name and loads the matching
 * Win32_NetworkAdapterConfiguration instance, which every member then uses. Property reads take
 * the values loaded at that point. Writes call the instance's WMI methods and pass the result to
 * Check, which throws on failure. The wrapper owns the instance, so dispose it when done.
 */
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>
    /// A network adapter's configuration through WMI (Win32_NetworkAdapter by its connection name,
    /// Win32_NetworkAdapterConfiguration, Win32_ComputerSystem): addresses, DHCP or static, gateway, DNS, computer name.
    /// </summary>
    public class AdapterWrapper : IDisposable
    {
        /// <summary>
        /// Loaded in GetAdapterWrapperByConnectionID, owned by this wrapper, and released in
        /// Dispose.
        /// </summary>
        private readonly ManagementObject _configuration;

        private AdapterWrapper(ManagementObject configuration)
        {
            _configuration = configuration;
        }

        /// <summary>True when a network connection is up.</summary>
        public static bool IsNetworkAvailable
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        /// <summary>The adapter whose connection has that name ("Ethernet"); null when there is none.</summary>
        public static AdapterWrapper GetAdapterWrapperByConnectionID(string connectionId)
        {
            // Single quotes in the name are doubled so that the name stays inside the quoted WQL
            // string. Only Index is selected, because the lookup needs nothing else.
            using (var adapters = new ManagementObjectSearcher(
                "SELECT Index FROM Win32_NetworkAdapter WHERE NetConnectionID = '" + connectionId.Replace("'", "''") + "'"))
            {
                // Only the first matching adapter is used, because the method returns inside the
                // loop. If nothing matches, the loop ends and the method returns null.
                foreach (ManagementObject adapter in adapters.Get())
                {
                    using (adapter)
                    {
                        var configuration = new ManagementObject("Win32_NetworkAdapterConfiguration.Index=" + adapter["Index"]);
                        // Get loads the instance's properties now, so a bad index fails here and
                        // not on the first property read.
                        configuration.Get();
                        return new AdapterWrapper(configuration);
                    }
                }
            }
            return null;
        }

        public string MACAddress
        {
            get { return (string)_configuration["MACAddress"]; }
        }

        public string[] IPAddress
        {
            get { return (string[])_configuration["IPAddress"]; }
        }

        public string[] SubnetMask
        {
            get { return (string[])_configuration["IPSubnet"]; }
        }

        public string[] Gateway
        {
            get { return (string[])_configuration["DefaultIPGateway"]; }
        }

        public int[] GatewayCostMetric
        {
            get
            {
                // WMI returns the metrics as ushort values, and they are widened to int one by
                // one. A null property stays null.
                var metrics = (ushort[])_configuration["GatewayCostMetric"];
                return metrics == null ? null : metrics.Select(m => (int)m).ToArray();
            }
        }

        public string[] DNSServer
        {
            get { return (string[])_configuration["DNSServerSearchOrder"]; }
            // Setting a value sends the array as the new DNS search order through
            // SetDNSServerSearchOrder; a failing return code throws from Check.
            set { Invoke("SetDNSServerSearchOrder", "DNSServerSearchOrder", value); }
        }

        public bool DHCP
        {
            get { return (bool)_configuration["DHCPEnabled"]; }
            set
            {
                // EnableDHCP runs first, then SetDNSServerSearchOrder with a null list. Each call
                // is checked, so if EnableDHCP fails, the DNS step never runs.
                if (value)
                {
                    Invoke("EnableDHCP", null, null);
                    Invoke("SetDNSServerSearchOrder", "DNSServerSearchOrder", null);
                }
            }
        }

        /// <summary>The computer's name; a new name takes effect after a restart.</summary>
        public string ComputerName
        {
            get { return Environment.MachineName; }
            set
            {
                // Setting the current name again in any letter case ("lab-pc" for "LAB-PC")
                // returns at once without calling WMI.
                if (string.Equals(value, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    return;
                using (var system = new ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'"))
                {
                    ManagementBaseObject parameters = system.GetMethodParameters("Rename");
                    parameters["Name"] = value;
                    Check("Rename", system.InvokeMethod("Rename", parameters, null));
                }
            }
        }

        public void EnableStatic(string[] addresses, string[] subnetMasks)
        {
            ManagementBaseObject parameters = _configuration.GetMethodParameters("EnableStatic");
            parameters["IPAddress"] = addresses;
            parameters["SubnetMask"] = subnetMasks;
            Check("EnableStatic", _configuration.InvokeMethod("EnableStatic", parameters, null));
        }

        public void SetGateway(string[] gateways, ushort[] costMetrics)
        {
            ManagementBaseObject parameters = _configuration.GetMethodParameters("SetGateways");
            parameters["DefaultIPGateway"] = gateways;
            parameters["GatewayCostMetric"] = costMetrics;
            Check("SetGateways", _configuration.InvokeMethod("SetGateways", parameters, null));
        }

        private void Invoke(string method, string parameter, object value)
        {
            // Shared by the DNS and DHCP setters. It fetches the method's parameter object and
            // sets one named parameter if a name is given. With a null name, as for EnableDHCP,
            // the method runs with no parameters set.
            ManagementBaseObject parameters = _configuration.GetMethodParameters(method);
            if (parameter != null)
                parameters[parameter] = value;
            Check(method, _configuration.InvokeMethod(method, parameters, null));
        }

        /// <summary>WMI's methods return 0 (done) or 1 (done after a restart); anything else is a failure.</summary>
        private static void Check(string method, ManagementBaseObject result)
        {
            // Convert accepts whichever numeric type ReturnValue is boxed as. A result of 0 or 1
            // passes, while 2 throws "EnableStatic failed: 2".
            uint code = Convert.ToUInt32(result["ReturnValue"]);
            if (code > 1)
                throw new InvalidOperationException(string.Format("{0} failed: {1}", method, code));
        }

        public void Dispose()
        {
            _configuration.Dispose();
        }
    }
}
