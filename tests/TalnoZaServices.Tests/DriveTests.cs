/*
 * Tests the drive services by overriding the one method each uses to read drives, so the test
 * controls the drive table. The listener test edits its table while the listener polls it, then
 * checks which add and remove events reach the aggregator. The save-location test points the
 * manager at real folders and checks which drives it picks for each slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Services;
using XFE.Infrastructure.Events;
using Xunit;

namespace TalnoZaServices.Tests
{
    public class DriveTests
    {
        /// <summary>The listener over a drive table the test writes.</summary>
        private class Listener : XfeDriveListener
        {
            /// <summary>
            /// Starts with a fixed C:, so drives are already present before the test adds any.
            /// </summary>
            public readonly List<(string, DriveType)> Table = new List<(string, DriveType)> { ("C:", DriveType.Fixed) };

            public Listener(IEventAggregator events) : base(events)
            {
            }

            protected override IEnumerable<(string Name, DriveType Type)> ReadDrives()
            {
                // The listener reads the table on its own thread while the test edits it. Both
                // sides lock it, and the reader gets a copy.
                lock (Table)
                    return Table.ToList();
            }
        }

        private class Manager : XfeDriveManager
        {
            public readonly List<(string, DriveType)> Table = new List<(string, DriveType)>();

            protected override IEnumerable<(string Root, DriveType Type)> ReadyDrives()
            {
                // Returned as is; the test edits it only between calls.
                return Table;
            }
        }

        [Fact]
        public void ADriveThatComesAndGoesIsReported()
        {
            var events = new EventAggregator();
            var seen = new List<XfeDriveEventArgs>();
            var changed = new AutoResetEvent(false);
            // Signals after each event so the test can wait for one change at a time.
            Action<XfeDriveEventArgs> record = e => { lock (seen) seen.Add(e); changed.Set(); };
            events.GetEvent<LogicalDriveAdded>().Subscribe(record, ThreadOption.PublisherThread, true);
            events.GetEvent<LogicalDriveRemoved>().Subscribe(record, ThreadOption.PublisherThread, true);
            using (var listener = new Listener(events))
            {
                lock (listener.Table)
                {
                    listener.Table.Add(("E:", DriveType.Removable));
                    // Only the removable E: may be reported; the CD drive added in the same step
                    // must produce no event.
                    listener.Table.Add(("D:", DriveType.CDRom));
                }
                Assert.True(changed.WaitOne(5000));
                lock (listener.Table)
                    listener.Table.RemoveAll(d => d.Item1 == "E:");
                Assert.True(changed.WaitOne(5000));
                // No further event may arrive within 1.5 s, so neither D: nor C: is ever reported.
                Assert.False(changed.WaitOne(1500));
            }
            // Read after the listener is disposed, so no polling thread still adds to seen.
            Assert.Equal(new[] { "E: Removable QueryAdd", "E: Removable QueryRemove" }, seen.Select(e => e.DriveName + " " + e.DriveType + " " + e.EventType));
        }

        /// <summary>
        /// [0] the first removable drive that takes a file, [1] the first network drive when allowed. Mono makes a
        /// DriveInfo of a drive it has mounted only: these are the mount of the test's folders, told apart by null.
        /// </summary>
        [Fact]
        public void ASaveLocationIsChosen()
        {
            string root = Path.Combine(Path.GetTempPath(), "xfe-drives-" + Guid.NewGuid().ToString("N"));
            string usb = Directory.CreateDirectory(Path.Combine(root, "usb")).FullName, share = Directory.CreateDirectory(Path.Combine(root, "share")).FullName;
            var manager = new Manager();
            // "pulled" is never created, so this removable drive cannot take a file.
            manager.Table.Add((Path.Combine(root, "pulled"), DriveType.Removable));
            // The fixed root drive must never be chosen.
            manager.Table.Add((Path.GetPathRoot(root), DriveType.Fixed));
            manager.Table.Add((share, DriveType.Network));

            // With no usable removable drive the first slot is null, and the share fills the
            // second.
            Assert.Equal(new[] { true, false }, manager.GetSuitableSaveLocation(true).Select(d => d == null));
            manager.Table.Add((usb, DriveType.Removable));
            // With network not allowed the second slot is null even though the share exists.
            Assert.Equal(new[] { false, true }, manager.GetSuitableSaveLocation(false).Select(d => d == null));
            Assert.Equal(new[] { false, false }, manager.GetSuitableSaveLocation(true).Select(d => d == null));
            // Choosing a location must leave no file behind in any of the folders.
            Assert.Empty(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
            Directory.Delete(root, true);
        }
    }
}
