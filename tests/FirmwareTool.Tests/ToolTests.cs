using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FirmwareLoader.Tests;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace FirmwareTool.Tests
{
    /// <summary>
    /// The tool's jobs that need no window, as ShellViewModel drives them through InstrumentManager: connect (the
    /// instrument found on its port, its controller and type picked, serial number and firmware version read), and
    /// the upload whose outcome ShellViewModel takes from the firmware-load events. The XFe8 is the stand-in.
    /// </summary>
    public class ToolTests
    {
        static ToolTests()
        {
            // Installation resolves FirmwareTool.exe and what it names in out/.
            string unused = Installation.Out;
        }

        [Fact]
        public void ConnectsToTheInstrumentAndReadsItsSerialNumberAndFirmwareVersion()
        {
            using (var instrument = new StandIn())
            {
                InstrumentManager manager = new Tool(licensed: true).Manager(instrument.Port);
                // The serial number is the one the instrument's configuration (in the data directory) holds.
                ((XfeConfigurationData)manager.ConfigurationService.InstrumentConfigurationData).InstrumentManifest.serialNumber = "XFE8-0042";
                Assert.True(manager.InitializeInstrument());
                Assert.Equal("ControllerXFe_8", manager.GetController().GetType().Name);
                Assert.Equal(InstrumentTypeID.xfe8, manager.myInstrument.Device);
                Assert.Equal("XFE8-0042", manager.GetController().InstrumentSerialNumber);
                Assert.Equal("0.52", manager.GetFirmwareVersion());
                manager.Dispose();
            }
        }

        /// <summary>Without an instrument the connect fails, and ShellViewModel offers the retry.</summary>
        [Fact]
        public void WithoutAnInstrumentTheConnectFails()
        {
            InstrumentManager manager = new Tool(licensed: true).Manager("/nonexistent");
            Assert.False(manager.InitializeInstrument());
            Assert.Null(manager.GetController());
        }

        /// <summary>The tool loads the instrument types only beside their licence files (none here): the controller
        /// named in the settings is chosen for the instrument found, yet the connect fails, and ShellViewModel shows
        /// "No Connection" (it showed "Ready" whenever a controller had been chosen).</summary>
        [Fact]
        public void WithoutTheInstrumentLicenceTheToolDoesNotConnect()
        {
            using (var instrument = new StandIn())
            {
                var tool = new Tool(licensed: false);
                var loaded = tool.Catalog.Catalogs.Select(c => c.ToString()).ToList();
                Assert.DoesNotContain(loaded, c => c.Contains("XfeInstruments"));
                Assert.Contains(loaded, c => c.Contains("ControllerXFe_8"));
                Assert.DoesNotContain(loaded, c => c.Contains("ControllerXFe_24"));
                InstrumentManager manager = tool.Manager(instrument.Port);
                Assert.False(manager.InitializeInstrument());
                Assert.NotNull(manager.GetController());
            }
        }

        /// <summary>Loads a firmware file as ShellViewModel's upload does; returns the firmware-load events in order and
        /// what InstrumentManager printed.</summary>
        private static List<LoadFirmwareChange> Upload(bool corrupt, out bool failed, out string printed)
        {
            var events = new List<LoadFirmwareChange>();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            string dir = Path.Combine(Path.GetTempPath(), "fwt-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            using (var instrument = new StandIn())
            {
                InstrumentManager manager = new Tool(licensed: true).Manager(instrument.Port);
                Assert.True(manager.InitializeInstrument());
                manager.EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(e => events.Add(new LoadFirmwareChange(e.Type, e.Board, e.Info)));
                Console.SetOut(output);
                try
                {
                    failed = manager.GetController().LoadFirmwareFile(Tool.Firmware(dir, corrupt), false);
                }
                finally
                {
                    Console.SetOut(console);
                }
                manager.Dispose();
            }
            Directory.Delete(dir, true);
            printed = output.ToString();
            return events;
        }

        /// <summary>The line count starts the progress bar (TotalLines), each line moves it (CurrentLine), and the
        /// completed load ends the tool with exit code 0.</summary>
        [Fact]
        public void TheUploadReportsItsProgressAndCompletion()
        {
            var events = Upload(false, out bool failed, out string printed);
            Assert.False(failed);
            Assert.Equal(LoadFirmwareChangeType.Count, events.First().Type);
            Assert.Equal(6, events.First().Info);
            Assert.Equal(Enumerable.Range(0, 6), events.Where(e => e.Type == LoadFirmwareChangeType.InProgress).Select(e => e.Info));
            Assert.Equal(LoadFirmwareChangeType.Completed, events.Last().Type);
            Assert.Contains("Starting Upload Please wait", printed);
            Assert.Contains("Upload completed.", printed);
        }

        /// <summary>A record the board refuses fails the upload: the error event (exit code 1) names the error.</summary>
        [Fact]
        public void ARefusedRecordFailsTheUpload()
        {
            var events = Upload(true, out bool failed, out string printed);
            Assert.True(failed);
            Assert.Equal(LoadFirmwareChangeType.Error, events.Last().Type);
            Assert.Equal(LoadFirmwareErrors.Unspecified, (LoadFirmwareErrors)events.Last().Info);
            Assert.Contains("Error : Unspecified", printed);
        }
    }
}
