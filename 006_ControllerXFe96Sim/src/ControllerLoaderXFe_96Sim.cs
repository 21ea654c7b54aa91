/*
 * Simulated loader controller that hands the monitoring controller and event aggregator to its
 * simulation base; all loader behaviour comes from that base, as nothing is added here.
 */
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using Xfe.Instrument.Controller.Exceptions;

namespace Controller.XFe_96Sim
{
	public class ControllerLoaderXFe_96Sim : ControllerLoaderSimulationBase
	{
        public ControllerLoaderXFe_96Sim(
            IControllerMonitoring InstrMon, IEventAggregator eventAggregator)
 			: base(InstrMon, eventAggregator)
		{            
		}
	}
}
