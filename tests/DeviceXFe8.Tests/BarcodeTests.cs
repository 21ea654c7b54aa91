using System;
using System.IO;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class BarcodeTests
    {
        /// <summary>The XFe8's reader claims the Windows 10 scanner (the stand-in's scanner file) and reads the plate label.</summary>
        [Fact]
        public void ReadsThePlateLabelThroughTheWindows10Scanner()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "plate=D4545678901B\n");
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", file);
            try
            {
                using (var device = new DeviceHost())
                {
                    Assert.True(device.Controller.Connect(device.Type));
                    Assert.Equal("D4545678901B", device.Controller.ControllerBarcode.ReadPlateBarcode());
                    Assert.Equal("D", device.Controller.ControllerBarcode.GetPlateType());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", null);
                File.Delete(file);
            }
        }
    }
}
