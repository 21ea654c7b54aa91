using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace FirmwareLoader.Tests
{
    public class InstrumentManagerTests
    {
        static InstrumentManagerTests()
        {
            // FirmwareLoader.exe is found in out/ (Installation resolves it there), so its ModuleHandler scans out/.
            string unused = Installation.Out;
        }

        /// <summary>The model the instrument reports picks the controller and instrument type: the XFe8 gets
        /// ControllerXFe_8, the XFe24 ControllerXFe_24.</summary>
        [Theory]
        [InlineData(false, "ControllerXFe_8", InstrumentTypeID.xfe8)]
        [InlineData(true, "ControllerXFe_24", InstrumentTypeID.xfe24)]
        public void EachInstrumentGetsItsControllerAndType(bool xfe24, string controller, InstrumentTypeID device)
        {
            using (var instrument = new StandIn(xfe24))
            {
                var modules = new ModuleHandler();
                modules.InitializeModules();
                var manager = (InstrumentManager)modules.Host;
                manager.ConfigurationService.Set(ConfigurationSetting.INSTRUMENT_PORT, instrument.Port, "");
                Assert.True(manager.InitializeInstrument());
                Assert.Equal(controller, manager.GetController().GetType().Name);
                Assert.Equal(device, manager.myInstrument.Device);
                manager.Dispose();
            }
        }
    }
}
