/*
 * Starts and stops the WPF application around a MEF-based bootstrapper. On startup it hides the
 * keyboard and logs a banner. It then hooks process-wide exception handlers and applies the
 * configured culture. Next it logs the build time, runs ApplicationBootstrapper, refuses to
 * continue alongside a running TorviNia process, and registers two export packages. Everything
 * after booty.Run() resolves services through ServiceLocator.Current, so that call must come
 * first. On exit it stops the keyboard, closes the instrument controller and shows the taskbar
 * again.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Microsoft.Practices.ServiceLocation;
using WPFLocalizeExtension.Engine;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Update;
using XFE.Presentation.Shell;

namespace TalnoZa
{
    public partial class App : Application
    {
        private const string Unique = "F402A506-6759-4E5E-B86C-896F9233A7E9";

        /// <summary>
        /// Holds the bootstrapper created in OnStartup; it is null until startup reaches that
        /// point.
        /// </summary>
        public ApplicationBootstrapper booty;

        public SystemStatusChangeEventType SystemStatus { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                KeyboardHelper.HideKeyboard();

                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("**************   Application Startup   ********************************");
                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("***********************************************************************");

                // These are registered before culture setup and the bootstrapper, so failures on
                // other threads and faulted tasks that are never observed during startup are
                // logged too, not just exceptions caught by the try block.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

                InializeCulture();

                // GetEntryAssembly can return null when the code is not started from a managed
                // executable, hence the fallback to the calling assembly.
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).Location);
                DateTime buildTime = File.GetLastWriteTime(versionInfo.FileName);
                // The parts are written without zero padding: a file last written on 5 March at
                // 14:07 logs as "35_14_7".
                TraceHelper.WriteInfo("Application Startup ({0}{1}_{2}_{3})", buildTime.Month, buildTime.Day, buildTime.Hour, buildTime.Minute);

                // The process list is captured before the bootstrapper runs, but it is acted on
                // only after Run(), because the dialog service is not resolvable until the
                // container exists.
                Process[] utilityProcesses = Process.GetProcessesByName("TorviNia");

                base.OnStartup(e);

                booty = new ApplicationBootstrapper();
                TraceHelper.WriteInfo("Boot strapper Startup");
                booty.Run();

                if (utilityProcesses.Count() > 0)
                {
                    ServiceLocator.Current.GetInstance<IDialogService>().ShowMessage("The TorviNia software is currently running on the computer. Please close it and restart XFe.", "OK");
                    Shutdown();
                }

                IXfeExportService exportService = ServiceLocator.Current.GetInstance<IXfeExportService>();
                string contentDirectory = ServiceLocator.Current.GetInstance<IConfigurationService>().Get<string>(ConfigurationSetting.ContentPackageDirectory);
                // The export packages are registered only when the configured content directory
                // exists. The icon paths are built under it but are not checked for existence.
                if (Directory.Exists(contentDirectory))
                {
                    // The same id string is both the package Id and the name of its subfolder
                    // inside the content directory.
                    string excelId = "06e5a124-926b-468f-ba89-aa954b6f8a58";
                    string excelPath = Path.Combine(contentDirectory, excelId);
                    ReportGeneratorContentPackage excelPackage = new ReportGeneratorContentPackage
                    {
                        Id = excelId,
                        Name = "Microsoft Excel",
                        ContentVersion = new SerializableVersion(2, 0, 0, 0),
                        Type = ExportType.Excel,
                        Icon = Path.Combine(excelPath, "Excel_icon.png"),
                        FileFilter = "Excel|*.xlsx"
                    };
                    exportService.AddExport(excelPackage);

                    string prismId = "251ea119-9c95-49b5-84e1-f9e6be5f4528";
                    string prismPath = Path.Combine(contentDirectory, prismId);
                    ReportGeneratorContentPackage prismPackage = new ReportGeneratorContentPackage
                    {
                        Id = prismId,
                        Name = "GraphPad Prism",
                        ContentVersion = new SerializableVersion(2, 0, 0, 0),
                        Type = ExportType.GraphPadPrism,
                        Icon = Path.Combine(prismPath, "Prism.png"),
                        FileFilter = "GraphPad | *.pzfx"
                    };
                    exportService.AddExport(prismPackage);
                }
            }
            catch (Exception ex)
            {
                // Any startup failure is shown to the user here instead of propagating out of
                // OnStartup.
                ExceptionHelper.ShowException(ex);
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ExceptionHelper.UnhandledExpection(e);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            ExceptionHelper.UnhandledExpection(e);
        }

        /// <summary>
        /// Teardown order: the keyboard is killed, the controller is closed, the shutdown is
        /// logged, the taskbar is restored and finally the base handler runs. All of it is inside
        /// one try block, so an exception skips the remaining steps.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                KeyboardHelper.KillKeyboard();
                CloseController();

                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("**************   Application Shutdown   *******************************");
                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteError("***********************************************************************");
                TraceHelper.WriteInfo("Application Exit Code={0}", e.ApplicationExitCode);

                // Show the taskbar again
                XfeHelper.ShowWindow(XfeHelper.FindWindow("Shell_TrayWnd", null), 1);

                base.OnExit(e);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Turns the heater off only when all three services resolve, the ThermalControllerInUse
        /// setting is true, and the user answers no to keeping the temperature. Any other outcome
        /// leaves the heater running.
        /// </summary>
        private static void CheckHeater()
        {
            try
            {
                TraceHelper.WriteInfo("Checking Heater");
                IXFEServiceProxy serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>();
                IDialogService dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
                IConfigurationService configurationService = ServiceLocator.Current.GetInstance<IConfigurationService>();

                if (serviceProxy != null && dialogService != null && configurationService != null
                    && configurationService.Get<bool>(ConfigurationSetting.ThermalControllerInUse)
                    && !dialogService.Question("Application Shutdown", "XFe thermal controller is in use. Do you want to maintain the system temperature while the software is closed? If you select NO, the heater will cool until you start the software again.", "", ""))
                {
                    TraceHelper.WriteInfo("Turn Heater Off");
                    serviceProxy.TurnOffHeater();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Failures are logged and swallowed so that OnExit can carry on with the rest of the
        /// shutdown.
        /// </summary>
        private static void CloseController()
        {
            try
            {
                TraceHelper.WriteInfo("Checking Heater");
                IXFEServiceProxy serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>();
                if (serviceProxy != null)
                {
                    TraceHelper.WriteInfo("Closing Controller");
                    serviceProxy.CloseController();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        private static void InializeCulture()
        {
            try
            {
                // Falls back to "en-US" when no Culture setting exists. A blank value skips the
                // culture changes entirely.
                string culture = ProgramSettings.GetSetting("Culture", "en-US");
                if (!string.IsNullOrWhiteSpace(culture))
                {
                    // Both the thread's formatting culture and its UI culture are set from the
                    // same name, for example "de-DE", and LocalizeDictionary ends up with that
                    // culture as well.
                    LocalizeDictionary.Instance.Culture = Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    LocalizeDictionary.Instance.Culture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    // WPF elements default to en-US for binding and formatting. Overriding the
                    // Language default makes XAML use the configured culture. Overriding metadata
                    // on the same type a second time throws, so this must run only once per
                    // process.
                    FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name)));
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
    }
}
