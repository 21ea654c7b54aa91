/*
 * Simulated injection controller that only forwards the monitoring controller and configuration
 * service to its simulation base, adding no behaviour or state.
 */
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain;

namespace Controller.XFe_96Sim
{
	public class ControllerInjectionXFe_96Sim : ControllerInjectionSimulationBase
	{
        public ControllerInjectionXFe_96Sim(
            IControllerMonitoring InstrMon, IConfigurationService configurationService)
 			: base(InstrMon,configurationService)
		{
		}
	}    
}
