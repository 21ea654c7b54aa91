using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Windows;
using System.IO;
using System.Reflection;
using XFE.Client.Domain;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Helpers;
using XFE.Presentation.Shell.Controller;
using TalnoZa;
using System.Threading;
using System.Windows.Input;
using XFE.Infrastructure;

namespace XFE.Presentation.Shell
{
    /// <summary>
    /// MEF-based Prism bootstrapper. Base Run calls CreateContainer, ConfigureAggregateCatalog and
    /// CreateShell before InitializeShell, so the catalog must be complete before the shell is
    /// resolved.
    /// </summary>
    public class ApplicationBootstrapper : MefBootstrapper
    {
        /// <summary>
        /// Any exception here is shown and swallowed, so startup continues even with a
        /// half-configured window.
        /// </summary>
        protected override void InitializeShell()
        {
            try
            {
                TraceHelper.WriteInfo("InitializeShell");

                // Base call runs first so the shell and its regions exist before the window is
                // shown.
                base.InitializeShell();

                //subscribe to application unhandled exception events
                Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
                
                //setup the main window
                Application.Current.MainWindow = (MainWindow)Shell;
                // Show comes before the kiosk or desktop settings, so those are applied to a
                // window that is already visible.
                Application.Current.MainWindow.Show();

                if (XfeSettings.IsKioskMode)
                {
                    TraceHelper.WriteInfo("Running in kiosk mode");
                    
                    Application.Current.MainWindow.WindowStyle = WindowStyle.None;
                    Application.Current.MainWindow.WindowState = WindowState.Maximized;

                    //Hide the mouse cursor
                    Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.None;
                    // Clearing the override lets the per-window Cursors.None take effect; a
                    // non-null override would win over it.
                    Mouse.OverrideCursor = null; // Required to hide the mouse when an App button is clicked

                    // Restart the virtual keyboard
                    Thread t0 = new Thread(new ThreadStart(delegate
                    {
                        // Kill before start so that only one keyboard process runs, even if one
                        // survived a previous session.
                        KeyboardHelper.KillKeyboard();
                        KeyboardHelper.StartKeyboard();
                    }));
                    // Runs off the UI thread so keyboard process handling never blocks the shell
                    // from appearing.
                    t0.Start();
                }
                else
                {
                    // Manual placement is needed for Left and Top to be honoured; otherwise WPF
                    // positions the window itself.
                    Application.Current.MainWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                    Application.Current.MainWindow.Left = 0;
                    Application.Current.MainWindow.Top = 0;
                    // Written as an error, not info, so the mode is recorded even when only errors
                    // are traced.
                    TraceHelper.WriteError("Running in desktop mode");
                }

            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
        }

        /// <summary>
        /// Get the text string for a specified asset.resw field 
        /// </summary>
        /// <param name="key">Key for asset.resw string</param>
        /// <returns>Text string for requested field</returns>
        public static string GetUIString(string key)
        {
            //Create LocExtension for requested field
            var locExtension = new WPFLocalizeExtension.Extensions.LocExtension("TalnoZa.Style:Strings:" + key);

            //Get text string for requested field
            String TextData;

            //If retrieval of text string fails, return place holder text
            if (!locExtension.ResolveLocalizedValue(out TextData))
            {
                // On a failed lookup the fallback contains the key, e.g. "Key:Title", so a missing
                // resource shows on screen rather than a blank.
                TextData = "Key:" + key;
            }

            return TextData;
        }

        #region Overrides of Bootstrapper

        /// <summary>
        /// Returns null if the export cannot be resolved; InitializeShell then casts Shell and
        /// fails inside its own catch.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            TraceHelper.WriteInfo("Create shell");

            // Fills this bootstrapper's imports from the host set up in CreateContainer.
            CompositionInitializer.SatisfyImports(this);
            FrameworkElement r = null;


            try
            {
                // The contract name must match the Export("TalnoZa") on MainWindow.
                r = Container.GetExportedValue<MainWindow>(@"TalnoZa");
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
            return r;
        }


        /// <summary>
        /// Startup protocol for loading core XFE libraries
        /// </summary>
        protected override void ConfigureAggregateCatalog()
        {
            try
            {
                TraceHelper.WriteDebug("Loading the catalog");

                base.ConfigureAggregateCatalog();

                // Add the core pieces
                AddCatalog<ApplicationBootstrapper>();
                // Catalogs are compared by ToString, so adding an assembly twice only logs a
                // warning.
                AddCatalog<XFE.Infrastructure.AppAndInstrumentLocator>();

                // Add the implementation of services before the services because the services will
                // look to the catalog to find their implementations
                AddCatalogFromPath(@"MiniImplementations");
                // Order matters: implementations are added before the services that look them up
                // in the catalog.
                AddCatalogFromPath(@"Services");
                // Instrument drivers load only when a matching licence file exists.
                AddCatalogFromPath(@"Instruments", true);
                AddCatalogFromPath(@"Tests");
                AddCatalogFromPath(@"DataQCTests");

                // controllerName is worked out, e.g. "Main" becomes "MainSim" in simulation mode,
                // and only the controller DLL with that name and ControllerBase are loaded.
                string controllerName = XfeSettings.ControllerName;
                if (XfeSettings.IsSimulationMode)
                {
                    if (!controllerName.Contains("Sim"))
                        controllerName = controllerName + "Sim";
                }
                // A missing folder throws XfeInstallationException; the catch below shows it and
                // skips the rest of the loading.
                AddCatalogFromPath(@"Controllers", false, controllerName);
                AddCatalogFromPath(@"Controllers", false, "ControllerBase");
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }

        }

        /// <summary>
        /// returns a catalog of Region Behaviors
        /// </summary>
        /// <returns>A catalog of exported region behaviors.</returns>
        /// <remarks>
        /// <para>Default Region Behaviors are added using the <see cref="IRegionBehaviorFactory.AddIfMissing"/> method
        /// to make them default unless the developer has explicitly set a specific region behaviors with the same key.</para>
        /// <para>If you wish to override how default region behaviors are configured, simply override this method
        /// and add the default behaviors with the appropriate configured classes.</para>
        /// </remarks>
        protected override IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            IRegionBehaviorFactory factory = base.ConfigureDefaultRegionBehaviors();
            TraceHelper.WriteInfo(@"Adding AutoPopulateExportedViewsBehavior to factory");
            // AddIfMissing keeps any behaviour already registered under this key.
            factory.AddIfMissing(@"AutoPopulateExportedViewsBehavior", typeof(AutoPopulateExportedViewsBehavior));
            return factory;
        }


        protected override IModuleCatalog CreateModuleCatalog()
        {
            return new ConfigurationModuleCatalog();
        }

        protected override CompositionContainer CreateContainer()
        {
            var container = base.CreateContainer();
            // Registers the container globally so CompositionInitializer.SatisfyImports in
            // CreateShell can use it.
            CompositionHost.Initialize(container);

            return container;
        }

        /// <summary>
        /// Adds the assembly that defines T, skipping it when a catalog with the same ToString is
        /// already present.
        /// </summary>
        private void AddCatalog<T>()
        {
            var catalog = new AssemblyCatalog(typeof(T).Assembly);
            if (!AggregateCatalog.Catalogs.Any(composablePartCatalog => composablePartCatalog.ToString() == catalog.ToString()))
            {
                TraceHelper.WriteInfo(@"Loading {0}", catalog);
                AggregateCatalog.Catalogs.Add(catalog);
            }
            else
            {
                TraceHelper.WriteWarning(@"Catalog already in collection - {0}", catalog);
            }
        }

        /// <summary>
        /// One catalog per line, each ended by CRLF; an empty string when there are none.
        /// </summary>
        public string GetCatalog()
        {
            string sList = "";
            foreach (ComposablePartCatalog cat in AggregateCatalog.Catalogs)
            {
                sList = sList + cat.ToString() + "\r\n";
            }
            return sList;
        }

        /// <summary>
        /// Loads all the assemblies in the directory
        /// </summary>
        /// <param name="assemblyPath">Directory to look in</param>
        /// <param name="checkLicense">Only add assembly if a license file</param>
        /// <param name="DLLName">Name of assembly to load</param>
        private void AddCatalogFromPath(string assemblyPath, bool checkLicense = false, string DLLName = "")
        {
            // Resolve the directory relative to the executing assembly; a missing directory is an exception
            assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + assemblyPath;

            // A missing folder stops the whole load, unlike a bad DLL, which only skips that file.
            if (!Directory.Exists(assemblyPath))
            {
                TraceHelper.WriteError(@"Catalog path not found: {0}", assemblyPath);
                throw new XfeInstallationException(assemblyPath);
            }

            // Get all DLLs in directory
            foreach (var file in Directory.GetFiles(assemblyPath, @"*.DLL"))
            {
                try
                {
                    // An empty DLLName loads every DLL; otherwise the name is compared without
                    // case or extension.
                    if ((DLLName.Length > 0) && (!String.Equals(Path.GetFileNameWithoutExtension(file).ToLower(), DLLName.ToLower())))
                    {
                        continue;
                    }
                    if (checkLicense)
                    {
                        string license = Path.GetFileName(file);
                        // Driver "Foo.dll" needs "Foo.lic" in LicenseDirectory, which must end
                        // with a separator because the strings are joined directly.
                        license = license.Replace(Path.GetExtension(file), ".lic");
                        license = XfeSettings.LicenseDirectory + license;
                        TraceHelper.WriteInfo("Checking for license file " + license);
                        if (!File.Exists(license))
                        {
                            TraceHelper.WriteInfo("license file not found " + license);
                            continue;
                        }
                    }
                    // Catalog of assemblies in the DLL
                    AssemblyCatalog catalog = new AssemblyCatalog(Assembly.LoadFrom(file));

                    // Duplicate check by ToString, same as AddCatalog.
                    if (
                        !AggregateCatalog.Catalogs.Any(
                            composablePartCatalog => composablePartCatalog.ToString() == catalog.ToString()))
                    {
                        TraceHelper.WriteInfo(@"Loading {0}", catalog);
                        AggregateCatalog.Catalogs.Add(catalog);
                    }
                    else
                    {
                        TraceHelper.WriteWarning(@"Catalog already in collection - {0}", catalog);
                    }
                }
                catch (Exception x)
                {
                    // A failing file is shown and skipped, and the remaining DLLs still load.
                    ExceptionHelper.ShowException(x);
                }
            }
        }

        /// <summary>
        /// Adds the specified module to the ModuleCatalog using its type name to set its ModuleName, and its assembly qualified name to set its Ref.
        /// Only used for testing at this point
        /// </summary>
        /// <typeparam name="T">The type of the module to </typeparam>
        private void AddCatalogAddModule<T>()
        {
            Type type = typeof(T);
            ModuleCatalog.AddModule(new ModuleInfo(type.Name, type.AssemblyQualifiedName)
            {
                Ref = @"file://_" + type.Name + @".dll"
            });
            TraceHelper.WriteInfo(@"Added module {0}", type.Name);
        }
        #endregion

        #region Private

        /// <summary>
        /// Logs unhandled exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // InvalidOperationException is logged and marked handled so the UI keeps running; any
            // other exception shuts the application down.
            if (e.Exception is InvalidOperationException)
            {
                TraceHelper.WriteError("Unhandled Invalid Operation Exception: going to log and continue");
                ExceptionHelper.HandleException(e.Exception);
                e.Handled = true;
            }
            else
            {
                //Log in all other scenarios
                ExceptionHelper.UnhandledExpection(e, false);
                Application.Current.Shutdown();
            }
        }
        #endregion

    }
}
