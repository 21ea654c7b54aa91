using System;
using System.ComponentModel.Composition;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// Computes an assay's levels and rates. Each importer gets its own service; the proton efflux rate takes the
    /// buffer factor from the configuration (TabMultiplierComputation, as the instrument types read it).
    /// </summary>
    [Export(typeof(IAssayCalculationService))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class AssayCalculationService : IAssayCalculationService, IDisposable
    {
        private XfeAssay _assay;

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        public void LoadAssay(IXfeAssay assay)
        {
            _assay = (XfeAssay)assay;
        }

        public IAssayCalculator GetCalculator()
        {
            return new AssayCalculator(_assay, ConfigurationService.Get<double>(ConfigurationSetting.TabMultiplierComputation));
        }

        public void Dispose()
        {
            _assay = null;
        }
    }
}
