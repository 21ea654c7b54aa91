/*
 * Loads a cartridge onto the probes and strips it back to the tray through the controller,
 * checking the controller's results and the state the StandIn reports.
 */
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
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                // The operator command places a cartridge in the StandIn before loading.
                device.Instrument.Operator("cartridge in");
                // DoLoadCartridge returns false here while the recorded result is Success, so the
                // return value is not the success flag.
                Assert.False(controller.DoLoadCartridge(false, false, false, false, false));
                Assert.Equal(XFELoadCartridgeResultType.Success, controller.LastLoadCartridgeResult);
                Assert.True(controller.CartridgeDetected);
                Assert.Contains("cartridge=head", device.Instrument.Operator("state"));

                // Stripping likewise returns false with a Success result and leaves no cartridge
                // detected.
                Assert.False(controller.DoStripCartridge(false, false, false));
                Assert.Equal(XFEStripCartridgeResultType.Success, controller.LastStripCartridgeResult);
                Assert.False(controller.CartridgeDetected);
                Assert.Contains("cartridge=tray", device.Instrument.Operator("state"));
            }
        }
    }
}
