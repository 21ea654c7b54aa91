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
    }
}
