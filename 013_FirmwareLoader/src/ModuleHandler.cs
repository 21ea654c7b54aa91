/*
 * Builds the MEF composition for the loader: it fills one aggregate catalog with the assemblies of
 * fixed framework types and with every DLL found in a set of folders beside the executing
 * assembly, then composes this object so its Host import is satisfied. The container is created
 * over the still-empty aggregate and registered as the global Prism service locator first, so
 * catalogs added afterwards are seen through it. Each assembly is added at most once, matched by
 * its display string. GetCatalog reports what was loaded, and Dispose releases the aggregate.
 */
using ControllerBase;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.MefExtensions;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure;

namespace FirmwareLoader
{
    [Export(typeof(IModuleHandler))]
    public class ModuleHandler : IModuleHandler, IDisposable
    {
        /// <summary>
        /// Filled by ComposeParts at the end of InitializeModules, which replaces the instance set
        /// in the constructor; Program casts it to InstrumentManager, so the composed export must
        /// be one.
        /// </summary>
        [Import(typeof(IHost))]
        public IHost Host { get; set; }

        /// <summary>
        /// Shared by every AddCatalog call and by the container; entries are only added, and all
        /// are disposed together.
        /// </summary>
        AggregateCatalog catalog = new AggregateCatalog();

        public ModuleHandler()
        {
            // Gives Host a value before composition, so it is non-null even if InitializeModules
            // is never called.
            Host = new InstrumentManager();
        }

        public void InitializeModules()
        {
            var container = new CompositionContainer(catalog);

            // Add Prism serviceLocator to the composition container
            AttributedModelServices.ComposeExportedValue(
                container, (Microsoft.Practices.ServiceLocation.IServiceLocator)new MefServiceLocatorAdapter(container));
            // Read back from the container so the locator provider returns the same adapter
            // instance that MEF exports.
            var serviceLocator = container.GetExportedValue<IServiceLocator>();

            // Set the Service Locator
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            // Framework assemblies go in first; when two of these types live in the same assembly,
            // the later call only logs a warning.
            AddCatalog<XfeAssay>();
            AddCatalog<Microsoft.Practices.Prism.Events.EventAggregator>();
            AddCatalog<Microsoft.Practices.Prism.MefExtensions.Events.MefEventAggregator>();
            AddCatalog<Microsoft.Practices.ServiceLocation.IServiceLocator>();
            AddCatalog<Microsoft.Practices.Prism.Bootstrapper>();
            AddCatalog<Microsoft.Practices.ServiceLocation.ActivationException>();

            AddCatalog<XFE.Infrastructure.AppAndInstrumentLocator>();


            // Folder scans run in this order; a missing folder throws and stops initialization, so
            // later folders, the InstrumentManager assembly and composition are all skipped.
            AddCatalogFromPath("Services");

            AddCatalogFromPath("Modules");

            AddCatalogFromPath("Instruments");
            AddCatalogFromPath("Controllers");
            AddCatalogFromPath("DataQCTests");
            AddCatalogFromPath("Tests");

            // Added last; if a scanned folder already supplied this assembly, it is only logged as
            // a duplicate.
            AddCatalog<InstrumentManager>();

            // Satisfies this object's imports, including Host, from everything gathered above.
            container.ComposeParts(this);
        }

        private void AddCatalog<T>()
        {
            AssemblyCatalog assm = new AssemblyCatalog(typeof(T).Assembly);
            // The duplicate test compares display strings, not references, since each call creates
            // a new AssemblyCatalog object.
            if (catalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == assm.ToString()) == false)
            {
                TraceHelper.WriteInfo("ModuleHandler.AddCatalog; Loading {0}", assm);
                catalog.Catalogs.Add(assm);
            }
            else
            {
                TraceHelper.WriteWarning("ModuleHandler.AddCatalog; Catalog already in collection - {0}", assm);
            }
        }

        /// <summary>
        /// Loads each *.dll directly inside the named folder, without descending into subfolders;
        /// for an executable in directory D, "Modules" becomes D\Modules.
        /// </summary>
        private void AddCatalogFromPath(string assemblyPath)
        {
            var drive = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            assemblyPath = drive + @"\" + assemblyPath;

            if (!Directory.Exists(assemblyPath))
            {
                TraceHelper.WriteError("ModuleHandler.AddCatalogFromPath; Catalog path not found: {0}", assemblyPath);
                throw new XFE.Infrastructure.Exceptions.XfeInstallationException(assemblyPath);
            }

            string[] files = Directory.GetFiles(assemblyPath, "*.dll");

            foreach (string file in files)
            {
                try
                {
                    // A file that fails to load or catalog is reported through ShowException and
                    // skipped; the remaining files still load.
                    AssemblyCatalog assm = new AssemblyCatalog(Assembly.LoadFrom(file));

                    if (catalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == assm.ToString()) == false)
                    {
                        TraceHelper.WriteInfo("ModuleHandler.AddCatalogFromPath; Loading {0}", assm);
                        catalog.Catalogs.Add(assm);
                    }
                    else
                    {
                        TraceHelper.WriteWarning("ModuleHandler.AddCatalogFromPath; Catalog already in collection - {0}", assm);
                    }
                }
                catch (Exception x)
                {
                    XFE.Infrastructure.Diagnostics.ExceptionHelper.ShowException(x);
                }
            }
        }

        public string GetCatalog()
        {
            // One catalog per line, each ended by CRLF; an empty aggregate gives an empty string.
            string s = "";
            foreach (var x in this.catalog.Catalogs)
            {
                s += x.ToString() + "\r\n";
            }
            return s;
        }


        #region IDisposable

        public void Dispose()
        {
             // The field is nulled after disposing, so any later call on this handler fails;
             // dispose only when finished.
             this.catalog.Dispose();
            this.catalog = null;
        }


        #endregion


    }

}
