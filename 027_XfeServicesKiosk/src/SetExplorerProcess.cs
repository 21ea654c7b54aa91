/*
 * Replaces the Winlogon Shell value in the 64-bit HKLM view: Lock points it at an application
 * under the 32-bit Program Files folder and Unlock restores explorer.exe. With order 1 it is the
 * first task applied when locking and the last reverted when unlocking.
 */
using System.IO;
using Microsoft.Win32;
using Environment = System.Environment;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Determine what application spawns when booted. This can be explorer.exe or could be any
    /// application of your choice. Note, capitalize when modifying alretor.exe in registry.
    /// </summary>
    [KioskServiceTask(1)]
    public class SetExplorerProcess : ILockKiosks
    {
        private const string WinLogonKeyName =
            @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        private const string ShellValueName = "Shell";
        /// <summary>
        /// The path is resolved once, when the type is first used, from the ProgramFilesX86 special
        /// folder plus three fixed segments.
        /// </summary>
        private static readonly string ExplorerShellSettingLocked =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
                         "Syvaren Bioscience", "XF HS Mini", "AlreTor.exe");
        private const string ExplorerShellSettingUnlocked = "explorer.exe";

        public void Lock()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(WinLogonKeyName, true))
            {
                // SetValue with a string writes REG_SZ, replacing any previous shell entry.
                key.SetValue(ShellValueName, ExplorerShellSettingLocked);
            }
        }

        public void Unlock()
        {
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.OpenSubKey(WinLogonKeyName, true))
            {
                key.SetValue(ShellValueName, ExplorerShellSettingUnlocked);
            }
        }
    }
}
