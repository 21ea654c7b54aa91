/*
 * Controls the on-screen keyboard by running TabTip.exe and by finding its main window by class
 * name. Showing the keyboard starts the program. Hiding it posts a close command and leaves the
 * process running. Errors are handed to ExceptionHelper.HandleException and never reach the
 * caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using XFE.Infrastructure.Diagnostics;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>The on-screen (touch) keyboard of the touchscreen PC: Windows' TabTip.exe, shown, hidden, ended and restarted.</summary>
    public static class KeyboardHelper
    {
        private const string ProcessName = "TabTip";
        private const string WindowClass = "IPTip_Main_Window";
        /// <summary>
        /// The Win32 WM_SYSCOMMAND message with SC_CLOSE, the same request the window's close
        /// button sends.
        /// </summary>
        private const uint WmSysCommand = 0x0112;
        private const int ScClose = 0xF060;

        private static string KeyboardPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "microsoft shared", "ink", "TabTip.exe");
            }
        }

        /// <summary>Shows the keyboard (starting it brings it up).</summary>
        public static void ShowKeyboard()
        {
            StartKeyboard();
        }

        /// <summary>Closes the keyboard's window; the process stays.</summary>
        public static void HideKeyboard()
        {
            try
            {
                // A null window name matches any title, so the first window of this class is
                // found. If there is no such window, nothing is sent.
                IntPtr window = FindWindow(WindowClass, null);
                if (window != IntPtr.Zero)
                    PostMessage(window, WmSysCommand, new IntPtr(ScClose), IntPtr.Zero);
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        public static void StartKeyboard()
        {
            try
            {
                // The Process handle is disposed at once, while the keyboard program itself keeps
                // running.
                using (Process.Start(new ProcessStartInfo(KeyboardPath) { UseShellExecute = true })) { }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>Ends every keyboard process.</summary>
        public static void KillKeyboard()
        {
            foreach (Process process in Process.GetProcessesByName(ProcessName))
            {
                using (process)
                {
                    // Each kill has its own try, so a process that cannot be ended does not stop
                    // the others.
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception e)
                    {
                        ExceptionHelper.HandleException(e);
                    }
                }
            }
        }

        /// <summary>Ends the keyboard and starts it again.</summary>
        public static void ResetKeyboard()
        {
            // Killing first ensures that StartKeyboard launches a new process and does not reach
            // the old one.
            KillKeyboard();
            StartKeyboard();
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr window, uint message, IntPtr wParam, IntPtr lParam);
    }
}
