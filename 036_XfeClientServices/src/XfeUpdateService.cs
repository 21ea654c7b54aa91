/*
 * Finds the newest .exe setup in the Updates folder under the data directory, remembers its path
 * and publishes it through the event aggregator. RunUpdate moves that file into Updates\Installed
 * and starts it there. The remembered path is the only shared state: RunUpdate does nothing until
 * Start has found a file, and it clears the path so a second call does nothing.
 */
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// Software updates: a setup program (.exe) put in the Updates folder under the data directory. Start finds the
    /// newest one and reports it (UpdateSaved); RunUpdate moves it to Updates\Installed and starts it there, the setup
    /// then replacing and restarting the program.
    /// </summary>
    [Export(typeof(IXfeUpdateService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeUpdateService : IXfeUpdateService
    {
        private string _pendingFile;

        [Import]
        public IEventAggregator EventAggregator { get; set; }

        public static string UpdateDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Updates")).FullName; }
        }

        public bool UpdatePending
        {
            get { return _pendingFile != null; }
        }

        public void Start()
        {
            // The extension is compared upper-cased, so ".exe" and ".EXE" both count. Of several,
            // the last written wins; none leaves null.
            _pendingFile = new DirectoryInfo(UpdateDirectory).GetFiles().Where(f => f.Extension.ToUpperInvariant() == ".EXE")
                .OrderByDescending(f => f.LastWriteTimeUtc).Select(f => f.FullName).FirstOrDefault();
            if (_pendingFile != null)
            {
                TraceHelper.WriteInfo("XfeUpdateService.Start; update {0}", _pendingFile);
                EventAggregator.GetEvent<UpdateSaved>().Publish(_pendingFile);
            }
        }

        public void RunUpdate()
        {
            if (!UpdatePending)
                return;
            string installed = Directory.CreateDirectory(Path.Combine(UpdateDirectory, "Installed")).FullName;
            string setup = Path.Combine(installed, Path.GetFileName(_pendingFile));
            // File.Move throws if the target exists, so a copy of the same name installed earlier
            // is deleted first.
            if (File.Exists(setup))
                File.Delete(setup);
            File.Move(_pendingFile, setup);
            _pendingFile = null;
            TraceHelper.WriteInfo("XfeUpdateService.RunUpdate; starting {0}", setup);
            // Disposing frees only the Process handle; the setup keeps running, and the method
            // does not wait for it.
            using (Process.Start(new ProcessStartInfo(setup) { UseShellExecute = false, WorkingDirectory = installed }))
            {
            }
        }
    }
}
