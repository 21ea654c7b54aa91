// Stand-in for Prism 4's MEF extensions (Microsoft.Practices.Prism.MefExtensions): the shared event aggregator
// export and the service locator over a MEF container.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace Microsoft.Practices.Prism.MefExtensions.Events
{
    [Export(typeof(IEventAggregator))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MefEventAggregator : EventAggregator
    {
    }
}

namespace Microsoft.Practices.Prism.MefExtensions
{
    /// <summary>Resolves services from a MEF container.</summary>
    public class MefServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly CompositionContainer compositionContainer;

        public MefServiceLocatorAdapter(CompositionContainer compositionContainer)
        {
            this.compositionContainer = compositionContainer;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            var exports = compositionContainer.GetExports(serviceType, null, key ?? AttributedModelServices.GetContractName(serviceType)).ToList();
            // With several exports for the service this stub returns the first, unlike Prism's
            // adapter, which takes the single export and so throws.
            if (exports.Count > 0)
                return exports.First().Value;
            throw new ActivationException(string.Format("No export found for {0}", serviceType.FullName));
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return compositionContainer.GetExports(serviceType, null, AttributedModelServices.GetContractName(serviceType)).Select(e => e.Value).ToList();
        }
    }
}
