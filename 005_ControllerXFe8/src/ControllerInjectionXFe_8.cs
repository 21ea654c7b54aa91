using ControllerBase;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_8
{
    /// <summary>The XFe8's injection: its zero test reads the injection pressure sensor at rest (voltage channel 0).</summary>
    public class ControllerInjectionXFe_8 : ControllerInjectionBase
    {
        public ControllerInjectionXFe_8(IControllerMonitoring InstrMon, IConfigurationService configurationService)
            : base(InstrMon, configurationService)
        {
        }

        /// <summary>The pressure sensor's count with nothing pressurised; more than 75 fails the pre-run test.</summary>
        public int InjectionZeroTest()
        {
            return ((ControllerMonitoringBase)ControllerMonitoring).GetVoltageCount(0);
        }

        public override object GetSpecialProperty(string PropertyName)
        {
            if (PropertyName.ToLower() == "injectionzerotest")
                return InjectionZeroTest();
            return base.GetSpecialProperty(PropertyName);
        }
    }
}
