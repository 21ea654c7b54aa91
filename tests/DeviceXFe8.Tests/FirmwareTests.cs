/*
 * Drives LoadFirmwareFile on a DeviceHost with a generated S19 file and checks the sequence of
 * FirmwareLoadEvent types it publishes. It also covers the firmware update service, which finds a
 * file in the data directory's Firmware folder and loads it through the same controller. Each test
 * connects first, then subscribes, then loads. LoadFirmwareFile returns true when the load failed,
 * so a good load asserts false. Files go to a per-instance temp folder that Dispose removes,
 * except the update service's file, which has to sit in the shared Firmware folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DeviceXFe8.Tests
{
    /// <summary>An EO firmware file (part 102869-251) goes through LoadFirmwareFile onto the EO board's boot loader,
    /// one S-record a frame; the board refuses a record whose checksum is wrong.</summary>
    public class FirmwareTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and runs do
        /// not share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));

        public FirmwareTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>An S19 file of 64 data bytes in 16-byte S1 records, optionally one with a wrong checksum.</summary>
        private string Firmware(bool corrupt, string folder = null)
        {
            return XfeTests.S19File.Write(Path.Combine(folder ?? dir, "102869-251_H0_S46.s19"), corrupt);
        }

        /// <summary>
        /// Connects, records the type of every FirmwareLoadEvent in order, loads a fresh file and
        /// returns the types after the host is disposed. The out value is LoadFirmwareFile's
        /// result, which is true when the load failed.
        /// </summary>
        private List<LoadFirmwareChangeType> Load(bool corrupt, out bool failed)
        {
            var steps = new List<LoadFirmwareChangeType>();
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                // PublisherThread runs the handler synchronously on the loader's thread. The final
                // true keeps the lambda strongly referenced, so it is not collected mid-load. The
                // lock keeps the list consistent if events are published from more than one
                // thread.
                device.Events.GetEvent<FirmwareLoadEvent>().Subscribe(c => { lock (steps) steps.Add(c.Type); }, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread, true);
                failed = controller.LoadFirmwareFile(Firmware(corrupt), false);
            }
            return steps;
        }

        [Fact]
        public void EOFirmwareIsLoadedOntoTheBoard()
        {
            bool failed;
            var steps = Load(false, out failed);
            Assert.False(failed);
            Assert.Equal(LoadFirmwareChangeType.Count, steps.First());
            Assert.Equal(LoadFirmwareChangeType.FirmwareUpdated, steps.Last());
        }

        [Fact]
        public void AnEmptyLineInTheFileIsNotSent()
        {
            using (var device = new DeviceHost())
            {
                Assert.True(device.Controller.Connect(device.Type));
                string file = Firmware(false);
                // A trailing empty line must be skipped rather than sent as a record, so the load
                // still reports no failure.
                File.AppendAllText(file, Environment.NewLine);
                Assert.False(device.Controller.LoadFirmwareFile(file, false));
            }
        }

        /// <summary>
        /// The touchscreen program's firmware update (IXfeFirmwareUpdateService): the file put in the Firmware folder is
        /// found, loaded through the program's controller (ControllerName) with its progress reported, and moved aside.
        /// </summary>
        [Fact]
        public void TheFirmwareUpdateServiceLoadsTheFileItFindsThroughTheController()
        {
            // The folder lives under the shared data directory, so files left by earlier runs,
            // including the Installed subfolder, are deleted first; otherwise Start would find
            // them.
            string folder = Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Firmware")).FullName;
            foreach (string old in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                File.Delete(old);
            var steps = new List<LoadFirmwareChange>();
            using (var device = new DeviceHost())
            {
                Assert.True(device.Controller.Connect(device.Type));
                var update = device.Container.GetExportedValue<IXfeFirmwareUpdateService>();
                // With the folder empty, Start finds nothing to install. The second Start, after
                // the file is written, is what flags the update.
                update.Start();
                Assert.False(update.UpdatePending);
                string file = Firmware(false, folder);
                update.Start();
                Assert.True(update.UpdatePending);
                // Subscribed after Start and before RunUpdate, so only the load's events are
                // recorded.
                device.Events.GetEvent<FirmwareLoadEvent>().Subscribe(c => { lock (steps) steps.Add(new LoadFirmwareChange(c.Type, c.Board, c.Info)); },
                    Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread, true);
                update.RunUpdate();
                Assert.False(update.UpdatePending);
                Assert.True(File.Exists(Path.Combine(folder, "Installed", Path.GetFileName(file))));
            }
            Assert.Equal(LoadFirmwareChangeType.Count, steps.First().Type);
            var progress = steps.Where(s => s.Type == LoadFirmwareChangeType.InProgress).Select(s => s.Info).ToList();
            // Progress values arrive in ascending order, and the Count event's Info is one more
            // than the last progress value: if Count reports 5, the last InProgress carries 4.
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.Equal(steps.First().Info, progress.Last() + 1);
            Assert.Equal(LoadFirmwareChangeType.FirmwareUpdated, steps.Last().Type);
        }

        [Fact]
        public void ARecordTheBoardRefusesFailsTheLoad()
        {
            bool failed;
            // The corrupt file carries one record with a wrong checksum. The board refuses it,
            // LoadFirmwareFile returns true, and Error is the last event.
            var steps = Load(true, out failed);
            Assert.True(failed);
            Assert.Equal(LoadFirmwareChangeType.Error, steps.Last());
        }
    }
}
