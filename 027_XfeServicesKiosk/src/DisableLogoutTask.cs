/*
 * Writes the Winlogon ForceAutoLogon DWORD as 1 on Lock and 0 on Unlock, opening the key through
 * the 64-bit registry view like the other Winlogon tasks.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Disable ability to logout. This will not execute Ctr+Alt+Delete, or prevent force logout.    
    /// </summary>
    [KioskServiceTask(9)]
    public class DisableLogoutTask : ILockKiosks
    {
        private const string DisableLogoutKey =
            @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        private const string DisableLogoutValue = "ForceAutoLogon";
        
        public void Lock()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(DisableLogoutKey, true))
            {
                // Unlock writes 0 rather than deleting the value, so the name stays in the key
                // after unlocking.
                key.SetValue(DisableLogoutValue, 1, RegistryValueKind.DWord);
            }
        }

        public void Unlock()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(DisableLogoutKey, true))
            {
                key.SetValue(DisableLogoutValue, 0, RegistryValueKind.DWord);
            }
        }
    }
}
