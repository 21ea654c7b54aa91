/*
 * Reads cartridge and plate labels from a Windows point-of-service scanner and keeps the last of
 * each, so the field getters can decode the current barcode when no string is passed. A read
 * blocks the caller: Read clears the shared label and signal, pulls the trigger, and waits until
 * OnDataReceived stores the label and sets the signal, or until BarcodeTimeout passes.
 * ReadCartridgeBarcode and ReadPlateBarcode store the result, raise BarcodeReadEvent, and can then
 * restore the earlier value. Init must succeed before any read, CheckConnection retries it, and
 * Dispose releases the claim.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Windows.Devices.Enumeration;
using Windows.Devices.PointOfService;
using Windows.Security.Cryptography;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace ControllerBase
{
    /// <summary>
    /// Barcode reader over Windows 10's point-of-service scanner: Init claims the scanner whose name holds the model
    /// string and enables it; a read pulls the software trigger and waits for the decoded label. Without such a
    /// scanner Connected stays false (the controller then falls back to its simulated reader). Fields are decoded by
    /// BarcodeDecoder.
    /// </summary>
    public abstract class ControllerBarcodeBaseWin10 : IControllerBarcode
    {
        public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs args);
        public event BarcodeReadEventHandler BarcodeReadEvent;

        private readonly IConfigurationService _configurationService;
        private readonly IXfePlateService _plateService;
        private readonly IEventAggregator EventAggregator;
        private readonly string _model;
        private readonly bool _simulationMode;
        /// <summary>
        /// Auto-reset: one Set releases one WaitOne and then clears itself, so a label reported
        /// once wakes only one read.
        /// </summary>
        private readonly AutoResetEvent _decoded = new AutoResetEvent(false);
        private ClaimedBarcodeScanner _scanner;
        /// <summary>
        /// Written by OnDataReceived and read by Read after the wait. Read resets it to "", so a
        /// read that times out returns "" instead of an older label.
        /// </summary>
        private string _label;
        /// <summary>
        /// These start as "", so getters that default to them see an empty barcode before the first
        /// read, not null.
        /// </summary>
        private string _lastCartridgeBarcode = "";
        private string _lastPlateBarcode = "";

        protected ControllerBarcodeBaseWin10(IControllerMonitoring InstMonitoring, IConfigurationService configurationService, IEventAggregator eventAggregator,
            IXfePlateService plateService, string Model, bool SimulationMode)
        {
            ControllerMonitoring = InstMonitoring;
            _configurationService = configurationService;
            EventAggregator = eventAggregator;
            _plateService = plateService;
            _model = Model;
            _simulationMode = SimulationMode;
            // A read waits up to 5 seconds unless a caller changes this.
            BarcodeTimeout = 5;
        }

        public IControllerMonitoring ControllerMonitoring { get; set; }

        /// <summary>
        /// True only while a claimed scanner is held. A failed Init leaves it false, and Dispose
        /// sets it back to false.
        /// </summary>
        public bool Connected => _scanner != null;

        public bool SimulationMode => _simulationMode;

        /// <summary>Seconds a read waits for a label.</summary>
        public int BarcodeTimeout { get; set; }

        public string CurrentCartridgeBarcode
        {
            get => _lastCartridgeBarcode;
            set => _lastCartridgeBarcode = value;
        }

        public string CurrentPlateBarcode
        {
            get => _lastPlateBarcode;
            set => _lastPlateBarcode = value;
        }

        public void Init()
        {
            try
            {
                // Blocks on the async claim. The null check makes repeat calls do nothing once a
                // scanner is held. Any exception, including one from enabling, is logged and
                // leaves Connected false instead of reaching the caller.
                if (_scanner == null)
                    _scanner = ClaimScannerAsync().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("ControllerBarcodeBaseWin10.Init; {0}", ex.Message);
                _scanner = null;
            }
            TraceHelper.WriteInfo("ControllerBarcodeBaseWin10.Init; Model {0} Connected = {1}", _model, Connected);
        }

        private async Task<ClaimedBarcodeScanner> ClaimScannerAsync()
        {
            // Takes the first device whose name contains the model string and that can be opened,
            // claimed and enabled. Devices that fail to open or claim are skipped and the next one
            // is tried. Returns null when none qualifies.
            foreach (DeviceInformation device in await DeviceInformation.FindAllAsync(BarcodeScanner.GetDeviceSelector()))
            {
                if (!device.Name.Contains(_model))
                    continue;
                BarcodeScanner scanner = await BarcodeScanner.FromIdAsync(device.Id);
                if (scanner == null)
                    continue;
                ClaimedBarcodeScanner claimed = await scanner.ClaimScannerAsync();
                if (claimed == null)
                    continue;
                // The handler is attached and decoding switched on before enabling, so the very
                // first report already carries the decoded label.
                claimed.DataReceived += OnDataReceived;
                claimed.IsDecodeDataEnabled = true;
                await claimed.EnableAsync();
                return claimed;
            }
            return null;
        }

        private void OnDataReceived(ClaimedBarcodeScanner sender, BarcodeScannerDataReceivedEventArgs args)
        {
            // The report's bytes are read as UTF-8. The label is stored before the signal, so a
            // read woken by Set finds it.
            _label = CryptographicBuffer.ConvertBinaryToString(BinaryStringEncoding.Utf8, args.Report.ScanDataLabel);
            _decoded.Set();
        }

        public bool CheckConnection()
        {
            // Retries Init only when no scanner is held, so a connected reader is never claimed
            // again.
            if (!Connected)
                Init();
            return Connected;
        }

        /// <summary>Seconds the last read took.</summary>
        public double CaptureTime { get; private set; }

        /// <summary>Pulls the software trigger and returns the label decoded within the timeout, or "".</summary>
        private string Read()
        {
            // Timing starts before the connection check, but CaptureTime is only updated on a
            // connected read.
            DateTime start = DateTime.Now;
            if (!Connected)
            {
                ControllerMonitoring?.XFECommunication?.PublishError("ControllerBarcodeBaseWin10.Read; Scanner Not connected.");
                return "";
            }
            // Clearing the label and the signal before the trigger drops any report that arrived
            // since the last read, so it cannot satisfy this one.
            _label = "";
            _decoded.Reset();
            _scanner.StartSoftwareTriggerAsync().GetAwaiter().GetResult();
            // The wait result is not checked. On timeout the label is still "", and the trigger is
            // stopped either way.
            _decoded.WaitOne(TimeSpan.FromSeconds(BarcodeTimeout));
            _scanner.StopSoftwareTriggerAsync().GetAwaiter().GetResult();
            // Covers trigger start, wait and stop. For example, with BarcodeTimeout 5 and no label
            // it comes to a little over 5 seconds.
            CaptureTime = (DateTime.Now - start).TotalSeconds;
            return _label ?? "";
        }

        public string ReadCartridgeBarcode(bool KeepPreviousBarcode = false, bool justChecking = false)
        {
            string saved = _lastCartridgeBarcode;
            // The event is raised while the new read is stored. A handler calling a getter with no
            // argument therefore sees the new barcode even when KeepPreviousBarcode restores the
            // old one afterwards. The return value is always the new read, or "" when nothing was
            // read.
            _lastCartridgeBarcode = Read();
            string read = _lastCartridgeBarcode;
            doBarcode(BarcodeType.cartridge, read);
            if (KeepPreviousBarcode)
                _lastCartridgeBarcode = saved;
            return read;
        }

        public string ReadPlateBarcode(bool KeepPreviousBarcode = false)
        {
            string saved = _lastPlateBarcode;
            // Same order as the cartridge read: store, raise the event, then restore if asked.
            _lastPlateBarcode = Read();
            string read = _lastPlateBarcode;
            doBarcode(BarcodeType.plate, read);
            if (KeepPreviousBarcode)
                _lastPlateBarcode = saved;
            return read;
        }

        public void ResetBarcodes()
        {
            _lastCartridgeBarcode = "";
            _lastPlateBarcode = "";
        }

        /// <summary>A point-of-service scanner gives no images: only the label is read.</summary>
        public void SnapBarcodeImage(string FileName)
        {
            ReadCartridgeBarcode();
        }

        public string GetCartridgeType(string CartridgeBarcode = null)
        {
            CartridgeBarcode = CartridgeBarcode ?? _lastCartridgeBarcode;
            // The type is the first character; for example, "C1234" gives "C". An empty barcode
            // gives "".
            return CartridgeBarcode == "" ? "" : CartridgeBarcode.Substring(0, 1);
        }

        public string GetCartridgeSerial(string CartridgeBarcode = null) => BarcodeDecoder.GetCartridgeSerial(CartridgeBarcode ?? _lastCartridgeBarcode);

        public string GetCartridgeLot(string CartridgeBarcode = null) => BarcodeDecoder.GetCartridgeLot(CartridgeBarcode ?? _lastCartridgeBarcode);

        public DateTime GetExpirationDate(string Barcode = null, bool IsCartridge = true) =>
            BarcodeDecoder.GetExpirationDate(Barcode ?? (IsCartridge ? _lastCartridgeBarcode : _lastPlateBarcode), IsCartridge);

        public bool IsCartridgeExpired(string CartridgeBarcode = null) => BarcodeDecoder.IsExpired(CartridgeBarcode ?? _lastCartridgeBarcode);

        public bool IsPlateExpired(string PlateBarcode = null) => BarcodeDecoder.IsExpired(PlateBarcode ?? _lastPlateBarcode, false);

        public string GetPlateType(string PlateBarcode = null) => BarcodeDecoder.GetPlateType(PlateBarcode ?? _lastPlateBarcode);

        public string GetPlateSerial(string PlateBarcode = null) => BarcodeDecoder.GetPlateSerial(PlateBarcode ?? _lastPlateBarcode);

        public string GetPlateLot(string PlateBarcode = null) => BarcodeDecoder.GetPlateLot(PlateBarcode ?? _lastPlateBarcode);

        public string GetPlateOrientation(string PlateBarcode = null) => BarcodeDecoder.GetPlateOrientation(PlateBarcode ?? _lastPlateBarcode);

        /// <summary>The last character tells the orientation: "V" horizontal, anything else vertical; no barcode is horizontal.</summary>
        public PlateOrientation GetCurrentOrientation(string PlateBarcode = null)
        {
            PlateBarcode = PlateBarcode ?? _lastPlateBarcode;
            if (PlateBarcode == "")
                return PlateOrientation.horz;
            return PlateBarcode.EndsWith("V") ? PlateOrientation.horz : PlateOrientation.vert;
        }

        public BarcodeSensorInfo GetO2SensorInfo(string CartridgeBarcode = null) => BarcodeDecoder.GetSensorInfo(CartridgeBarcode ?? _lastCartridgeBarcode, SensorType.solution);

        public BarcodeSensorInfo GetPHSensorInfo(string CartridgeBarcode = null) => BarcodeDecoder.GetSensorInfo(CartridgeBarcode ?? _lastCartridgeBarcode, SensorType.ph);

        public BarcodeSensorInfo GetCO2SensorInfo(string CartridgeBarcode = null) => BarcodeDecoder.GetSensorInfo(CartridgeBarcode ?? _lastCartridgeBarcode, SensorType.co2);

        /// <summary>The O2 sensor's Ksv from the last cartridge barcode; 0 without one.</summary>
        public double KSVFromSensorInfo()
        {
            // Checks the length first, so no decode is tried on an empty barcode. Otherwise it
            // returns SensorOther from the solution sensor's info.
            return _lastCartridgeBarcode.Length == 0 ? 0 : GetO2SensorInfo().SensorOther;
        }

        public void doBarcode(BarcodeType Type, string String)
        {
            // Handlers run synchronously on the reading thread, before the read methods return.
            BarcodeReadEvent?.Invoke(this, new BarcodeReadEventArgs(Type, String));
        }

        public void Dispose()
        {
            // Unhooks the handler before disposing, so a late report cannot reach this object.
            // Clearing the field makes Connected false and lets a later Init claim a scanner
            // again.
            if (_scanner != null)
            {
                _scanner.DataReceived -= OnDataReceived;
                _scanner.Dispose();
                _scanner = null;
            }
        }
    }
}
