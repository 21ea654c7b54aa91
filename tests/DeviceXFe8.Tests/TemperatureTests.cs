using System;
using System.Threading;
using XFE.Infrastructure.Interfaces;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class TemperatureTests
    {
        /// <summary>The host's monitoring sets the tray target and heater and reads the tray temperature (the
        /// controller reads the board at most every 30 s); the tray warms toward the new target.</summary>
        [Fact]
        public void XFe8SetsTheTrayTargetAndReadsTheTrayWarming()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                DateTime connected = DateTime.Now;
                controller.SetTemperatureMonitoringInfo(true, true, 1.0, 30.0);
                controller.MonitorTemperature();
                Assert.Contains("heater=on setpoint=30.00C", device.Instrument.Operator("state"));
                Assert.Equal("30", device.Settings.Get<string>("SampleTrayTemperature"));

                Thread.Sleep(connected.AddSeconds(31) - DateTime.Now);
                double tray = controller.MonitorTemperature();
                Assert.InRange(tray, 25.5, 30.0);
                Assert.Equal(tray, controller.GetCurrentTrayTemperature());
            }
        }

        /// <summary>The XFe24 connects as the 24-well instrument and switches its environment heater; the
        /// environment target follows the tray target plus its offset.</summary>
        [Fact]
        public void XFe24ConnectsAndControlsItsHeaters()
        {
            using (var device = new DeviceHost("ControllerXFe_24", InstrumentTypeID.xfe24, "24"))
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                Assert.Equal(24, controller.ControllerCommunication.NumberOfWells);
                var temperature = controller.ControllerTemperature;
                temperature.SetSpecialProperty("EnvHeaterOffset", 1.5);
                temperature.TrayHeaterSetTemperature = 36.0;
                temperature.TrayHeaterStatus = true;
                temperature.SetSpecialProperty("EnvHeaterStatus", true);
                Assert.Equal(37.5, (double)temperature.GetSpecialProperty("EnvHeaterSetTemperature"), 3);
                Assert.True((bool)temperature.GetSpecialProperty("EnvHeaterStatus"));
                double plenum = (double)temperature.GetSpecialProperty("CurrentPlenumTemperature");
                Thread.Sleep(3000);
                Assert.True((double)temperature.GetSpecialProperty("CurrentPlenumTemperature") > plenum);
                Assert.False((bool)temperature.GetSpecialProperty("EnvOverTemp"));
            }
        }
    }
}
