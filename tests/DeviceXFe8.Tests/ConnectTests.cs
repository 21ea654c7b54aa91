using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void XFe8FindsTheInstrumentConnectsAndReadsItsVersions()
        {
            using (var device = new DeviceHost())
            {
                Assert.True(device.Host.Controller.Connect(device.Host.Instrument));
                var versions = new XFeVersionInfo();
                device.Host.Controller.FillVersionInfo(versions);
                System.Console.WriteLine("{0} {1} {2} {3}", versions.MainBoard, versions.MainBoardBootBlock, versions.MotorBoard, versions.MotorBoardBootBlock);
            }
        }
    }
}
