using System.IO;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The drives results and templates can be saved to: removable drives and the mapped network share.</summary>
    public interface IXfeDriveManager
    {
        /// <summary>[0] the removable drive, [1] the network drive (when allowed); either may be null.</summary>
        DriveInfo[] GetSuitableSaveLocation(bool allowNetwork);

        DriveInfo[] GetRemovableDrives();

        DriveInfo[] GetNetworkDrives();

        /// <summary>0 when the share can be reached with the credentials; otherwise the system's error code.</summary>
        int CheckAccess(string path, string user, string domain, string password);

        void UnmountNetworkDrive();
    }
}
