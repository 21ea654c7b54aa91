/*
 * Sets the Winlogon IgnoreShiftOverride DWORD to 1 on Lock and 0 on Unlock, going through the
 * 64-bit registry view each time.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Disable bypassing of logon by holding down the shift key
    /// </summary>
    [KioskServiceTask(8)]
    public class DisableLogonBypassTask : ILockKiosks
    {
        private const string LogonBypassKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        private const string LogonBypassValue = "IgnoreShiftOverride";

        public void Lock()
        {
            // OpenBaseKey with Registry64 reaches the 64-bit view of HKLM even from a 32-bit
            // process, where a plain Registry.LocalMachine path under SOFTWARE would be redirected
            // to the WOW6432Node copy.
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(LogonBypassKey, true))
            {
                key.SetValue(LogonBypassValue, 1, RegistryValueKind.DWord);
            }
        }

        public void Unlock()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(LogonBypassKey, true))
            {
                key.SetValue(LogonBypassValue, 0, RegistryValueKind.DWord);
            }
           
        }
    }
}
