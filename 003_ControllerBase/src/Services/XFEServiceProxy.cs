/*
 * Wraps one XfeNewControllerManager behind the IXFEServiceProxy contract, exported to MEF as a
 * single shared instance whose imported services are handed to that manager when it is built.
 * Start queues StartServices on a pool task, which publishes status events, builds and connects
 * the manager, subscribes the event handlers and, only if the instrument answers, fills version
 * data, starts metrics logging and sets IsRunning. Members that dereference the manager without a
 * null check assume startup has created it; the null-checked ones return false or do nothing
 * before then. Motor, door and several assay commands are queued on tasks that catch their own
 * exceptions, write them to the audit log and trace, and publish an Error status change.
 * Protocol-editing calls pass straight through and let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading.Tasks;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

namespace ControllerBase.Services
{
    //----------------------------------------------------------------------------

    /// <summary>
    /// Instantiates the Xfe controller manager and forwards requesets to it.
    /// </summary>
    [Export(typeof(IXFEServiceProxy)), PartCreationPolicy(CreationPolicy.Shared)]
    public class XFEServiceProxy : IXFEServiceProxy, IDisposable
    {
        #region Private Data

        private static readonly object LockObj = new object();

        /// <summary>
        /// Hands the argument of ContinueAssay to ContinueAssayAsync, which runs later on a pool
        /// thread. The task reads whatever the field holds when it runs, so a second ContinueAssay
        /// call made before the first task runs replaces the value both tasks see.
        /// </summary>
        private int _continueCondition;
        /// <summary>
        /// Exposed through IsInitializing. It turns false on each exit from StartServices,
        /// including the status-service failure and the connect failure, so it turns false whether
        /// or not IsRunning was ever set.
        /// </summary>
        private bool _initializing;
        /// <summary>
        /// Created empty in the constructor and filled in place by StartServices only when the
        /// instrument is connected. XFEVersionInfo returns this same object, so a reader holding it
        /// sees the fields set once startup reaches that point.
        /// </summary>
        private XFeVersionInfo _versionInfo;
        /// <summary>
        /// Null until StartAssayService builds it on the startup task, and never set back to null
        /// afterwards, not even by Dispose. It is assigned before Connect is called, so if Connect
        /// throws, the field keeps an unconnected manager rather than null.
        /// </summary>
        private XfeNewControllerManager _xfeControllerManager;

        #endregion

        #region Constructor

        /// <summary>
        /// MEF fills the [Import] properties only after this constructor returns, so the
        /// constructor only sets up fields; the controller manager is created later, on the task
        /// started by Start.
        /// </summary>
        public XFEServiceProxy()
        {
            TraceHelper.WriteInfo("XFEControllerServiceProxy Constructor");

            _xfeControllerManager = null;
            _versionInfo = new XFeVersionInfo();
            _initializing = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every status change, subscription and unsubscription in this class goes through this
        /// Prism aggregator, including inside catch blocks, so a publish that throws inside a catch
        /// leaves that catch and reaches the caller or task.
        /// </summary>
        [Import]
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Most of the imports from here to TestServiceProvider are passed, in a fixed order, to
        /// the XfeNewControllerManager constructor in StartAssayService; MetricsLogService and
        /// AuditLogManager are also called directly by this class.
        /// </summary>
        [Import]
        public IRunTimeCalculator RuntimeCalculator { get; set; }

        [Import]
        public IXfeFileManager FileManager { get; set; }

        [Import]
        public IXfeMetricsLogService MetricsLogService { get; set; }

        [Import]
        public IAuditLogFileManager AuditLogManager { get; set; }

        [Import]
        public ICalibrationDataFileManager CalibrationFileManager { get; set; }

        [Import]
        public IXfeCartridgeService CartridgeService { get; private set; }

        [Import]
        public IXfePlateService PlateService { get; private set; }

        [Import]
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }

        [Import]
        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }

        [Import]
        protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        [Import]
        protected ITestServiceProvider TestServiceProvider { get; set; }

        [Import]
        protected IDataQCTestServiceProviderInterface DataQCTestServiceProvider { get; set; }

        /// <summary>
        /// Started by Start before the startup task is queued, so it runs even when the instrument
        /// never connects.
        /// </summary>
        [Import]
        protected IXfeFirmwareUpdateService FirmwareUpdateService { get; set; }

        /// <summary>
        /// If MEF has not set the import, the getter asks the global ServiceLocator on first read
        /// and caches the result in _configurationService; the setter used by the import overwrites
        /// that cache.
        /// </summary>
        [Import]
        protected IConfigurationService ConfigurationService
        {
            get
            {
                return _configurationService ?? (_configurationService = ServiceLocator.Current.GetInstance<IConfigurationService>());
            }
            set { _configurationService = value; }
        }

        /// <summary>
        /// Counts a missing manager as offline, so it can be read at any time, including while the
        /// startup task has not yet built the manager.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                return _xfeControllerManager == null || _xfeControllerManager.Offline;
            }
        }

        /// <summary>
        /// Reads and writes the manager with no null check, so it needs the manager created by
        /// StartAssayService; before that both accessors dereference null.
        /// </summary>
        public bool PauseMonitoring
        {
            get
            {
                return _xfeControllerManager.PauseMonitoring;
            }
            set
            {
                _xfeControllerManager.PauseMonitoring = value;
            }
        }

        public IXFeVersionInfo XFEVersionInfo
        {
            get { return _versionInfo; }
        }

        /// <summary>
        /// Set only on the startup task, after the instrument answered, the metrics log started and
        /// InstrumentConnected was published; nothing in this class sets it back to false. Several
        /// properties below test it first with &amp;&amp;, so they do not touch the manager while
        /// it is false.
        /// </summary>
        public bool IsRunning { get; private set; }

        public bool CanRaiseProbes
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy(); }
        }

        public bool IsEOFirmwareValid
        {
            get
            {
                return IsRunning && _xfeControllerManager.IsEOFirmwareValid();
            }
        }

        public string InstrumentSerial
        {
            get { return _xfeControllerManager.InstrumentSerial; }
        }

        public bool IsProtocolRunning
        {
            get { return IsRunning && _xfeControllerManager.IsProtocolRunning(); }
        }

        public bool CanLowerProbes
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy(); }
        }

        public bool CanStripCartridge
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy(); }
        }

        /// <summary>
        /// Adds a loaded-cartridge check on top of the busy check shared by the other Can
        /// properties, so it is false while a cartridge is already in place.
        /// </summary>
        public bool CanLoadCartridge
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy() && !_xfeControllerManager.IsCartridgeLoaded(); }
        }

        public bool CanTrayGoIn
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy(); }
        }

        public bool CanTrayGoOut
        {
            get { return IsRunning && !_xfeControllerManager.IsControllerBusy(); }
        }

        public bool IsTrayOpen
        {
            get { return IsRunning && _xfeControllerManager.IsTrayOpen(); }
        }

        /// <summary>
        /// The checks run in order so the manager is asked only once it exists, startup has set
        /// IsRunning, and it still reports a connection. Any exception from the manager is handled
        /// and becomes false.
        /// </summary>
        public bool IsAssayCompatible(IXfeAssay assay)
        {
            try
            {
                if (_xfeControllerManager == null || !IsRunning || !_xfeControllerManager.IsConnectedToInstrument())
                    return false;

                return _xfeControllerManager.IsAssayCompatible(assay);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// This property and the tray temperature, alarm status and instrument type properties
        /// below read the manager with no null or IsRunning check, so they need the manager to
        /// exist.
        /// </summary>
        public bool IsCurrentTemperatureValid
        {
            get { return _xfeControllerManager.IsCurrentTemperatureValid(); }
        }

        public InstrumentTypeID CurrentInstrumentType
        {
            get { return _xfeControllerManager.CurrentInstrumentType; }
        }

        /// <summary>
        /// Returns null before the manager exists, unlike CurrentInstrumentType above, which reads
        /// the manager directly.
        /// </summary>
        public IInstrumentType CurrentInstrument
        {
            get { return _xfeControllerManager == null ? null : _xfeControllerManager.CurrentInstrument; }
        }

        public double CurrentTrayTemperature
        {
            get { return _xfeControllerManager.GetCurrentTrayTemperature(); }
        }

        public bool TempOORAlarmStatus
        {
            get { return _xfeControllerManager.GetCurrentTemperatureAlarmStatus(); }
        }

        /// <summary>
        /// Asks the manager each time, so it reflects the current connection, while IsRunning only
        /// records that startup once found one.
        /// </summary>
        public bool IsConnectedToInstrument
        {
            get { return _xfeControllerManager != null && _xfeControllerManager.IsConnectedToInstrument(); }
        }

        public bool IsInitializing
        {
            get { return _initializing; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops only the manager's monitor task; unlike Dispose it neither disposes the manager
        /// nor removes the event subscriptions.
        /// </summary>
        public void Terminate()
        {
            try
            {
                if (_xfeControllerManager != null)
                    _xfeControllerManager.KillMonitorTask();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Clear the temperature warning on the instrument
        /// </summary>
        public void ResetTempOORAlarm()
        {
            try
            {
                if (_xfeControllerManager != null)
                    _xfeControllerManager.ResetTemperatureAlarm();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Send barcode string to the controller to unblock the processing thread.
        /// </summary>
        /// <param name="barcode"></param>
        public bool SetBarcodeAndContinue(string barcode)
        {
            try
            {
                // Returns false both when the manager does not exist yet and when it throws;
                // otherwise the manager's own result is returned.
                if (_xfeControllerManager != null)
                {
                    return _xfeControllerManager.SetBarcodeAndContinue(barcode);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return false;
        }

        /// <summary>
        /// Same guard as SetBarcodeAndContinue: false when there is no manager or the manager
        /// throws.
        /// </summary>
        public bool OpenTrayForBarcode(bool open)
        {
            try
            {
                if (_xfeControllerManager != null)
                {
                    return _xfeControllerManager.OpenTrayForBarcode(open);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return false;
        }

        public void SetAmberLED(bool status)
        {
        }


        public void EnableManualBarcodeInput()
        {
            try
            {
                if (_xfeControllerManager != null)
                    _xfeControllerManager.EnableManualBarcodeInput();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Called from app to publish the start of the service proxy.
        /// </summary>
        public void Start()
        {
            try
            {
                TraceHelper.WriteInfo("Starting Service Proxy");
                // Looks for a firmware update to offer (the home and software version screens read UpdatePending).
                FirmwareUpdateService.Start();

                // StartServices runs on a pool task so Start returns at once; callers learn the
                // outcome only from SystemStatusChangeEvent publications and from IsInitializing
                // and IsRunning. The catch here sees failures of the firmware service or of
                // queuing the task, since StartServices catches its own.
                Task.Factory.StartNew(StartServices);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Stamps the entry with local time and derives ProcessItem from the entry type, so callers
        /// supply only the type and the text. It needs AuditLogManager to have been imported.
        /// </summary>
        public void AddEntryToAuditLog(AuditLogEntryType Type, string Details)
        {
            AuditLogEntry entry1 = new AuditLogEntry();
            entry1.TimeStamp = DateTime.Now;
            entry1.LogType = Type;
            entry1.ProcessItem = AuditLogEntry.AuditLogItem(Type);
            entry1.Details = Details;
            AuditLogManager.AddAuditLogEntry(entry1);

        }

        /// <summary>
        /// Writes the same text to the audit log and to the error trace. The audit entry is added
        /// first, so if AuditLogManager throws, nothing reaches the trace.
        /// </summary>
        public void PublishError(string Message)
        {
            AddEntryToAuditLog(AuditLogEntryType.Error, Message);
            TraceHelper.WriteError(Message);
        }

        /// <summary>
        /// Formats the message once per destination. Callers pass ex.Message and ex.InnerException
        /// for {0} and {1}; a null InnerException is printed as empty, so "Exception Caught {0}
        /// {1}" becomes "Exception Caught Timeout " with a trailing space.
        /// </summary>
        public void PublishError(string format, params object[] args)
        {
            AddEntryToAuditLog(AuditLogEntryType.Error, String.Format(format, args));
            TraceHelper.WriteError(String.Format(format, args));
        }


        /// <summary>
        /// Called to signal to the controller that this application has terminated.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The manager is disposed before the handlers are removed; if its Dispose throws,
                // control jumps to the catch and none of the five unsubscriptions below happen.
                if(_xfeControllerManager != null) 
                    _xfeControllerManager.Dispose();

                // Each Unsubscribe passes the same method group that StartServices subscribed,
                // which is how Prism finds the subscription to remove; the two handlers on
                // ClientAttentionRequestedEvent_BG are removed separately.
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequested);
                EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Unsubscribe(OnTrayTemperatureSettingsChange);
                EventAggregator.GetEvent<RuntimeCalculationSettingsChangeEvent>().Unsubscribe(OnRuntimeCalculationSettingsChange);
                EventAggregator.GetEvent<RebootRequestEvent>().Unsubscribe(OnRebootRequestEvent);
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.Dispose; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
            }
        }

        #endregion

        #region XFeController Services

        #region Start Services

        /// <summary>
        /// This method starts all software services used by the controller.
        /// </summary>
        private void StartServices()
        {
            try
            {

                TraceHelper.WriteInfo("XFEServiceProxy : Starting Service Proxy");

                // If there is no Status service available we;ll assume serious problems with the underlying system
                if (StartStatusService() == SystemStatusChangeEventType.Error)
                {
                    _initializing = false;
                    return;
                }

                // Give the audit log access to the metrics log service
                AuditLogManager.MetricsLogService = MetricsLogService;
                try
                {
                    // This Information publish has its own try, so a subscriber that throws here
                    // does not keep the assay service from starting.
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Information));
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }

                try
                {
                    // StartAssayService rethrows after logging, which lands in the catch below:
                    // startup is treated as a failed connection, InstrumentConnectFailedAtStartup
                    // is published, and the handlers below are never subscribed, so none of them
                    // can run against a missing manager.
                    StartAssayService();
                }
                catch (Exception ex)
                {
                    PublishError("XFEServiceProxy.StartServices; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                    ExceptionHelper.ShowException(ex);

                    TraceHelper.WriteInfo("XFEServiceProxy : Instrument is not connected");

                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.InstrumentConnectFailedAtStartup));
                    _initializing = false;
                    return;
                }

                // subscribe to the Attention request event...
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequested);
                EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Subscribe(OnTrayTemperatureSettingsChange);
                EventAggregator.GetEvent<RuntimeCalculationSettingsChangeEvent>().Subscribe(OnRuntimeCalculationSettingsChange);
                EventAggregator.GetEvent<RebootRequestEvent>().Subscribe(OnRebootRequestEvent);
                // The same event gets a second handler that Prism runs on a background thread; the
                // subscription above uses Subscribe's default option, the publisher's thread, so
                // the two handlers run independently of each other.
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent, ThreadOption.BackgroundThread);


                TraceHelper.WriteInfo("XFEServiceProxy : Checking if instrument is connected");

                // Connection is judged once here. When the manager is not connected, IsRunning
                // stays false and the version, metrics and barcode steps are skipped; nothing in
                // this class tries again later.
                if ((_xfeControllerManager.IsConnectedToInstrument()))
                {
                    TraceHelper.WriteInfo("XFEServiceProxy : Instrument is connected");

                    // Here we know the instrument is connected so get the version info and start the prediction engine.
                    // get the version
                    String ProductVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
                    // The software version is the product version of the assembly that contains
                    // this class, not of the host executable; the manager then adds its own fields
                    // to the same object.
                    _versionInfo.SoftwareVersion = ProductVersion;
                    _xfeControllerManager.FillVersionInfo(_versionInfo);

                    // WMI query for the boot time of the running operating system; Primary='true'
                    // limits it to the primary OS instance.
                    ManagementObjectSearcher Searcher = new ManagementObjectSearcher("SELECT LastBootUpTime FROM Win32_OperatingSystem WHERE Primary='true'");

                    // Falls back to the current time when the query yields no object; if it
                    // yielded several, the last one enumerated would win.
                    DateTime LastBootTime = DateTime.Now;

                    //enumerate the collection.
                    foreach (ManagementObject mo in Searcher.Get())
                    {
                        // LastBootUpTime arrives as a DMTF datetime string, which
                        // ManagementDateTimeConverter turns into a local DateTime.
                        LastBootTime = ManagementDateTimeConverter.ToDateTime(mo.Properties["LastBootUpTime"].Value.ToString());
                        String LastBootDate = LastBootTime.ToLongDateString();
                        String LastBootTimeStr = LastBootTime.ToLongTimeString();
                    }

                    // Barcode connection and autozero state are sampled once here and handed to
                    // the metrics log together with the boot time; the reboot reminder code below
                    // later reads TimeSinceLastBoot from this same service.
                    MetricsLogService.StartService(_xfeControllerManager.IsConnectedToBarcode(), _xfeControllerManager.IsInitialAutozeroValid(), LastBootTime);

                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.InstrumentConnected, string.Empty, _xfeControllerManager.InstrumentSerial));
                    // IsRunning is set only after InstrumentConnected has been published, so
                    // subscribers reacting to that event on this thread still see IsRunning false
                    // and every Can property false.
                    IsRunning = true;

                    // Either branch lets startup finish with IsRunning true, since a missing
                    // barcode reader does not stop the instrument path; only BarcodeConnected
                    // carries the instrument serial.
                    if (_xfeControllerManager.IsConnectedToBarcode())
                    {
                        TraceHelper.WriteInfo("XFEServiceProxy : Barcode is connected");
                        EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.BarcodeConnected, string.Empty, _xfeControllerManager.InstrumentSerial));
                    }
                    else
                    {
                        TraceHelper.WriteInfo("XFEServiceProxy : Barcode is not connected");
                        EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.BarcodeNotConnectedAtStartup));
                    }
                }
                else
                {
                    TraceHelper.WriteInfo("XFEServiceProxy : Instrument is not connected");
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.InstrumentConnectFailedAtStartup));                 
                }
            }
            catch (Exception ex)
            {
                // _initializing is cleared on every path: the early returns above clear it
                // themselves, the other paths also after the try block.
                _initializing = false;

                PublishError("XFEServiceProxy.StartServices; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.ShowException(ex);
            }

            _initializing = false;
        }

        private void StartAssayService()
        {
            try
            {
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Information, "Assay Service", ""));
                _xfeControllerManager = new XfeNewControllerManager(EventAggregator, RuntimeCalculator,
                    FileManager, AuditLogManager, CalibrationFileManager, CartridgeService, PlateService, ConfigurationService,
                    CartridgeBarcodeService, PlateBarcodeService, AppAndInstrumentLocator, TestServiceProvider,
                    MetricsLogService);

                _xfeControllerManager.Connect();
                // SetDeviceType catches its own exceptions, so a configuration problem publishes
                // an Error status but does not send startup down the connect-failed path.
                SetDeviceType();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StartAssayService; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error, "Assay Service", ""));

                // Rethrown so StartServices takes its connect-failed path; an Error status has
                // already been published here, so subscribers see Error followed by
                // InstrumentConnectFailedAtStartup.
                throw;
            }
        }

        private void SetDeviceType()
        {
            try
            {
                // The current type is fixed to XFe24 here, so the stored setting is brought to
                // that value on every startup.
                var currentInstrument = InstrumentTypes.XFe24;

                var storedInstrument = ConfigurationService.Get<string>(ConfigurationSetting.InstrumentType);

                // Compares the stored string with the enum name. Example: a stored null differs,
                // is overwritten with "XFe24", and the warning reads "Device configuration has
                // changed from  to XFe24" because string.Format prints null as empty.
                if (storedInstrument != currentInstrument.ToString())
                {
                    ConfigurationService.Set(ConfigurationSetting.InstrumentType, currentInstrument.ToString());
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Warning, string.Format("Device configuration has changed from {0} to {1}", storedInstrument, currentInstrument), ""));
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.SetDeviceType; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error, "Device configuration error", ""));
            }
        }

        private SystemStatusChangeEventType StartStatusService()
        {
            // Information is the default result; it becomes Error only when the first publish
            // throws. The second publish inside the catch has no guard, so if it throws too, the
            // exception reaches StartServices, whose outer catch logs it and clears _initializing.
            SystemStatusChangeEventType returnValue = SystemStatusChangeEventType.Information;

            try
            {
                SystemStatusChange statusChange = new SystemStatusChange(returnValue, "Status Service", "");
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(statusChange);
            }
            catch (Exception e)
            {
                PublishError("XFEServiceProxy.StartStatusService; Exception Caught {0} {1}", e.Message, e.InnerException);

                ExceptionHelper.HandleException(e);

                returnValue = SystemStatusChangeEventType.Error;

                SystemStatusChange statusChange = new SystemStatusChange(returnValue, "Status Service", "");
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(statusChange);
            }

            return returnValue;
        }

        /// <summary>
        /// Backing cache for ConfigurationService, filled by the MEF import or, failing that, by
        /// the first read through the ServiceLocator.
        /// </summary>
        private IConfigurationService _configurationService;

        /// <summary>
        /// Handles a request from the Instrument Manager to display a message to the user.
        /// </summary>
        /// <param name="clientAttentionRequestedEventArgs"></param>
        private void OnClientAttentionRequested(ClientAttentionRequestedEventArgs clientAttentionRequestedEventArgs)
        {
            try
            {
                TraceHelper.WriteInfo("Client Attention Requested {0}: {1}", clientAttentionRequestedEventArgs.ClientAttentionRequest,
                    clientAttentionRequestedEventArgs.MessageText);

                ClientAttentionRequest reason = clientAttentionRequestedEventArgs.ClientAttentionRequest;

                // Only AssayComplete and StdDataChony are acted on; any other request is just
                // traced. Both end the metrics run from CurrentAssay, differing in EndRun's first
                // argument (false and true) and in how the calibrations are looked up.
                switch (reason)
                {
                    case ClientAttentionRequest.AssayComplete:
                        {
                            // When an O2 calibration exists, the O2 and pH calibrations are passed
                            // together; without O2, EndRun gets null for both but still receives
                            // the barcodes and temperatures.
                            if (_xfeControllerManager.CurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName.ContainsKey("O2"))
                            {
                                AnalyteCalibration O2Calibration = _xfeControllerManager.CurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName["O2"];
                                AnalyteCalibration pHCalibration = _xfeControllerManager.CurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName["pH"];

                                MetricsLogService.EndRun(false, _xfeControllerManager.CurrentAssay.PlateBarcode, _xfeControllerManager.CurrentAssay.CartridgeBarcode, 
                                    O2Calibration, pHCalibration, _xfeControllerManager.CurrentAssay.AssayDataSet.EnvironmentDataModifiers.Temperature,
                                    _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationStartTemperature, _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationEndTemperature);
                            }
                            else
                            {
                                MetricsLogService.EndRun(false, _xfeControllerManager.CurrentAssay.PlateBarcode, _xfeControllerManager.CurrentAssay.CartridgeBarcode, 
                                    null, null, _xfeControllerManager.CurrentAssay.AssayDataSet.EnvironmentDataModifiers.Temperature,
                                    _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationStartTemperature, _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationEndTemperature);
                            }

                            XfeConfigurationData config = ConfigurationService.InstrumentConfigurationData as XfeConfigurationData;

                            // Any negative RebootWarningDelayMinutes, including the -1 written for
                            // a Dismiss answer, is recomputed and saved here after each completed
                            // run.
                            if (config.RebootWarningDelayMinutes < 0)
                            {
                                int maxBootIntervaldaysMin = config.MaximumBootIntervalDurationHours;
                                // MaximumBootIntervalDurationHours is multiplied by 60 to get
                                // minutes. Example: 10,000 minutes since boot and a 720-hour limit
                                // give 10,000 - 43,200 = -33,200, again negative, so the next
                                // completed run recomputes it.
                                config.RebootWarningDelayMinutes = (int)MetricsLogService.TimeSinceLastBoot.TotalMinutes - ((maxBootIntervaldaysMin * 60));
                                ConfigurationService.SaveInstrumentConfigurationData();
                            }
                        }
                        break;

                    case ClientAttentionRequest.StdDataChony:
                        {
                            // Unlike AssayComplete, both calibrations are read without
                            // ContainsKey, so a data set lacking O2 or pH throws
                            // KeyNotFoundException and ends in the catch below without EndRun
                            // being called.
                            AnalyteCalibration O2Calibration = _xfeControllerManager.CurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName["O2"];
                            AnalyteCalibration pHCalibration = _xfeControllerManager.CurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName["pH"];

                            MetricsLogService.EndRun(true, _xfeControllerManager.CurrentAssay.PlateBarcode, _xfeControllerManager.CurrentAssay.CartridgeBarcode, 
                                O2Calibration, pHCalibration, _xfeControllerManager.CurrentAssay.AssayDataSet.EnvironmentDataModifiers.Temperature,
                                _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationStartTemperature, _xfeControllerManager.CurrentAssay.AssayDataSet.CalibrationEndTemperature);

                            XfeConfigurationData config = ConfigurationService.InstrumentConfigurationData as XfeConfigurationData;

                            // Same recomputation and save as in the AssayComplete case.
                            if (config.RebootWarningDelayMinutes < 0)
                            {
                                int maxBootIntervaldaysMin = config.MaximumBootIntervalDurationHours;
                                config.RebootWarningDelayMinutes = (int)MetricsLogService.TimeSinceLastBoot.TotalMinutes - ((maxBootIntervaldaysMin * 60));
                                ConfigurationService.SaveInstrumentConfigurationData();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.OnClientAttentionRequested; Exception Caught {0} {1}", ex.Message, ex.InnerException);
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Handles a request from the Client to display the service required decision message to the user.
        /// </summary>
        /// <param name="e"></param>
        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {
            // Acts only on ServiceRequired requests whose ShowCancel is false, clearing the
            // service-required warning held by the manager; every other request and a null
            // argument are ignored.
            if (e == null) return;

            if (e.ClientAttentionRequest == ClientAttentionRequest.ServiceRequired)
            {
                // reset the local reminder in the instrument
                if (!e.ShowCancel)
                {
                    _xfeControllerManager.ResetServiveRequiredWarning();
                }
            }
        }


        /// <summary>
        /// Handles the user's answer to the reboot reminder.
        /// </summary>
        /// <param name="rebootRequestEventArgs"></param>
        private void OnRebootRequestEvent(RebootRequestEventArgs rebootRequestEventArgs)
        {
            try
            {
                TraceHelper.WriteInfo("Reboot Requested {0}: {1}", rebootRequestEventArgs.Type, rebootRequestEventArgs.Message);
                bool rebootNow = false;

                XfeConfigurationData config = ConfigurationService.InstrumentConfigurationData as XfeConfigurationData;
                // Each formula below multiplies this value by 60, treating it as hours converted
                // to minutes.
                int maxBootIntervaldays = config.MaximumBootIntervalDurationHours;  // the maximum allowable time between automatic restarts

                // Every answer except RebootNow rewrites RebootWarningDelayMinutes and saves it.
                // Each formula is minutes since boot minus (limit in minutes minus an offset), so
                // a larger offset yields a larger value.
                switch (rebootRequestEventArgs.Type)
                {
                    // If we remove the reboot here it won;t display again that session.
                    case RebootRequestType.Dismiss:
                        config.RebootWarningDelayMinutes = -1;
                        ConfigurationService.SaveInstrumentConfigurationData();
                        break;

                    // remind 7 days later
                    case RebootRequestType.DelayReboot:
                        // Offset 10,080 is seven days of minutes. Example: 10,000 minutes since
                        // boot and a 720-hour limit give 10,000 - (43,200 - 10,080) = -23,120.
                        config.RebootWarningDelayMinutes = (int)MetricsLogService.TimeSinceLastBoot.TotalMinutes - ((maxBootIntervaldays * 60) - (60 * 24 * 7));
                        ConfigurationService.SaveInstrumentConfigurationData();
                        break;

                    // remind 30 minutes later
                    case RebootRequestType.RebootTomorrow:
                        // 60 / 2 is integer division giving 30. With the same numbers: 10,000 -
                        // (43,200 - 30) = -33,170.
                        config.RebootWarningDelayMinutes = (int)MetricsLogService.TimeSinceLastBoot.TotalMinutes - ((maxBootIntervaldays * 60) - (60 / 2));
                        ConfigurationService.SaveInstrumentConfigurationData();
                        break;

                    // Reboot Now selected so restart immediately
                    case RebootRequestType.RebootNow:
                        rebootNow = true;
                        break;

                    // remind a day later
                    case RebootRequestType.Later:
                        // Offset 1,440 is one day of minutes: 10,000 - (43,200 - 1,440) = -31,760.
                        config.RebootWarningDelayMinutes = (int)MetricsLogService.TimeSinceLastBoot.TotalMinutes - ((maxBootIntervaldays * 60) - (60 * 24));
                        ConfigurationService.SaveInstrumentConfigurationData();
                        break;
                }

                // Runs for every answer, including RebootNow and any type not listed in the
                // switch: the reminder is written to the metrics log and the manager's reboot
                // warning is cleared before any restart begins.
                MetricsLogService.WriteRebootWarning(DateTime.Now, rebootRequestEventArgs.Message);
                _xfeControllerManager.ResetRebootWarning();
                // Process.Start launches the Windows shutdown program with /r, which restarts the
                // machine. It is reached only when the two calls above succeed, and no
                // configuration is saved for this answer.
                if (rebootNow == true)
                {
                    // Shutdown and reboot
                    Process.Start("ShutDown", "/r");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.OnClientAttentionRequested; Exception Caught {0} {1}", ex.Message, ex.InnerException);
                ExceptionHelper.HandleException(ex);
            }
        }


        /// <summary>
        /// Rereads all four temperature settings from configuration and pushes them to the manager
        /// in one call, so the manager gets the full current set rather than a single changed
        /// value. It is subscribed only after StartAssayService has built the manager.
        /// </summary>
        private void OnTrayTemperatureSettingsChange(DateTime ChangeTime)
        {
            TraceHelper.WriteInfo("XFEServiceProxy OnTrayTemperatureSettingsChange {0}",
                                ConfigurationService.Get<bool>(ConfigurationSetting.TemperatureProcessingActive));

            _xfeControllerManager.SetTemperatureMonitoringInfo(ConfigurationService.Get<bool>(ConfigurationSetting.TemperatureProcessingActive),
                                                               ConfigurationService.Get<bool>(ConfigurationSetting.CalibrateTemperatureInEachAssay),
                                                               ConfigurationService.Get<double>(ConfigurationSetting.AutocalibrationRange),
                                                               ConfigurationService.Get<double>(ConfigurationSetting.CalibrationSlopeTolerance));
        }

        /// <summary>
        /// Forwards the published flag straight to the manager; unlike the temperature handler, it
        /// reads nothing from configuration.
        /// </summary>
        private void OnRuntimeCalculationSettingsChange(bool DoBackgroundCorrection)
        {
            TraceHelper.WriteInfo("XFEServiceProxy OnRuntimeCalculationSettingsChange {0}", DoBackgroundCorrection);
            _xfeControllerManager.SetRuntimeDoBackgroundCorrection(DoBackgroundCorrection);
        }
        #endregion

        #region Assay Service

        public void StartAssay(IXfeAssay IXfeAssay)
        {
            // A null assay is rejected on the caller's thread before anything is queued; every
            // later failure happens on the task and is reported through the status event rather
            // than to the caller.
            if (IXfeAssay == null)
                throw new ArgumentNullException("IXfeAssay");

            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy StartAssay was called");
                // The lambda captures the assay reference for the task. The catch here only sees
                // failures to queue the task, since StartAssayAsync catches its own exceptions.
                Task.Factory.StartNew(() => StartAssayAsync(IXfeAssay));
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StartAssay; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        // Asynchronous Start Assay method
        private void StartAssayAsync(IXfeAssay assay)
        {

            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Started Assay Async");

                // Add Memory status to audit log file
                string memoryStatus, availMemory;
                ExceptionHelper.GetMemoryStatus(out memoryStatus, out availMemory);
                // Memory figures are written to both the trace and the audit log before the assay
                // starts, giving a per-run record next to the run's other audit entries.
                string logString = "Memory status before start Total: " + memoryStatus + " Available: " + availMemory;
                TraceHelper.WriteInfo(logString);
                AddEntryToAuditLog(AuditLogEntryType.Information, logString);

                // Add private bytes used by XFe app to Audit log.
                long privateProcessMem = (long)System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
                // Divides by 1,000,000, so the figure is in decimal megabytes and truncated.
                // Example: 524,288,000 private bytes are logged as "Memory Used by XFE: 524Mb ".
                privateProcessMem = (privateProcessMem / 1000000);
                logString = "Memory Used by XFE: " + privateProcessMem.ToString() + "Mb ";
                TraceHelper.WriteInfo(logString);
                AddEntryToAuditLog(AuditLogEntryType.Information, logString);

                {
                    // The manager starts the assay first; AssayStarted is published and the
                    // metrics run begins only if that call returns. Otherwise the catch publishes
                    // Error and no run is started in the metrics log.
                    _xfeControllerManager.StartAssay(assay);

                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.AssayStarted));

                    MetricsLogService.StartRun();
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StartAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void StopAssay()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy StopAssay was called");

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.InformationWithId, "Stop Assay", ""));

                // StopAssayAsync is called directly, not queued, so the stop runs on the caller's
                // thread and StopAssay returns only after the manager's StopAssay returns.
                StopAssayAsync();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopAssay; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void StopAssayAsync()
        {
            try
            {
                _xfeControllerManager.StopAssay();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void CancelAssay()
        {
            // AssayCancelled is published before the cancel is queued and outside the try, so
            // subscribers hear of the cancel even if queuing fails, and a subscriber that throws
            // keeps the cancel from being queued.
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.AssayCancelled, "Cancel Assay", ""));

            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy CancelAssay was called");

                Task.Factory.StartNew(CancelAssayAsync);
            }
            catch(Exception ex)
            {
                PublishError("XFEServiceProxy.CancelAssay; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void CancelAssayAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy CancelAssayAsync was called");
                // Cancelling issues the same manager call as StopAssay; the two differ in the
                // status published beforehand and in this one running on a pool task.
                _xfeControllerManager.StopAssay();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.CancelAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void IgnoreErrorInAssay()
        {
            TraceHelper.WriteInfo("XFEServiceProxy IgnoreErrorInAssay was called");

            try
            {
                Task.Factory.StartNew(IgnoreErrorInAssayAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.IgnoreErrorInAssay; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void IgnoreErrorInAssayAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy IgnoreErrorInAssayAsync was called");
                _xfeControllerManager.IgnoreErrorInAssay();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.IgnoreErrorInAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        // Pause the assay
        public void PauseAssay()
        {
            // Runs on the caller's thread with no null check or catch, so any exception from the
            // manager reaches the caller and no Error status is published.
            _xfeControllerManager.PauseAssay();
        }

        private void PauseAssayAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy PauseAssayAsync was called");

                if (_xfeControllerManager != null) 
                    _xfeControllerManager.PauseAssay();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.PauseAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        // Continue from paused assay
        public void ContinueAssay(int ContinueCondition)
        {
            // Written on the caller's thread before the task is queued, and read by
            // ContinueAssayAsync on the pool thread.
            _continueCondition = ContinueCondition;
            TraceHelper.WriteInfo("XFEServiceProxy ContinueAssay was called");

            try
            {
                Task.Factory.StartNew(ContinueAssayAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.ContinueAssay; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void ContinueAssayAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy ContinueAssayAsync was called");

                // The continue path does nothing when the manager is missing, unlike PauseAssay,
                // which dereferences it directly.
                if (_xfeControllerManager != null) 
                    _xfeControllerManager.ContinueAssay(_continueCondition);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.ContinueAssayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        /// <summary>
        /// Sends a firmware update to the active MPU with the given filename
        /// </summary>
        public bool LoadFirmware(string FileName)
        {
            // The firmware calls pass straight through on the caller's thread; exceptions from the
            // manager reach the caller unhandled and no status change is published.
            return _xfeControllerManager.LoadFirmware(FileName);
        }

        /// <summary>
        /// Called after a firmware update has been requested to let the controller continue with it.
        /// </summary>
        public void ContinueLoadFirmware()
        {
            _xfeControllerManager.ContinueLoadFirmware();
        }

        /// <summary>
        /// This is called if something goes wrong after a firmware update has been requested.
        /// </summary>
        public void CancelLoadFirmware()
        {
            _xfeControllerManager.CancelLoadFirmware();
        }
        #endregion

        #region Hardware Commands

        public void RaiseProbes()
        {
            TraceHelper.WriteInfo("XFEServiceProxy RaiseProbes was called");

            try
            {
                // Returns as soon as the move is queued; the move's outcome is not returned, and
                // failures show only in the logs and, for exceptions, in an Error status change.
                Task.Factory.StartNew(RaiseProbesAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxyRaiseProbes; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void RaiseProbesAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending Probes UP");

                // MoveProbes(true) sends the probes up and MoveProbes(false) down. Only Stopped
                // and DoorClosed count as success; any other status is written to the audit log
                // and trace through PublishError, but no Error status is published.
                MotorStatus status = _xfeControllerManager.MoveProbes(true);

                if (status != MotorStatus.Stopped && status != MotorStatus.DoorClosed)
                {
                    PublishError("XFEServiceProxy.RaiseProbesAsync; Move not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.RaiseProbesAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void LowerProbes()
        {
            TraceHelper.WriteInfo("XFEServiceProxy LowerProbes was called");

            try
            {
                Task.Factory.StartNew(LowerProbesAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.LowerProbes; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void LowerProbesAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending Probes DOWN");

                MotorStatus status = _xfeControllerManager.MoveProbes(false);

                // Same success rule and reporting as RaiseProbesAsync.
                if (status != MotorStatus.Stopped && status != MotorStatus.DoorClosed)
                {
                    PublishError("XFEServiceProxy.LowerProbesAsync; Move not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.LowerProbesAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void StripCartridge()
        {
            TraceHelper.WriteInfo("XFEServiceProxy StripCartridge was called");

            try
            {
                Task.Factory.StartNew(StripCartridgeAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StripCartridge; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void StripCartridgeAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Unloading Cartridge");

                // A false result is only traced, not added to the audit log or published; an
                // exception gets the audit log entry and the Error status change.
                if (!_xfeControllerManager.StripCartridge())
                {
                    TraceHelper.WriteError("Unload Cartridge not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StripCartridgeAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }


        public void LoadCartridge()
        {
            TraceHelper.WriteInfo("XFEServiceProxy LoadCartridge was called");

            try
            {
                Task.Factory.StartNew(LoadCartridgeAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.LoadCartridge; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void LoadCartridgeAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Loading Cartridge");

                // Same reporting as StripCartridgeAsync: a false result goes to the trace only.
                if (!_xfeControllerManager.LoadCartridge())
                {
                    TraceHelper.WriteError("Load Cartridge not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.LoadCartridgeAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void TrayIn()
        {
            TraceHelper.WriteInfo("XFEServiceProxy TrayIn was called");

            try
            {
                Task.Factory.StartNew(TrayInAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.TrayIn; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void TrayInAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending Tray IN");

                // MoveTray(false) brings the tray in and MoveTray(true) sends it out. The success
                // rule matches the probe moves, but an unsuccessful tray move goes to the trace
                // only, not to the audit log.
                MotorStatus status = _xfeControllerManager.MoveTray(false);

                if (status != MotorStatus.Stopped && status != MotorStatus.DoorClosed)
                {
                    TraceHelper.WriteError("Move not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.TrayInAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void TrayOut()
        {
            TraceHelper.WriteInfo("XFEServiceProxy TrayOut was called");

            try
            {
                Task.Factory.StartNew(TrayOutAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.TrayOut; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void TrayOutAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending Tray OUT");

                // Same success rule and trace-only reporting as TrayInAsync.
                MotorStatus status = _xfeControllerManager.MoveTray(true);

                if (status != MotorStatus.Stopped && status != MotorStatus.DoorClosed)
                {
                    TraceHelper.WriteError("Move not successful");
                }
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.TrayOutAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void StopProbes()
        {
            TraceHelper.WriteInfo("XFEServiceProxy StopProbes was called");

            try
            {
                Task.Factory.StartNew(StopProbesAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopProbes; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void StopProbesAsync()
        {
            try
            {
                // Stopping the probes and stopping the tray both call StopMotors, so either
                // request stops whatever StopMotors stops on the manager, with no per-axis choice
                // made here.
                _xfeControllerManager.StopMotors();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopProbesAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void StopTray()
        {
            TraceHelper.WriteInfo("XFEServiceProxy StopTray was called");

            try
            {
                Task.Factory.StartNew(StopTrayAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopTray; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void StopTrayAsync()
        {
            try
            {
                // Same StopMotors call as StopProbesAsync.
                _xfeControllerManager.StopMotors();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.StopTrayAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void ResetDoorTimer()
        {
            TraceHelper.WriteInfo("XFEServiceProxy ResetDoorTimer was called");

            try
            {
                Task.Factory.StartNew(ResetDoorTimerAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.LowerProbesAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void ResetDoorTimerAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending ResetDoorTimer");

                _xfeControllerManager.ResetDoorTimer();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.ResetDoorTimerAsync; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);

                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        public void CloseDoorNow()
        {
            TraceHelper.WriteInfo("XFEServiceProxy CloseDoorNow was called");

            try
            {
                Task.Factory.StartNew(CloseDoorNowAsync);
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy CloseDoorNow Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        private void CloseDoorNowAsync()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending CloseDoorNow");

                _xfeControllerManager.CloseDoorNow();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy CloseDoorNowAsync Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.HandleException(ex);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error));
            }
        }

        /// <summary>
        /// Asks the manager each time, with no null or IsRunning check; the barcode status events
        /// from StartServices reflect only the single check made during startup.
        /// </summary>
        public bool BarcodeConnected
        {
            get
            {
                return _xfeControllerManager.IsBarcodeConnected();
            }
        }

        public void TurnOffHeater()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending command to turn heater off");

                // Runs on the caller's thread; failures go to ExceptionHelper.ShowException
                // instead of HandleException, and no Error status is published.
                _xfeControllerManager.TurnOffTemperatureController();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.TurnOffHeater; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.ShowException(ex);
            }
        }

        public void CloseController()
        {
            try
            {
                TraceHelper.WriteInfo("XFEServiceProxy Sending command to Close Controller");

                // The manager is closed before the metrics log; if Close throws, CloseService is
                // skipped and the catch shows the exception.
                _xfeControllerManager.Close();

                MetricsLogService.CloseService();
            }
            catch (Exception ex)
            {
                PublishError("XFEServiceProxy.CloseController; Exception Caught {0} {1}", ex.Message, ex.InnerException);

                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Queries theXFEControllerManager for a protocol instruction's capability
        /// for being deleted.
        /// </summary>
        /// <param name="InstructionPosition"></param>
        /// <returns></returns>
        public bool CanDeleteInstruction(int InstructionPosition)
        {
            // The protocol-editing members from here on are direct pass-throughs on the caller's
            // thread, with no null check, catch or status event, so the bool comes straight from
            // the manager and its exceptions reach the caller.
            return _xfeControllerManager.CanDeleteInstruction(InstructionPosition);
        }

        /// <summary>
        /// Removes a protocol instruction from its protocol.
        /// </summary>
        /// <param name="InstructionPosition"></param>
        /// <returns></returns>
        public bool DeleteInstruction(int InstructionPosition)
        {
            return _xfeControllerManager.DeleteInstruction(InstructionPosition);
        }

        /// <summary>
        /// Instructs the XFEControllerManager to set the
        /// equilibrate flag of the global calibration instruction
        /// on its current protocol.
        /// </summary>
        /// <param name="NewEquilibrate"></param>
        /// <returns></returns>
        public bool ModifyCalibrateInstruction(bool NewEquilibrate)
        {
            return _xfeControllerManager.ModifyCalibrateInstruction(NewEquilibrate);
        }

        /// <summary>
        /// Updates a protocol instruction's name in
        /// the protocol on the XFEControllerManager.
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public bool ModifyInstructionName(int Position, string NewName)
        {
            return _xfeControllerManager.ModifyInstructionName(Position, NewName);
        }

        /// <summary>
        /// Updates a protocol instruction's number of repeat
        /// cycles in the protocol on the XFEControllerManager
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="NewNumCycles"></param>
        /// <returns></returns>
        public bool ModifyInstructionNumCycles(int Position, int NewNumCycles)
        {
            return _xfeControllerManager.ModifyInstructionNumCycles(Position, NewNumCycles);
        }

        public bool ModifyInstructionMixDuration(int Position, TimeSpan NewTime)
        {
            return _xfeControllerManager.ModifyInstructionMixDuration(Position, NewTime);
        }

        public bool ModifyInstructionWaitDuration(int Position, TimeSpan NewTime)
        {
            return _xfeControllerManager.ModifyInstructionWaitDuration(Position, NewTime);
        }

        public bool ModifyInstructionMeasureDuration(int Position, TimeSpan NewTime)
        {
            return _xfeControllerManager.ModifyInstructionMeasureDuration(Position, NewTime);
        }

        public bool ModifyDoMeasureOfInjectionInstruction(int Position, bool NewDoMeasure)
        {
            return _xfeControllerManager.ModifyDoMeasureOfInjectionInstruction(Position, NewDoMeasure);
        }

        /// <summary>
        /// The list reference is handed to the manager unchanged; this class neither inspects nor
        /// copies it.
        /// </summary>
        public bool ModifyPortsOfInjectionInstruction(int Position, List<Object> NewPorts)
        {
            return _xfeControllerManager.ModifyPortsOfInjectionInstruction(Position, NewPorts);
        }

        /// <summary>
        /// Queries the XFEControllerManager for a position's suitability
        /// for an insert.
        /// </summary>
        /// <param name="InstructionPosition"></param>
        /// <returns></returns>
        public bool CanInsertInstruction(int InstructionPosition)
        {
            return _xfeControllerManager.CanInsertInstruction(InstructionPosition);
        }

        /// <summary>
        /// Attempts to insert a protocol instruction into its protocol in the 
        /// XFEControllerManager.
        /// </summary>
        /// <param name="InstructionPosition"></param>
        /// <param name="NewInstruction"></param>
        /// <returns></returns>
        public bool InsertInstruction(int InstructionPosition, Object NewInstruction)
        {
            return _xfeControllerManager.InsertInstruction(InstructionPosition, NewInstruction);
        }

        public bool CanModifyInstruction(int InstructionPosition)
        {
            return _xfeControllerManager.CanModifyInstruction(InstructionPosition);
        }

        public int GetCurrentInstructionPosition()
        {
            return _xfeControllerManager.GetCurrentInstructionPosition();
        }

        public bool IsCellPlateLoaded()
        {
            return _xfeControllerManager.IsCellPlateLoaded();
        }

        /// <summary>
        /// Inserts a single custom command into the give custom cycle instruction.
        /// </summary>
        /// <param name="Position"></param>
        /// <param name="ComandPosition"></param>
        /// <param name="NewCommand"></param>
        /// <returns></returns>
        public bool InsertCommandInCustomCycleInstruction(int Position, int ComandPosition, Object NewCommand)
        {
            // NewCommand is cast to InstrumentCommandBase here, so any other type throws
            // InvalidCastException at this call, while null passes the cast and reaches the
            // manager as null.
            return _xfeControllerManager.InsertCommandInCustomCycleInstruction(Position, ComandPosition, (InstrumentCommandBase)NewCommand);
        }

        public bool DeleteCommandInCustomCycleInstruction(int Position, int ComandPosition)
        {
            return _xfeControllerManager.DeleteCommandInCustomCycleInstruction(Position, ComandPosition);
        }

        public bool MoveCommandInCustomCycleInstruction(int Position, int ComandPosition, int NewCommandPosition)
        {
            return _xfeControllerManager.MoveCommandInCustomCycleInstruction(Position, ComandPosition, NewCommandPosition);
        }

        public bool ModifyCommandInCustomCycleInstruction(int Position, int ComandPosition, TimeSpan NewDuration)
        {
            return _xfeControllerManager.ModifyCommandInCustomCycleInstruction(Position, ComandPosition, NewDuration);
        }

        #endregion

        #endregion

    }

    //----------------------------------------------------------------------------
}
