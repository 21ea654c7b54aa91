/*
 * Holds the shared state of an abstract instrument controller and the entry points that start its
 * long operations: connecting, loading firmware, running protocols, loading and stripping
 * cartridges, injecting, calibrating, measuring, moving the tray and probes, loading and ejecting
 * plates, and agitating. InitController must run first. It stores the injected services and
 * creates the communication controller, the probe and tray monitors and the temperature monitoring
 * settings that later members read. Most Do methods either call their Execute worker on the
 * caller's thread or start it on a named background thread kept in a per-operation field. They
 * refuse to start while that field's thread is still alive. Their return value is inverted: true
 * means the request was refused or, for some inline runs, ended with a non-success result, and
 * false means it was started or completed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;


using ControllerBase;

using XFECore;

using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;

using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces;

using Microsoft.Practices.Prism.Events;


namespace ControllerBase
{
    #region XFeControllerBase class

    /// <summary>
    /// Summary description for XFeControllerBase.
    /// </summary>
    public abstract partial class XFeControllerBase
    {
        #region Internal classes

        #endregion

        #region members
        /// <summary>
        /// Created in InitController from four configuration settings: the plate and tray
        /// monitoring enable flags and their two thresholds. It stays null until InitController
        /// runs.
        /// </summary>
        public TemperatureMonitoringInfo _TemperatureMonitoringInfo;

        /// <summary>
        /// Communication controller
        /// </summary>
        private IControllerCommunication _controllerCommunication = null;
        		
		/// <summary>
        /// Monitoring controller
        /// </summary>
        private IControllerMonitoring _controllerMonitoring = null;
        
		/// <summary>
        /// Motor controller
        /// </summary>
        private IControllerMotor _controllerMotor = null;
        
		/// <summary>
        /// LCD controller
        /// </summary>
        private IControllerLCD _controllerLCD = null;
        
		/// <summary>
        /// Temperature controller
        /// </summary>
        private IControllerTemperature _controllerTemperature = null;
        
		/// <summary>
        /// EO controller
        /// </summary>
        private IControllerEO _controllerEO = null;
        
		/// <summary>
        /// Injection controller
        /// </summary>
        private IControllerInjection _controllerInjection = null;
        
		/// <summary>
        /// Barcode controller
        /// </summary>
        private IControllerBarcode _controllerBarcode = null;
        
		/// <summary>
        /// Loader controller
        /// </summary>
        private IControllerLoader _controllerLoader = null;

        /// <summary>
        /// Initialised to the local clock time when the controller is constructed.
        /// </summary>
        private DateTime _LastMonitorTime;
        /// <summary>
        /// Backing fields for the Last...Result properties. The inline paths of DoLoadCartridge and
        /// DoLoadPlate read these right after their worker returns to choose their return value.
        /// </summary>
        private XFELoadCartridgeResultType _lastCartridgeResult;
        private XFELoadPlateResultType _lastPlateResult;
        private XFEMoveResultType _lastMoveResult;

        /// <summary>
        /// true if the initial autozero is valid
        /// </summary>
        private bool _initialAutozeroValid = false;

        /// <summary>
        /// Atm. Pressure
        /// </summary>
        private double _atmPressure = 760;

        /// <summary>
        /// Name of the instrument controlled
        /// </summary>
        private string _name = null;

        /// <summary>
        /// Calibration Command Index
        /// </summary>
        protected int _calibrationCommandIndex;

        /// <summary>
        /// Calibration 
        /// </summary>
        private IXFECalibrationConfiguration _CalibrationConfig = null;

        /// <summary>
        /// Calibration 
        /// </summary>
        private CXFECalibration _Calibration = null;

        /// <summary>
        /// Calibration 
        /// </summary>
        private IXFECalibrationPreSteps _PreCalibrationStepsSettings = null;

        /// <summary>
        /// To wait until the protocol user action is completed 
        /// </summary>
        private EventWaitHandle _waitHandle = null;

        /// <summary>
        /// Running protocol List of Instructions 
        /// </summary>
        private List<InstructionBase> _runningProtocolList = new List<InstructionBase>();

        /// <summary>
        /// Barcode Entered By User At Any Point
        /// </summary>
        private string _barcodeFromUser = "";

        /// <summary>
        /// The current Data Structure
        /// </summary>
        private CXFERawData _RawData = null;

        private bool _plateWasLoaded = false;
        private int _continueCondition = 0;

        private string _actionName = "";
        /// <summary>
        /// Backing field for EndCurrentAction. DoStripCartridge clears it at the start of every
        /// strip request.
        /// </summary>
        private bool _endAction = false;
        /// <summary>
        /// Loaded from the instrument configuration at the end of InitController, and written back
        /// there by the CreateCalibrationDebugFile setter, so the flag and the stored setting move
        /// together.
        /// </summary>
        protected bool _createCalibrationDebugFile = false;
        private bool _needToInterruptAssay = false;
        private bool _runningProtocol = false;
        private bool _calibrating = false;
        private bool _keepLoadedCartridge = false;
        private double _lastTrayTemperature = 0;
        private bool _ignoreError = false;
        /// <summary>
        /// Exposed as ActionCanBeRetried; it starts true, both here and in the constructor.
        /// </summary>
        private bool _actionCanBeRetried = true; // Used mostly so we dont keep showing retry comments
        private bool _askForBarcode = false;
        private bool _cartridgeDetected = false;
        private bool _cartridgeWasLoaded = false;
        private bool _cartridgeOnTray = false;
        /// <summary>
        /// Starts true both here and in the constructor, so cartridge detection is on unless a
        /// caller turns it off through UseCartridgeDetection.
        /// </summary>
        private bool _useCartridgeDetection = true;
        private bool _abortAvailable = true;
        private bool _preCalibrating = false;
        /// <summary>
        /// Only set through PreCalibrationDuration. Because no constructor step assigns it, it
        /// reads as TimeSpan.Zero until a caller sets it.
        /// </summary>
        private TimeSpan _precalibrationDuration;
        private bool _needToOpenTray = false;
        private bool _openTrayForBarcode = false;

        /// <summary>
        /// Both monitors are built in InitController with the event aggregator, so they are null
        /// before that call.
        /// </summary>
        private CXFEProbesMonitor _ProbesMonitor = null;
        private CXFETrayMonitor _TrayMonitor = null;

        private ClientAttentionRequestedEventArgs PreviousAttentionRequestArgs = null;

        /// <summary>
        /// Set through the CurrentAssay property, which keeps only XfeAssay instances. It is
        /// protected, so derived controllers read and write it directly without that filtering.
        /// </summary>
        protected XfeAssay _currentAssay = null;
        private string _CurrentResultFileName;
        protected DateTime _protocolStartTime;
        private bool _LastMeasureIsValid = true;
        private bool _pauseProtocol = false;
        private bool _ChangingProtocol = false;

        /// <summary>
        /// Instruction currently being executed by the protocol execution
        /// </summary>
        private InstructionBase _runningCurrentInstruction = null;

        private CControllerProtocolItemStatus _currentProtocolItemStatus;

        /// <summary>
        /// Read-only counters exposed as CartridgeDetectionOFF and CartridgeDetectionON; both start
        /// at zero.
        /// </summary>
        private long _cartridgeDetectionOFF = 0;
        private long _cartridgeDetectionON = 0;

        private List<XFEProtocolInstructionChangeRequest> _listOfProtocolChanges = new List<XFEProtocolInstructionChangeRequest>();

        /// <summary>
        /// List of analytes to perform offset+led calibration for
        /// </summary>
        private IList<string> _AnalytesSetForRun = null;

        /// <summary>
        /// Instrument Type of this connection
        /// </summary>
        private IInstrumentType _InstrumentType = null;

        /// <summary>
        /// Instrument Descriptor not to be confused with the InstrumentDefinition!!
        /// </summary>
        private InstrumentDescriptor _ControllerDescriptor;

        /// <summary>
        /// Left null until InitController stores the provider passed to it.
        /// </summary>
        public ITestServiceProvider TestServiceProvider = null;
        /// <summary>
        /// Starts as Success, so LastStripCartridgeResult reports success before any strip has run.
        /// </summary>
        private XFEStripCartridgeResultType _lastStripCartridgeResult = XFEStripCartridgeResultType.Success;

        #region Threads

        /// <summary>
        /// One thread slot per operation kind. A Do method refuses to start while its slot holds a
        /// live thread, and it drops a finished thread before starting a new one.
        /// _RunThreadProtocol is shared by protocol runs and firmware loads, so either one blocks
        /// the other. DoLoadPlate also waits on _RunThreadStripCartridge as well as its own slot.
        /// </summary>
        private Thread _RunThreadLoadCartridge = null;
        private Thread _RunThreadStripCartridge = null;
        private Thread _RunThreadInject = null;
        private Thread _RunThreadCalibration = null;
        private Thread _RunThreadMoveTray = null;
        private Thread _RunThreadMoveProbes = null;
        private Thread _RunThreadLoadPlate = null;
        private Thread _RunThreadEjectPlate = null;
        private Thread _RunThreadAgitate = null;
        private Thread _RunThreadProtocol = null;
        #endregion

        private IAutoZeroCalibrationEngine _AutozeroCalibrationEngine;
        /// <summary>
        /// The controller owns the engine once it is assigned: the setter disposes the previous
        /// engine before storing the new one, so callers must not keep using an engine after
        /// replacing it. Assigning null disposes the current engine and leaves the slot empty.
        /// </summary>
        public IAutoZeroCalibrationEngine AutoZeroCalibrationEngine
        {
            get { return _AutozeroCalibrationEngine; }
            set
            {
                if (null != _AutozeroCalibrationEngine)
                {
                    _AutozeroCalibrationEngine.Dispose();
                }
                _AutozeroCalibrationEngine = value;
            }
        }

        private IAutoLEDCalibrationEngine _AutoLEDCalibrationEngine;
        /// <summary>
        /// Same ownership rule as AutoZeroCalibrationEngine: the previous LED engine is disposed
        /// when it is replaced or when null is assigned.
        /// </summary>
        public IAutoLEDCalibrationEngine AutoLEDCalibrationEngine
        {
            get { return _AutoLEDCalibrationEngine; }
            set
            {
                if (null != _AutoLEDCalibrationEngine)
                {
                    _AutoLEDCalibrationEngine.Dispose();
                }
                _AutoLEDCalibrationEngine = value;
            }
        }

        /// <summary>
        /// Probe, strip and tray moves are allowed only while the link is connected and the
        /// monitoring controller is not busy. Each read is a snapshot, so the state can change
        /// between the check and the call that follows it.
        /// </summary>
        public bool CanRaiseProbes
        {
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy)); }
        }

        public bool CanLowerProbes
        {
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy)); }
        }

        public bool CanStripCartridge
        {
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy)); }
        }

        public bool CanLoadCartridge
        {
            // Adds a third condition to the connected and idle test: no cartridge may already be
            // detected. While CartridgeDetected is true, a second load is reported as not allowed.
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy) && (!this.CartridgeDetected)); }
        }

        public bool CanTrayGoIn
        {
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy)); }
        }

        public bool CanTrayGoOut
        {
            get { return ((this.ControllerCommunication.Connected) && (!ControllerMonitoring.Busy)); }
        }

        /// <summary>
        /// Assigned only by InitController; members that read configuration before that call find
        /// it null.
        /// </summary>
        protected IConfigurationService _configurationService{ get; set;}

        /// <summary>
        /// Returns null rather than throwing when the service holds configuration data of another
        /// type, because of the as cast; callers that dereference it then throw.
        /// </summary>
        public XfeConfigurationData InstrumentConfigurationData 
        { 
            get 
            { 
                return _configurationService.InstrumentConfigurationData as XfeConfigurationData; 
            } 
        }

        public IXfeCartridgeService CartridgeService { get; set; }

        public IXfePlateService PlateService { get; set; }

        /// <summary>
        /// These setters are private, so the barcode caches, calibration file manager, event
        /// aggregator and file manager can be set only through InitController.
        /// </summary>
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }

        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }
        protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; } 

        public ICalibrationDataFileManager CalibrationFileManager { get; private set; }

        public IEventAggregator EventAggregator { get; private set; }

        public IXfeFileManager FileManager { get; private set; }

        #endregion

        #region constructor

        /// <summary>
        /// Constructor for the instrument controller: initializes the controller state
        /// </summary>
        public XFeControllerBase()
        {
            // Resets the run and action flags to the same defaults as their field initializers. A
            // new controller therefore starts idle, with no assay, cartridge or plate, with
            // retries and abort allowed, and with cartridge detection on.
            _currentAssay = null;
            _atmPressure = 760;  
            _ignoreError = false;
            _actionName = "";
            _endAction = false;
            _needToInterruptAssay = false;
            _createCalibrationDebugFile = false;
            _runningProtocol = false;
            _calibrating = false;
            _preCalibrating = false;
            _actionCanBeRetried = true;
            _askForBarcode = false;
            _cartridgeDetected = false;
            _cartridgeWasLoaded = false;
            _cartridgeOnTray = false;
            _useCartridgeDetection = true;
            _abortAvailable = true;
            _LastMeasureIsValid = true;
            _pauseProtocol = false;
            _keepLoadedCartridge = false;
            _barcodeFromUser = "";
            _needToOpenTray = false;
            _openTrayForBarcode = false;

            // No sub-controllers exist after construction; InitController creates the
            // communication controller.
            _controllerCommunication = null;
            _controllerMonitoring = null;
            _controllerMotor = null;
            _controllerLCD = null;
            _controllerTemperature = null;
            _controllerEO = null;
            _controllerInjection = null;
            _controllerBarcode = null;
            _controllerLoader = null;

            // Manual reset and initially unsignaled: once Set, it stays signaled and releases
            // every waiter until it is Reset.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _runningProtocolList = new List<InstructionBase>();
            // Gives PreCalibrationStepsSettings a non-null value from construction onward.
            _PreCalibrationStepsSettings = new CXFECalibrationPreSteps(0, 0, 0, 0, 0);

            PreviousAttentionRequestArgs = null;

            _plateWasLoaded = false;

            _RunThreadLoadCartridge = null;
            _RunThreadStripCartridge = null;
            _RunThreadInject = null;
            _RunThreadMoveTray = null;
            _RunThreadMoveProbes = null;
            _RunThreadLoadPlate = null;
            _RunThreadEjectPlate = null;
            _RunThreadAgitate = null;
            _RunThreadProtocol = null;

            _listOfProtocolChanges = new List<XFEProtocolInstructionChangeRequest>();
            
            // Descriptor returns this value unless a derived class overrides that property.
            _ControllerDescriptor = 0;
            
            _LastMonitorTime = DateTime.Now;

            _lastStripCartridgeResult = XFEStripCartridgeResultType.Success;
            _lastTrayTemperature = 0;
            _cartridgeDetectionOFF = 0;
            _cartridgeDetectionON = 0;

            _continueCondition = 0;

            // InitialAutozeroValid reports false until this field is set to true.
            _initialAutozeroValid = false;
        }

        #endregion

        #region Close the controller

        /// <summary>
        /// to be called when the application is closed
        /// </summary>
        public virtual void Close()
        {
        }

        #endregion

        #region Initialize the controller

        /// <summary>
        /// To be called before using the instrument controller with parameter this time
        /// to remove dependency on sys.conf
        /// </summary>
        public virtual void InitController(IXFECalibrationConfiguration calibConfig, IConfigurationService configurationService,
            IXfeCartridgeService cartridgeService, IXfePlateService plateService, ICartridgeBarcodeCacheProvider cartridgeBarcodeService,
            IPlateBarcodeCacheProvider plateBarcodeService, IAppAndInstrumentLocator appAndInstrumentLocator, ICalibrationDataFileManager calibrationFileManager,
            IEventAggregator eventAggregator, IXfeFileManager fileManager, IAuditLogFileManager auditLogManager, ITestServiceProvider testServiceProvider)
        {
            // Calibration configuration is needed to run scripts from the command line
            _CalibrationConfig = calibConfig;

            // The event aggregator is set here
            // because it is used in the constructor of CXFEProbesMonitor and CXFETrayMonitor
            this.EventAggregator = eventAggregator;

            // The file manager, barcode caches, calibration file manager and locator are only
            // stored here; nothing is created from them during initialisation.
            this.FileManager = fileManager;

            this.CartridgeBarcodeService = cartridgeBarcodeService;
            this.PlateBarcodeService = plateBarcodeService;

            this.CalibrationFileManager = calibrationFileManager;
            this.AppAndInstrumentLocator = appAndInstrumentLocator;

            // Stored before the temperature monitoring settings and the debug-file flag are read
            // below, since both go through the configuration service.
            this._configurationService = configurationService;
            this.CartridgeService = cartridgeService;
            this.PlateService = plateService;

            this._ProbesMonitor = new CXFEProbesMonitor(this.EventAggregator);
            this._TrayMonitor = new CXFETrayMonitor(this.EventAggregator);

            // The communication controller is the only sub-controller built here. Connect,
            // ReConnect, Disconnect and the Can properties all use it, so they need InitController
            // to have run first.
            this._controllerCommunication = new ControllerCommunication(auditLogManager, this._configurationService);
            // The two enable flags and two thresholds are read once and passed as values, so later
            // configuration changes do not reach this object unless InitController runs again.
            this._TemperatureMonitoringInfo = new TemperatureMonitoringInfo(this.ConfigurationService.Get<bool>(ConfigurationSetting.PlateTemperatureMonitoringEnable),
                this.ConfigurationService.Get<bool>(ConfigurationSetting.TrayTemperatureMonitoringEnable),
                this.ConfigurationService.Get<double>(ConfigurationSetting.PlateTemperatureMonitoringThreshold),
                this.ConfigurationService.Get<double>(ConfigurationSetting.TrayTemperatureMonitoringThreshold));

            // Needed by CXFEEjectPlate
            this.TestServiceProvider = testServiceProvider;
            // Reads through InstrumentConfigurationData, so this line must follow the assignment
            // of the configuration service. If that data is not an XfeConfigurationData, the as
            // cast yields null and this line throws.
            this._createCalibrationDebugFile = this.InstrumentConfigurationData.CreateDebugFile;
        }

        /// <summary>
        /// this method is to be used when the controller is connected to multiple instruments
        /// it needs to be implemented in the inherited class
        /// </summary>
        public virtual void InitInterfaces()
        {
        }

        #endregion

        #region instrument communication

        /// <summary>
        /// Reconnect without listing comports
        /// </summary>
        public virtual bool ReConnect()
        {
            // Reuses the instrument type stored by the last Connect or ConnectBaseBoard. With none
            // stored, the ToString call on the null type at the start of DoConnect throws.
            return DoConnect(_InstrumentType);
        }

        /// <summary>
        /// Try to connect to the instrument
        /// </summary>
        public virtual bool Connect(IInstrumentType Instrument)
        {
            return DoConnect(Instrument);
        }

        /// <summary>
        /// Try to connect to the instrument
        /// </summary>
        private bool DoConnect(IInstrumentType Instrument)
        {
            // The type is logged and stored before any connection attempt, so even a failed
            // attempt leaves it in place for ReConnect.
            TraceHelper.WriteInfo("ControllerBase.DoConnect; Connecting " + Instrument.ToString());
            _InstrumentType = Instrument;
            // The simulation branch returns true without checking Connected or the well count.
            if (this.SimulationMode)
            {
                TraceHelper.WriteInfo("ControllerBase.DoConnect; Connecting Simulation");
                _controllerCommunication.ConnectSimulation(Instrument);
                return true;
            }

            TraceHelper.WriteInfo("ControllerBase.DoConnect; Calling Find Instrument");
            // FindInstrument is skipped when a link is already up, so calling Connect on an open
            // link only repeats the well-count check.
            if (!_controllerCommunication.Connected)
            {
                _controllerCommunication.FindInstrument(Instrument);
            }

            if (_controllerCommunication.NeedReloadFirmware)
            {
            }

            if (_controllerCommunication.Connected)
            {
                // A found instrument whose well count differs from the requested type is
                // disconnected and reported as a failure. For example, requesting a type with 8
                // wells and finding an instrument reporting 4 disconnects it and returns false.
                if (_InstrumentType.NumberOfWells != _controllerCommunication.NumberOfWells)
                {
                    Disconnect();
                    return false;
                }

                return true;
            }

            return false;
        }

        public virtual bool ConnectBaseBoard(IInstrumentType Instrument)
        {
            return DoConnectBaseBoard(Instrument);
        }

        /// <summary>
        /// Same steps as DoConnect without the simulation branch, so it searches with
        /// FindInstrument whenever the link is down, even on a controller whose SimulationMode is
        /// true.
        /// </summary>
        private bool DoConnectBaseBoard(IInstrumentType Instrument)
        {
            TraceHelper.WriteInfo("ControllerBase.DoConnectBaseBoard; Connecting " + Instrument.ToString());
            _InstrumentType = Instrument;

            TraceHelper.WriteInfo("ControllerBase.DoConnectBaseBoard; Calling Find Instrument");
            if (!_controllerCommunication.Connected)
            {
                _controllerCommunication.FindInstrument(Instrument);
            }

            if (_controllerCommunication.Connected)
            {
                if (_InstrumentType.NumberOfWells != _controllerCommunication.NumberOfWells)
                {
                    Disconnect();
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Disconnects from an instrument
        /// </summary>
        public void Disconnect()
        {
            _controllerCommunication.Disconnect();
        }

        #endregion

        #region firmware download

        /// <summary>
        /// Loads the firmware on a Board Address
        /// </summary>
        /// <param name="Board"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public bool DoLoadFirmwareOnBoard(BoardAddress Board, string FileName)
        {
            // Shares _RunThreadProtocol with DoProtocol. It returns true without loading while a
            // protocol or an earlier firmware load is still alive. Otherwise it starts
            // ExecuteLoadFirmwareOnBoard on a thread that is also named RunProtocolThread, and
            // returns false.
            TraceHelper.WriteInfo("ControllerBase.DoLoadFirmwareOnBoard; Load Firmware Was Called");
            if (_RunThreadProtocol != null)
            {
                if (_RunThreadProtocol.IsAlive)
                {
                    return true;
                }
                _RunThreadProtocol = null;
            }

            LoadFirmwareInfo theInfo = new LoadFirmwareInfo(Board, FileName);
            _RunThreadProtocol = new Thread(new ParameterizedThreadStart(ExecuteLoadFirmwareOnBoard));
            _RunThreadProtocol.Name = "RunProtocolThread";
            _RunThreadProtocol.Start(theInfo);

            return false;
        }


        #endregion

        #region protocol execution

        /// <summary>
        /// Executes a measurement protocol
        /// true if the thread is started
        /// false if another thread is running
        /// </summary>
        /// <param name="SeperatedThread">Run the command on a seperated thread</param>
        /// <param name="initializeDelegates">Initialize the delegates (false if the measurement is a subset of a larger measurement)</param>
        /// <param name="AnalytesSet">List of analytes to perform offset+led calibration for </param>
        /// <param name="KeepLoadedCartridge">dont eject the cartridge after done</param>
        public bool DoProtocol(List<object> Protocol, bool initializeDelegates = true, IList<string> AnalytesSet = null , bool SeperatedThread = true, bool KeepLoadedCartridge = false)
        {
            TraceHelper.WriteInfo("ControllerBase.DoProtocol; Do Protocal Was Called");

            // The raw data and the run options are reset only when a protocol is about to run,
            // so a refused call, which returns true, leaves them as they were.
            
            if (false == SeperatedThread)
            {
                // The inline run skips the busy check on _RunThreadProtocol, but it still resets
                // the raw data and stores the analyte set and keep-cartridge option before
                // running.
                _RawData.Reset();
                _AnalytesSetForRun = AnalytesSet;
                _keepLoadedCartridge = KeepLoadedCartridge;
                RunProtocol(Protocol);
                // Returns false after RunProtocol finishes; the outcome of the protocol is not
                // reported through the return value.
                return false;
            }

            if (_RunThreadProtocol != null)
            {
                if (true == _RunThreadProtocol.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                else
                {
                    _RunThreadProtocol = null;
                }
            }

            // _RawData must already be assigned by this point, since Reset is called on it without
            // a null check.
            _RawData.Reset();
            _AnalytesSetForRun = AnalytesSet;
            _keepLoadedCartridge = KeepLoadedCartridge;
            // The protocol list is passed as the thread start argument, so RunProtocol receives it
            // typed as object.
            _RunThreadProtocol = new Thread(new ParameterizedThreadStart (RunProtocol));
			_RunThreadProtocol.Name = "RunProtocolThread";
            _RunThreadProtocol.Start(Protocol);

            return false;
        }

        #endregion

        #region load cartidge execution

        /// <summary>
        /// Loads the cartridge on the instrument
        /// </summary>
        public bool DoLoadCartridge(bool ReadBarcode, bool AskCalibrant, bool SeperatedThread = true, bool NeedUser = true,
            bool EjectSupportPlate = false, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadCartridge,
            bool DoPreload = true, bool CloseDoorIfAbort = true, bool ReportErrors = true, string BarcodeImage = "", bool FailOnBarcode = true)
        {
            TraceHelper.WriteInfo("ControllerBase.DoLoadCartridge; Do Load Cartridge was called");
            // All options are packed into one LoadCartridgeInfo, so the same object can go to
            // ExecuteLoadCartridge either inline or as the thread argument.
            LoadCartridgeInfo theInfo = new LoadCartridgeInfo(ReadBarcode, AskCalibrant, NeedUser, EjectSupportPlate, Message, Request, DoPreload,
                                            CloseDoorIfAbort, ReportErrors, BarcodeImage, FailOnBarcode);
            
            if (false == SeperatedThread)
            {
                ExecuteLoadCartridge(theInfo);
                // Inline runs report through LastLoadCartridgeResult: any result other than
                // Success returns true, which is the same value a refused threaded call returns.
                return (XFELoadCartridgeResultType.Success != LastLoadCartridgeResult);
            }

            if (_RunThreadLoadCartridge != null)
            {
                if (true == _RunThreadLoadCartridge.IsAlive)
                {
                    // Returns true while an earlier load thread is still alive; a finished thread
                    // is dropped and replaced.
                    return true;
                }
                _RunThreadLoadCartridge = null;
            }

            _RunThreadLoadCartridge = new Thread(new ParameterizedThreadStart(ExecuteLoadCartridge));
			_RunThreadLoadCartridge.Name = "LoadCartridgeThread";
            _RunThreadLoadCartridge.Start(theInfo);
            
            return false;
        }

        #endregion

        #region strip cartidge execution

        /// <summary>
        /// Strips the cartridge on the instrument
        /// <param name="NeedUser">Request the user to remove the usedplate and cartridge</param>
        /// <param name="EjectPlate">if true eject the plate</param>
        /// <param name="Message"></param>
        /// <param name="Request"></param>
        /// <param name="CloseDoorIfAbort"></param>
        /// <param name="ReportErrors"></param>
        /// <param name="AskForUtilityPlate"></param>
        /// </summary>
        public bool DoStripCartridge(bool SeperatedThread = true, bool NeedUser = true, bool EjectPlate = true, string Message = "Please Remove the used plate and cartridge from the tray.", ClientAttentionRequest Request = ClientAttentionRequest.RemoveCartridge, bool CloseDoorIfAbort = false, bool ReportErrors = true, bool AskForUtilityPlate = false)
        {
            TraceHelper.WriteInfo("ControllerBase.DoStripCartridge; Do Strip Cartridge was called");
            // Both stop flags are cleared before the busy check, so even a refused strip request
            // clears an earlier EndCurrentAction and motor force stop.
            EndCurrentAction = false;
            ControllerMotor.ForceStop = false;  // this is needed when we use abort to clear the force stop

            StripCartridgeInfo theInfo = new StripCartridgeInfo(NeedUser, EjectPlate, Message, Request, CloseDoorIfAbort, ReportErrors, AskForUtilityPlate);

            if (false == SeperatedThread)
            {
                ExecuteStripCartridge(theInfo);
                // As in DoLoadCartridge, an inline failure is signalled by a
                // LastStripCartridgeResult other than Success.
                return (XFEStripCartridgeResultType.Success != LastStripCartridgeResult);
            }

            if (_RunThreadStripCartridge != null)
            {
                if (true == _RunThreadStripCartridge.IsAlive)
                {
                    return true;
                }
                _RunThreadStripCartridge = null;
            }

            _RunThreadStripCartridge = new Thread(new ParameterizedThreadStart(ExecuteStripCartridge));
            _RunThreadStripCartridge.Name = "StripCartridgeThread";
            _RunThreadStripCartridge.Start(theInfo);
            
            return false;
        }

        #endregion

        #region inject execution

        /// <summary>
        /// Executes an injection
        /// true if the thread is started
        /// false if another thread is running
        /// </summary>
        /// <param name="SeperatedThread">Run the command on a seperated thread</param>
        public bool DoInject(List<int> PortList, bool SeperatedThread = true)
        {
            TraceHelper.WriteInfo("ControllerBase.DoInject; Do Inject was called");
            if (false == SeperatedThread)
            {
                // Inline injection returns false whatever happens, so only a refused threaded call
                // returns true.
                ExecuteInject(PortList);
                return false;
            }

            if (_RunThreadInject != null)
            {
                if (true == _RunThreadInject.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                else
                {
                    _RunThreadInject = null;
                }
            }

            // The port list is handed to ExecuteInject as the thread argument.
            _RunThreadInject = new Thread(new ParameterizedThreadStart (ExecuteInject));
			_RunThreadInject.Name = "InjectThread";
            _RunThreadInject.Start(PortList);

            return false;
        }

        #endregion

        #region calibration and measurement execution

        public bool DoCalibration(IList<string> AnalytesToCalibrate, bool DoOffset = true, bool DoLED = true,
          bool LoadCartridge = false, bool ReadBarcode = false, bool ManualAutozero = false, bool ManualLED = false, 
          bool SeperatedThread = true, bool AddTuCurrentAssay = true, bool UseNewCalibration = true, bool DoPrecalibration = false)
        {
            TraceHelper.WriteInfo("ControllerBase.DoCalibration; Do Calibration Was Called");
            // The busy check runs before the SeperatedThread choice, so even an inline calibration
            // is refused while a threaded calibration is still alive.
            if (_RunThreadCalibration != null)
            {
                if (true == _RunThreadCalibration.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                else
                {
                    _RunThreadCalibration = null;
                }
            }

            // Current data is cleared only after the busy check passes, so a refused call keeps
            // the previous data.
            CurrentData.Reset();
            CalibrationInfo theInfo = new CalibrationInfo(AnalytesToCalibrate, ManualAutozero, ManualLED, DoOffset, DoLED,
            LoadCartridge, ReadBarcode, AddTuCurrentAssay, true, UseNewCalibration, DoPrecalibration);

            if (true == SeperatedThread)
            {
                // Threaded calibrations run with ThrowError turned off; inline runs keep the value
                // the CalibrationInfo was built with.
                theInfo.ThrowError = false;
                _RunThreadCalibration = new Thread(new ParameterizedThreadStart (ExecuteCalibrate));
				_RunThreadCalibration.Name = "CalibrateThread";
                _RunThreadCalibration.Start(theInfo);
            }
            else
            {
                ExecuteCalibrate(theInfo);
            }

            // Returns false both when the thread starts and after an inline run completes.
            return false;
        }

        /// <summary>
        /// Ask the DCM to perform the measurment of the Current Assay.
        /// </summary>
        /// <param name="AnalytesToMeasure"></param>
        /// <param name="NumPoints"></param>
        /// <returns></returns>
        public bool DoMeasure(IList<string> AnalytesToMeasure, int NumPoints)
        {
            TraceHelper.WriteInfo("ControllerBase.DoMeasure; Do Measure Was Called");
            // Refused while a threaded calibration is alive. Otherwise the measurement runs inline
            // on the caller's thread, does not take the calibration thread slot, and returns false
            // when done.
            if (_RunThreadCalibration != null)
            {
                if (true == _RunThreadCalibration.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                else
                {
                    _RunThreadCalibration = null;
                }
            }

            MeasureInfo theInfo = new MeasureInfo(AnalytesToMeasure, NumPoints, 800);
            ExecuteMeasure(theInfo);

            return false;
        }

        #endregion


        #region Tray execution

        /// <summary>
        /// Moves the tray on the instrument
        /// </summary>
        public bool DoMoveTray(object Info, bool SeperatedThread = true)
        {
            // Info must be a MoveInfo: any other type fails the cast in this trace call, and a
            // null Info throws when PositionToGo is read, before any thread is checked.
            TraceHelper.WriteInfo("ControllerBase.DoMoveTray; Do Move Tray was called {0}", ((MoveInfo)Info).PositionToGo.ToString());
            // Unlike the cartridge methods, this busy check applies to inline moves as well as
            // threaded ones.
            if (_RunThreadMoveTray != null)
            {
                if (true == _RunThreadMoveTray.IsAlive)
                {
                    return true;
                }
                _RunThreadMoveTray = null;
            }

            if (true == SeperatedThread)
            {
                _RunThreadMoveTray = new Thread(new ParameterizedThreadStart(ExecuteMoveTray));
			    _RunThreadMoveTray.Name = "MoveTrayThread";
                _RunThreadMoveTray.Start(Info);
            }
            else
            {
                ExecuteMoveTray(Info);
            }

            return false;
        }

        #endregion

        #region Probes execution

        /// <summary>
        /// Moves the probes on the instrument
        /// </summary>
        public bool DoMoveProbes(object Info, bool SeperatedThread = true)
        {
            // Same contract as DoMoveTray, using the probe thread slot and ExecuteMoveProbes; Info
            // must again be a MoveInfo.
            TraceHelper.WriteInfo("ControllerBase.DoMoveProbes; Do Move Probes was called {0}", ((MoveInfo)Info).PositionToGo.ToString());
            if (_RunThreadMoveProbes != null)
            {
                if (true == _RunThreadMoveProbes.IsAlive)
                {
                    return true;
                }
                _RunThreadMoveProbes = null;
            }

            if (true == SeperatedThread)
            {
                _RunThreadMoveProbes = new Thread(new ParameterizedThreadStart(ExecuteMoveProbes));
			    _RunThreadMoveProbes.Name = "MoveProbesThread";
                _RunThreadMoveProbes.Start(Info);
            }
            else
            {
                ExecuteMoveProbes(Info);
            }

            return false;
        }

        #endregion


        #region load plate execution

        /// <summary>
        /// Execute the load plate on the instrument
        /// </summary>
        public bool DoLoadPlate(bool SeperatedThread = true, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadSupportPlate)
        {
            TraceHelper.WriteInfo("ControllerBase.DoLoadPlate; Do Load plate was called");
            // LoadPlateInfo carries only the message and the attention request.
            LoadPlateInfo theInfo = new LoadPlateInfo(Message, Request);

            if (false == SeperatedThread)
            {
                ExecuteLoadPlate(theInfo);
                // Inline failure is signalled by a LastLoadPlateResult other than Success.
                return (XFELoadPlateResultType.Success != LastLoadPlateResult);
            }

            // A threaded plate load is also refused while a strip thread is alive. A finished
            // strip thread is cleared here as well, which frees that slot.
            if (_RunThreadStripCartridge != null)
            {
                if (true == _RunThreadStripCartridge.IsAlive)
                {
                    return true;
                }
                _RunThreadStripCartridge = null;
            }

            if (_RunThreadLoadPlate != null)
            {
                if (true == _RunThreadLoadPlate.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                _RunThreadLoadPlate = null;
            }

            _RunThreadLoadPlate = new Thread(new ParameterizedThreadStart(ExecuteLoadPlate));
			_RunThreadLoadPlate.Name = "LoadPlateThread";
            _RunThreadLoadPlate.Start(theInfo);

            return false;
        }

        #endregion

        #region eject plate execution

        // reused from strip cartridge to support a plate with no cartridge

        public bool DoEjectPlate(bool SeperatedThread = true, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.RemoveCartridge)
        {
            TraceHelper.WriteInfo("ControllerBase.DoEjectPlate; Do Eject Plate was called");
            // Ejection also uses LoadPlateInfo as its argument type; its default request is
            // RemoveCartridge.
            LoadPlateInfo theInfo = new LoadPlateInfo(Message, Request);

            if (false == SeperatedThread)
            {
                ExecuteEjectPlate(theInfo);
                // Inline ejection always returns false.
                return false;
            }

            if (_RunThreadEjectPlate != null)
            {
                if (true == _RunThreadEjectPlate.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                _RunThreadEjectPlate = null;
            }

            _RunThreadEjectPlate = new Thread(new ParameterizedThreadStart(ExecuteEjectPlate));
			_RunThreadEjectPlate.Name = "EjectPlateThread";
            _RunThreadEjectPlate.Start(theInfo);

            return false;
        }

        #endregion

        #region agitate execution

        /// <summary>
        /// Execute the agitate on the instrument
        /// </summary>
        public bool DoSetAgitateStatus(bool Status)
        {
            // Always runs on a background thread; Status is boxed as the thread argument for
            // ExecuteSetAgitateStatus. Returns true only when an earlier agitate thread is still
            // alive.
            TraceHelper.WriteInfo("ControllerBase.DoSetAgitateStatus; Do Set Agitate Status was called {0}", Status);
            if (_RunThreadAgitate != null)
            {
                if (true == _RunThreadAgitate.IsAlive)
                {
                    return true; // Maybe it should not run
                }
                _RunThreadAgitate = null;
            }
            
            _RunThreadAgitate = new Thread(new ParameterizedThreadStart(ExecuteSetAgitateStatus));
			_RunThreadAgitate.Name = "AgitateThread";
            _RunThreadAgitate.Start(Status);

            return false;
        }

        #endregion

        #region base methods
        public bool InitialAutozeroValid { get { return _initialAutozeroValid; } }

        /// <summary>
        /// Read from the autozero engine, so this throws if AutoZeroCalibrationEngine has not been
        /// assigned. The two durations that follow need the LED engine in the same way.
        /// </summary>
        public TimeSpan AutozeroCalibrationDuration { get { return (_AutozeroCalibrationEngine.CalibDuration); } }
        public TimeSpan CoarseCalibrationDuration { get { return (this.AutoLEDCalibrationEngine.CalibCoarseDuration); } }
        public TimeSpan FineCalibrationDuration { get { return (this.AutoLEDCalibrationEngine.CalibFineDuration); } }

        public long CartridgeDetectionOFF { get { return _cartridgeDetectionOFF; } }
        public long CartridgeDetectionON { get { return _cartridgeDetectionON; } }

        public TimeSpan PreCalibrationDuration
        {
            get { return _precalibrationDuration; }
            set { _precalibrationDuration = value; }
        }

        /// <summary>
        /// Instrument Name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool CreateCalibrationDebugFile
        {
            get { return _createCalibrationDebugFile; }
            set
            {
                // Setting the flag also writes it into the instrument configuration and saves that
                // configuration, so the next InitController reads the same value back.
                _createCalibrationDebugFile = value;
                
                InstrumentConfigurationData.CreateDebugFile = value;
                _configurationService.SaveInstrumentConfigurationData();
            }
        }

        /// <summary>
        /// The inline paths of DoLoadCartridge, DoStripCartridge and DoLoadPlate read these
        /// results. The setters are public, so any caller can overwrite the last result.
        /// </summary>
        public XFELoadCartridgeResultType LastLoadCartridgeResult
        {
            get { return _lastCartridgeResult; }
            set { _lastCartridgeResult = value; }
        }

        public XFEStripCartridgeResultType LastStripCartridgeResult
        {
            get { return _lastStripCartridgeResult; }
            set { _lastStripCartridgeResult = value; }
        }

        public XFELoadPlateResultType LastLoadPlateResult
        {
            get { return _lastPlateResult; }
            set { _lastPlateResult = value; }
        }

        public XFEMoveResultType LastMoveResult
        {
            get { return _lastMoveResult; }
            set { _lastMoveResult = value; }
        }

        public virtual InstrumentDescriptor Descriptor
        {
            get { return _ControllerDescriptor; }
        }

        /// <summary>
        /// The base controller never simulates; DoConnect takes its simulation branch only when a
        /// derived class overrides this property to return true.
        /// </summary>
        public virtual bool SimulationMode
        {
            get { return false; }
        }

        public IInstrumentType InstrumentType
        {
            get { return _InstrumentType; }
        }

        public bool PreCalibrating
        {
            get { return _preCalibrating; }
            set { _preCalibrating = value; }
        }

        public bool CartridgeOnTray
        {
            get { return _cartridgeOnTray; }
            set { _cartridgeOnTray = value; }
        }

        public bool LastMeasureIsValid
        {
            get { return _LastMeasureIsValid; }
            set { _LastMeasureIsValid = value; }
        }

        public object CurrentAssay
        {
            get { return _currentAssay; }
            // Callers see the assay as object. The setter keeps only XfeAssay values, so assigning
            // any other type stores null, and a kept assay is stamped with InstrumentSerialNumber.
            set 
            { 
                _currentAssay = value as XfeAssay; 
                if (null != _currentAssay)
                {
                    _currentAssay.InstrumentSerialNumber = this.InstrumentSerialNumber;
                }
            }
        }

        public string BarcodeFromUser
        {
            get { return _barcodeFromUser; }
            set { _barcodeFromUser = value; }
        }

        public bool UseCartridgeDetection
        {
            get { return _useCartridgeDetection; }
            set { _useCartridgeDetection = value; }
        }

        //
        // Controller Properties
        //

        public bool CartridgeWasLoaded 
        { 
            get { return _cartridgeWasLoaded; } 
            set { _cartridgeWasLoaded = value; } 
        }

        /// <summary>
        /// Feeds CanLoadCartridge: while this is true, CanLoadCartridge is false.
        /// </summary>
        public bool CartridgeDetected 
        { 
            get { return _cartridgeDetected; } 
            set { _cartridgeDetected = value; } 
        }

        public bool AskForBarcode 
        { 
            get { return _askForBarcode; } 
            set { _askForBarcode = value; } 
        }

        // Used mostly so we dont keep showing retry comments
        public bool ActionCanBeRetried 
        { 
            get { return _actionCanBeRetried; } 
            set { _actionCanBeRetried = value; } 
        }

        public bool PlateLoaded 
        { 
            get { return _plateWasLoaded; } 
            set { _plateWasLoaded = value; } 
        }

        //
        // public properties
        //
        public double DefaultAtmPressure 
        { 
            // Every read reloads the pressure from configuration and overwrites the cached field,
            // so the default of 760 only lasts until the first read.
            get 
            { 
                _atmPressure = _configurationService.Get<double>(ConfigurationSetting.DefaultAtmosphericPressure);
                return _atmPressure; 
            } 
            set 
            { 
                _atmPressure = value;
                // Stored with the invariant culture, so 760.5 is written as "760.5" even where the
                // current culture uses a comma. The calibration settings are then saved as well.
                _configurationService.Set(ConfigurationSetting.DefaultAtmosphericPressure, _atmPressure.ToString(CultureInfo.InvariantCulture), string.Empty);
                SaveCalibrationSettingsToService();
            } 
        }

        public bool IgnoreError 
        { 
            get { return _ignoreError; } 
            set { _ignoreError = value; } 
        }

        /// <summary>
        /// DoStripCartridge clears this at the start of each strip request, whether or not the
        /// request is accepted.
        /// </summary>
        public bool EndCurrentAction 
        { 
            get { return _endAction; } 
            set { _endAction = value; } 
        }

        public bool NeedToInterruptAssay 
        { 
            get { return _needToInterruptAssay; } 
            set { _needToInterruptAssay = value; } 
        }

        /// <summary>
        /// Never null: the constructor creates it, and the property has no setter.
        /// </summary>
        public IXFECalibrationPreSteps PreCalibrationStepsSettings
        {
            get { return _PreCalibrationStepsSettings; }
        }

        #endregion
    }

    #endregion
}
