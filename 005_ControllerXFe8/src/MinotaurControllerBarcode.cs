using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace Controller.XFe_8
{
    /// <summary>The XFe8's barcode reader on a 32-bit OS: the SNAPI scanner of ControllerBarcodeBase.</summary>
    public class MinotaurControllerBarcode : ControllerBarcodeBase
    {
        public MinotaurControllerBarcode(IControllerMonitoring InstrMon, IConfigurationService configurationService, IEventAggregator eventAggregator)
            : base(InstrMon, configurationService, eventAggregator)
        {
        }
    }
}
