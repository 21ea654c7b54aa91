using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Interfaces.Services;

namespace FirmwareTool.Tests
{
    /// <summary>
    /// FirmwareTool composed as its ApplicationBootstrapper composes it, from out/ (FirmwareTool.exe beside its plug-in
    /// folders): the bootstrapper's own ConfigureAggregateCatalog builds the catalog, Prism's event aggregator is added
    /// and the service locator set over the container. Of the tool's own assembly only InstrumentManager goes in: the
    /// rest are WPF types (App, MainWindow), which Mono cannot load. The tool loads an instrument type only beside its
    /// licence file, and the tests ship none.
    /// (Internal: the test discovery does not look into it, so FirmwareTool.exe is first loaded by a test, once
    /// ToolTests has Installation resolve it in out/.)
    /// </summary>
    internal sealed class Tool
    {
        public readonly AggregateCatalog Catalog = new AggregateCatalog();

        public Tool()
        {
            var bootstrapper = new ApplicationBootstrapper();
            typeof(MefBootstrapper).GetProperty("AggregateCatalog", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bootstrapper, Catalog);
            typeof(ApplicationBootstrapper).GetMethod("ConfigureAggregateCatalog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bootstrapper, null);
            var composed = new AggregateCatalog(Catalog.Catalogs.Where(c => !(c is AssemblyCatalog a && a.Assembly == typeof(InstrumentManager).Assembly)));
            composed.Catalogs.Add(new TypeCatalog(typeof(InstrumentManager), typeof(MefEventAggregator)));
            var locator = new MefServiceLocatorAdapter(new CompositionContainer(composed));
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>The tool's InstrumentManager, the instrument's port in its settings (as the last one that worked).</summary>
        public InstrumentManager Manager(string port)
        {
            var manager = ServiceLocator.Current.GetInstance<InstrumentManager>();
            manager.ConfigurationService.Set(ConfigurationSetting.INSTRUMENT_PORT, port, "");
            return manager;
        }
    }
}
