/*
 * Exposes the Gen5 plate reader to the rest of the program through IReadPlates, exported for MEF
 * composition. Connect builds four things in order: the reader-status monitor, the Gen5Proxy
 * connection, the temperature monitor and the tray mover. The tray, temperature and status calls
 * rely on Connect having completed, since they use those objects or the proxy's COM application.
 * Most operations forward directly to the Gen5Proxy or Gen5ProtocolRunner singletons.
 */
using System.ComponentModel.Composition;
using System.Threading.Tasks;

using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using PR = XFE.Infrastructure.Events.Cyclone.PlateReaderStatusEventType;

namespace Cyclone.Services.PlateReader.Gen5
{
    [Export(typeof(IReadPlates))]
    public class Gen5PlateReader : IReadPlates
    {
        private IMonitorTemperature _tempMonitor;
        private IMoveTray _trayMover;
        private IMonitorStatus _statusMonitor;

        public void Run(IPlateReaderFile norveNoFile, string[] desiredWells = null)
        {
            if (string.IsNullOrEmpty(norveNoFile.FilePath))
            {
                TraceHelper.WriteError("Missing run file.");
            }

            var runner = Gen5ProtocolRunner.Instance;
            // The run happens on a thread-pool task that is not awaited, so Run returns at once
            // and exceptions from the runner do not reach the caller. An empty FilePath is logged
            // above, but the run is still started.
            Task.Run(() => runner.Run(norveNoFile, desiredWells));
        }

        public void OpenTray()
        {
            _trayMover.TrayOut();
        }

        public void CloseTray()
        {
            _trayMover.TrayIn();
        }

        public void CloseTrayPlateType(string platetype)
        {
            _trayMover.TrayInPlateType(platetype);
        }

        public void Connect()
        {
            TraceHelper.WriteInfo($"In {nameof(Gen5PlateReader)}.Connect()");
            _statusMonitor = new Gen5ReaderStatusMonitor();
            _statusMonitor.Start();
            // If connecting throws, the status monitor is already started, while the temperature
            // monitor and tray mover are never created.
            Gen5Proxy.Instance.Connect();
            _tempMonitor = new Gen5TemperatureMonitor();
            ((IMonitorStatus)_tempMonitor).Start();
            _trayMover = new CarrierMover();
        }

        public void Disconnect()
        {
            // Stops both monitors before releasing the proxy; after that, any proxy call throws
            // CycloneStateException.
            _statusMonitor.Stop();
            ((IMonitorStatus)_tempMonitor).Stop();
            Gen5Proxy.Instance.Disconnect();
        }

        public void SetTemp(double setpoint)
        {
            Gen5Proxy.Instance.SetTemperature(setpoint);
        }

        public double GetTempSetPoint()
        {
            return Gen5Proxy.Instance.GetTemperatureSetPoint();
        }

        public void TurnHeaterOn(double lastsetpoint)
        {
            Gen5Proxy.Instance.TurnIncubatorOn(lastsetpoint);
        }

        public void TurnHeaterOff()
        {
            Gen5Proxy.Instance.TurnIncubatorOff();
        }
        public void AbortRead()
        {
            Gen5ProtocolRunner.Instance.Abort();
        }

        public XFE.Infrastructure.Events.Cyclone.PlateReaderStatusEventType GetStatus()
        {
            var s = PR.NotPresent;
            int rs = Gen5Proxy.Instance.GetReaderStatus();
            // Maps the proxy's code, e.g. -2 gives PumpNotPrimed. Any code not listed, positive or
            // below -3, is logged and reported as HardwareFailure. A COM failure inside
            // GetReaderStatus propagates as CycloneApplicationException.
            switch (rs)
            {
                case 0:
                    s = PR.Available;
                    break;
                case -1:
                    s = PR.LidOpen;
                    break;
                case -2:
                    s = PR.PumpNotPrimed;
                    break;
                case -3:
                    s = PR.HeaterOnNotAtSpeed;
                    break;
                default:
                    TraceHelper.WriteError("GetReaderStatus Failed");
                    s = PR.HardwareFailure;
                    break;
            }
            return s;
        }

    }
}
