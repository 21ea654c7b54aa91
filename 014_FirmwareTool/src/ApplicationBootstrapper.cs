/*
 * Prism MEF bootstrapper that builds the composition catalog and the main window. Run(string)
 * stores the command line and starts the base bootstrapping sequence once, guarded by a static
 * lock and a per-instance running flag. The base sequence then calls ConfigureAggregateCatalog,
 * CreateShell and InitializeShell in turn. The catalog holds the assemblies of four known types
 * plus DLLs from subfolders next to the executable. Instruments DLLs are admitted only when a
 * matching .lic file exists, and Controllers DLLs are limited to the configured controller and
 * ControllerBase. A catalog whose string form equals one already added is disposed instead of
 * added.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Windows;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Helpers;
using XFE.Presentation.Controls;
using System.IO;
using XFE.Infrastructure.Interfaces;
using System.ComponentModel.Composition.Primitives;
using System.Windows.Threading;

namespace FirmwareTool
{
    public class ApplicationBootstrapper : MefBootstrapper
    {
        /// <summary>
        /// Static, so calls to Run(string) from any instance are serialized.
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// First command-line argument or null, stored before the base run begins.
        /// </summary>
        string cmdLine;
        private bool _isRunning = false;


        /// <summary>
        /// Returns null if MainWindow cannot be composed; the error is shown and the application
        /// is shut down.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            TraceHelper.WriteInfo("Create shell");

            // Fills this bootstrapper's own imports before the shell is resolved from the
            // container.
            CompositionInitializer.SatisfyImports(this);
            DependencyObject shell = null;

            try
            {
                // Resolving MainWindow composes its whole import graph, so a missing or failing
                // part surfaces here as an exception.
                shell = Container.GetExportedValue<MainWindow>();

            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
                if (Application.Current != null)
                    Application.Current.Shutdown();
            }

            return shell;
        }

        protected override void InitializeShell()
        {
            try
            {
                TraceHelper.WriteInfo("InitializeShell");

                base.InitializeShell();

                // Subscribed only once the shell exists, so UI-thread exceptions raised earlier do
                // not reach this handler.
                Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

                // Must be explicitly set for Window closure to work properly
                Application.Current.MainWindow = (Window)Shell;

                Application.Current.MainWindow.Show();
            }
            catch (Exception e)
            {
                // Errors while showing the shell are displayed but not rethrown, so the base run
                // carries on.
                ExceptionHelper.ShowException(e);
            }
        }

        /// <summary>
        /// An InvalidOperationException on the UI thread is logged and marked handled, so the
        /// application keeps running. Any other exception is reported and the application shuts
        /// down.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception is InvalidOperationException)
            {
                TraceHelper.WriteError("Unhandled Invalid Operation Exception: going to log and continue");
                ExceptionHelper.HandleException(e.Exception);
                e.Handled = true;
            }

            else
            {
                ExceptionHelper.UnhandledExpection(e, false);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Forwards straight to the base run and does not pass through the once-only guard in
        /// Run(string).
        /// </summary>
        public override void Run(bool runWithDefaultConfiguration)
        {
            base.Run(runWithDefaultConfiguration);
        }


        public void Run(string cl)
        {
            lock (_lock)
            {
                // Only run once.
                if (!_isRunning)
                {
                    TraceHelper.WriteInfo("First Run!");
                    cmdLine = cl;
                    base.Run();
                }

                // Set after the first base.Run returns, so every later call skips bootstrapping.
                _isRunning = true;
            }
        }

        protected override void ConfigureAggregateCatalog()
        {
            try
            {
                TraceHelper.WriteDebug("Loading the catalog");
                base.ConfigureAggregateCatalog();

                // Adds the assemblies that contain these four types. If two of them live in the
                // same assembly, AddCatalog disposes the second catalog instead of adding it
                // twice.
                this.AddCatalog<ApplicationBootstrapper>();
                this.AddCatalog<ModuleBase>();
                this.AddCatalog<ResourceDictionaryManager>();
                this.AddCatalog<AppAndInstrumentLocator>();


                AddCatalogFromPath("Services");
                AddCatalogFromPath("Modules");
                AddCatalogFromPath("Instruments",true);
                AddCatalogFromPath("Views");
                
               
                // Example: ControllerName "ControllerXFe_96" in simulation mode becomes
                // "ControllerXFe_96Sim". A name that already contains "Sim" is left unchanged.
                string controllerName = XfeSettings.ControllerName;
                if (XfeSettings.IsSimulationMode && !controllerName.Contains("Sim"))
                    controllerName += "Sim";
                // From Controllers, only the DLL whose name matches the controller name
                // case-insensitively, plus ControllerBase, is loaded.
                AddCatalogFromPath("Controllers", false, controllerName);
                AddCatalogFromPath("Controllers", false, "ControllerBase");
                // Hooked after the initial catalogs are in place, so only later additions and
                // removals are logged.
                AggregateCatalog.Changed += AggregateCatalog_Changed;
            }
            catch (Exception e)
            {
                // A missing subfolder throws from AddCatalogFromPath and lands here, so the
                // folders after it in this method are not loaded.
                ExceptionHelper.ShowException(e);
            }
        }

        private void AggregateCatalog_Changed(object sender, ComposablePartCatalogChangeEventArgs e)
        {
            TraceHelper.WriteInfo("AggregateCatalog_Changed");

            TraceHelper.WriteInfo("Added");
            
            if (e.AddedDefinitions!= null)
            {
                foreach (ComposablePartDefinition cpd in e.AddedDefinitions)
                {
                    TraceHelper.WriteInfo("\t" + cpd);
                }
            }

            TraceHelper.WriteInfo("Removed");
            if (e.RemovedDefinitions != null)
            {
                foreach (ComposablePartDefinition cpd in e.RemovedDefinitions)
                {
                    TraceHelper.WriteInfo("\t" + cpd);
                }
            }
        }

        private void AddCatalog<T>()
        {
            var catalog = new AssemblyCatalog(typeof(T).Assembly);
            
            // Duplicates are detected by comparing the ToString forms of catalogs. An equal
            // catalog already present causes the new one to be disposed.
            if (!AggregateCatalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == catalog.ToString()))
            {
                TraceHelper.WriteInfo("Loading {0}", catalog);
                AggregateCatalog.Catalogs.Add(catalog);
            }
            else
            {
                TraceHelper.WriteWarning("Catalog already in collection - {0}", catalog);
                catalog.Dispose();
            }
        }

        private void AddCatalogFromPath(string assemblyPath, bool checkLicense = false, string DLLName = "")
        {
            // The folder name is resolved against the directory of the executing assembly, e.g.
            // "Services" becomes that directory plus "\Services".
            assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + assemblyPath;

            // A missing folder is treated as an installation error and thrown outside the per-file
            // try, so it aborts the whole scan.
            if (!Directory.Exists(assemblyPath))
            {
                TraceHelper.WriteError("Catalog path not found: {0}", assemblyPath);
                throw new XfeInstallationException(assemblyPath);
            }

            foreach (var file in Directory.GetFiles(assemblyPath, "*.dll"))
            {
                try
                {
                    //This is a hack but all the controllers are being loaded, we need the one specified
                    if ((DLLName.Length > 0) && (!Path.GetFileNameWithoutExtension(file).ToLower().Equals(DLLName.ToLower())))
                        continue;

                    
                    if(checkLicense)
                    {
                        //Check for licenses
                        string license = Path.GetFileName(file);
                        license = license.Replace(Path.GetExtension(file), ".lic");
                        // Example: Instruments\Foo.dll requires LicenseDirectory followed by
                        // "Foo.lic". LicenseDirectory is concatenated directly, so it has to end
                        // with a path separator.
                        license = XfeSettings.LicenseDirectory + license ;
                        TraceHelper.WriteInfo("Checking for license file " + license);
                        if ( !File.Exists( license ))
                        {
                            TraceHelper.WriteInfo("license file not found " + license);
                            // An unlicensed DLL is skipped silently apart from the trace; it is
                            // never loaded.
                            continue;
                        }

                    }
                    Assembly currentAssembly = Assembly.LoadFrom(file);

                    AssemblyCatalog catalog = new AssemblyCatalog(currentAssembly);


                    if (!AggregateCatalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == catalog.ToString()))
                    {
                        TraceHelper.WriteInfo("Loading {0}", catalog);
                        AggregateCatalog.Catalogs.Add(catalog);
                    }
                    else
                    {
                        TraceHelper.WriteWarning("Catalog already in collection - {0}", catalog);
                        catalog.Dispose();
                    }



                } catch (Exception e)
                {
                    // A failure loading one DLL is shown and the loop moves on to the next file.
                    ExceptionHelper.ShowException(e);
                }

            }
        }
    }
}
