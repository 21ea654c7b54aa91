using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain.Assay;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class MeasureTests
    {
        /// <summary>With a cartridge on the probes: dark offsets and LED powers found for the O2 wells, then one
        /// measurement tick whose corrected emissions sit at the LED target (8000 counts).</summary>
        [Fact]
        public void CalibratesTheOpticsAndMeasuresATick()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                device.Instrument.Operator("cartridge in");
                Assert.False(controller.DoLoadCartridge(false, false, false, false, false));
                var assay = (XfeAssay)device.Type.CreateAssay();
                controller.CurrentAssay = assay;
                var o2 = new List<string> { "O2" };
                controller.DoCalibration(o2, true, true, false, false, false, false, false, true, false, false);
                var leds = assay.AssayDataSet.AnalyteCalibrationsByAnalyteName["O2"].LedValues;
                Assert.All(leds, row => Assert.InRange(row[0], 1000, 10000));

                controller.DoMeasure(o2, 1);
                var tick = device.Ticks.Single().Data.GetTickData("O2");
                for (int well = 0; well < 8; well++)
                    Assert.InRange(tick.CorrectedEmission[well], 7200, 8800);
            }
        }
    }
}
