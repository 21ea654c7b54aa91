/*
 * Builds the application's MEF composition: one aggregate catalog is wrapped by a container, which
 * is also published as the global service locator. InitializeModules fills the catalog with the
 * assemblies of known types and with the DLLs in fixed subfolders beside the executing assembly,
 * then fills this object's own imports. Both adding helpers skip a catalog whose ToString text
 * matches one already present.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using TorviNia;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;


namespace TorviNia
{
    [Export(typeof (IModuleHandler))]
    public class ModuleHandler : IModuleHandler, IDisposable
    {
        /// <summary>
        /// Shared by every method. The container built in InitializeModules follows changes to this
        /// catalog, so catalogs added after the container exists still reach it.
        /// </summary>
        private AggregateCatalog catalog = new AggregateCatalog();

        [Import(typeof (IHost))]
        public IHost Host { get; set; }

        [Import]
        protected IEventAggregator EventAggregator { get; set; }

        public void InitializeModules()
        {
            var container = new CompositionContainer(catalog);
            container.ComposeExportedValue<IServiceLocator>(new MefServiceLocatorAdapter(container));
            var catalogServiceLocator = container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => catalogServiceLocator);

            AddCatalog<XfeAssay>();
            AddCatalog<EventAggregator>();
            AddCatalog<MefEventAggregator>();
            AddCatalog<IServiceLocator>();
            AddCatalog<Bootstrapper>();
            AddCatalog<ActivationException>();
            AddCatalog<AppAndInstrumentLocator>();
            // If a folder is missing, this call throws, and the remaining loads and the final
            // composition do not run.
            AddCatalogFromPath("Services");
            AddCatalogFromPath("Instruments");
            AddCatalogFromPath("Controllers");
            AddCatalogFromPath("DataQCTests");
            AddCatalogFromPath("Tests");
            AddCatalog<MainWindow>();

            // This runs last so that the Host and EventAggregator imports are filled from the
            // complete catalog.
            container.ComposeParts(this);
        }

        private void AddCatalog<T>()
        {
            var assm = new AssemblyCatalog(typeof (T).Assembly);
            // Two types from the same assembly produce matching text, so the second call only logs
            // a warning.
            var result = catalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == assm.ToString());
            if (!result)
            {
                TraceHelper.WriteInfo("ModuleHandler.AddCatalog; Loading {0}", assm);
                catalog.Catalogs.Add(assm);
            }
            else
            {
                TraceHelper.WriteWarning("ModuleHandler.AddCatalog; Catalog already in collection - {0}", assm);
            }
        }

        private void AddCatalogFromPath(string assemblyPath, string DLLName = "")
        {
            // The relative name is placed under the executing assembly's folder, so "Tests"
            // becomes that folder followed by \Tests.
            assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + assemblyPath;
            if (!Directory.Exists(assemblyPath))
            {
                TraceHelper.WriteError("ModuleHandler.AddCatalogFromPath; Catalog path not found: {0}", assemblyPath);
                throw new XfeInstallationException(assemblyPath);
            }
            var assemblyFiles = Directory.GetFiles(assemblyPath, "*.dll");
            foreach (var fileName in assemblyFiles)
            {
                try
                {
                    // A non-empty DLLName keeps only the file whose name, without extension,
                    // matches it case-insensitively. The default empty string loads every DLL.
                    if (DLLName.Length > 0)
                        if (!Path.GetFileNameWithoutExtension(fileName).ToLower().Equals(DLLName.ToLower()))
                            continue;
                    var assm = Assembly.LoadFrom(fileName);
                    string tVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(assm.Location).ProductVersion;
                    TraceHelper.WriteInfo("ModuleHandler.AddCatalogFromPath; {0} {1}", fileName, tVersion);
                    var _assm = new AssemblyCatalog(assm);
                    var result = catalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == _assm.ToString());
                    if (!result)
                    {
                        TraceHelper.WriteInfo("ModuleHandler.AddCatalogFromPath; Loading {0}", _assm);
                        catalog.Catalogs.Add(_assm);
                    }
                    else
                    {
                        TraceHelper.WriteWarning("ModuleHandler.AddCatalogFromPath; Catalog already in collection - {0}", _assm);
                    }
                }
                catch (Exception ex)
                {
                    // A file that fails to load is reported and skipped, and the rest of the
                    // folder still loads.
                    ExceptionHelper.ShowException(ex);
                }
            }
        }

        public string GetCatalog()
        {
            string s = "";

            foreach (var ac in catalog.Catalogs)
            {
                // Each catalog becomes one line ending in CRLF. With no catalogs the result is an
                // empty string.
                s += ac.ToString() + "\r\n";
            }

            return s;
        }

        public void Dispose()
        {
            catalog.Dispose();
            // After this, any method that uses the catalog meets null, so Dispose must come after
            // all other calls.
            catalog = null;
        }
    }
}
