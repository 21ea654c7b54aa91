/*
 * Wraps one instrument controller, chosen at construction from the configured controller name and
 * the simulation mode, and exposes it to the client as tray, probe, cartridge, firmware, assay-run
 * and protocol-editing calls that mostly forward to that controller. The constructor resolves the
 * controller, maps its descriptor to a matching instrument record and initializes the controller
 * with the injected services. Connect must then succeed before the background monitoring loop
 * starts. That loop wakes every 30 seconds, or every 2 seconds in one door and cover state, and
 * publishes events through the event aggregator for idle time, offline and recovery transitions,
 * the startup heater question, and reboot and service reminders. Every protocol edit builds a
 * change request and treats a nonzero reply from the controller as success, while the offline flag
 * and the warning-sent flags are shared between the monitoring thread and the public query and
 * reset methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using XFE.Infrastructure;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Events;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using System.Threading.Tasks;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Exceptions;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;

namespace ControllerBase.Services
{
    // ReSharper disable once InconsistentNaming -- iXFe, iMX
    public class XfeNewControllerManager : IDisposable
    {
        #region Win32 API calls

        /// <summary>
        /// Win32 call that fills the structure with the tick count of the last keyboard or mouse
        /// input in the session; GetIdleTime compares that count with the current tick count.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO Dummy);

        /// <summary>
        /// Layout passed to GetLastInputInfo: cbSize must hold the structure's size before the
        /// call, and dwTime receives the millisecond tick count of the last input.
        /// </summary>
        internal struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        #endregion

        #region Members

        static readonly object LockObj = new object();

        /// <summary>
        /// Static, so every instance shares it; the constructor sets it from the controller's
        /// descriptor and in simulation mode may promote it to the 96p or 8E variant.
        /// </summary>
        private static InstrumentDescriptor _instrumentType;
        /// <summary>
        /// Set only by Connect; it starts false, so IsConnectedToInstrument reports true before any
        /// connection attempt has been made.
        /// </summary>
        private bool _InstrumentConnectionError = false;
        /// <summary>
        /// Holds the assay given to StartAssay after the cast to XfeAssay; it becomes null when the
        /// argument is some other IXfeAssay type.
        /// </summary>
        private XfeAssay _currentAssay = null;
        protected IInstrumentController Controller
        {
            get { return _controller; }
            set { _controller = value; }
        }

        public IEventAggregator EventAggregator { get; private set; }
        public IRunTimeCalculator RuntimeCalculator { get; private set; }
        public IXfeFileManager FileManager { get; private set; }
        public IAuditLogFileManager AuditLogManager { get; private set; }
        public ICalibrationDataFileManager CalibrationFileManager { get; private set; }
        public IXfeCartridgeService CartridgeService { get; private set; }
        public IXfePlateService PlateService { get; private set; }
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }
        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }

        protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
        public IXfeMetricsLogService MetricsLogService { get; private set; }
        public IConfigurationService ConfigurationService { get; private set; }
        /// <summary>
        /// Read through GetController on each access, so it shows whatever the controller reports
        /// at call time.
        /// </summary>
        public string InstrumentSerial
        {
            get
            {
                return GetController().InstrumentSerialNumber;
            }
        }

        /// <summary>
        /// The constructor throws when no matching instrument is found, so on a constructed manager
        /// myInstrument is always set when this is read.
        /// </summary>
        public InstrumentTypeID CurrentInstrumentType
        {
            get { return myInstrument.Device; }
        }


        public IInstrumentType CurrentInstrument
        {
            get
            {
                return myInstrument;
            }
        }

        public bool Offline
        {
            get
            {
                return _offline;
            }
        }

        /// <summary>
        /// True while the monitoring loop treats the controller as unreachable; a failed connection
        /// check or any exception in the health checks sets it, and a later good check clears it.
        /// </summary>
        private bool _offline;
        private static DateTime _nextPollTime;
        /// <summary>
        /// Copy of the communication Enabled flag taken when the connection is lost; Offline events
        /// are published only when it was true.
        /// </summary>
        private bool _wasEnabled;
        private bool _barcodeWasConnected;

        /// <summary>
        /// Start of the current idle span; it only means something while _idling is true.
        /// </summary>
        private DateTime _StartIdleTime;
        private bool _idling;

        private IInstrumentController _controller;



        /// <summary>
        /// These flags stop the monitoring loop from publishing the same reminder on every pass;
        /// the Reset methods clear them so the reminder can fire again.
        /// </summary>
        private bool _bootWarningSent;
        private bool _serviceNotificationSent;
        private bool _startUpWarningSent;

        private IInstrumentType myInstrument = null;
        #endregion
        /// <summary>
        /// MEF builds this with every service injected; construction fails with
        /// XfeMissingInstrumentException when the locator has no instruments or none fits the
        /// controller's descriptor.
        /// </summary>
        [ImportingConstructor]
        public XfeNewControllerManager(IEventAggregator eventAggregator,
                                    IRunTimeCalculator runtimeCalculator,
                                    IXfeFileManager fileManager,
                                    IAuditLogFileManager auditLogManager,
                                    ICalibrationDataFileManager calibrationFileManager,
                                    IXfeCartridgeService cartridgeService,
                                    IXfePlateService plateService,
                                    IConfigurationService configurationService,
                                    ICartridgeBarcodeCacheProvider cartridgeBarcodeService,
                                    IPlateBarcodeCacheProvider plateBarcodeService,
                                    IAppAndInstrumentLocator appAndInstrumentLocator,
                                    ITestServiceProvider testServiceProvider,
                                    IXfeMetricsLogService metricsLogService)
        {

            EventAggregator = eventAggregator;
            RuntimeCalculator = runtimeCalculator;
            FileManager = fileManager;
            AuditLogManager = auditLogManager;
            CalibrationFileManager = calibrationFileManager;
            CartridgeService = cartridgeService;
            PlateService = plateService;
            CartridgeBarcodeService = cartridgeBarcodeService;
            PlateBarcodeService = plateBarcodeService;
            AppAndInstrumentLocator = appAndInstrumentLocator;
            MetricsLogService = metricsLogService;
            ConfigurationService = configurationService;

            // Starting state: online, communication assumed enabled, monitoring not paused, not
            // idling and no reminders sent yet.
            _offline = false;
            _wasEnabled = true;
            PauseMonitoring = false;
            _idling = false;
            _bootWarningSent = false;
            _serviceNotificationSent = false;
            _startUpWarningSent = false;
            myInstrument = null;

            TraceHelper.WriteInfo("XfeNewControllerManager Constructor was called");

            string FullControllerName = XfeSettings.ControllerName;

            //We need to add "Sim" to the controller name if we are in software simulation mode
            if (XfeSettings.IsSimulationMode && !FullControllerName.Contains("Sim"))
            {
                // Example: ControllerXFe_96P becomes ControllerXFe_96PSim, while a name that
                // already contains Sim is left as it is.
                FullControllerName += "Sim";
            }

            // The locator returns the controller by name; every later step of the constructor
            // depends on its SimulationMode and Descriptor.
            Controller = appAndInstrumentLocator.GetController(FullControllerName);

            bool SimulateController = Controller.SimulationMode;

            TraceHelper.WriteInfo(" XfeControllerManager SimulateController {0}",
                SimulateController);

            _instrumentType = Controller.Descriptor;

            // In simulation mode, a controller that reports the base xfe96 or xfe8 descriptor is
            // promoted to xfe96p or xfe8E when its name is one of the listed 96P or 8E names.
            if (XfeSettings.IsSimulationMode)
            {
                //we are using a 96p instrument?
                if (_instrumentType == InstrumentDescriptor.xfe96)
                {
                    //check if simulated xfe24? or simulated imx2500?
                    if ((FullControllerName == "ControllerXFe_96P") || (FullControllerName == "ControllerXFe_96PSim"))
                    {
                        _instrumentType = InstrumentDescriptor.xfe96p;
                    }
                }
                //we are using a 8E instrument?
                if (_instrumentType == InstrumentDescriptor.xfe8)
                {
                    //check if simulated xfe24? or simulated imx2500?
                    if ((FullControllerName == "ControllerXFe_8E") || (FullControllerName == "ControllerXFe_8ESim"))
                    {
                        _instrumentType = InstrumentDescriptor.xfe8E;
                    }
                }
            }

            // An empty instrument list throws with the text none before any lookup is tried.
            if (appAndInstrumentLocator.Instruments.Any() == false)
            {
                throw new XfeMissingInstrumentException("none");
            }

            //Find the current instrument object
            if (_instrumentType == InstrumentDescriptor.xfe96)
            {
                // Each branch takes the first instrument whose Device matches: xfe96 to xfe96,
                // xfe96p to plate96, both xfe24 and xfe24c to xfe24, xfe8 to xfe8, and any other
                // descriptor to xfe8E.
                foreach (IInstrumentType inst in appAndInstrumentLocator.Instruments)
                {
                    if (inst.Device == InstrumentTypeID.xfe96)
                    {
                        myInstrument = inst;
                        break;
                    }
                }

            }
            else if (_instrumentType == InstrumentDescriptor.xfe96p)
            {
                foreach (IInstrumentType inst in appAndInstrumentLocator.Instruments)
                {
                    if (inst.Device == InstrumentTypeID.plate96)
                    {
                        myInstrument = inst;
                        break;
                    }
                }

            }
            else if ((_instrumentType == InstrumentDescriptor.xfe24)
                || (_instrumentType == InstrumentDescriptor.xfe24c))
            {
                foreach (IInstrumentType inst in appAndInstrumentLocator.Instruments)
                {
                    if (inst.Device == InstrumentTypeID.xfe24)
                    {
                        myInstrument = inst;
                        break;
                    }
                }
            }
            else if (_instrumentType == InstrumentDescriptor.xfe8)
            {
                foreach (IInstrumentType inst in appAndInstrumentLocator.Instruments)
                {
                    if (inst.Device == InstrumentTypeID.xfe8)
                    {
                        myInstrument = inst;
                        break;
                    }
                }

            }
            else
            {
                foreach (IInstrumentType inst in appAndInstrumentLocator.Instruments)
                {
                    if (inst.Device == InstrumentTypeID.xfe8E)
                    {
                        myInstrument = inst;
                        break;
                    }
                }
            }

            // When no instrument matched, myInstrument is still null and the exception carries the
            // descriptor's name.
            if (myInstrument == null)
            {
                throw new XfeMissingInstrumentException(_instrumentType.ToString());
            }

            // Init the controller
            Controller.InitController(myInstrument.CalibrationConfiguration,
                configurationService,
                cartridgeService,
                plateService,
                cartridgeBarcodeService,
                PlateBarcodeService,
                appAndInstrumentLocator,
                CalibrationFileManager,
                eventAggregator,
                FileManager,
                AuditLogManager,
                testServiceProvider);

        }



        /// <summary>
        /// Returns the milliseconds since the last keyboard or mouse input. Both values come from
        /// the same 32-bit millisecond tick counter, and unsigned subtraction keeps the difference
        /// right across a wrap of that counter: a current tick of 500 and a last input at
        /// 4294967000 give 796.
        /// </summary>
        static uint GetIdleTime()
        {
            var LastInPut = new LASTINPUTINFO();
            // GetLastInputInfo requires cbSize to be set to the structure's size before the call.
            LastInPut.cbSize = ((uint)Marshal.SizeOf(LastInPut));
            GetLastInputInfo(ref LastInPut);

            return ((uint)Environment.TickCount - LastInPut.dwTime);
        }


        /// <summary>
        /// Records the start of an idle span only once; calls made while already idling keep the
        /// first start time.
        /// </summary>
        private void StartIdling()
        {
            if (_idling)
            {//was already idling
                return;
            }
            _StartIdleTime = DateTime.Now;
            _idling = true;
        }

        /// <summary>
        /// Closes the current idle span and logs its length in hours, so 90 minutes is written as
        /// 1.5. A call made when not idling logs nothing, which is why the monitoring loop can call
        /// it on every pass.
        /// </summary>
        private void EndIdling()
        {
            if (!_idling)
            {//was not idling
                return;
            }
            TimeSpan IdlingTime = DateTime.Now - _StartIdleTime;

            double IdleLength = IdlingTime.TotalHours;

            _idling = false;

            if (MetricsLogService != null)
            {
                MetricsLogService.WriteIdleTime(IdleLength);
            }
        }

        /// <summary>
        /// On failure this records the connection error and returns without initializing tests,
        /// checking the barcode reader or starting the monitoring task.
        /// </summary>
        public void Connect()
        {
            if (!Controller.Connect(myInstrument))
            {
                TraceHelper.WriteError("XfeNewControllerManager. Initialize Failed to Connect to device");
                _InstrumentConnectionError = true;
                return;
            }

            _InstrumentConnectionError = false;

            TraceHelper.WriteInfo("XfeNewControllerManager. Initialize OK");


            // Cleared so that the loop started below does its work; KillMonitorTask sets it again.
            KillTask = false;

            // Test services are initialized for this controller through the global service
            // locator, not through the provider given to the constructor.
            Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ITestServiceProvider>().InitializeTests(Controller);


            _barcodeWasConnected = Controller.ControllerBarcode.CheckConnection();
            Controller.IsEOFirmwareCompatible(true);
            // Monitoring runs on its own task and the loop has no exit condition; KillMonitorTask
            // and PauseMonitoring only make its passes skip their checks.
            _temperatureMonitoringTask = new Task(MonitorTemperature, null);
            _temperatureMonitoringTask.Start();

        }


        # region Temperature Monitoring

        Task _temperatureMonitoringTask;
        /// <summary>
        /// Set by KillMonitorTask and cleared by Connect; while it is true, each monitoring pass
        /// only ends idling.
        /// </summary>
        private bool KillTask = false;
        public IInstrumentController GetController()
        {
            return Controller;
        }

        /// <summary>
        /// The loop waits first, so the first check runs one wait period after Connect. A pass
        /// closes any idle span and stops early while firmware loads, monitoring is paused, the
        /// task is killed, a protocol runs or tests run. Otherwise it updates idle tracking and
        /// then takes one of three branches: going offline, recovering, or, while online, the
        /// health checks.
        /// </summary>
        private void MonitorTemperature(object theObject)
        {

            // Naming the thread lets its entries be picked out in the trace line written next.
            Thread.CurrentThread.Name = "MonitorTemperature";

            TraceHelper.WriteDebug(string.Format("XfeNewControllerManager MonitorTemperature: Thread " +
                                              Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentThread.Name));

            _nextPollTime = DateTime.Now;

            // Nothing in this method sets the event, so WaitOne always runs to its full timeout
            // and acts as a sleep of WaitPeriod milliseconds.
            var myEvent = new AutoResetEvent(false);
            int WaitPeriod = 30000;
            // Controls the one-time heater question. It is cleared only after that block finishes,
            // so an exception thrown before then brings the question back on a later online pass.
            bool FirstTimeThrough = true;
            while (true)
            {
                myEvent.WaitOne(WaitPeriod);
                if (Controller.ControllerLoader.LoadingFirmware)
                {//we are loading firmware
                    EndIdling();
                    continue;
                }

                if (this.PauseMonitoring == true)
                {
                    EndIdling();
                    continue;
                }

                if (KillTask == true)
                {
                    EndIdling();
                    continue;
                }
                if (Controller.RunningProtocol)
                {
                    EndIdling();
                    continue;
                }
                if (Controller.RunningTests)
                {
                    EndIdling();
                    continue;
                }

                // key board and mouse idle test
                if (GetIdleTime() > 300000)
                {
                    // More than 300000 ms (five minutes) without keyboard or mouse input opens an
                    // idle span; any more recent input closes the span and logs its length.
                    this.StartIdling();
                }
                else
                {
                    this.EndIdling();

                }

                // This branch fires only on the move from online to offline, so one outage
                // publishes one Offline event; the next branch runs CheckConnection again and
                // fires only on recovery.
                if ((!Controller.ControllerCommunication.CheckConnection()) && (!_offline))
                {
                    // just went offline
                    TraceHelper.WriteInfo(">>@@@>>> Check Connection is bad. Setting flag to offline");
                    _offline = true;
                    // Enabled is sampled only at this transition, and the same value later decides
                    // whether the catch block below publishes Offline.
                    _wasEnabled = Controller.ControllerCommunication.Enabled;
                    if (_wasEnabled)
                    {
                        TraceHelper.WriteInfo(">>@@@>>> Firing status change event");
                        // Send a system status change event.
                        EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Offline)); // Offline.
                    }
                }
                else if ((Controller.ControllerCommunication.CheckConnection()) && (_offline))
                {
                    // recovered.
                    TraceHelper.WriteInfo(">>@@@>>> Check Connection is good. Sending disconnect and reconnect");
                    // Recovery publishes DisconnectAndReconnect rather than an online status, then
                    // clears the flag so the health checks resume on the next pass.
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.DisconnectAndReconnect)); // Discconnect and Reconnect.
                    _offline = false;
                }
                else if (!_offline)
                {
                    // Any exception in the health checks is treated as a lost connection: the
                    // catch marks the manager offline, and the next pass whose connection check
                    // succeeds publishes DisconnectAndReconnect.
                    try
                    {

                        // this is the first time through
                        if (FirstTimeThrough)
                        {
                            // Both services come from the global locator; if either is missing, or
                            // if the stored heater status is true, no question is asked.
                            var configurationService = ServiceLocator.Current.GetInstance<IConfigurationService>();
                            var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
                            if (configurationService != null && dialogService != null
                                && configurationService.Get<bool>(ConfigurationSetting.HeaterStatus) == false)
                            {
                                if (dialogService.Question("Application Startup", "The XFe Analyzer heater was previously deactivated. Would you like to turn it on now? Heater controls are also available on the widget panel to the right at any time.", "", ""))
                                {
                                    bool HeaterStatus = true;
                                    // The status is stored as the invariant string form of true
                                    // and then read back with the other temperature settings, so
                                    // all four values reach the controller together.
                                    configurationService.Set(ConfigurationSetting.HeaterStatus, HeaterStatus.ToString(CultureInfo.InvariantCulture));

                                    GetController().SetTemperatureMonitoringInfo(
                                        configurationService.Get<bool>(ConfigurationSetting.HeaterStatus),
                                        configurationService.Get<bool>(ConfigurationSetting.TemperatureMonitoringActive),
                                        configurationService.Get<double>(ConfigurationSetting.TemperatureDrift),
                                        configurationService.Get<double>(ConfigurationSetting.TemperatureTarget));
                                    // Listeners are told the heater is on only after the
                                    // controller has its new settings.
                                    EventAggregator.GetEvent<HeaterStatusChangeEvent_BG>().Publish(true);
                                }
                            }
                            FirstTimeThrough = false;
                        }

                        // The temperature read is the first controller call of every online pass,
                        // and readings of 1 or less are traced.
                        double Temp = GetController().MonitorTemperature();

                        if (Temp <= 1)
                        {
                            TraceHelper.WriteInfo("MONITORING TEMPERATURE " + Temp);
                        }

                        bool ForceControllerRead = false;
                        // The assignment inside the condition is on purpose: ForceControllerRead
                        // first holds the negated door result, and only when MonitorDoor returned
                        // false is it replaced by MonitorCover's result. So a false door result
                        // with a true cover result gives 2000 ms polling, and every other
                        // combination gives 30000 ms.
                        if (ForceControllerRead = !GetController().MonitorDoor())
                        {
                            ForceControllerRead = GetController().MonitorCover();
                        }

                        if (ForceControllerRead)
                        {
                            //set the pulling to happen every two seconds so that we know when the door is closed
                            WaitPeriod = 2000;
                        }
                        else
                        {
                            //otherwise it is closed again, so set the monitoring to every 30 seconds
                            WaitPeriod = 30000;
                        }

                        //check if the machine has been on long enough
                        int MaximumBootIntervalDurationHours = ((ConfigurationService.InstrumentConfigurationData as XfeConfigurationData).MaximumBootIntervalDurationHours);
                        int MaximumRunDuration = ((ConfigurationService.InstrumentConfigurationData as XfeConfigurationData).MaximumBootIntervalDurationHours);
                        // These settings are read again on every pass. RebootWarningDelay adds
                        // minutes to the boot threshold, and a negative value blocks the reboot
                        // warning.
                        int RebootWarningDelay = ((ConfigurationService.InstrumentConfigurationData as XfeConfigurationData).RebootWarningDelayMinutes);


                        bool ForceTimeChangeMessage = false;
                        //check if we need to show the boot time notification
                        if ((((MetricsLogService.TimeSinceLastBoot.TotalMinutes >= ((MaximumBootIntervalDurationHours * 60) + RebootWarningDelay))) && (!_bootWarningSent) &&
                            (RebootWarningDelay >= 0))
                            || ForceTimeChangeMessage)
                        {
                            // Example: with a 24 hour interval and a 15 minute delay, the warning
                            // is published once TimeSinceLastBoot reaches 1455 minutes, and only
                            // once until ResetRebootWarning clears the flag.
                            _bootWarningSent = true;
                            ClientAttentionRequestedEventArgs eArgs = null;
                            eArgs = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.RebootingWarning, "Controller Must Be rebooted.", false, false, null);
                            EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(eArgs);
                        }
                        else
                        {
                            // This runs only when the warning is not published. If the time since
                            // boot is still under the interval alone, for example 1400 of 1440
                            // minutes, the stored delay is reset to 0 and the configuration saved,
                            // and that repeats on every such pass.
                            if (MetricsLogService.TimeSinceLastBoot.TotalMinutes < (MaximumBootIntervalDurationHours * 60))
                            {
                                (ConfigurationService.InstrumentConfigurationData as XfeConfigurationData).RebootWarningDelayMinutes = 0;
                                ConfigurationService.SaveInstrumentConfigurationData();
                            }
                        }

                        //check if we need to show the service notification
                        bool ForceServiceReminder = false;
                        // Months are counted as 30 days: with a 3 month cycle, 95 days gives 3.17
                        // and triggers the reminder, while 85 days gives 2.83 and does not. A
                        // cycle of 0 or less turns the reminder off, and it fires only once until
                        // ResetServiveRequiredWarning.
                        if ((((MetricsLogService.TimeSinceLastService.TotalDays / 30) >= ConfigurationService.Get<int>(ConfigurationSetting.ClientServiceCycleMonths))
                                         && (ConfigurationService.Get<int>(ConfigurationSetting.ClientServiceCycleMonths) > 0)
                                         && (!_serviceNotificationSent))
                            || ForceServiceReminder)
                        {
                            _serviceNotificationSent = true;
                            ClientAttentionRequestedEventArgs eArgs = null;
                            eArgs = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.ServiceRequired, "Service needed", true, false, null);
                            EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(eArgs);

                        }
                    }
                    catch
                    {
                        // Marks the manager offline without sampling Enabled again, so the earlier
                        // _wasEnabled value decides whether Offline is published.
                        _offline = true;
                        if (_wasEnabled)
                        {
                            EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Offline)); // Offline.
                        }
                    }
                }
            }
        }
        /// <summary>
        /// With the flag cleared, the monitoring loop publishes the reboot warning again on its
        /// next online pass if the threshold is still passed.
        /// </summary>
        public void ResetRebootWarning()
        {
            _bootWarningSent = false;
        }

        public void ResetRestartWarning()
        {
            _startUpWarningSent = false;
        }

        /// <summary>
        /// With the flag cleared, the service reminder fires again on the next online pass if the
        /// cycle is still exceeded.
        /// </summary>
        public void ResetServiveRequiredWarning()
        {
            _serviceNotificationSent = false;
        }

        public void FillVersionInfo(XFeVersionInfo versionInfo)
        {
            GetController().FillVersionInfo(versionInfo);
        }

        #endregion

        #region Instrument State

        /// <summary>
        /// Each later monitoring pass closes any idle span and skips its checks; the task keeps
        /// waking at its last wait period, and Connect clears the flag.
        /// </summary>
        public void KillMonitorTask()
        {
            KillTask = true;
        }

        /// <summary>
        /// Busy comes from the controller's monitoring component, not from this manager's own
        /// flags.
        /// </summary>
        public bool IsControllerBusy()
        {
            return GetController().ControllerMonitoring.Busy;
        }

        /// <summary>
        /// Connect runs the same check with true and ignores its result; this call passes false and
        /// returns the result.
        /// </summary>
        public bool IsEOFirmwareValid()
        {
            return GetController().IsEOFirmwareCompatible(false);
        }

        /// <summary>
        /// This runs a check through the barcode component, whereas IsConnectedToBarcode below
        /// returns that component's Connected property.
        /// </summary>
        public bool IsBarcodeConnected()
        {
            return GetController().ControllerBarcode.CheckConnection();
        }

        /// <summary>
        /// Reflects only the last Connect result, not a live check; the monitoring loop's offline
        /// state is kept apart and exposed as Offline.
        /// </summary>
        public bool IsConnectedToInstrument()
        {
            return (!_InstrumentConnectionError);
        }

        public bool IsConnectedToBarcode()
        {
            return GetController().ControllerBarcode.Connected;
        }

        public bool IsInitialAutozeroValid()
        {
            return GetController().InitialAutozeroValid;
        }

        public bool IsProtocolRunning()
        {
            return GetController().RunningProtocol;
        }

        public bool IsCartridgeLoaded()
        {
            return GetController().CartridgeDetected;
        }


        public bool IsCellPlateLoaded()
        {
            return GetController().PlateLoaded;
        }


        public bool IsAssayCompatible(IXfeAssay assay)
        {
            return Controller.IsAssayCompatible(assay);
        }


        public bool IsTrayOpen()
        {
            return Controller.IsTrayOpen();
        }


        public bool IsCurrentTemperatureValid()
        {
            return Controller.IsCurrentTemperatureValid();
        }

        public void ResetTemperatureAlarm()
        {
            Controller.ResetTemperatureAlarm();
        }

        public bool GetCurrentTemperatureAlarmStatus()
        {
            return Controller.GetCurrentTemperatureAlarmStatus();
        }

        public double GetCurrentTrayTemperature()
        {
            return Controller.GetCurrentTrayTemperature();
        }

        /// <summary>
        /// Arguments go in the same order as in the monitoring loop's heater prompt: heater status,
        /// active flag, drift and target.
        /// </summary>
        public void SetTemperatureMonitoringInfo(bool HeaterStatus, bool Active, double TemperatureDrift, double TemperatureTarget)
        {
            Controller.SetTemperatureMonitoringInfo(HeaterStatus, Active, TemperatureDrift, TemperatureTarget);
        }

        #endregion

        #region Tray Movement

        /// <summary>
        /// Builds an X-axis move to the outside or inside position, runs it through the controller,
        /// and returns the X motor status read after DoMoveTray returns.
        /// </summary>
        public MotorStatus MoveTray(bool Outside)
        {

            TraceHelper.WriteInfo("XfeNewControllerManager. MoveTray " + Outside);
            MoveInfo moveInfo = new MoveInfo(MotorAxis.X, MotorPosition.None, true, true, true);

            if (Outside)
                moveInfo.PositionToGo = MotorPosition.Outside;
            else
                moveInfo.PositionToGo = MotorPosition.Inside;

            GetController().DoMoveTray(moveInfo, true);

            return GetController().ControllerMotor.GetMotorStatus(MotorAxis.X);
        }
        public void StopMotors()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager. StopMotors ");
            Controller.AbortAction();
        }


        /// <summary>
        /// The monitoring loop reads this on each pass; while it is true the loop closes any idle
        /// span and skips its checks, but the task keeps running.
        /// </summary>
        public bool PauseMonitoring { get; set; }


        /// <summary>
        /// Same pattern as MoveTray but on the Z axis, with Up or Down as the target position.
        /// </summary>
        public MotorStatus MoveProbes(bool Up)
        {
            TraceHelper.WriteInfo("XfeNewControllerManager. MoveProbes " + Up);
            MoveInfo moveInfo = new MoveInfo(MotorAxis.Z, MotorPosition.None, true, true, true);
            if (Up)
            {
                moveInfo.PositionToGo = MotorPosition.Up;
            }
            else
            {
                moveInfo.PositionToGo = MotorPosition.Down;
            }
             
            GetController().DoMoveProbes(moveInfo, true);

            return GetController().ControllerMotor.GetMotorStatus(MotorAxis.Z);
        }
        #endregion

        #region Load cartridges / plates

        /// <summary>
        /// Every argument is fixed, including InsertCartridge as the attention request, and the
        /// controller's own result is returned unchanged.
        /// </summary>
        public bool LoadCartridge()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager. LoadCartridge");
            return GetController().DoLoadCartridge(true,
                                                    false,
                                                    true,
                                                    true,
                                                    false,
                                                    "",
                                                    ClientAttentionRequest.InsertCartridge,
                                                    true, //Extend Timeout
                                                    true, //Abort Button
                                                    true, //Ok Button
                                                    "",
                                                    true);
        }



        /// <summary>
        /// Passes a fixed operator message and the OperatorRequested attention type, and returns
        /// the controller's result unchanged.
        /// </summary>
        public bool StripCartridge()
        {

            TraceHelper.WriteInfo("XfeNewControllerManager. StripCartridge");
            return GetController().DoStripCartridge(true,
                                                    true,
                                                    true,
                                                    "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.",
                                                    ClientAttentionRequest.OperatorRequested,
                                                    false,
                                                    true,
                                                    true);
        }

        #endregion

        #region Door Closing

        public void ResetDoorTimer()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.ResetDoorTimer GetController().ControllerMotor.ResetDoorTimer()");
            GetController().ResetDoorTimer();
        }

        public void CloseDoorNow()
        {

            TraceHelper.WriteInfo("XfeNewControllerManager.CloseDoorNow GetController().ControllerMotor.CloseDoorNow()");
            GetController().ControllerMotor.CloseDoorNow();
        }

        #endregion

        #region Protocol Execution

        /// <summary>
        /// Only an XfeAssay starts a run; any other IXfeAssay type leaves CurrentAssay null and
        /// does nothing more. The instructions are copied in protocol order into a
        /// List&lt;object&gt; before DoProtocol.
        /// </summary>
        public void StartAssay(IXfeAssay iXfeAssay)
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.StartAssay ");
            _currentAssay = iXfeAssay as XfeAssay;
            if (_currentAssay != null)
            {
                Controller.CurrentAssay = _currentAssay;

                List<object> Instructions = new List<object>();
                foreach (var instruction in _currentAssay.Protocol.Instructions)
                {
                    Instructions.Add(instruction);
                }
                GetController().DoProtocol(Instructions, true, null, true, false);
            }
        }



        public bool SetBarcodeAndContinue(string barcode)
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.SetBarcodeAndContinue ");
            return Controller.SetBarcodeAndContinueAction(barcode);
        }


        public bool OpenTrayForBarcode(bool open)
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.OpenTrayForBarcode ");
            return Controller.SetOpenTrayForBarcode(open);
        }

        public void EnableManualBarcodeInput()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.EnableManualBarcodeInput ");
            Controller.EnableManualBarcodeInput();
        }

        public void SetRuntimeDoBackgroundCorrection(bool DoBackgroundCorrection)
        {
        }

        public void StopAssay()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.StopAssay xfe.AbortAction()");
            GetController().AbortAction();
        }

        /// <summary>
        /// The condition is given to the controller before ContinueAction is called, so it is in
        /// place when the run resumes.
        /// </summary>
        public void ContinueAssay(int ContinueCondition)
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.Continue xfe.ContinueAction(true)");
            Controller.SetContinueCondition(ContinueCondition);
            GetController().ContinueAction(false);
        }


        /// <summary>
        /// Asks the controller to insert a pause, passing index -1 and parameter -1 instead of a
        /// specific position. A nonzero reply packs the loop position in its high byte and the
        /// protocol index in its low byte, so 0x0203 gives loop position 2 and protocol index 3,
        /// published with a zero time delta. A zero reply publishes nothing.
        /// </summary>
        public void PauseAssay()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.Continue xfe.PauseAction(true)");

            XFEProtocolInstructionChangeRequest PausePoint = new XFEProtocolInstructionChangeRequest();
            PausePoint.ChangeDone = false;
            PausePoint.InstructionIndex = -1;
            PausePoint.Type = ProtocolChangeType.Modify;
            PausePoint.ModificationType = ModificationType.InsertPause;
            PausePoint.Parameter = -1;
            Int16 Position = GetController().AskForProtocolChange(PausePoint);
            if (Position != 0)
            {
                //this goes in hibyte and protocol index goes in lobyte
                var LoopPosition = ElvaVio.Util.BitHelper.HiByte(Position);
                var ProtocolIndex = ElvaVio.Util.BitHelper.LoByte(Position);

                EventAggregator.GetEvent<ProtocolItemInsertInterruptEvent>().Publish(
                                                                                        new ProtocolInsertInterruptEventArgs()
                                                                                        {
                                                                                            ProtocolIndex = ProtocolIndex,
                                                                                            LoopPosition = LoopPosition,
                                                                                            TimeDelta = 0
                                                                                        });
            }
        }




        public void IgnoreErrorInAssay()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.StopAssay xfe.IgnoreErrorInAction(true)");
            GetController().IgnoreErrorInAction();
        }

        /// <summary>
        /// Turns the tray heater off only when the last Connect succeeded; otherwise the call only
        /// writes its trace line.
        /// </summary>
        public void TurnOffTemperatureController()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.TurnOffTemperatureController ");
            if (IsConnectedToInstrument())
            {
                GetController().ControllerTemperature.TrayHeaterStatus = false;
            }
        }

        /// <summary>
        /// EndIdling runs before closing so that the idle span up to shutdown is logged; the
        /// controller is closed only if the last Connect succeeded.
        /// </summary>
        public void Close()
        {
            TraceHelper.WriteInfo("XfeNewControllerManager.Close ");
            EndIdling();//make sure the clock timer is turned off
            if (IsConnectedToInstrument())
            {
                GetController().Close();
            }
        }


        #endregion

        # region Protocol Editing

        public bool CanDeleteInstruction(int InstructionPosition)
        {
            return (Controller.CanDeleteInstruction(InstructionPosition));
        }

        /// <summary>
        /// Every edit method below follows one pattern: build an
        /// XFEProtocolInstructionChangeRequest with ChangeDone false, the instruction index, a
        /// change type and, for modifications, a ModificationType with up to two parameters. Any
        /// nonzero reply from AskForProtocolChange then counts as success and zero as refusal.
        /// </summary>
        public bool DeleteInstruction(int Position)
        {//Position is the index of the instruction to delete

            XFEProtocolInstructionChangeRequest DeleteInstruction = new XFEProtocolInstructionChangeRequest();
            DeleteInstruction.ChangeDone = false;
            DeleteInstruction.InstructionIndex = Position;
            DeleteInstruction.Type = ProtocolChangeType.Delete;

            if (GetController().AskForProtocolChange(DeleteInstruction) != 0)
            {
                return true;
            }
            return false;
        }

        public bool CanInsertInstruction(int InstructionPosition)
        {
            return (Controller.CanInsertInstruction(InstructionPosition));
        }


        /// <summary>
        /// Parameter carries the instruction object exactly as given; its type is not checked here.
        /// </summary>
        public bool InsertInstruction(int Position, object NewInstruction)
        {//data goes into Parameter1.  NewInstruction is the instruction object to be inserted

            XFEProtocolInstructionChangeRequest InsertInstruction = new XFEProtocolInstructionChangeRequest();
            InsertInstruction.ChangeDone = false;
            InsertInstruction.InstructionIndex = Position;
            InsertInstruction.Type = ProtocolChangeType.Insert;
            InsertInstruction.Parameter = NewInstruction;

            if (GetController().AskForProtocolChange(InsertInstruction) != 0)
            {
                return true;
            }
            return false;
        }


        public int GetCurrentInstructionPosition()
        {
            return (Controller.GetCurrentInstructionPosition());
        }


        public bool CanModifyInstruction(int InstructionPosition)
        {
            return (Controller.CanModifyInstruction(InstructionPosition));
        }


        /// <summary>
        /// InstructionIndex is always 1 here, so callers cannot choose which instruction is
        /// changed.
        /// </summary>
        public bool ModifyCalibrateInstruction(bool NewEquilibrate)
        {//data goes into Parameter1  NewEquilibrate is a boolean that tells if you need to

            //equilibrate the arm during the calibrate instruction or not
            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = 1;  //set this automatically to be the equilibrate instruction
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.Equilibrate;
            ModifyInstruction.Parameter = NewEquilibrate;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;
        }


        public bool ModifyInstructionName(int Position, string NewName)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.Name;
            ModifyInstruction.Parameter = NewName;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;
        }

        public bool ModifyInstructionNumCycles(int Position, int NewNumCycles)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.NumCycle;
            ModifyInstruction.Parameter = NewNumCycles;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;
        }



        public bool ModifyInstructionMixDuration(int Position, TimeSpan NewTime)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.MixDuration;
            ModifyInstruction.Parameter = NewTime;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;

        }

        public bool ModifyInstructionWaitDuration(int Position, TimeSpan NewTime)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.WaitDuration;
            ModifyInstruction.Parameter = NewTime;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;

        }

        public bool ModifyInstructionMeasureDuration(int Position, TimeSpan NewTime)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.MeasureDuration;
            ModifyInstruction.Parameter = NewTime;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;
        }

        public bool ModifyDoMeasureOfInjectionInstruction(int Position, bool NewDoMeasure)
        {//data goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.DoMeasure;
            ModifyInstruction.Parameter = NewDoMeasure;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// The port list is not copied before it is placed in Parameter.
        /// </summary>
        public bool ModifyPortsOfInjectionInstruction(int Position, List<object> NewPorts)
        {

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.ChangePorts;
            ModifyInstruction.Parameter = NewPorts;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Custom-cycle edits use both parameters: Parameter holds the command's position inside
        /// the instruction, and Parameter2 holds the new command, position or duration, depending
        /// on ModificationType.
        /// </summary>
        public bool InsertCommandInCustomCycleInstruction(int Position, int ComandPosition, XFE.Client.Domain.Assay.Protocol.Commands.InstrumentCommandBase NewCommand)
        {//command position goes into Parameter1, the new command into Parameter2

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.InsertCommand;
            ModifyInstruction.Parameter = ComandPosition;
            ModifyInstruction.Parameter2 = NewCommand;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;


        }

        public bool DeleteCommandInCustomCycleInstruction(int Position, int ComandPosition)
        {//command position goes into Parameter1

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.DeleteCommand;
            ModifyInstruction.Parameter = ComandPosition;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;


        }

        /// <summary>
        /// Example: moving the command at position 2 of instruction 5 to position 0 sends
        /// InstructionIndex 5, Parameter 2 and Parameter2 0.
        /// </summary>
        public bool MoveCommandInCustomCycleInstruction(int Position, int ComandPosition, int NewCommandPosition)
        {//command position goes into Parameter1, the new position into Parameter2

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.MoveCommand;
            ModifyInstruction.Parameter = ComandPosition;
            ModifyInstruction.Parameter2 = NewCommandPosition;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;


        }

        public bool ModifyCommandInCustomCycleInstruction(int Position, int ComandPosition, TimeSpan NewDuration)
        {//command position goes into Parameter1, the new duration into Parameter2

            XFEProtocolInstructionChangeRequest ModifyInstruction = new XFEProtocolInstructionChangeRequest();
            ModifyInstruction.ChangeDone = false;
            ModifyInstruction.InstructionIndex = Position;
            ModifyInstruction.Type = ProtocolChangeType.Modify;
            ModifyInstruction.ModificationType = ModificationType.ModifyCommand;
            ModifyInstruction.Parameter = ComandPosition;
            ModifyInstruction.Parameter2 = NewDuration;

            if (GetController().AskForProtocolChange(ModifyInstruction) != 0)
            {
                return true;
            }
            return false;

        }




        #endregion

        # region Repairs

        /// <summary>
        /// Looks for xfbackup.bat next to the executing assembly. Without that file the user gets a
        /// message box and nothing runs; otherwise the batch file runs hidden with the -n argument
        /// and this call blocks until it exits.
        /// </summary>
        private void DoFirstBackup()
        {

            string FileName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            FileName = System.IO.Path.Combine(FileName, "xfbackup.bat");
            TraceHelper.WriteInfo("Batch file is " + FileName);
            if (File.Exists(FileName) == false)
            {
                MessageBox.Show("The Backup was not done. The Backup batch file was not found.");
                return;
            }
            TraceHelper.WriteInfo("Running batch file");
            Process proc = new Process();
            proc.StartInfo.FileName = FileName;
            proc.StartInfo = new ProcessStartInfo(FileName) { Arguments = "-n", WindowStyle = ProcessWindowStyle.Hidden };
            proc.Start();
            proc.WaitForExit();
        }

        #endregion

        #region FirmwareLoad

        /// <summary>
        /// The extension test ignores case through ToUpper, so a .hex or .HEX file publishes a
        /// loader progress event with value 1 after LoadFirmwareFile returns, whether or not the
        /// load succeeded; other files publish nothing here.
        /// </summary>
        public bool LoadFirmware(string FileName)
        {
            bool TestOk = GetController().LoadFirmwareFile(FileName, false);
            if (FileName.ToUpper().EndsWith(".HEX") == true)
            {
                EventAggregator.GetEvent<FirmwareLoadEvent>()
                               .Publish(new LoadFirmwareChange(LoadFirmwareChangeType.Progress,
                                                                BoardAddress.Loader,
                                                                1)
                                        );
            }
            return TestOk;
        }

        /// <summary>
        /// Continue and cancel reuse the same ContinueAction and AbortAction calls that resume or
        /// stop an assay.
        /// </summary>
        public void ContinueLoadFirmware()
        {
            GetController().ContinueAction(false);
        }

        public void CancelLoadFirmware()
        {
            GetController().AbortAction();
        }

        #endregion

        /// <summary>
        /// Returns the last value StartAssay stored, which is null before any start and after a
        /// non-XfeAssay argument.
        /// </summary>
        public XfeAssay CurrentAssay
        {
            get
            {
                return _currentAssay;
            }
        }


        /// <summary>
        /// Releases nothing; stopping the monitoring passes and closing the controller are left to
        /// KillMonitorTask and Close.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
