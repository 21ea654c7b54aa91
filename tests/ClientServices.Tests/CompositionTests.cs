/*
 * Builds a MEF catalog like the module handler's, then checks the service proxy part against it.
 * The catalog is the anchor types' assemblies plus every DLL in six plug-in folders under out/.
 * Each proxy import is matched against the catalog's exports. Only three contracts may go
 * unmatched, because other parts supply them. The container is built and the proxy resolved only
 * when no import is unmatched. The test needs out/ to hold the built hosts and plug-ins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using ControllerBase.Services;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class CompositionTests
    {
        /// <summary>
        /// Three folders up from the test binaries' base directory, then out/, made absolute so the
        /// existence checks and LoadFrom paths don't depend on the working directory.
        /// </summary>
        private static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        /// <summary>The catalog FirmwareLoader's ModuleHandler builds: the framework's assemblies and every DLL of the plug-in folders.</summary>
        private static AggregateCatalog ModuleHandlerCatalog()
        {
            // The hosts run from out/, where the plug-ins' shared assemblies are found.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Only the simple name is used, so any out/ DLL with that name is loaded whatever
                // version or culture was requested; returning null leaves the assembly for other
                // resolvers.
                string file = Path.Combine(Out, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            var catalog = new AggregateCatalog();
            // Each anchor type only stands for the assembly that defines it.
            foreach (Type anchor in new[] { typeof(XfeAssay), typeof(Microsoft.Practices.Prism.Events.EventAggregator),
                         typeof(Microsoft.Practices.Prism.MefExtensions.Events.MefEventAggregator), typeof(Microsoft.Practices.ServiceLocation.IServiceLocator) })
            {
                // Two anchors can share one assembly; adding it twice would duplicate its parts,
                // and the Single lookup of the proxy would then throw.
                if (!catalog.Catalogs.OfType<AssemblyCatalog>().Any(c => c.Assembly == anchor.Assembly))
                    catalog.Catalogs.Add(new AssemblyCatalog(anchor.Assembly));
            }
            foreach (string folder in new[] { "Services", "Modules", "Instruments", "Controllers", "DataQCTests", "Tests" })
            {
                // The folder name is the failure message, so a missing build output is reported by
                // name instead of as an exception from GetFiles.
                Assert.True(Directory.Exists(Path.Combine(Out, folder)), folder);
                // Only the folder's top level is searched, and each DLL is loaded by path.
                foreach (string file in Directory.GetFiles(Path.Combine(Out, folder), "*.dll"))
                    catalog.Catalogs.Add(new AssemblyCatalog(Assembly.LoadFrom(file)));
            }
            return catalog;
        }

        /// <summary>
        /// Every import of the service proxy finds its export in out/, but those of other parts: the
        /// application locator (037 and 035), the diagnostic test provider (029) and the data-QC provider (008). When
        /// they are there, the proxy composes.
        /// </summary>
        [Fact]
        public void TheServiceProxyFindsItsImportsInOut()
        {
            // Contract names of the locator, test provider and data-QC provider, the imports
            // allowed to have no export in out/.
            var elsewhere = new[] { typeof(IAppAndInstrumentLocator), typeof(ITestServiceProvider), typeof(IDataQCTestServiceProviderInterface) }
                .Select(AttributedModelServices.GetContractName).ToList();
            AggregateCatalog catalog = ModuleHandlerCatalog();
            // Exactly one part in the catalog must export the proxy contract; none or two fail
            // here.
            ComposablePartDefinition proxy = catalog.Parts.Single(p => p.ExportDefinitions.Any(e => e.ContractName == AttributedModelServices.GetContractName(typeof(IXFEServiceProxy))));
            List<string> imports = proxy.ImportDefinitions.Select(i => i.ContractName).ToList();
            // The proxy declares 15 imports; adding or removing one on the proxy changes this
            // count.
            Assert.Equal(15, imports.Count);
            // An import counts as missing when no part in the catalog exports its contract name.
            List<string> missing = imports.Where(contract => !catalog.Parts.Any(p => p.ExportDefinitions.Any(e => e.ContractName == contract))).ToList();
            // Except drops the three tolerated contracts, so anything still left is an export out/
            // should have had.
            Assert.Empty(missing.Except(elsewhere));

            // With any import unmatched, the container could not satisfy the proxy, so composition
            // is only tried once all exports are present.
            if (missing.Count == 0)
            {
                var container = new CompositionContainer(catalog);
                // IsType checks the exact type, not a subclass.
                Assert.IsType<XFEServiceProxy>(container.GetExportedValue<IXFEServiceProxy>());
            }
        }
    }
}
