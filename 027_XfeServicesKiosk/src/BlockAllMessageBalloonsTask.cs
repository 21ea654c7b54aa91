/*
 * Hides balloon tips by writing two DWORD flags of opposite sense. Lock sets EnableBalloonTips to
 * 0 under the current user's Explorer key and DisableBalloonTips to 1 under the machine
 * device-install policy key, and Unlock reverses both. The attribute sets Disable, so the service
 * loads this task but logs it as disabled instead of running it.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Verify balloon informational messages are hidden.
    /// </summary>
    [KioskServiceTask(5, Disable = true)]
    public class BlockAllMessageBalloonsTask : ILockKiosks
    {
        private const string BalloonKey =
            @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string EnableBalloonValue = "EnableBalloonTips";

        private const string DriverBaloonKey = @"Software\Policies\Microsoft\Windows\DeviceInstall\Settings";
        private const string DisableBalloonValue = "DisableBalloonTips";

        public void Lock()
        {
            // Registry.CurrentUser is the hive of whichever account runs this process, which for
            // the service is the service account.
            using (var key1 = Registry.CurrentUser.OpenSubKey(BalloonKey, true))
            using (var key2 = Registry.LocalMachine.OpenSubKey(DriverBaloonKey, true))
            {
                key1.SetValue(EnableBalloonValue, 0, RegistryValueKind.DWord);
                key2.SetValue(DisableBalloonValue, 1, RegistryValueKind.DWord);
            }
        }

        public void Unlock()
        {
            using (var key1 = Registry.CurrentUser.OpenSubKey(BalloonKey, true))
            using (var key2 = Registry.LocalMachine.OpenSubKey(DriverBaloonKey, true))
            {
                key1.SetValue(EnableBalloonValue, 1, RegistryValueKind.DWord);
                key2.SetValue(DisableBalloonValue, 0, RegistryValueKind.DWord);
            }
        }
    }
}
