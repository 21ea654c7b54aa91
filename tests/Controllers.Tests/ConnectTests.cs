using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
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
                System.Console.WriteLine("{0} {1} {2}", versions.MainBoard, string.Join(",", versions.EOBoards), versions.InstrumentSerial);
                Assert.Equal("XF96-0042", versions.InstrumentSerial);
                foreach (var e in host.AuditLog) System.Console.WriteLine(e);
            }
        }
    }
}
