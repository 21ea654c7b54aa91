using XFE.Infrastructure.Instrument.Controller;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class CartridgeTests
    {
        [Fact]
        public void CartridgeIsLoadedOntoTheProbesAndStrippedBackOntoTheTray()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Host.Controller;
                Assert.True(controller.Connect(device.Host.Instrument));
                device.Instrument.Operator("cartridge in");
                Assert.False(controller.DoLoadCartridge(false, false, false, false, false));
                System.Console.WriteLine(controller.LastLoadCartridgeResult + " " + device.Instrument.Operator("state"));
                Assert.Equal(XFELoadCartridgeResultType.Success, controller.LastLoadCartridgeResult);
                Assert.True(controller.CartridgeDetected);
                Assert.Contains("cartridge=head", device.Instrument.Operator("state"));

                Assert.False(controller.DoStripCartridge(false, false, false));
                System.Console.WriteLine(controller.LastStripCartridgeResult + " " + device.Instrument.Operator("state"));
                Assert.Equal(XFEStripCartridgeResultType.Success, controller.LastStripCartridgeResult);
                Assert.False(controller.CartridgeDetected);
                Assert.Contains("cartridge=tray", device.Instrument.Operator("state"));
            }
        }
    }
}
