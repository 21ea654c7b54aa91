using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// Updates the baseboard firmware from a firmware file (.S19, or the older .HEX) put in the Firmware folder under
    /// the data directory: Start finds the newest one, RunUpdate has the program's controller load it (the controller
    /// asks nothing and reports its progress with its firmware load events) and moves it to Firmware\Installed.
    /// </summary>
    [Export(typeof(IXfeFirmwareUpdateService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FirmwareUpdateService : IXfeFirmwareUpdateService
    {
        private string _pendingFile;

        [Import]
        public IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        public static string FirmwareDirectory
        {
            get { return Directory.CreateDirectory(Path.Combine(XfeSettings.DataDirectory, "Firmware")).FullName; }
        }

        public bool UpdatePending
        {
            get { return _pendingFile != null; }
        }

        public string PendingFile
        {
            get { return _pendingFile; }
        }

        public void Start()
        {
            _pendingFile = new DirectoryInfo(FirmwareDirectory).GetFiles()
                .Where(f => f.Extension.ToUpperInvariant() == ".S19" || f.Extension.ToUpperInvariant() == ".HEX")
                .OrderByDescending(f => f.LastWriteTimeUtc).Select(f => f.FullName).FirstOrDefault();
        }

        public void RunUpdate()
        {
            if (!UpdatePending)
                return;
            // The controller the service proxy drives: the configured one, its simulation in simulation mode.
            string controllerName = XfeSettings.ControllerName;
            if (XfeSettings.IsSimulationMode && !controllerName.Contains("Sim"))
                controllerName += "Sim";
            IInstrumentController controller = AppAndInstrumentLocator.GetController(controllerName);
            TraceHelper.WriteInfo("FirmwareUpdateService.RunUpdate; loading {0} through {1}", _pendingFile, controllerName);
            controller.LoadFirmwareFile(_pendingFile, false);

            string installed = Directory.CreateDirectory(Path.Combine(FirmwareDirectory, "Installed")).FullName;
            string target = Path.Combine(installed, Path.GetFileName(_pendingFile));
            if (File.Exists(target))
                File.Delete(target);
            File.Move(_pendingFile, target);
            _pendingFile = null;
        }
    }
}
