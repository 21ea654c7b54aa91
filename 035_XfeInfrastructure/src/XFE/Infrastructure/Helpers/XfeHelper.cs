using System;
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Operating-system helpers of the instrument programs (Windows commands and WMI).</summary>
    public static class XfeHelper
    {
        /// <summary>Sets the start mode of a Windows service through WMI's Win32_Service.ChangeStartMode.</summary>
        public static void ChangeStartMode(ServiceController service, ServiceStartMode mode)
        {
            using (var wmiService = new ManagementObject(string.Format("Win32_Service.Name='{0}'", service.ServiceName)))
            {
                object result = wmiService.InvokeMethod("ChangeStartMode", new object[] { mode.ToString() });
                if (Convert.ToInt32(result) != 0)
                    throw new InvalidOperationException(string.Format("ChangeStartMode of {0} to {1} failed: {2}", service.ServiceName, mode, result));
            }
        }

        private const string TimeService = "W32Time";

        /// <summary>True when the Windows Time service runs; false where there is no such service.</summary>
        public static bool IsTimeServiceRunning()
        {
            try
            {
                using (var service = new ServiceController(TimeService))
                    return service.Status == ServiceControllerStatus.Running;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Stops the Windows Time service, so the clock is not stepped during a run.</summary>
        public static void StopTimeService()
        {
            using (var service = new ServiceController(TimeService))
                service.Stop();
        }

        public static void StartTimeService()
        {
            using (var service = new ServiceController(TimeService))
                service.Start();
        }

        /// <summary>Restarts the computer after the given delay, with Windows' shutdown command.</summary>
        public static void Reboot(int delaySeconds)
        {
            RunShutdown("/r /t " + delaySeconds);
        }

        private static void RunShutdown(string arguments)
        {
            var info = new ProcessStartInfo("shutdown.exe", arguments) { UseShellExecute = false, CreateNoWindow = true };
            using (Process.Start(info)) { }
        }

        /// <summary>Binds the target's property to the source's property at path (one way).</summary>
        public static void BindingHelper(System.Windows.DependencyObject target, string path, System.Windows.DependencyProperty property, object source)
        {
            System.Windows.Data.BindingOperations.SetBinding(target, property, new System.Windows.Data.Binding(path) { Source = source });
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr FindWindow(string className, string windowName);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr window, int command);

        /// <summary>Switches the computer off now.</summary>
        public static void Shutdown()
        {
            Shutdown(0);
        }

        /// <summary>Switches the computer off after the given delay, with Windows' shutdown command.</summary>
        public static void Shutdown(int delaySeconds)
        {
            RunShutdown("/s /t " + delaySeconds);
        }

        /// <summary>Restarts the computer now.</summary>
        public static void Reboot()
        {
            Reboot(0);
        }

        /// <summary>True when a network connection is up.</summary>
        public static bool IsOnline()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>Sets the computer's local date and time.</summary>
        public static void SetSystemTime(int month, int day, int year, int hour, int minute, int second, int millisecond)
        {
            var time = new SystemTime
            {
                Year = (ushort)year, Month = (ushort)month, Day = (ushort)day,
                Hour = (ushort)hour, Minute = (ushort)minute, Second = (ushort)second, Milliseconds = (ushort)millisecond
            };
            if (!SetLocalTime(ref time))
                throw new System.ComponentModel.Win32Exception();
        }

        /// <summary>
        /// Points Windows' time service at the server and synchronises the clock with it (w32tm); true when the clock
        /// could not be set that way.
        /// </summary>
        public static bool SetSystemTimeToNetworkTime(string server)
        {
            return RunWaiting("w32tm.exe", "/config /manualpeerlist:\"" + server + "\" /syncfromflags:manual /update") != 0
                || RunWaiting("w32tm.exe", "/resync") != 0;
        }

        /// <summary>Sets the computer's time zone (Windows' tzutil).</summary>
        public static void SetTimeZone(TimeZoneInfo timeZone)
        {
            if (RunWaiting("tzutil.exe", "/s \"" + timeZone.Id + "\"") != 0)
                throw new InvalidOperationException("The time zone could not be set to " + timeZone.Id);
        }

        private static int RunWaiting(string command, string arguments)
        {
            var info = new ProcessStartInfo(command, arguments) { UseShellExecute = false, CreateNoWindow = true };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SystemTime time);
    }
}
