/*
 * Configures the Windows Embedded keyboard filter through HKLM registry values in the 64-bit view.
 * Lock and Unlock share SetRegs, which writes the same value names under three keys, setting each
 * to Blocked when locking or Allowed when unlocking, and toggles the filter's accessibility and
 * service flags.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    [KioskServiceTask(6)]
    public class LockKeyboardTask : ILockKiosks
    {
        private static readonly string regkey = @"SOFTWARE\Microsoft\Windows Embedded\KeyboardFilter";
        private static readonly string customregkey = @"SOFTWARE\Microsoft\Windows Embedded\KeyboardFilter\CustomFilters";
        private static readonly string scancoderegkey = @"SOFTWARE\Microsoft\Windows Embedded\KeyboardFilter\CustomScancodes";
        private static readonly string enablefilter = "Blocked";
        private static readonly string disablefilter = "Allowed";

        /// <summary>
        /// Predefined key combinations; each entry becomes a string value name under the main
        /// KeyboardFilter key.
        /// </summary>
        private static readonly string[] disablinglist =
        {
              "Alt+F4",
              "Alt+Space",
              "Alt+Tab",
              "Alt+Win",
              "Application",
              "Ctrl+Alt+Del",
              "Ctrl+Esc",
              "Ctrl+F4",
              "Ctrl+Tab",
              "Ctrl+Win",
              "Ctrl+Win+F",
              "LShift+LAlt+NumLock",
              "LShift+LAlt+PrintScrn",
              "Shift+Ctrl+Esc",
              "Shift+Win",
              "Windows",
        };

        private static readonly string[] customdisablinglist =
        {
            "Shift+Alt+Escape",
        };

        /// <summary>
        /// Each entry becomes a value name under CustomScancodes; the strings are written exactly
        /// as listed.
        /// </summary>
        private static readonly string[] customscancodes =
        {
            "3B",
            "3D",
            "Shift+44",
            "5B",
            "5C",
            "5D",
        };

        public void Lock()
        {
            SetRegs(true);
        }

        public void Unlock()
        {
            SetRegs(false);
        }

        private void SetRegs(bool locking = true)
        {
             // One filter string is chosen up front so all three keys get the same setting in a
             // single pass.
             var filter = locking ? enablefilter : disablefilter;
            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (var key = baseKey.OpenSubKey(regkey, true))
                {
                    foreach (var keyname in disablinglist)
                    {
                        // SetValue with a string stores a REG_SZ value, creating the name if it
                        // does not exist.
                        key.SetValue(keyname, filter);
                    }
                    // Integer arguments are stored as DWORDs;
                    // DisableKeyboardFilterForAdministrators is written as 0 in both directions,
                    // while the other two flags follow locking.
                    key.SetValue("DisableKeyboardFilterForAdministrators", 0);
                    key.SetValue("ForceOffAccessibility", locking ? 1 : 0);
                    key.SetValue("KBFServiceIsRunning", locking ? 1 : 0);
                }

                using (var key = baseKey.OpenSubKey(customregkey, true))
                {
                    foreach (var keyname in customdisablinglist)
                    {
                        key.SetValue(keyname, filter);
                    }
                }

                using (var key = baseKey.OpenSubKey(scancoderegkey, true))
                {
                    foreach (var keyname in customscancodes)
                    {
                        key.SetValue(keyname, filter);
                    }
                }
            }
        }
    }
}
