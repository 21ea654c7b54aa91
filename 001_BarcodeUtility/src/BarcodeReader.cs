using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace BarcodeUtility
{
    /// <summary>The scanner as the utility drives it: the controller library's barcode reader with no instrument
    /// behind it (no monitoring, so no error publishing and trace).</summary>
    public class BarcodeReader : ControllerBarcodeBase
    {
        public BarcodeReader(IConfigurationService configurationService)
            : base(null, configurationService, new EventAggregator())
        {
        }
    }
}
