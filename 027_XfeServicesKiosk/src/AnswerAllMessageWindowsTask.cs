/*
 * Turns the default-reply setting under an HKLM control key on at Lock and off at Unlock, writing
 * the DWORD value 1 or 0 each time the service runs this task.
 */
using Microsoft.Win32;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Assume 'ok' for error messages, ensure applications and OS does what it can to continue
    /// </summary>
    [KioskServiceTask(4)]
    public class AnswerAllMessageWindowsTask : ILockKiosks
    {
        private const string DefaultReplyKey = @"SYSTEM\CurrentControlSet\Control\Error Message Instrument";
        private const string DefaultReplyValue = "EnableDefaultReply";
        
        public void Lock()
        {
            // OpenSubKey returns null when the key is absent, so SetValue then throws; the
            // service's per-task catch logs that and moves on.
            using (var key = Registry.LocalMachine.OpenSubKey(DefaultReplyKey, true))
            {
                key.SetValue(DefaultReplyValue, 1, RegistryValueKind.DWord);
            }
        }

        public void Unlock()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(DefaultReplyKey, true))
            {
                key.SetValue(DefaultReplyValue, 0, RegistryValueKind.DWord);
            }
        }
    }
}
