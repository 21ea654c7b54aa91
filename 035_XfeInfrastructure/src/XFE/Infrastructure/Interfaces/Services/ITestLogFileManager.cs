using XFE.Infrastructure.Diagnostics;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Writes the log of the diagnostic tests run on the instrument.</summary>
    public interface ITestLogFileManager
    {
        void AddTestLogEntry(TestLogEntry entry);
    }
}
