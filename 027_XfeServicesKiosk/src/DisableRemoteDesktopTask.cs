/*
 * Toggles fDenyTSConnections under the Terminal Server control key: Lock writes 1 to refuse Remote
 * Desktop connections and Unlock writes 0 to allow them again.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Order 2 runs it right after the shell replacement when locking and second to last when
    /// unlocking.
    /// </summary>
    [KioskServiceTask(2)]
    public class DisableRemoteDesktopTask : ILockKiosks
    {
        private const string RemoteDesktopKey =
            @"SYSTEM\CurrentControlSet\Control\Terminal Server";
        private const string RemoteDesktopValue = "fDenyTSConnections";
        
        public void Lock()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(RemoteDesktopKey, true))
            {
                key.SetValue(RemoteDesktopValue, 1, RegistryValueKind.DWord);
            }
        }

        public void Unlock()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(RemoteDesktopKey, true))
            {
                key.SetValue(RemoteDesktopValue, 0, RegistryValueKind.DWord);
            }
        }
    }
}
