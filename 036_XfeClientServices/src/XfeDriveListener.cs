using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// Reads the drive table every second and publishes LogicalDriveAdded (QueryAdd) for a removable or network drive
    /// that came and LogicalDriveRemoved (QueryRemove) for one that went, named as the program names drives ("E:").
    /// The drives there when it is made are taken as they are.
    /// </summary>
    [Export(typeof(IXfeDriveListener))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeDriveListener : IXfeDriveListener, IDisposable
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Timer _timer;
        private Dictionary<string, DriveType> _drives;

        [ImportingConstructor]
        public XfeDriveListener(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _drives = RemovableAndNetworkDrives();
            _timer = new Timer(Poll, null, 1000, 1000);
        }

        /// <summary>The ready drives, by name ("E:") and type, from the system's drive table.</summary>
        protected virtual IEnumerable<(string Name, DriveType Type)> ReadDrives()
        {
            return DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => (d.Name.TrimEnd('\\'), d.DriveType)).ToList();
        }

        private Dictionary<string, DriveType> RemovableAndNetworkDrives()
        {
            return ReadDrives().Where(d => d.Type == DriveType.Removable || d.Type == DriveType.Network).ToDictionary(d => d.Name, d => d.Type);
        }

        private void Poll(object state)
        {
            if (!Monitor.TryEnter(_timer))
                return;
            try
            {
                Dictionary<string, DriveType> drives = RemovableAndNetworkDrives();
                foreach (var gone in _drives.Where(d => !drives.ContainsKey(d.Key)))
                    _eventAggregator.GetEvent<LogicalDriveRemoved>().Publish(new XfeDriveEventArgs { DriveName = gone.Key, DriveType = gone.Value, EventType = DriveEventType.QueryRemove });
                foreach (var came in drives.Where(d => !_drives.ContainsKey(d.Key)))
                    _eventAggregator.GetEvent<LogicalDriveAdded>().Publish(new XfeDriveEventArgs { DriveName = came.Key, DriveType = came.Value, EventType = DriveEventType.QueryAdd });
                _drives = drives;
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("XfeDriveListener; reading the drives: {0}", ex.Message);
            }
            finally
            {
                Monitor.Exit(_timer);
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
