using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The log of the diagnostic tests run on the instrument: TestLog.txt under the data directory, one tab-separated
    /// line per test (start, end, test, result, description).
    /// </summary>
    [Export(typeof(ITestLogFileManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TestLogFileManager : ITestLogFileManager
    {
        private readonly object _lock = new object();

        public static string LogFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "TestLog.txt"); }
        }

        public void AddTestLogEntry(TestLogEntry entry)
        {
            string line = string.Join("\t", entry.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                entry.EndTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), AuditLogFileManager.OneLine(entry.TestName),
                entry.Result.ToString(), AuditLogFileManager.OneLine(entry.ResultDescription));
            lock (_lock)
                File.AppendAllText(LogFile, line + Environment.NewLine);
        }
    }
}
