/*
 * Simulated barcode controller that hands two fixed literal strings, the configuration service and
 * the event aggregator to the simulation base, and adds no behaviour of its own.
 */
using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_96Sim
{
	public class ControllerBarcodeXFe_96Sim : ControllerBarcodeSimulationBase
	{
		public ControllerBarcodeXFe_96Sim(
			    IConfigurationService configurationService,
			    IEventAggregator eventAggregator)
			: base("V4545678901B", "W8018911014B**+473-6-980-4300F+231-2***000A***+450-1150V***+450-1150", configurationService,eventAggregator)
		{
		}
	}   
}
