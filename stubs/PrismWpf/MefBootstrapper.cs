// Stand-in for Prism 4's MEF bootstrapper (Microsoft.Practices.Prism.MefExtensions.MefBootstrapper), from which the WPF
// programs derive their ApplicationBootstrapper. Run goes through Prism's sequence: the module catalog, the aggregate
// catalog that the subclass fills, Prism's own event aggregator where no catalog exports one, the container over the
// catalog, the service locator exported from it and set, the default region behaviours, then the shell is created and,
// when there is one, initialized. Plain: no region manager, no module loading.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public abstract class MefBootstrapper : Bootstrapper
    {
        protected DependencyObject Shell { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        public override void Run(bool runWithDefaultConfiguration)
        {
            ModuleCatalog = CreateModuleCatalog();
            AggregateCatalog = CreateAggregateCatalog();
            ConfigureAggregateCatalog();
            if (runWithDefaultConfiguration)
                RegisterDefaultTypesIfMissing();
            Container = CreateContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            ConfigureDefaultRegionBehaviors();
            Shell = CreateShell();
            if (Shell != null)
                InitializeShell();
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        protected virtual AggregateCatalog CreateAggregateCatalog()
        {
            return new AggregateCatalog();
        }

        protected virtual void ConfigureAggregateCatalog()
        {
        }

        /// <summary>Adds Prism's event aggregator to the catalog when none of the loaded parts exports one.</summary>
        protected virtual void RegisterDefaultTypesIfMissing()
        {
            string contract = AttributedModelServices.GetContractName(typeof(IEventAggregator));
            if (!AggregateCatalog.Parts.Any(part => part.ExportDefinitions.Any(export => export.ContractName == contract)))
                AggregateCatalog.Catalogs.Add(new TypeCatalog(typeof(MefEventAggregator)));
        }

        protected virtual CompositionContainer CreateContainer()
        {
            return new CompositionContainer(AggregateCatalog);
        }

        protected virtual void ConfigureContainer()
        {
            Container.ComposeExportedValue<IServiceLocator>(new MefServiceLocatorAdapter(Container));
        }

        protected virtual void ConfigureServiceLocator()
        {
            IServiceLocator serviceLocator = Container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => serviceLocator);
        }

        /// <summary>Returns the container's behaviour factory, putting one into the container when no part exports it.</summary>
        protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            IRegionBehaviorFactory factory = Container.GetExportedValueOrDefault<IRegionBehaviorFactory>();
            if (factory == null)
            {
                factory = new RegionBehaviorFactory();
                Container.ComposeExportedValue(factory);
            }
            return factory;
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }
    }
}
