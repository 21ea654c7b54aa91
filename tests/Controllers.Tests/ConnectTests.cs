/*
 * Connects the simulator through SimulatorHost, as a host does, and checks what the connection
 * reports: simulation mode and descriptor, the serial number set in the configuration beforehand,
 * firmware revisions of the main board and both EO boards, the audit log lines, the barcode
 * reader, and both motor axes at home with their monitors in the matching status.
 */
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace Controllers.Tests
{
    /// <summary>Connecting the XFe96 simulator as a host does, and what it then reports.</summary>
    public class ConnectTests
    {
        [Fact]
        public void SimulatorConnectsWithoutAPortAndReportsItself()
        {
            using (var host = new SimulatorHost())
            {
                ((XfeConfigurationData)host.Settings.InstrumentConfigurationData).InstrumentManifest.serialNumber = "XF96-0042";
                Assert.True(host.Controller.Connect(host.Instrument));

                Assert.True(host.Controller.SimulationMode);
                Assert.Equal(InstrumentDescriptor.xfe96, host.Controller.Descriptor);
                var versions = new XFeVersionInfo();
                host.Controller.FillVersionInfo(versions);
                Assert.Equal("XF96-0042", versions.InstrumentSerial);
                Assert.Equal("0.71", versions.MainBoard);
                Assert.Equal(new[] { "0.71", "0.71" }, versions.EOBoards);
                // The audit line joins the serial, the main board and each EO board's firmware and
                // the success flag; every simulated board reports 0.71.
                Assert.Contains(host.AuditLog, e => e.StartsWith("CONNECT: Instrument Version:") && e.Contains("Serial: XF96-0042 Firmware: 0.71 EOBoard1 Firmware: 0.71 EOBoard2 Firmware: 0.71 Success = True"));

                // No point-of-service scanner here: the Win10 reader does not connect and the simulated reader reads instead.
                Assert.True(host.Controller.ControllerBarcode.SimulationMode);
                Assert.True(host.Controller.ControllerBarcode.Connected);
                Assert.Contains("CONNECT: BarcodeReader True", host.AuditLog);
                // Connecting homes both axes and reports them at home.
                Assert.Equal(MotorPosition.Home, host.Controller.ControllerMotor.XMotorPosition);
                Assert.Equal(MotorPosition.Home, host.Controller.ControllerMotor.ZMotorPosition);
                // The tray and probe monitors are only on the concrete XFeControllerBase, so the
                // interface is cast to read them.
                var controller = (ControllerBase.XFeControllerBase)host.Controller;
                Assert.Equal(DeviceStatusChangeEventType.XMotorStatus_AtHome, controller.XFETrayMonitor.Status);
                Assert.Equal(DeviceStatusChangeEventType.ZMotorStatus_AtHome, controller.XFEProbesMonitor.Status);
            }
        }
    }
}
