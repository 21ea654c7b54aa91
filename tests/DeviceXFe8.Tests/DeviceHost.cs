using System;
using Controllers.Tests;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace DeviceXFe8.Tests
{
    /// <summary>The stand-in and a host holding the controller by name, configured with the port and the instrument's settings.</summary>
    public sealed class DeviceHost : IDisposable
    {
        public readonly StandIn Instrument;
        public readonly SimulatorHost Host;

        public DeviceHost(string controller = "ControllerXFe_8", InstrumentTypeID device = InstrumentTypeID.xfe8, string suffix = "8")
        {
            Instrument = new StandIn(device == InstrumentTypeID.xfe24);
            Host = new SimulatorHost(controller, device, settings => Configure(settings, suffix));
        }

        /// <summary>The port the controller tries first, and this instrument's calibrated settings: motor positions and
        /// currents, the optics' targets, the tray target.</summary>
        private void Configure(IConfigurationService settings, string suffix)
        {
            settings.Set(ConfigurationSetting.INSTRUMENT_PORT, Instrument.Port);
            settings.Set(ConfigurationSetting.SampleTrayTemperature, "37");
            foreach (string setting in ("XLoad=12000 XMeasure=6000 XCalibrate=6000 XBarcode=3000 ZLoad=6000 ZMeasure=13000 ZCalibrate=13000 " +
                "ZBarcode=2000 ZStrip=8000 ZInject=9000 ZWait=10000 ZTopMix=11000 ZBottomMix=13000 ZCalibrate2=12000 XStallCurrent=300 " +
                "ZStallCurrent=200 XOperationCurrent=600 ZOperationCurrent=500 AgitatorSpeed=2 AgitatorStrokeLength=500 DarkTarget=1000 " +
                "AutozeroMin=40000 AutozeroMax=50000 AutozeroDefault=45000 O2Target=8000 pHTarget=8000 MaximumLED=10000 " +
                "CalibrationValidityPercentage=10 CalibrationFinalValidityPercentage=10 NumCalibrationPoints=1").Split(' '))
                settings.Set(setting.Split('=')[0] + suffix, setting.Split('=')[1], "");
        }

        public void Dispose()
        {
            Host.Dispose();
            Instrument.Dispose();
        }
    }
}
