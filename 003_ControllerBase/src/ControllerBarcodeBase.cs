/*
 * Drives a barcode scanner through SnapiScanner to read cartridge and plate barcodes, take
 * snapshot images and track whether a scanner is connected. Init must run first: it loads the
 * native library, starts the message interceptor task and sets _connected, and every read refuses
 * to trigger while _connected is false. Each operation claims a scanner through CreateScanner,
 * whose event handlers write decoded text into the cartridge or plate field chosen by
 * _currentBarcodeType and clear _reading. The caller meanwhile polls WaitForCompletion, retries
 * once with a longer parameter, disposes the scanner and raises BarcodeReadEvent. The stored
 * barcodes are the default input for the query methods that hand off to BarcodeDecoder, and
 * connection changes and scanner callbacks are published as BarcodeEvent through the event
 * aggregator.
 */
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using System;
using System.ComponentModel.Composition;
using System.Threading;
using MotoSnapi;
using Microsoft.Practices.Prism.Events;
using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace ControllerBase
{
    /// <summary>
    /// Abstract base for barcode controllers; derived classes can override the special-property
    /// pair at the end of the class, and everything else is shared scanner handling.
    /// </summary>
    public abstract class ControllerBarcodeBase : IControllerBarcode, IDisposable
    {
        #region Events

        /// <summary>
        /// Signature of the local event raised by doBarcode once a read finishes, carrying the
        /// barcode type and the decoded string.
        /// </summary>
        public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs args);
        /// <summary>
        /// Raised after every cartridge or plate read, including reads that found nothing, in which
        /// case the string is empty.
        /// </summary>
        public event BarcodeReadEventHandler BarcodeReadEvent;

        #endregion

        #region Fields

        /// <summary>
        /// Used to publish errors; when the constructor receives null, _UseTraceHelper is cleared
        /// so the guarded calls never dereference it.
        /// </summary>
        private IControllerMonitoring _controllerMonitoring;
        private bool _connected = false;
        /// <summary>
        /// Set by SetBarcodeType before a trigger; the Decoded and TimedOut handlers read it to
        /// decide whether the cartridge or the plate field receives the result.
        /// </summary>
        private BarcodeType _currentBarcodeType;
        private string _lastCartridgeBarcode;
        private string _lastPlateBarcode;
        /// <summary>
        /// Set true just before a trigger and set false by the Decoded, HaveImage or TimedOut
        /// handler; WaitForCompletion loops until it is false.
        /// </summary>
        private bool _reading;
        /// <summary>
        /// Manual-reset handle used only as a sleep of up to 200 ms per polling round in
        /// WaitForCompletion.
        /// </summary>
        private EventWaitHandle _waitHandle;
        /// <summary>
        /// Target file for SnapBarcodeImage; an empty path means the image is kept in memory but
        /// not written.
        /// </summary>
        private string _ImagePath = "";
        /// <summary>
        /// Last image delivered by the HaveImage handler; SnapBarcodeImage clears it before each
        /// snapshot so a stale image is never saved.
        /// </summary>
        private ImageData _CurrentImage;
        /// <summary>
        /// Guards the calls that go through _controllerMonitoring and most trace output, so a null
        /// monitoring object disables them rather than failing.
        /// </summary>
        private bool _UseTraceHelper = true;
        /// <summary>
        /// Holds a claimed scanner only for the span of one operation; most paths dispose it and
        /// set it back to null before returning, and CreateScanner disposes any leftover one before
        /// claiming a new one.
        /// </summary>
        private SnapiScanner _barcodeScanner = null;
        private IEventAggregator EventAggregator;
        /// <summary>
        /// Cast of the service's configuration object; the barcode settings properties below read
        /// and write through it on each access.
        /// </summary>
        private XfeConfigurationData InstrumentConfigurationData
        {
            get
            {
                return this._configurationService.InstrumentConfigurationData as XfeConfigurationData;
            }
        }
        /// <summary>
        /// Milliseconds from the first trigger to the end of the last read, including any retry.
        /// </summary>
        private double _captureTime;
        /// <summary>
        /// True when the last read ended with an empty barcode after all attempts.
        /// </summary>
        private bool _captureTimeout;
        private bool _simulationMode = false;
        private bool m_AIMStatus;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores dependencies and resets state; no scanner is touched until Init is called.
        /// </summary>
        public ControllerBarcodeBase(IControllerMonitoring InstMonitoring, IConfigurationService configurationService, IEventAggregator eventAggregator)
        {
            this._controllerMonitoring = InstMonitoring;
            this.EventAggregator = eventAggregator;

            if (InstMonitoring == null)
            {
                _UseTraceHelper = false;
            }

            _ImagePath = "";
            _CurrentImage = null;
            _connected = false;
            // Created non-signalled in manual-reset mode so each WaitOne in WaitForCompletion
            // blocks until its timeout.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _lastCartridgeBarcode = "";
            _lastPlateBarcode = "";
            _barcodeScanner = null;
            _captureTime = 0;
            _captureTimeout = false;
            BarcodeThread = null;
            _configurationService = configurationService;
            m_AIMStatus = false;
        }

        public void Dispose()
        {
            // Sets the stop flag before disposing so the interceptor loop can exit.
            SnapiScanner.KillMessageThread = true;

            // Free the scanner if allocated:
            if (_barcodeScanner != null)
            {
                _barcodeScanner.Dispose();
                // Wait for message interceptor thread to go inactive:
                while (SnapiScanner.MessageInterceptorThreadActive)
                {
                    Thread.Sleep(100);
                }

                // The task is disposed only after the interceptor has reported itself inactive,
                // and only on this path where a scanner is still held.
                if (BarcodeThread != null)
                {
                    BarcodeThread.Dispose();
                }
            }
        }

        private readonly IConfigurationService _configurationService;
        private Task BarcodeThread = null;

        /// <summary>
        /// Connects to the first claimable scanner, configures it, releases it again and publishes
        /// a status or error event when the connection state changes.
        /// </summary>
        public void Init()
        {
            bool lastConnection = _connected;

            // If the native library fails to load, the method returns with _connected unchanged
            // and publishes no BarcodeEvent.
            if (!MotoSnapi.SnapiDLL.Load())
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.Init; Failed to load snapiload dll.");
                    TraceHelper.WriteInfo("ControllerBarcodeBase.Init;  Initialization Done. Connected = {0}", _connected.ToString());
                }

                return;
            }

            // Start the Barcode Thread:
            if (BarcodeThread == null)
            {
                // Both flags are cleared before the task starts so the loop below waits for the
                // new thread to set the active flag itself.
                SnapiScanner.MessageInterceptorThreadActive = false;
                SnapiScanner.KillMessageThread = false;
                BarcodeThread = new Task(SnapiScanner.MessageInterceptorThread, null);
                BarcodeThread.Start();
                // Blocks with no upper limit until the interceptor thread reports itself running,
                // since scanner calls depend on its message handling.
                while (!SnapiScanner.MessageInterceptorThreadActive)
                {
                    Thread.Sleep(100);
                }
            }
            // Initialize the scanner:
            _barcodeScanner = CreateScanner(true, true);
            // Null means no attached scanner could be claimed; _connected keeps its earlier value
            // in that case.
            if (_barcodeScanner == null)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.Init; No Scanner found.");
                    TraceHelper.WriteInfo("ControllerBarcodeBase.Init; Initialization Done. Connected = {0}", _connected.ToString());
                }

                return;
            }

            // Finish initialization:
            if (_barcodeScanner != null && _barcodeScanner.IsValid)
            {
                // _connected must be true before this call, because the private Init returns early
                // otherwise; the Init inside CreateScanner ran before this point and configured
                // nothing on a first connection.
                _connected = true;
                Init(_barcodeScanner, false);
            }
            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.Init; Initialization Done. Connected = {0}", _connected.ToString());
            }

            // The scanner is released after configuration; every later operation claims a fresh
            // one through CreateScanner.
            _barcodeScanner.Dispose();
            _barcodeScanner = null;

            // Publishes only on a change: false to true gives barcodeControllerStatus, true to
            // false gives barcodeControllerError, and an unchanged state publishes nothing.
            if (_connected & !lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerStatus;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent);
            }
            else if (!_connected & lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerError;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent); 
            }
        }

        /// <summary>
        /// Probes for a claimable scanner without attaching capture handlers, sets _connected from
        /// the result and publishes the same transition events as Init.
        /// </summary>
        public void ResetConnection()
        {
            bool lastConnection = _connected;
            // Initialize the scanner:
            _barcodeScanner = CreateScanner();
            // A scanner that is claimed but not valid counts as disconnected.
            if (_barcodeScanner != null && _barcodeScanner.IsValid)
            {
                _connected = true;
            }
            else
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.ResetConnection; No Scanner found.");
                }

                _connected = false;
            }

            if (_barcodeScanner != null)
            {
                _barcodeScanner.Dispose();
            }
            _barcodeScanner = null;

            if (_connected & !lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerStatus;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent); 
            }
            else if (!_connected & lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerError;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent); 
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the image from the last HaveImage callback; it depends on SnapBarcodeImage or a
        /// capture having delivered one.
        /// </summary>
        public object CurrentImage
        {
            get { return _CurrentImage.Image; }
        }

        public string CurrentCartridgeBarcode
        {
            get
            {
                return _lastCartridgeBarcode;
            }
            set
            {
                // Stored barcodes are upper-cased, so later comparisons such as the last-character
                // check in GetCurrentOrientation see capital letters.
                _lastCartridgeBarcode = value.ToUpper();
            }
        }

        public string CurrentPlateBarcode
        {
            get
            {
                return _lastPlateBarcode;
            }
            set
            {
                _lastPlateBarcode = value.ToUpper();
            }
        }

        public bool Connected
        {
            get { return _connected; }
        }

        public bool CaptureTimeout
        {
            get { return _captureTimeout; }
        }

        public double CaptureTime
        {
            get { return _captureTime; }
        }

        public IControllerMonitoring ControllerMonitoring
        {
            set { this._controllerMonitoring = value; }
        }

        public bool SimulationMode
        {
            get {
                return this._simulationMode;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the last captured image to the given file; a null, empty or whitespace name is
        /// ignored.
        /// </summary>
        public void SaveCurrentImage(string FileName)
        {
            if (String.IsNullOrWhiteSpace(FileName))
            {
                return;
            }
            _CurrentImage.Image.Save(FileName);
            return;
        }

        /// <summary>
        /// Returns whether a scanner is reachable and updates _connected, publishing a status or
        /// error event when the state changes.
        /// </summary>
        public bool CheckConnection()
        {
            bool lastConnection = _connected;
            if (_connected)
            {
                // Initialize the scanner:
                _barcodeScanner = CreateScanner();
                if (_barcodeScanner != null && _barcodeScanner.IsValid)
                {
                    // A successful probe releases the scanner and returns at once, so no event is
                    // published while the connection stays up.
                    _barcodeScanner.Release();
                    _barcodeScanner = null;
                    return true;
                }
                else
                {
                   // The probe failed while connected, which the check below turns into a
                   // barcodeControllerError event.
                   _connected = false;
                }
            }
            else
            {
                // ResetConnection publishes its own transition event, and the check below compares
                // against the same lastConnection, so a reconnect here is published by both.
                ResetConnection();
            }


            if (_connected & !lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerStatus;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent);
            }
            else if (!_connected & lastConnection)
            {
                BarcodeEventArgs ReadEvent = new BarcodeEventArgs();
                ReadEvent.Barcode = "";
                ReadEvent.EventType = BarcodeEventType.barcodeControllerError;
                ReadEvent.Model = "";
                ReadEvent.Source = BarcodeSourceType.unknown;
                EventAggregator.GetEvent<BarcodeEvent>().Publish(ReadEvent);
            }
            return _connected;
        }

        public int BarcodeImageResolution
        {
            // Reads straight from the saved instrument configuration, so the value takes effect
            // the next time a scanner is configured by the private Init or a retry.
            get { return InstrumentConfigurationData.BarcodeSettings.imageResolution; }
            set
            {
                // Skips both the write and the save when the value is unchanged, so assigning the
                // same number never rewrites the configuration.
                if (value == InstrumentConfigurationData.BarcodeSettings.imageResolution)
                {
                    return;
                }
                InstrumentConfigurationData.BarcodeSettings.imageResolution = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        public int BarcodeImageEnhancement
        {
            get { return InstrumentConfigurationData.BarcodeSettings.imageEnhancement; }
            set
            {
                if (value == InstrumentConfigurationData.BarcodeSettings.imageEnhancement)
                {
                    return;
                }
                InstrumentConfigurationData.BarcodeSettings.imageEnhancement = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        /// <summary>
        /// Used multiplied by 10 as the value of scanner parameter 136; for example 5 is sent as
        /// 50.
        /// </summary>
        public int BarcodeTimeout
        {
            get { return InstrumentConfigurationData.BarcodeSettings.barcodeTimeout; }
            set
            {
                if (value == InstrumentConfigurationData.BarcodeSettings.barcodeTimeout)
                {
                    return;
                }
                InstrumentConfigurationData.BarcodeSettings.barcodeTimeout = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        /// <summary>
        /// Used multiplied by 10 for parameter 136 during the second attempt of a read that found
        /// nothing; for example 8 is sent as 80.
        /// </summary>
        public int BarcodeRetryTimeout
        {
            get { return InstrumentConfigurationData.BarcodeSettings.barcodeRetryTimeout; }
            set
            {
                if (value == InstrumentConfigurationData.BarcodeSettings.barcodeRetryTimeout)
                {
                    return;
                }
                InstrumentConfigurationData.BarcodeSettings.barcodeRetryTimeout = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        public bool AIMStatus
        {
            get { return m_AIMStatus; }
            set
            {
            }
        }

        /// <summary>
        /// Clears both stored barcodes so the query methods with no argument return their
        /// empty-input results.
        /// </summary>
        public void ResetBarcodes()
        {
            _lastCartridgeBarcode = "";
            _lastPlateBarcode = "";
        }

        /// <summary>
        /// Returns 0 when no cartridge barcode is stored; otherwise returns SensorOther from the
        /// solution sensor info, or 0 when that value is 0.
        /// </summary>
        public double KSVFromSensorInfo()
        {
            double KSV = 0;
            if (_lastCartridgeBarcode.Length == 0)
            {
                return 0;
            }
            BarcodeSensorInfo SensorInfo = GetO2SensorInfo(null);
            if (SensorInfo.SensorOther != 0.0)
            {
                KSV = SensorInfo.SensorOther;
            }
            return KSV;
        }

        /// <summary>
        /// Claims a scanner with image transmission configured, takes a snapshot, waits for a
        /// callback and writes the image to FileName when one arrived and the name is not empty.
        /// </summary>
        public void SnapBarcodeImage(string FileName)
        {
            if (FileName.Length > 0)
            {
                TraceHelper.WriteInfo("Snapping barcode image to : ", FileName);
            }
            // Initialize the scanner:
            _barcodeScanner = CreateScanner(true, true);

            if (_barcodeScanner == null)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.SnapBarcodeImage; No Scanner found.");
                }

                return;

            }

            // Check for connection:
            if (!_connected || !_barcodeScanner.IsValid)
            {
                _barcodeScanner.Dispose();
                _barcodeScanner = null;
                return;
            }

            // Kept in a field so the save step below uses the path given to this call.
            _ImagePath = FileName;

            // Enable the scanner:
            _CurrentImage = null;
            // Cleared by whichever scanner callback arrives first, which ends WaitForCompletion.
            _reading = true;

            // Take Snapshot:
            _barcodeScanner.Snapshot();

            // Enable the scanner:
            _barcodeScanner.Trigger = true;

            // Wait for decode/timeout:
            WaitForCompletion();

            // Both checks are needed: an empty path means no file was requested, and a null image
            // means the wait ended through a decode or timeout instead of an image.
            if (_ImagePath.Length > 0 && _CurrentImage != null)
            {
                _CurrentImage.Image.Save(_ImagePath);
            }

            // Finish scanning:
            _barcodeScanner.Dispose();
            _barcodeScanner = null;
        }

        // Reads the cartridge's barcode
        public string ReadCartridgeBarcode(bool KeepPreviousBarcode = false, bool justChecking = false)
        {
            // Save current barcode
            string SaveCurrentBarcode = _lastCartridgeBarcode;
            // Clear prior result:
            _lastCartridgeBarcode = "";

            // Stays empty on every early exit, so a caller cannot tell a missing scanner from a
            // failed read by the return value alone.
            string retStr = "";

            // Initialize the scanner:
            _barcodeScanner = CreateScanner(true);

            if (_barcodeScanner == null)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.ReadCartridgeBarcode; No Scanner found.");
                }
                // Returns before any trigger; _lastCartridgeBarcode has already been cleared, so
                // even with KeepPreviousBarcode the earlier barcode is lost on this path.
                return retStr;
            }

            // Check for connection:
            if (!_connected || !_barcodeScanner.IsValid)
            {
                // A read needs both the connected flag set by Init or a reconnect and a valid
                // claimed scanner.
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.ReadCartridgeBarcode; Scanner Not connected.");
                }

                _barcodeScanner.Dispose();
                _barcodeScanner = null;
                return retStr;
            }

            // Configure for cartridge scan:
            SetBarcodeType(_barcodeScanner, BarcodeType.cartridge);

            // Enable the scanner:
            _reading = true;
            // Reset here so CaptureTimeout and CaptureTime describe only this read.
            _captureTimeout = false;
            _captureTime = 0.0;
            DateTime StartTime = DateTime.Now;

            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.ReadCartridgeBarcode; Firing trigger");
            }

            // A quick check sets parameter 136 to 10, the value BarcodeTimeout 1 would give, and
            // skips the retry below.
            if (justChecking)
            {
                _barcodeScanner.SetParam(136, 10);
            }

            // Fire the trigger:
            _barcodeScanner.Trigger = true;

            // Wait for decode/timeout:
            WaitForCompletion();

            if(justChecking)
            {
                // Restores parameter 136 to the configured value after a quick check, for example
                // 50 when BarcodeTimeout is 5.
                _barcodeScanner.SetParam(136, BarcodeTimeout * 10);
            }

            // A second attempt runs only for a full read that decoded nothing; the Decoded handler
            // filled _lastCartridgeBarcode if the first attempt succeeded.
            if (_lastCartridgeBarcode.Length == 0 && !justChecking)
            {
                // Bar code not detected.  Retry with larger exposure.
                _barcodeScanner.SetParam(136, (BarcodeRetryTimeout) * 10);

                // Enable the scanner:
                _reading = true;

                // Fire the trigger:
                _barcodeScanner.Trigger = true;

                // Wait for decode/timeout:
                WaitForCompletion();
                // Puts the normal parameter back after the retry, so the next claim starts from
                // the configured timeout.
                _barcodeScanner.SetParam(136, BarcodeTimeout * 10);
            }
            _barcodeScanner.Dispose();
            _barcodeScanner = null;

            // The elapsed time covers both attempts and the scanner disposal; for example a failed
            // first attempt and a retry give the sum of both waits.
            TimeSpan TimeTaken = DateTime.Now - StartTime;
            _captureTime = TimeTaken.TotalMilliseconds;
            // Deal with result:
            if (_lastCartridgeBarcode.Length == 0)
            {
                // An empty result after all attempts marks the read as timed out for
                // CaptureTimeout.
                _captureTimeout = true;
            }
            // The local event fires with the new result, even when empty, before any previous
            // barcode is restored.
            doBarcode(BarcodeType.cartridge, _lastCartridgeBarcode);
            retStr = _lastCartridgeBarcode;
            if (KeepPreviousBarcode)
            {
                // With KeepPreviousBarcode the caller gets the new reading but the stored barcode
                // stays the one from before this call.
                _lastCartridgeBarcode = SaveCurrentBarcode;
            }

            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.ReadCartridgeBarcode; Decoded string: {0}", retStr);
            }
            return retStr;
        }

        /// <summary>
        /// Returns the first character of the barcode as the cartridge type, or empty for an empty
        /// barcode; null means the stored cartridge barcode.
        /// </summary>
        public string GetCartridgeType(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }
            if (CartridgeBarcode == "")
            {
                return "";
            }
            return CartridgeBarcode.Substring(0, 1);
        }

        /// <summary>
        /// Like the other cartridge queries, null means the stored cartridge barcode, and the
        /// decoding itself is done by BarcodeDecoder.
        /// </summary>
        public string GetCartridgeSerial(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetCartridgeSerial(CartridgeBarcode);
        }


        public string GetCartridgeLot(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetCartridgeLot(CartridgeBarcode);
        }

        /// <summary>
        /// When no barcode is given, IsCartridge chooses between the stored cartridge barcode and
        /// the stored plate barcode.
        /// </summary>
        public DateTime GetExpirationDate(string Barcode = null, bool IsCartridge = true)
        {
            if (Barcode == null)
            {
                if (IsCartridge)
                {
                    Barcode = _lastCartridgeBarcode;
                }
                else
                {
                    Barcode = _lastPlateBarcode;
                }
            }
            return BarcodeDecoder.GetExpirationDate(Barcode);
        }

        public bool IsCartridgeExpired(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.IsExpired(CartridgeBarcode);
        }

        /// <summary>
        /// Passes false as the second argument, unlike IsCartridgeExpired, so BarcodeDecoder treats
        /// the input as a plate barcode.
        /// </summary>
        public bool IsPlateExpired(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }

            return BarcodeDecoder.IsExpired(PlateBarcode, false);
        }

        /// <summary>
        /// Sensor info for the solution sensor type; KSVFromSensorInfo reads its SensorOther value.
        /// </summary>
        public BarcodeSensorInfo GetO2SensorInfo(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetSensorInfo(CartridgeBarcode, SensorType.solution);
        }

        public BarcodeSensorInfo GetPHSensorInfo(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetSensorInfo(CartridgeBarcode, SensorType.ph);
        }

        public BarcodeSensorInfo GetExtraSensorInfo(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetSensorInfo(CartridgeBarcode, SensorType.extraE);
        }

        public BarcodeSensorInfo GetCO2SensorInfo(string CartridgeBarcode = null)
        {
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }

            return BarcodeDecoder.GetSensorInfo(CartridgeBarcode, SensorType.co2);
        }

        // Reads the plate's barcode
        public string ReadPlateBarcode(bool KeepPreviousBarcode = false)
        {
            // Clear result:
            _barcodeScanner = CreateScanner(true);
            // The scanner is claimed before the previous barcode is saved and cleared, but both
            // happen before any early return, so a failed claim also leaves the stored plate
            // barcode empty.
            string SaveCurrentBarcode = _lastPlateBarcode;
            string retStr = "";
            _lastPlateBarcode = "";

            if (_barcodeScanner == null)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.ReadPlateBarcode; No Scanner found.");
                }

                return retStr;
            }

            // Check for connection:
            if (!_connected || !_barcodeScanner.IsValid)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.ReadPlateBarcode; Scanner Not connected.");
                }

                _barcodeScanner.Dispose();
                _barcodeScanner = null;
                return retStr;
            }

            // Configure for plate scan:
            SetBarcodeType(_barcodeScanner, BarcodeType.plate);

            // Enable the scanner:
            _reading = true;
            _captureTimeout = false;
            _captureTime = 0.0;
            DateTime StartTime = DateTime.Now;

            // Fire the trigger:
            _barcodeScanner.Trigger = true;

            // Wait for decode/timeout:
            WaitForCompletion();

            // The plate read always retries once with BarcodeRetryTimeout when nothing was
            // decoded; there is no quick-check mode as in the cartridge read.
            if (_lastPlateBarcode.Length == 0)
            {
                // Bar code not detected.  Retry with larger exposure.
                _barcodeScanner.SetParam(136, (BarcodeRetryTimeout) * 10);

                // Enable the scanner:
                _reading = true;

                // Fire the trigger:
                _barcodeScanner.Trigger = true;

                // Wait for decode/timeout:
                WaitForCompletion();
                _barcodeScanner.SetParam(136, BarcodeTimeout * 10);
            }
            // Here the elapsed time is taken before the scanner is disposed, so disposal time is
            // not included as it is for cartridges.
            TimeSpan TimeTaken = DateTime.Now - StartTime;
            _captureTime = TimeTaken.TotalMilliseconds;
            // Deal with result:

            if (_lastPlateBarcode.Length == 0)
            {
                _captureTimeout = true;
            }
            // Raised with the new plate result before the previous barcode may be restored below.
            doBarcode(BarcodeType.plate, _lastPlateBarcode);
            // Finish scanning:
            _barcodeScanner.Dispose();
            _barcodeScanner = null;
            retStr = _lastPlateBarcode;
            if (KeepPreviousBarcode)
            {
                _lastPlateBarcode = SaveCurrentBarcode;
            }

            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.ReadPlateBarcode; Decoded string: {0}", _lastPlateBarcode);
            }
            return retStr;
        }



        /// <summary>
        /// Null means the stored plate barcode; the decoding is done by BarcodeDecoder.
        /// </summary>
        public string GetPlateType(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }

            return BarcodeDecoder.GetPlateType(PlateBarcode);
        }

        public string GetPlateSerial(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }

            return BarcodeDecoder.GetPlateSerial(PlateBarcode);
        }

        public string GetPlateLot(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }

            return BarcodeDecoder.GetPlateLot(PlateBarcode);
        }

        public string GetPlateOrientation(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }

            return BarcodeDecoder.GetPlateOrientation(PlateBarcode);
        }

        /// <summary>
        /// Derives orientation from the last character of the barcode; an empty barcode gives horz.
        /// </summary>
        public PlateOrientation GetCurrentOrientation(string PlateBarcode = null)
        {
            if (PlateBarcode == null)
            {
                PlateBarcode = _lastPlateBarcode;
            }
            if (PlateBarcode == "")
            {
                return PlateOrientation.horz;
            }
            // Takes only the final character; for example "P12345V" gives "V".
            string DirStr = PlateBarcode.Substring(PlateBarcode.Length - 1, 1);

            switch(DirStr)
            {
                // Only a final "V" maps to horz; "K" and every other character map to vert.
                case "V":
                    return PlateOrientation.horz;
                case "K":
                    return PlateOrientation.vert;
                default:
                    return PlateOrientation.vert;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the decoder settings to a claimed scanner; it does nothing unless _connected is
        /// already true, so it only takes effect after Init has connected.
        /// </summary>
        private void Init(SnapiScanner scanner, bool NeedImage = false)
        {
            // Check for connection:
            if (!_connected || !scanner.IsValid)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.Init; Initialization Done - No Connection");
                return;
            }

            // Configure the decoder for this reading:
            scanner.SetParam(136, (BarcodeTimeout) * 10);

            // Parameter 136 above follows BarcodeTimeout times 10, while 298 and 306 are always
            // set to the fixed values shown.
            scanner.SetParam(298, 0x01);

            scanner.SetParam(306, 0x00);

            // Image parameters are sent only when images are requested, using the resolution and
            // enhancement values from the configuration.
            if (NeedImage)
            {
                // Configure for image transmission:
                scanner.SetParam(304, 0x01);
                scanner.SetParam(302, BarcodeImageResolution);
                scanner.SetParam(564, BarcodeImageEnhancement);
            }
            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.Init; Initialization Done");
            }


        }

        /// <summary>
        /// Claims the first attached scanner that accepts a claim and, when InitCapture is set,
        /// configures it and attaches the decode, image and timeout handlers that end a wait.
        /// </summary>
        private SnapiScanner CreateScanner(bool InitCapture = false, bool NeedImages = false)
        {
            SnapiScanner retVal = null;
            try
            {

                // Check if there is a scanner already allocated:
                if (_barcodeScanner != null)
                {
                    _barcodeScanner.Dispose();
                    _barcodeScanner = null;
                }


                // Once one scanner is claimed, the null test short-circuits, so Claim is not
                // called on the remaining scanners.
                foreach (var scanner in SnapiScanner.AttachedScanners)
                {
                    if ((retVal == null) && scanner.Claim())
                    {
                        retVal = scanner;
                    }
                }

                if (retVal == null)
                {
                    return null; // No scanner was valid & claimable.
                }
                // ResetConnection and CheckConnection pass false, so their scanners get no
                // handlers and no configuration, only a validity check.
                if (InitCapture)
                {
                    Init(retVal, NeedImages);
                    // Each claim attaches new handlers, which is why every operation disposes its
                    // scanner instead of reusing it.
                    retVal.Decoded += delegate(object sender, EventArgs e)
                    {
                        // Defaults to cartridge, so a decode while the type is snapshot publishes
                        // a cartridge event without storing the text in either field.
                        BarcodeEventType ReturnEventType = BarcodeEventType.cartridge;

                        switch (_currentBarcodeType)
                        {
                            case BarcodeType.plate:
                                _lastPlateBarcode = (e as DecodeData).Text;
                                ReturnEventType = BarcodeEventType.plate;
                                break;
                            case BarcodeType.cartridge:
                                _lastCartridgeBarcode = (e as DecodeData).Text;
                                ReturnEventType = BarcodeEventType.cartridge;
                                break;
                        }
                        _reading = false;
                        BarcodeEventArgs ReturnEvent = new BarcodeEventArgs();
                        ReturnEvent.Barcode = (e as DecodeData).Text;
                        ReturnEvent.EventType = ReturnEventType;
                        ReturnEvent.Model = "";
                        ReturnEvent.Source = BarcodeSourceType.bcController;
                        EventAggregator.GetEvent<BarcodeEvent>().Publish(ReturnEvent);
                    };

                    // An image also ends the wait, and it publishes controllerImageReady with an
                    // empty barcode.
                    retVal.HaveImage += delegate(object sender, EventArgs e)
                    {
                        ImageData image = (ImageData)e;
                        _CurrentImage = image;
                        // Mark scan complete:
                        _reading = false;
                        BarcodeEventArgs ReturnEvent = new BarcodeEventArgs();
                        ReturnEvent.Barcode = "";
                        ReturnEvent.EventType = BarcodeEventType.controllerImageReady;
                        ReturnEvent.Model = "";
                        ReturnEvent.Source = BarcodeSourceType.bcController;
                        EventAggregator.GetEvent<BarcodeEvent>().Publish(ReturnEvent);
                    };

                    // A timeout clears the field for the current type, so after an unsuccessful
                    // first attempt the read methods see an empty barcode and retry.
                    retVal.TimedOut += delegate(object sender, EventArgs e)
                    {
                        if (_UseTraceHelper)
                        {
                            TraceHelper.WriteInfo("ControllerBarcodeBase.Reading; Timeout while reading barcode {0}", _currentBarcodeType);
                        }

                        switch (_currentBarcodeType)
                        {
                            case BarcodeType.plate:
                                _lastPlateBarcode = "";
                                break;
                            case BarcodeType.cartridge:
                                _lastCartridgeBarcode = "";
                                break;
                        }
                        _reading = false;

                        BarcodeEventArgs ReturnEvent = new BarcodeEventArgs();
                        ReturnEvent.Barcode = "";
                        ReturnEvent.EventType = BarcodeEventType.barcodeTimeout;
                        ReturnEvent.Model = "";
                        ReturnEvent.Source = BarcodeSourceType.bcController;
                        EventAggregator.GetEvent<BarcodeEvent>().Publish(ReturnEvent);
                    };
                }
            }
            catch (Exception e)
            {
                if (_UseTraceHelper)
                {
                    _controllerMonitoring.XFECommunication.PublishError("ControllerBarcodeBase.CreateScanner; Exception\n{0}\n{1}", e.Message, e.InnerException);
                }
                // The error is published when monitoring is available and then rethrown, so the
                // calling read or connection check also fails.
                throw;
            }
            // Return resulting scanner:
            return retVal;
        }

        /// <summary>
        /// Records the barcode type for the handlers and sets the symbology parameters; when not
        /// connected it changes nothing, so _currentBarcodeType keeps its earlier value.
        /// </summary>
        private void SetBarcodeType(SnapiScanner scanner, BarcodeType type)
        {
            // Check for connection:
            if (!_connected || !scanner.IsValid)
            {
                return;
            }
            if (_UseTraceHelper)
            {
                TraceHelper.WriteInfo("ControllerBarcodeBase.SetBarcodeType; Type = {0}", type);
            }

            // Cache the current type:
            _currentBarcodeType = type;

            // Each case sets the same three parameters 292, 8 and 15, so switching types
            // overwrites whatever the previous type set.
            switch (type)
            {
                case BarcodeType.cartridge:
                    // Set reader for cartridge barcode:
                    scanner.SetParam(292, 0);
                    scanner.SetParam(8, 0);
                    scanner.SetParam(15, 1);
                    break;
                case BarcodeType.plate:
                    // Set reader for plate barcode:
                    scanner.SetParam(292, 0);
                    scanner.SetParam(8, 1);
                    scanner.SetParam(15, 0);
                    break;
                case BarcodeType.snapshot:
                    // Set reader for snapshot:
                    scanner.SetParam(292, 1);
                    scanner.SetParam(8, 0);
                    scanner.SetParam(15, 0);
                    break;
            }
        }

        /// <summary>
        /// Has no timeout of its own; it returns only after a scanner callback clears _reading,
        /// rechecking at least every 200 ms.
        /// </summary>
        private void WaitForCompletion()
        {
            while (_reading)
            {
                // Wait for scan to complete:
                _waitHandle.Reset();
                _waitHandle.WaitOne(200);
            }
        }

        /// <summary>
        /// Parses one sensor entry from a cartridge barcode, starting at index 11; Position selects
        /// entry 0, 1 or 2, and the entries before it are skipped by walking their fields.
        /// </summary>
        private BarcodeSensorInfo CurrentSensorInfo(string CartridgeBarcode, int Position)
        {
            // Initial values:
            BarcodeSensorInfo Results = new BarcodeSensorInfo();
            if (CartridgeBarcode == null)
            {
                CartridgeBarcode = _lastCartridgeBarcode;
            }
            Results.SensorType = "";
            Results.SensorVariable0 = 0.0;
            Results.SensorVariable1 = 0.0;

            // Validate conditions:
            if (Position < 0 || Position > 2)
            {
                // An out-of-range Position returns early with SensorType empty and both first
                // variables zero, before SensorOther is cleared.
                return Results;
            }
            Results.SensorOther = 0.0;

            if (CartridgeBarcode == "")
            {
                return Results;
            }

            // Extract information:
            int Location = 11;
            // Walking starts at index 11; an entry is either a single '&' or a type character,
            // four value fields and a target field.
            string Barcode = CartridgeBarcode;

            // Process results:
            double[] Values = new double[4];
            // Values are parsed only for the chosen position; earlier positions just advance
            // Location past their fields.
            int pos;
            for (pos = 0; pos <= Position; pos++)
            {
                // Handle first '&':
                if (Barcode[Location] == '&')
                {
                    // An '&' stands for an absent entry and takes one character.
                    Location++;
                }
                else
                {
                    // Extract type:
                    if (pos == Position)
                    {
                        // The sensor type is the single character that starts the entry.
                        Results.SensorType = Barcode.Substring(Location, 1);
                    }

                    // Increment character:
                    Location++;

                    // Extract values:
                    int i = 0;

                    // Extract data for this position:
                    for (i = 0; i < 4; i++)
                    {

                        // Detect if length of this field is 0:
                        if (Barcode[Location] == '*')
                        {
                            // Handle case - could be "0000000" -> 0 or '*' (null string)
                            Location++;
                        }
                        else
                        {
                            if (pos == Position)
                            {
                                // A value is four mantissa digits and a two-character exponent.
                                // For example "012302" gives 123 * 100 = 12300, and "0123-2" gives
                                // 123 / 100 = 1.23. An exponent of 0 leaves the mantissa as it is,
                                // and text that fails to parse gives 0.0.
                                string xStr = Barcode.Substring(Location, 6);
                                try
                                {
                                    int mantissa = Convert.ToInt32(xStr.Substring(0, 4));
                                    int exp = Convert.ToInt32(xStr.Substring(4, 2));
                                    double vMul = 1.0;
                                    // Builds 10 to the power of the exponent's absolute value; for
                                    // example an exponent of 3 gives 1000.
                                    for (int ii = 0; ii < Math.Abs(exp); ii++)
                                    {
                                        vMul *= 10.0;
                                    }
                                    if (exp >= 0)
                                    {
                                        Values[i] = mantissa * vMul;
                                    }
                                    else if (exp < 0)
                                    {
                                        Values[i] = mantissa / vMul;
                                    }
                                }
                                catch
                                {
                                    Values[i] = 0.0;
                                }
                            }
                            Location += 6;
                        }
                    }

                    // Parse sensor target:
                    if (Barcode[Location] == '%')
                    {
                        Location++;
                    }
                    else
                    {
                        if (pos == Position)
                        {
                            // The target is three digits scaled by 100, so "050" gives 5000; a '%'
                            // instead means no target and takes one character.
                            string xStr = Barcode.Substring(Location, 3);
                            try
                            {
                                int target = Convert.ToInt32(xStr);
                                Results.SensorTarget = target * 100.0;
                            }
                            catch
                            {
                            }
                        }
                        Location += 3;
                    }

                    // Setup results for this position:
                    if (pos == Position)
                    {
                        // For example, "A000102****%" at index 11 with Position 0 gives SensorType
                        // "A", SensorVariable0 100 and zeros for the other three values.
                        Results.SensorVariable1 = Values[1];
                        Results.SensorVariable2 = Values[2];
                        Results.SensorVariable3 = Values[3];
                        // For the third entry the first value goes to SensorOther instead of
                        // SensorVariable0.
                        if (Position == 2)
                        {
                            Results.SensorOther = Values[0];
                        }
                        else
                        {
                            Results.SensorVariable0 = Values[0];
                        }
                    }
                }
            }

            // Return resulting information:
            return Results;
        }

        #endregion

        /// <summary>
        /// Raises BarcodeReadEvent synchronously with the type and string when it has subscribers;
        /// with no subscribers it does nothing.
        /// </summary>
        public void doBarcode(BarcodeType Type, string String)
        {
            if (BarcodeReadEvent != null)
            {
                BarcodeReadEventArgs e = new BarcodeReadEventArgs(Type, String);
                BarcodeReadEvent(this, e);
            }
        }

        #region Special Properties

        /// <summary>
        /// Get the value of the specified special property. Used for properties that are specific/unique to a given controller.
        /// </summary>
        public virtual object GetSpecialProperty(string PropertyName, int Index = 0)
        {
            // The base version returns a boxed integer 0 for any name and index; derived
            // controllers override it for their own properties.
            return 0;
        }

        /// <summary>
        /// Set the value of the specified special property. Used for properties that are specific/unique to a given controller.
        /// </summary>
        public virtual void SetSpecialProperty(string PropertyName, object Value)
        {
        }

        #endregion
    }
}
