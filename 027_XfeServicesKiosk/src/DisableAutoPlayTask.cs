/*
 * Switches the Shell Hardware Detection service's start mode through XfeHelper.ChangeStartMode:
 * Manual when locking, Automatic when unlocking.
 */
using System.ServiceProcess;
using XFE.Infrastructure.Helpers;

namespace Xfe.Services.Kiosk
{
   /// <summary>
    /// Disable auto-run USB devices
    /// </summary>
    [KioskServiceTask(7)]
    public class DisableAutoPlayTask : ILockKiosks
    {
        public void Lock()
        {
            // ServiceController accepts either a service name or a display name, and the using
            // block releases its handle once the mode is changed.
            using (var service = new ServiceController("Shell Hardware Detection"))
            {
                XfeHelper.ChangeStartMode(service, ServiceStartMode.Manual);
            }
        }

        public void Unlock()
        {
            using (var service = new ServiceController("Shell Hardware Detection"))
            {
                XfeHelper.ChangeStartMode(service, ServiceStartMode.Automatic);
            }
        }
    }
}
