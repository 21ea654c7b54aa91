/*
 * Specialises the Win10 barcode controller base for this model by forwarding every injected
 * service and the model name unchanged, with a fixed false as the final base argument.
 */
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_96Sim
{
	public class ControllerBarcodeXFeWin10_96 : ControllerBarcodeBaseWin10
	{
		public ControllerBarcodeXFeWin10_96(IControllerMonitoring InstrMon, IConfigurationService configurationService, IEventAggregator eventAggregator, IXfePlateService plateService, string Model)
			: base(InstrMon, configurationService, eventAggregator, plateService, Model,false)
		{
		}
	}
}
