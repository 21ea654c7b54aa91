/*
 * Launches netsh.exe with a firewall opmode argument from Lock and from Unlock; Lock passes
 * mode=disable and Unlock passes mode=enable. Its attribute sets Disable, so the service skips
 * both.
 */
namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Sets the Windows Firewall operating mode through netsh.
    /// </summary>
    [KioskServiceTask(3, Disable = true)]
    public class EnableWindowsFirewallTask : ILockKiosks
    {
        public void Lock()
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo
            {
                FileName = "netsh.exe",
                Arguments = "firewall set opmode mode=disable"
            };

            // Start returns once the process is launched; its exit code and output are never read,
            // so a netsh failure does not reach the service's error logging.
            new System.Diagnostics.Process { StartInfo = startInfo }.Start();
        }

        public void Unlock()
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo
            {
                FileName = "netsh.exe",
                Arguments = "firewall set opmode mode=enable"
            };

            new System.Diagnostics.Process { StartInfo = startInfo }.Start();
        }        
    }
}
