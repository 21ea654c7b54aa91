using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class ConnectTests
    {
        /// <summary>The controller finds the instrument on the port the settings name, identifies the 8-well model by
        /// its EO part number, and reads the boards' firmware and boot-block revisions.</summary>
        [Fact]
        public void XFe8FindsTheInstrumentConnectsAndReadsItsVersions()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                Assert.Equal(InstrumentDescriptor.xfe8, controller.Descriptor);
                Assert.Equal(8, controller.ControllerCommunication.NumberOfWells);
                var versions = new XFeVersionInfo();
                controller.FillVersionInfo(versions);
                Assert.Equal(new[] { "0.52", "0.10", "0.31", "0.12" }, new[] { versions.MainBoard, versions.MainBoardBootBlock, versions.MotorBoard, versions.MotorBoardBootBlock });
                Assert.Equal(0.45, controller.ControllerCommunication.GetEOFirmwareRevision(XFE.Client.Domain.BoardAddress.EOBoard1), 3);
            }
        }
    }
}
