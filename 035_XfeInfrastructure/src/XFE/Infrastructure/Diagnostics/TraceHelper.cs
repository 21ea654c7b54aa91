using System;
using System.Diagnostics;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>
    /// The programs' log: each line goes to the trace listeners with its time and level.
    /// </summary>
    public static class TraceHelper
    {
        public static void WriteInfo(string message)
        {
            Write("Info", message);
        }

        public static void WriteWarning(string message)
        {
            Write("Warning", message);
        }

        public static void WriteError(string message)
        {
            Write("Error", message);
        }

        private static void Write(string level, string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message, level);
        }
    }
}
