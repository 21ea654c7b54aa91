using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The drives results, templates and diagnostic reports are saved to: the removable (USB) drives and the network
    /// share, which CheckAccess maps as drive Z: with the user's credentials. A save location is a ready drive that
    /// takes a file.
    /// </summary>
    [Export(typeof(IXfeDriveManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeDriveManager : IXfeDriveManager
    {
        /// <summary>The drive the network share is mapped to.</summary>
        public const string NetworkDrive = "Z:";

        private string _sharePath;

        /// <summary>The ready drives, by root ("E:\") and type, from the system's drive table.</summary>
        protected virtual IEnumerable<(string Root, DriveType Type)> ReadyDrives()
        {
            return DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => (d.Name, d.DriveType)).ToList();
        }

        private IEnumerable<string> Roots(DriveType type)
        {
            return ReadyDrives().Where(d => d.Type == type).Select(d => d.Root);
        }

        public DriveInfo[] GetRemovableDrives()
        {
            return Roots(DriveType.Removable).Select(root => new DriveInfo(root)).ToArray();
        }

        public DriveInfo[] GetNetworkDrives()
        {
            return Roots(DriveType.Network).Select(root => new DriveInfo(root)).ToArray();
        }

        /// <summary>[0] the first removable drive that takes a file, [1] the first such network drive when allowed; else null.</summary>
        public DriveInfo[] GetSuitableSaveLocation(bool allowNetwork)
        {
            string removable = Roots(DriveType.Removable).FirstOrDefault(Writable);
            string network = allowNetwork ? Roots(DriveType.Network).FirstOrDefault(Writable) : null;
            return new[] { removable == null ? null : new DriveInfo(removable), network == null ? null : new DriveInfo(network) };
        }

        private static bool Writable(string root)
        {
            string probe = Path.Combine(root, "~xfe" + Guid.NewGuid().ToString("N") + ".tmp");
            try
            {
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteWarning("XfeDriveManager; {0} takes no file: {1}", root, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Maps the share to Z: with the credentials (again each time, unless Z: already reaches it); 0 when done,
        /// otherwise the system's error code.
        /// </summary>
        public int CheckAccess(string path, string user, string domain, string password)
        {
            if (path == _sharePath && Directory.Exists(NetworkDrive + "\\"))
                return 0;
            if (_sharePath != null)
                UnmountNetworkDrive();
            int result = DriveMappingHelper.MountNetworkDrive(NetworkDrive, path, user, password, domain);
            if (result == 0)
                _sharePath = path;
            TraceHelper.WriteInfo("XfeDriveManager.CheckAccess; {0} on {1}: {2}", path, NetworkDrive, result);
            return result;
        }

        public void UnmountNetworkDrive()
        {
            DriveMappingHelper.UnmountNetworkDrive(NetworkDrive, _sharePath);
            _sharePath = null;
        }
    }
}
