using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>Logs the exceptions the programs catch, and shows them to the user where asked.</summary>
    public static class ExceptionHelper
    {
        /// <summary>Logs the exception and its inner exceptions.</summary>
        public static void HandleException(this Exception e)
        {
            for (Exception x = e; x != null; x = x.InnerException)
                TraceHelper.WriteError("{0}: {1}\n{2}", x.GetType().FullName, x.Message, x.StackTrace);
        }

        /// <summary>Logs what was being done, then the exception.</summary>
        public static void HandleException(Exception e, string context)
        {
            TraceHelper.WriteError(context);
            HandleException(e);
        }

        /// <summary>Logs the exception and, in a program with a running message loop, shows it in a message box.</summary>
        public static void ShowException(this Exception e)
        {
            HandleException(e);
            if (Application.MessageLoop)
                MessageBox.Show(e.Message, e.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Notes an exception that is expected and changes nothing (trace at debug level).</summary>
        public static void Ignore(Exception e)
        {
            TraceHelper.WriteDebug("Ignored {0}: {1}", e.GetType().FullName, e.Message);
        }

        /// <summary>
        /// Logs an exception that nothing caught, from the arguments of the application domain's, the task scheduler's
        /// or the WPF dispatcher's handler; with showMessage, also shows it as ShowException does.
        /// </summary>
        public static void UnhandledExpection(EventArgs e, bool showMessage = true)
        {
            Exception exception = e is UnhandledExceptionEventArgs domain ? domain.ExceptionObject as Exception
                : e is UnobservedTaskExceptionEventArgs task ? task.Exception
                : (e as DispatcherUnhandledExceptionEventArgs)?.Exception;
            TraceHelper.WriteError("Unhandled exception ({0})", e.GetType().Name);
            if (exception == null)
                return;
            if (showMessage)
                ShowException(exception);
            else
                HandleException(exception);
        }

        /// <summary>The machine's physical memory, total and available, in megabytes.</summary>
        public static void GetMemoryStatus(out string total, out string available)
        {
            var info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            total = (info.TotalPhysicalMemory / 1048576).ToString() + "MB";
            available = (info.AvailablePhysicalMemory / 1048576).ToString() + "MB";
        }
    }
}
