/*
 * Starts the WPF application. OnStartup first sends unhandled AppDomain exceptions and unobserved
 * task exceptions to ExceptionHelper.UnhandledExpection, then runs the bootstrapper. It takes the
 * list of TorviNia processes before the bootstrapper runs but acts on it afterwards, because the
 * dialog service it needs is resolved through the service locator the bootstrapper sets up. If
 * such a process was found, a message is shown and the application shuts down.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;




namespace FirmwareTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        const string Unique = "130bed0a-c306-4818-be24-9cb5247e6a72";

        /// <summary>
        /// Holds the bootstrapper for the life of the application. Its Run(string) only bootstraps
        /// on the first call.
        /// </summary>
        public ApplicationBootstrapper Booty;
        protected override void OnStartup(StartupEventArgs sea)
        {
            TraceHelper.WriteError("***********************************************************************");
            TraceHelper.WriteError("***********************************************************************");
            TraceHelper.WriteError("**************   Application Startup   ********************************");
            TraceHelper.WriteError("***********************************************************************");
            TraceHelper.WriteError("***********************************************************************");

            System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

            base.OnStartup(sea);

            var processes = System.Diagnostics.Process.GetProcessesByName("TorviNia");

          
            Booty = new ApplicationBootstrapper();

            // Only the first command-line argument is passed on. With no arguments the
            // bootstrapper gets null, and any further arguments are ignored.
            Booty.Run(sea.Args.Length == 0 ? null : sea.Args[0]);

            if (processes.Any())
            {
                // Resolved only after Run, since the MEF bootstrapper is what configures
                // ServiceLocator.Current.
                var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();

                dialogService.ShowMessage("The TorviNia software is currently running on the Controller. Please close it and restart the XFe Analyzer Firmware Updater.", "");
                // Shutdown comes after the shell may already be shown, so the main window can
                // appear briefly behind the message.
                Shutdown();
            }

        }

        protected override void OnExit(ExitEventArgs eea)
        {

        }

        /// <summary>
        /// Routes both handlers to the same helper, so task and AppDomain failures are reported
        /// alike.
        /// </summary>
        void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            ExceptionHelper.UnhandledExpection(e);
        }

        void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            ExceptionHelper.UnhandledExpection(e);
        }
    }
}
