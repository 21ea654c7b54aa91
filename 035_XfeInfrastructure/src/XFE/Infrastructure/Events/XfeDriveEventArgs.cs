using System.IO;

namespace XFE.Infrastructure.Events
{
    /// <summary>A drive that came ("E:", removable or network) or is going.</summary>
    public class XfeDriveEventArgs
    {
        public string DriveName { get; set; }
        public DriveType DriveType { get; set; }
        public DriveEventType EventType { get; set; }
    }
}
