using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_8
{
    /// <summary>The XFe8's barcode reader on a 64-bit OS: the Windows 10 point-of-service scanner of the given model.</summary>
    public class ControllerBarcodeXFeWin10_8 : ControllerBarcodeBaseWin10
    {
        public ControllerBarcodeXFeWin10_8(IControllerMonitoring InstrMon, IConfigurationService configurationService, IEventAggregator eventAggregator, IXfePlateService plateService, string Model)
            : base(InstrMon, configurationService, eventAggregator, plateService, Model, false)
        {
        }
    }
}
