/*
 * Tests the reader's connect, run, abort, temperature, tray and disconnect operations, each
 * building a fresh Host inside Host.Run and asserting on the events it records and the dialogs it
 * collects. Each list returned by Record is created before the action whose events it should hold.
 * Runs finish on their own, so tests pass Host.Until a condition, usually that the runner's last
 * event is Idle, before asserting. Results are checked through recorded event sequences, the
 * exported mask text and the files written under host.Folder.
 */
using System.IO;
using System.Linq;
using XFE.Infrastructure.Events.Cyclone;
using XFE.Infrastructure.Exceptions;
using Xunit;
using S = XFE.Infrastructure.Events.Cyclone.ProtocolRunnerStatusType;

namespace PlateReaderGen5.Tests
{
    /// <summary>The plate reader's jobs through the plug-in (Gen5PlateReader as MEF composes it) over the Gen5 stand-in.</summary>
    public class PlateReaderTests
    {
        [Fact]
        public void ConnectReachesTheReader()
        {
            Host.Run(() =>
            {
                var host = new Host();
                host.Reader.Connect();
                Assert.Equal(PlateReaderStatusEventType.Available, host.Reader.GetStatus());
                // A successful connect must raise no dialog at all.
                Assert.Empty(host.Dialogs);
            });
        }

        [Fact]
        public void ConnectWithoutTheGen5ProgramSaysItIsNotInstalled()
        {
            Host.Run(() =>
            {
                var host = new Host(installed: false);
                // A missing program fails in two ways at once: the exception carries this exact
                // message, and one dialog is shown whose text begins as checked below.
                var e = Assert.Throws<CycloneApplicationException>(() => host.Reader.Connect());
                Assert.Equal("Gen5 not Installed", e.Message);
                Assert.StartsWith("Gen5 is not installed", host.Dialogs.Single());
            });
        }

        [Fact]
        public void RunReadsTheListedWellsAndExportsTheirMask()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var runner = host.Record<ProtocolRunnerEvent, ProtocolRunnerEventArgs>();
                var plate = host.Record<PlateReadStatusEvent, PlateReadStatusEventArgs>();
                var reads = host.Record<PlateReadMonitorStatusUpdate, PlateReadMonitorEventArgs>();
                var masks = host.Record<MaskImageReceivedEvent, MaskImageReceivedEventArgs>();
                host.Reader.Connect();
                // Only two of the six wells of the 2x3 plate are listed, so the mask must hold
                // those two and no others.
                host.Reader.Run(host.Protocol("Plate=2x3\nExport=Mask"), new[] { "A1", "B3" });
                Host.Until(() => runner.LastOrDefault()?.EventType == S.Idle);

                // Distinct keeps each status's first appearance, so repeated Busy events collapse
                // and the order checked is Running, Busy, Complete, Idle.
                Assert.Equal(new[] { S.Running, S.Busy, S.Complete, S.Idle }, runner.Select(r => r.EventType).Distinct().ToArray());
                Assert.Contains(plate, p => p.ReadStatus == PlateReadStatus.Complete);
                Assert.Contains(reads, r => !r.Reading && r.ErrorCount == 0);
                // The mask text has one line per well, with the well name before the first tab, so
                // lines beginning "A1\t" and "B3\t" give ["A1", "B3"].
                Assert.Equal(new[] { "A1", "B3" }, masks.Single().MaskImageData.Split('\n').Select(l => l.Split('\t')[0]));
                // Exactly one experiment file whose name begins with "Assay_" must be written into
                // host.Folder.
                Assert.Single(Directory.GetFiles(host.Folder, "Assay_*.xpt"));
            });
        }

        [Fact]
        public void RunWithoutAWellListReadsTheWholePlate()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var runner = host.Record<ProtocolRunnerEvent, ProtocolRunnerEventArgs>();
                var masks = host.Record<MaskImageReceivedEvent, MaskImageReceivedEventArgs>();
                host.Reader.Connect();
                host.Reader.Run(host.Protocol("Plate=2x3\nExport=Mask"));
                Host.Until(() => runner.LastOrDefault()?.EventType == S.Idle);

                Assert.Contains(runner, r => r.EventType == S.Complete);
                // With no list, every well of the 2x3 plate appears, row by row: A1 to A3, then B1
                // to B3.
                Assert.Equal(new[] { "A1", "A2", "A3", "B1", "B2", "B3" }, masks.Single().MaskImageData.Split('\n').Select(l => l.Split('\t')[0]));
            });
        }

        [Fact]
        public void TheExperimentIsSavedBesideAProtocolInAFolderOfItsName()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var runner = host.Record<ProtocolRunnerEvent, ProtocolRunnerEventArgs>();
                // The protocol lives in a folder named after it, and the experiment is expected in
                // that same folder rather than in host.Folder.
                string folder = Directory.CreateDirectory(Path.Combine(host.Folder, "Assay")).FullName;
                var protocol = new ProtocolFile { FilePath = Path.Combine(folder, "Assay.prt"), Name = "Assay", IsFluorescent = true };
                File.WriteAllText(protocol.FilePath, "Plate=1x2");
                host.Reader.Connect();
                host.Reader.Run(protocol);
                Host.Until(() => runner.LastOrDefault()?.EventType == S.Idle);

                Assert.Contains(runner, r => r.EventType == S.Complete);
                Assert.Single(Directory.GetFiles(folder, "Assay_*.xpt"));
            });
        }

        [Fact]
        public void StatusAndTemperatureMonitorsReportTheIncubator()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var status = host.Record<PlateReaderStatusUpdate, PlateReaderStatusEventArgs>();
                var temperature = host.Record<TemperatureReadingEvent, TemperatureReadingEventArgs>();
                host.Reader.Connect();
                host.Reader.SetTemp(37);
                // The set point reads back at once, while actual readings arrive later, hence the
                // wait for the first temperature event.
                Assert.Equal(37, host.Reader.GetTempSetPoint());
                Host.Until(() => temperature.Any());

                Assert.Contains(status, s => s.Status == PlateReaderStatusEventType.HeaterOnNotAtSpeed);
                Assert.Equal(TemperatureStatus.Heating, temperature.First().Status);
                // The first reading must lie between 26 and 36, below the 37 set point, which
                // matches the Heating status.
                Assert.InRange(temperature.First().CurrentTemp, 26, 36);
                host.Reader.TurnHeaterOff();
                // Turning the heater off brings the status back to Available.
                Assert.Equal(PlateReaderStatusEventType.Available, host.Reader.GetStatus());
            });
        }

        [Fact]
        public void DisconnectStopsTheStatusPolling()
        {
            Host.Run(() =>
            {
                var host = new Host();
                host.Reader.Connect();
                host.Reader.Disconnect();
                // Recording starts only after Disconnect, so any update during the 6000 ms wait
                // would have to come from polling that is still running.
                var status = host.Record<PlateReaderStatusUpdate, PlateReaderStatusEventArgs>();
                System.Threading.Thread.Sleep(6000);
                Assert.Empty(status);
            });
        }

        [Fact]
        public void TrayMovesAreReportedAndAFailedMoveIsNotDetected()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var tray = host.Record<TrayStatusChange, TrayMoveEventArgs>();
                host.Reader.Connect();
                host.Reader.OpenTray();
                // An empty plate type is the move that fails: it yields TrayMoving then
                // TrayNotDetected, and the following CloseTray still reaches TrayIn.
                host.Reader.CloseTrayPlateType("");
                host.Reader.CloseTray();

                Assert.Equal(new[] { TrayStatus.TrayMoving, TrayStatus.TrayOut, TrayStatus.TrayMoving, TrayStatus.TrayNotDetected,
                    TrayStatus.TrayMoving, TrayStatus.TrayIn }, tray.Select(t => t.Status).ToArray());
            });
        }

        [Fact]
        public void AbortEndsTheReadWithoutAMask()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var runner = host.Record<ProtocolRunnerEvent, ProtocolRunnerEventArgs>();
                var masks = host.Record<MaskImageReceivedEvent, MaskImageReceivedEventArgs>();
                host.Reader.Connect();
                // The abort is sent only once Busy has been seen, so it interrupts a read already
                // in progress.
                host.Reader.Run(host.Protocol("Export=Mask"), null);
                Host.Until(() => runner.Any(r => r.EventType == S.Busy));
                host.Reader.AbortRead();
                Host.Until(() => runner.LastOrDefault()?.EventType == S.Idle);

                // An aborted read must end in Aborted with no Complete and no mask export.
                Assert.Contains(runner, r => r.EventType == S.Aborted);
                Assert.DoesNotContain(runner, r => r.EventType == S.Complete);
                Assert.Empty(masks);
            });
        }

        [Fact]
        public void ARunAfterAFailedStartCompletes()
        {
            Host.Run(() =>
            {
                var host = new Host();
                var runner = host.Record<ProtocolRunnerEvent, ProtocolRunnerEventArgs>();
                host.Reader.Connect();
                // Text that is not a protocol makes the start fail, and the error reaches a dialog
                // rather than an exception.
                host.Reader.Run(host.Protocol("not a protocol"));
                Host.Until(() => host.Dialogs.Any());
                Assert.StartsWith("Error: Error while starting imaging protocol.", host.Dialogs.Single());

                // A second, valid run on the same reader must still reach Complete after the
                // failed start.
                host.Reader.Run(host.Protocol("Plate=1x2"));
                Host.Until(() => runner.Any(r => r.EventType == S.Complete));
            });
        }
    }
}
