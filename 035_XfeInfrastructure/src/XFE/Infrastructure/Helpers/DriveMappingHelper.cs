using System.Runtime.InteropServices;

namespace XFE.Infrastructure.Helpers
{
    /// <summary>Maps a network share to a drive letter and back (Windows' WNet functions).</summary>
    public static class DriveMappingHelper
    {
        private const int ResourceTypeDisk = 1;

        /// <summary>0 when the share is mapped to the drive ("Z:"); otherwise the system error code.</summary>
        public static int MountNetworkDrive(string drive, string path, string user, string password, string domain)
        {
            var resource = new NetResource { Type = ResourceTypeDisk, LocalName = drive, RemoteName = path };
            string account = string.IsNullOrEmpty(domain) ? user : domain + "\\" + user;
            return WNetAddConnection2(resource, password, account, 0);
        }

        /// <summary>Removes the drive's mapping; 0 when done.</summary>
        public static int UnmountNetworkDrive(string drive, string path)
        {
            return WNetCancelConnection2(drive, 0, true);
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int Scope;
            public int Type;
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource resource, string password, string user, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);
    }
}
