using System.Diagnostics;

namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>Writes the programs' log lines to the configured trace listeners.</summary>
    public static class TraceHelper
    {
        public static void WriteInfo(string format, params object[] args)
        {
            Trace.TraceInformation(Format(format, args));
        }

        public static void WriteWarning(string format, params object[] args)
        {
            Trace.TraceWarning(Format(format, args));
        }

        public static void WriteError(string format, params object[] args)
        {
            Trace.TraceError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
