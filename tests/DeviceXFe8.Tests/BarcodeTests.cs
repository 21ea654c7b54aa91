using Xunit;

namespace DeviceXFe8.Tests
{
    public class BarcodeTests
    {
        /// <summary>The XFe8's reader claims the Windows 10 scanner (the stand-in's scanner file) and reads the plate label.</summary>
        [Fact]
        public void ReadsThePlateLabelThroughTheWindows10Scanner()
        {
            using (new ScannerFile("plate=D4545678901B"))
            using (var device = new DeviceHost())
            {
                Assert.True(device.Controller.Connect(device.Type));
                Assert.Equal("D4545678901B", device.Controller.ControllerBarcode.ReadPlateBarcode());
                Assert.Equal("D", device.Controller.ControllerBarcode.GetPlateType());
            }
        }
    }
}
