/*
 * Runs the utility's main window for one connected or simulated instrument. On load it checks
 * permission and competing processes, picks a hardware or simulated controller, and picks the
 * instrument type that matches the controller's descriptor. On 8-well instruments it rearranges
 * the layout, then initializes each tab control and starts a timer whose OnStatus callback polls
 * connection, door, cover, gripper, temperature and motor state into indicator buttons. Background
 * events from the controller drive one shared message window and the motor lights. Most methods
 * share the status arrays, the _Busy and _InstrumentBusy flags and _currentTab, and they call
 * GetController without null checks, so they need MainWindow_Load to have finished. Closing either
 * asks about the heaters and cleans up the tabs, or skips the questions after a lost connection.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Plates;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Update;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Events;
using ControllerBase;


namespace TorviNia
{
    [Export(typeof(IHost))]
    public partial class MainWindow : Form, IHost
    {
        #region VARIABLES

        // Stores the current assay
        public XfeAssay myCurrentAssay;
        /// <summary>
        /// Created unsignalled and in manual-reset mode, so a WaitOne on it blocks until some code
        /// calls Set, and it stays open for every waiter until Reset.
        /// </summary>
        static ManualResetEvent requestCompletedManualResetEvent = new ManualResetEvent(false);

 
  
        // Instrument status variables
        bool _Busy;                     // true if a command is being executed
        /// <summary>
        /// Each light in OnStatus is repainted only when the freshly read value differs from the
        /// stored one, so these fields must start out matching the lights as the designer draws
        /// them, which is false and dark gray.
        /// </summary>
        bool _DoorStatus;               // Last value of door status
        bool[] _CoverStatus;            // Last value of cover status
        /// <summary>
        /// Index 0 is the moving flag, which only OnDeviceStatusChangeEvent sets. Indexes 1 to 7
        /// hold status byte bits 0 and 2 to 7, which CheckMotorStatus fills in that order; bit 1 is
        /// never read. The constructor sizes the array at eight.
        /// </summary>
        bool[] _XMotorStatus;           // Last value of X motor status byte
        /// <summary>
        /// Same layout as the X array, plus index 8, the agitating flag set by the Agitating device
        /// event. That extra entry is why the constructor makes this array nine long.
        /// </summary>
        bool[] _ZMotorStatus;           // Last value of Z motor status byte
        /// <summary>
        /// Index 0 holds TrayOverTemp and drives lightTrayStatus, index 1 holds EnvOverTemp and
        /// drives lightEnvWarning, and index 2 holds PlenumOverTemp and drives lightPlenumWarning.
        /// OnStatus only updates them on instruments that do not have 8 wells per analyte.
        /// </summary>
        bool[] _OverTempStatus;         // Last values of over temp status 
        /// <summary>
        /// Index 0 and 1 follow the GripperSensor1 and GripperSensor2 special properties and turn
        /// lime when set.
        /// </summary>
        bool[] _GripperStatus;          // Last values of gripper status 
        /// <summary>
        /// OnStatus reads this only when MonitorDoor returns false. ShowStopButton needs it
        /// together with the Z home bit to decide the stop flag it passes on.
        /// </summary>
        bool _StripperStatus;           // Last values of stripper status 
        /// <summary>
        /// Stored by SetMonitoringStatus and returned by GetBusyText; it stays null until
        /// SetMonitoringStatus is first called.
        /// </summary>
        string _busyText;

        /// <summary>
        /// Becomes -1 when a reading comes back as the -10 unknown value. Any later real reading
        /// then differs from it, which makes SetPositions repaint.
        /// </summary>
        long _XPosition;                // Last known X motor position
        long _ZPosition;                // Last known Z motor position
        /// <summary>
        /// UpdatePositions copies the current positions into these two fields whenever either axis
        /// has changed.
        /// </summary>
        long _XPreviousPosition;        // Previous known X motor position
        long _ZPreviousPosition;        // Previous known Z motor position

        /// <summary>
        /// Raw MainTab.SelectedIndex values. Every switch on them goes through TranslateTabIndex
        /// first, because the 8-well layout removes a tab.
        /// </summary>
        int _previousTab;               // Tab number where user was before click
        int _currentTab;                // Tab number user clicked on

        /// <summary>
        /// SetMonitoringStatus sets this when it hides monitoring behind the busy banner. While it
        /// is true, PauseMonitoring leaves the timer alone and a tab switch disables the new tab.
        /// </summary>
        public bool _InstrumentBusy;     // true if instrument is executing load/analyte/eject sequence
        /// <summary>
        /// Records the last value passed to EnableMainTab.
        /// </summary>
        public bool _MainTabStatus;      // Latest requested status for main tab
        /// <summary>
        /// Manual-reset and used as a bounded pause: callers Reset it and then WaitOne(500), which
        /// returns after 500 ms unless something sets it sooner.
        /// </summary>
        public EventWaitHandle _waitHandle;       // Set to stop monitoring and wait.
        /// <summary>
        /// The motor status button toggles this window. On instruments that are neither 96- nor
        /// 24-well, CheckMotorStatus and the 8-well device events draw motor state here instead of
        /// on the main window lights.
        /// </summary>
        StatusWindow _StatusWindow;     // Pointer to a window displaying motor status
        /// <summary>
        /// One instance, created in the constructor and reused for every attention request. Its
        /// visibility decides which branch of OnClientAttentionRequestedEvent runs.
        /// </summary>
        public ActionMessage _MessageWindow;   // Pointer to the window requesting ok to continue
        /// <summary>
        /// The thread currently running ShowMessageWindow. Each new message aborts it before a
        /// replacement starts, so at most one such thread is referenced.
        /// </summary>
        Thread _WindowThread;           // Thread running _MessageWindow

        /// <summary>
        /// Chosen in MainWindow_Load by matching an entry's Device against the instrument
        /// descriptor. It stays null if no entry matches.
        /// </summary>
        public IInstrumentType myInstrument; // From Program.instrument
        public bool doBackgroundCorrection = true;

        /// <summary>
        /// PauseMonitoring and SetMonitoringStatus write this flag. The polling itself is stopped
        /// and started through statusTimer.
        /// </summary>
        bool _Monitoring;               // true if instrument status is to be monitored.
        /// <summary>
        /// Set by OnStatus the first time the connection check fails. From then on OnStatus only
        /// tries to reconnect and no longer polls the hardware.
        /// </summary>
        bool _offline;                  // Set when the connection with the instrument was lost.
        bool _wasEnabled;
        /// <summary>
        /// The baseline for barcode transitions in OnStatus, so the barcode events are published
        /// once per connect or disconnect and not on every tick.
        /// </summary>
        bool _barcodeWasConnected;      // Barcode reader was connected the last time we checked.

        Thread _InitThread;
        InitializationWindow initWindow;
        /// <summary>
        /// Either the controller chosen in the simulation dialog or the one the locator returns for
        /// the hardware name. GetController returns this field unchecked.
        /// </summary>
        IInstrumentController _CurrentController;

        /// <summary>
        /// Set as the last step of a successful load. Until then FormClosing does nothing, so an
        /// early Close during load runs no prompts and no cleanup.
        /// </summary>
        public bool _started;           // true if form is initialized fully
        /// <summary>
        /// Set by OnStatus when the connection is lost, so FormClosing unsubscribes and cleans up
        /// tabs without asking anything or touching the heaters.
        /// </summary>
        public bool _SpecialClose;      // Set when the form needs to be shut down without the confirmation

        /// <summary>
        /// A System.Timers.Timer without a synchronizing object raises Elapsed on a thread-pool
        /// thread. OnStatus therefore runs off the UI thread and writes to controls through the
        /// Program helpers.
        /// </summary>
        private static System.Timers.Timer statusTimer;

        #endregion

        #region IMPORTS

        /// <summary>
        /// These imports are filled by composition, since the class is exported as IHost. They are
        /// null until the container composes the form, and MainWindow_Load uses most of them
        /// directly.
        /// </summary>
        [Import]
        public IRunTimeCalculator RuntimeCalculator { get; set; }

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IXfeCartridgeService CartridgeService { get; private set; }

        [Import]
        public IXfePlateService PlateService { get; private set; }

        [Import]
        public IXfeExportService ExportService { get; private set; }

        [Import]
        public IXfeFileManager FileManager { get; private set; }

        [Import]
        public IAuditLogFileManager AuditLogManager { get; set; }

        [Import]
        public ICalibrationDataFileManager CalibrationFileManager { get; set; }

        [Import]
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }

        [Import]
        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }

        [Import]
        public IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        [Import]
        public IEventAggregator EventAggregator { get; private set; }

        /// <summary>
        /// MainWindow_Load replaces this imported value with the instance from ServiceLocator
        /// before using it.
        /// </summary>
        [Import]
        public ITestServiceProvider TestServiceProvider { get; set; }

        /// <summary>
        /// When composition leaves this null, MainWindow_Load skips the permission check entirely.
        /// </summary>
        [Import]
        protected ISecurityService SecurityService { get; set; }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// 
        /// </summary>
        public MainWindow()
        {
            // Must run first: the next line reads MainLogo.Image, and every field below refers to
            // designer-created controls or is used alongside them.
            InitializeComponent();
            ((Bitmap)MainLogo.Image).MakeTransparent(Color.White);
            _Busy = false;
            _DoorStatus = false;
            // These array sizes fix the index layout that CheckMotorStatus, OnStatus and
            // OnDeviceStatusChangeEvent rely on. Two covers, eight X flags, nine Z flags, three
            // over-temperature warnings and two gripper sensors.
            _CoverStatus = new bool[2];
            _XMotorStatus = new bool[8];
            _ZMotorStatus = new bool[9];
            _OverTempStatus = new bool[3];
            _GripperStatus = new bool[2];
            _XPosition = 0;
            _ZPosition = 0;
            _XPreviousPosition = 0;
            _ZPreviousPosition = 0;
            _previousTab = 0;
            _currentTab = 0;

            _InstrumentBusy = false;
            _MainTabStatus = true;
            // Created unsignalled in manual-reset mode, so each WaitOne(500) after a Reset runs
            // the full 500 ms unless the handle is set during the wait.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            // The message window and status window are created once here and only shown or hidden
            // afterwards.
            _MessageWindow = new ActionMessage();
            _StatusWindow = new StatusWindow();
            myInstrument = null;
            _WindowThread = null;

            // Monitoring starts as on, but nothing polls until MainWindow_Load creates and starts
            // statusTimer.
            _Monitoring = true;

            _CurrentController = null;
            _SpecialClose = false;
            _offline = false;
            _wasEnabled = true;
        }
        #endregion

        /// <summary>
        /// Startup sequence: permission, competing processes, controller discovery or simulation,
        /// layout and instrument choice, connection, timer, then tab initialization. Every failure
        /// calls Close and returns before _started is set.
        /// </summary>
        private void MainWindow_Load(object sender, System.EventArgs e)
        {
            // Check permissions for running the Utility; close if no permission.
            if (SecurityService != null && !SecurityService.CanDo("Run Utility Program"))
            {
                // Refuses only when a security service is present and denies the action.
                MessageBox.Show("You do not have permission to run this application. " +
                    "Check with your System Administrator.", "Permission Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            //Check to see if there is already an instance open
            if (GetNumProcessOpen("TorviNia") > 1)
            {
                // GetProcessesByName counts this process too, so one running copy gives 1 and a
                // count above 1 means another copy is already running.
                MessageBox.Show("There is already an instance of TorviNia running.");
                Close();
                return;
            }

            if (GetNumProcessOpen("XFe") >= 1)
            {
                // Any running XFe or AlreTor process also blocks startup.
                MessageBox.Show("There is an instance of XFe running. Please close it and restart TorviNia.");
                Close();
                return;
            }

            if (GetNumProcessOpen("AlreTor") >= 1)
            {
                MessageBox.Show("There is an instance of AlreTor running. Please close it and restart TorviNia.");
                Close();
                return;
            }


            // The initialization window is shown without a message loop running yet. DoEvents lets
            // it paint before FindInstrument blocks the UI thread.
            _InitThread = null;
            initWindow = new InitializationWindow();
            initWindow.Show();
            Application.DoEvents();

            // This communication object only probes for a controller. It is disconnected again in
            // the found-controller branch so the controller dll can connect on its own later.
            ControllerCommunication controllerCommunication = new ControllerCommunication(null, ConfigurationService);

            controllerCommunication.FindInstrument();

           InstrumentDescriptor desc =  controllerCommunication.InstrumentDescriptor;
           bool foundLocalControllerForSimulation = false;

           // Hidden so the simulation dialog, or the firmware message, is not covered while the
           // user answers.
           initWindow.Hide();
            // No hardware answered, so the user picks a simulated controller. Its descriptor then
            // replaces the probed one for the branches below.
            if (desc == InstrumentDescriptor.noInstrument)
            {
                // We didn't find a controller, so we will show the simulation selection dialog.
                SimulationSelection dlg = new SimulationSelection(this.AppAndInstrumentLocator);
                dlg.ShowDialog();
                
                if (!dlg._Continue)
                {
                    this.Close();
                }

                // Get the controller that the simulation dialog selected.
                _CurrentController = dlg.SelectedController as IInstrumentController;

                // It's odd that this can happen since the generic return type for the SelectedController
                // is set to IInstrumentController, but maybe at some point the wrong object can get injected.
                if (_CurrentController == null)
                {
                    return;
                }
                Debug.Assert(_CurrentController != null, "found a null controller after simulation dialog closed");

                // Get the instrument descriptor from the simulated controller
                desc = _CurrentController.Descriptor;

              
                // Deal with simulation for the 96 plate reader; since it is on the same dll as the 96 plate and thus the same
                // Instrument descriptor we look at the name to figure out what to set to.
                if (desc == InstrumentDescriptor.xfe96 && _CurrentController.Name == "ControllerXFe_96PSim")
                {
                            // The 96 plate-reader simulator shares the xfe96 descriptor, so its
                            // name decides. For example, a controller named ControllerXFe_96PSim
                            // that reports xfe96 leaves here as xfe96p, and the branch below then
                            // picks the plate96 instrument type.
                            desc = InstrumentDescriptor.xfe96p;
                }

                // Same as above
                // Deal with simulation for the 8 plate reader; since it is on the same dll as the 8 plate and thus the same
                // Instrument descriptor we look at the name to figure out what to set to.
                if (desc == InstrumentDescriptor.xfe8 && _CurrentController.Name == "ControllerXFe_8ESim")
                {
                            // Same rule for the 8-well line: ControllerXFe_8ESim reporting xfe8
                            // becomes xfe8E, so the xfe8E instrument type is chosen below.
                            desc = InstrumentDescriptor.xfe8E;
                }

                
                // Marks _CurrentController as already chosen, so the descriptor branches below
                // pick only the instrument type and keep the simulated controller.
                foundLocalControllerForSimulation = true;
            }
            else // a controller was found. have to do some stuff.
            {
                // A real controller answered. The firmware notice is shown without stopping
                // startup.
                if (controllerCommunication.NeedReloadFirmware)
                {
                    MessageBox.Show("The firmware must be reloaded");
                }
                
                // Frees the probe connection so that the controller from the locator can open its
                // own connection in Connect below.
                controllerCommunication.Disconnect();
            }

            // Shown again for the rest of the load. It stays up until the final Hide once
            // everything is initialized.
            initWindow.Show();
            Application.DoEvents();

            _MessageWindow.Init();

            // subscribe for the events
            EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent, ThreadOption.BackgroundThread);
            // Both handlers are subscribed with BackgroundThread, so they run off the UI thread.
            // That is why they change controls through Program helpers and why ShowMessageWindow
            // uses Invoke.
            EventAggregator.GetEvent<DeviceStatusChangeEvent_BG >().Subscribe(OnDeviceStatusChangeEvent, ThreadOption.BackgroundThread); 

            if (desc == InstrumentDescriptor.xfe96)
            {
                //Create instrument
                foreach (IInstrumentType instrument in AppAndInstrumentLocator.Instruments)
                {
                    // Takes the first instrument type whose Device matches. If none matches,
                    // myInstrument stays null, and InitController below reads
                    // myInstrument.CalibrationConfiguration.
                    if (instrument.Device == InstrumentTypeID.xfe96)
                    {
                        myInstrument = instrument;
                        break;
                    }
                }
                if (!foundLocalControllerForSimulation)
                {
                  _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_96");
                }

            }
            else if (desc == InstrumentDescriptor.xfe96p)   // deal with 96 plate reader intrument as this should be a special case
            {
                //Create instrument
                foreach (IInstrumentType instrument in AppAndInstrumentLocator.Instruments)
                {
                    // The plate-reader variant of the 96 instrument uses the plate96 instrument
                    // type and its own controller name.
                    if (instrument.Device == InstrumentTypeID.plate96)
                    {
                        myInstrument = instrument;
                        break;
                    }
                }
                if (!foundLocalControllerForSimulation) // Used when falling back to local hardware.
                {
                    _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_96P");
                }

            }
            else if (desc == InstrumentDescriptor.xfe24 || desc == InstrumentDescriptor.xfe24c)
            {
                //Create instrument
                foreach (IInstrumentType instrument in AppAndInstrumentLocator.Instruments)
                {
                    // Both the xfe24 and xfe24c descriptors map to the single xfe24 instrument
                    // type and controller.
                    if (instrument.Device == InstrumentTypeID.xfe24)
                    {
                        myInstrument = instrument;
                        break;
                    }
                }
                if (!foundLocalControllerForSimulation) // Used when falling back to local hardware.
                {
                   _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_24");
                }

            }
            else //8 well version  
            {
                // Any descriptor not handled above lands here, including xfe8Back. The window
                // shrinks to 600 wide, and only xfe8 and xfe8E pick an instrument type and
                // controller at the end of this branch.
                Width = 600;
                MainTab.Width = 500;
                MainTab.Multiline = false;

                // Removing this tab shifts every later tab index down by one, which is what
                // TranslateTabIndex undoes.
                MainTab.TabPages.Remove(LCDTab);

                new Plate("8", 8, 1);

                // hide unwanted tabs
                ledTabCtrl.Visible = false;
                // The 8-well family uses the stress-tester variants of the LED, calibration and
                // motor tabs. The standard control is hidden and the variant shown in the same tab
                // page.
                ledTabStressTesterCtrl.Visible = true;

                // reposition buttons at bottom
                buttonExit.Left = 510;
                buttonApply.Left = 510;
                // Moves Apply above Exit in the narrower window. With the designer values Top 653
                // and Height 47, Apply's Top becomes 653 - 47 - 10 = 596.
                buttonApply.Top -= buttonApply.Height + 10;

                // disable Calibration tab and add StressTester version
                calibrationTabCtrl.Visible = false;
                calibrationTabStressTesterCtrl1.Visible = true;

                // disable Gripper/Stripper tab, add it to Motor Positions tab
                motorTabCtrl.Visible = false;
                motorTabStressTesterCtrl.Visible = true;
                groupBox1.Left = 510;
                groupBox1.Top += 5;
                groupBox1.Width = buttonExit.Width + 2;
                lightGripper1.Left -= 12;
                lightGripper2.Left = lightGripper1.Right + 5;
                // The gripper group is positioned and then hidden. The positions still matter,
                // because the groups stacked above are placed relative to its Top.
                groupBox1.Visible = false;

                // move Door and Cover above Gripper/Stripper
                groupBox2.Left = 510;
                // The side groups are stacked upward: each Top equals the Top of the group below
                // minus its own height minus 5, so each group ends 5 pixels above the next.
                groupBox2.Top = groupBox1.Top - groupBox2.Height - 5;
                groupBox2.Width = buttonExit.Width + 2;
                // Centers the cartridge light with integer division. Width is 75 + 2 = 77, so Left
                // = 77 / 2 - 28 / 2 = 38 - 14 = 24.
                LightCartridge.Left = groupBox2.Width / 2 - LightCartridge.Width / 2;
                lightDoorStatus.Left = LightCartridge.Left;
                // The cover lights line up with the gripper lights, which were shifted just above.
                lightCoverStatus1.Left = lightGripper1.Left; ;
                lightCoverStatus2.Left = lightGripper2.Left; ;


                // hide Join Status above Door
                groupBox5.Left = 510;
                groupBox5.Width = buttonExit.Width + 2;
                groupBox5.Top = groupBox2.Top - groupBox5.Height - 5;
                // groupBox5 holds the cover lights. It is positioned for stacking and then hidden,
                // just like the gripper group.
                groupBox5.Visible = false;

                // move Instrument Status above Joint Status
                groupBox4.Left = 510;
                groupBox4.Width = buttonExit.Width + 2;
                groupBox4.Top = groupBox5.Top - groupBox4.Height - 5;


                // shrink motor status down and move up
                groupMotorStatus.Left = 510;
                groupMotorStatus.Top += 5;
                groupMotorStatus.Width = groupBox4.Width;
                // Only the X and Z position boxes stay visible in the shrunken motor group. The
                // per-bit labels and lights are replaced by the status window.
                MainWndTxt7.Visible = false;
                MainWndTxt8.Visible = false;
                MainWndTxt9.Visible = false;
                MainWndTxt10.Visible = false;
                MainWndTxt11.Visible = false;
                MainWndTxt12.Visible = false;
                MainWndTxt13.Visible = false;
                MainWndTxt14.Visible = false;
                MainWndTxt15.Visible = false;
                MainWndTxt16.Visible = false;
                textXPos.Left = 5;
                // Leaves a 5-pixel margin on each side inside the group.
                textXPos.Width = groupMotorStatus.Width - 10;
                groupMotorStatus.Text = "Motors";
                MainWndTxt5.Left = 5;
                MainWndTxt5.Text = "X:";
                MainWndTxt6.Left = 5;
                MainWndTxt6.Text = "Z:";
                MainWndTxt6.Top = textXPos.Bottom + 5;
                textZPos.Left = 5;
                textZPos.Width = groupMotorStatus.Width - 10;
                textZPos.Top = MainWndTxt6.Bottom + 5;
                // Shows the button that toggles _StatusWindow. The group then ends 5 pixels below
                // it.
                ButtonMotorStatus.Visible = true;
                groupMotorStatus.Height = ButtonMotorStatus.Bottom + 5;

                // shrink temp status down and move up
                groupTemperatureStatus.Left = 510;
                groupTemperatureStatus.Top = groupMotorStatus.Bottom + 5;
                // Fills the gap between the motor group and groupBox4, so its height is
                // groupBox4.Top - 5 - its own Top.
                groupTemperatureStatus.Height = groupBox4.Top - 5 - groupTemperatureStatus.Top;
                groupTemperatureStatus.Text = "Temp.";
                groupTemperatureStatus.Width = buttonExit.Width + 2;
                MainWndTxt18.Visible = false;
                MainWndTxt17.Text = "Tray (C)";
                groupBox3.Visible = false;
                textTrayTemp.Left = 5;
                textTrayTemp.Width = textXPos.Width;

                // change Grippers tab
                GripperTab.Text = "Grippers";

                // Only the xfe8 and xfe8E descriptors choose an instrument type and controller
                // here.
                if (desc == InstrumentDescriptor.xfe8)
                {
                    //Create instrument
                    foreach (IInstrumentType instrument in AppAndInstrumentLocator.Instruments)
                    {
                        if (instrument.Device == InstrumentTypeID.xfe8)
                        {
                            myInstrument = instrument;
                            break;
                        }
                    }

                    if (!foundLocalControllerForSimulation) // Used when falling back to local hardware.
                    {
                        _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_8");
                    }
                }
                else if (desc == InstrumentDescriptor.xfe8E) // this must be the ESP plate reader
                {
                    //Create instrument
                    foreach (IInstrumentType instrument in AppAndInstrumentLocator.Instruments)
                    {
                        if (instrument.Device == InstrumentTypeID.xfe8E)
                        {
                            myInstrument = instrument;
                            break;
                        }
                    }
                    if (!foundLocalControllerForSimulation) // Used when falling back to local hardware.
                    {
                        _CurrentController = AppAndInstrumentLocator.GetController("ControllerXFe_8E");
                    }
                }
             
            }

            
            // Covers hardware descriptors whose controller name the locator could not resolve, and
            // any descriptor that no branch handled.
            if (_CurrentController == null && !foundLocalControllerForSimulation)
            {
                MessageBox.Show("Controller dll not found");
                Close();
                TraceHelper.WriteError("MainWindow.MainWindow_Load; Controller dll not found");
                return;
            }

            // Initiliazes add the services needed by the controller dll.
            GetController().InitController(myInstrument.CalibrationConfiguration, ConfigurationService, CartridgeService,
                PlateService, CartridgeBarcodeService, PlateBarcodeService, AppAndInstrumentLocator,
                CalibrationFileManager, EventAggregator, FileManager, AuditLogManager, TestServiceProvider);

            
            // On failure the form closes before the timer exists. PauseMonitoring and FormClosing
            // cope with that state because statusTimer is null and _started is false.
            if (!GetController().Connect(myInstrument))
            {
                MessageBox.Show("Unable to connect");
                Close();
                TraceHelper.WriteError("MainWindow.MainWindow_Load; ControllerBase.Initialize Failed to Connect to device");
                return;
            }
            else
            {
                TraceHelper.WriteInfo("MainWindow.MainWindow_Load; ControllerBase.Initialize OK");
            }

            // The title gets SIMULATION here, and it is rebuilt and tagged again after the version
            // is read further down.
            if (GetController().SimulationMode)
            {
                textInstrumentStatus.Text = "Simulation";
                this.Text += "SIMULATION";
            }

            // Set Up Timer
            statusTimer = new System.Timers.Timer(3000);
            _Monitoring = true;
            statusTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnStatus);
            statusTimer.Interval = 1500;
            statusTimer.Enabled = true;
            statusTimer.Start();
            // Hooked here rather than in the designer, so tab changes during the load cannot reach
            // SaveInfo or FillTab before the controller and tabs are ready.
            MainTab.SelectedIndexChanged += MainTab_SelectedIndexChanged;

            // Replaces the imported provider with the one from ServiceLocator. It is then flagged
            // as running from the utility, without mandatory tests.
            TestServiceProvider = ServiceLocator.Current.GetInstance<ITestServiceProvider>();
            TestServiceProvider.RunFromUtility = true;
            TestServiceProvider.AddMandatoryTests = false;


            string version;


            // Receives the descriptor after any simulator remapping, so a 96 plate-reader
            // simulation arrives as xfe96p.
            generalInfoTabCtrl.Init(desc);

            loaderTabCtrl.Init();

           
            // 8th well version
            if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                || GetController().Descriptor == InstrumentDescriptor.xfe8E)
            {
                // The branch checks the controller's own Descriptor, not the local desc. The
                // 8-well family therefore initializes the stress-tester calibration control,
                // matching the layout chosen above.
                calibrationTabStressTesterCtrl1.Init();
            }

            else
            {
                calibrationTabCtrl.Init();
            }
                // load injection tab

                injectionTabCtrl.Init();


            measureTabCtrl.Init();

            phGainTestTabCtrl.Init();


            // 8th well version
             motorTabCtrl.Init();
           
            // The 8-well family also initializes the stress-tester motor control. The others
            // initialize motorTabCtrl in the else branch.
            if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                || GetController().Descriptor == InstrumentDescriptor.xfe8E)
            {
                   motorTabStressTesterCtrl.Init();
            }

            else
            {
                   motorTabCtrl.Init();
            }



           voltageTabCtrl.Init();

            testTabCtrl1.Init();

            auditLogTabCtrl.Init();

             barcodeTabCtrl.Init();

            // Sets the connection texts and lights once. OnStatus later changes only the barcode
            // state, and only on transitions.
            FillMainWindow();

            // This first reading is the baseline OnStatus compares against, and the barcode tab
            // starts disabled when the reader is absent.
            _barcodeWasConnected = GetController().ControllerBarcode.CheckConnection();
            if (!_barcodeWasConnected)
            {
                barcodeTabCtrl.EnableTab(false);
            }


            // SelectedIndexChanged does not fire for the page that is already selected, so it is
            // filled explicitly.
            FillTab(MainTab.SelectedIndex);
            // The as-cast yields null if CreateAssay returns some other type. The controller then
            // gets that null as its current assay.
            myCurrentAssay = myInstrument.CreateAssay() as XfeAssay;
            GetController().CurrentAssay = myCurrentAssay;

            // The product version string of the running executable is shown both in the version
            // box and in the title.
            version = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).ProductVersion;
            textVersion.Text = version;
            this.Text = "TorviNia Version : " + version;

            if (GetController().SimulationMode)
            {
                this.Text += " SIMULATION";
            }


            // A null axis redraws both axes and reads fresh status bytes, but only on 96- and
            // 24-well instruments and only when no protocol is running.
            CheckMotorStatus(null);

            if (GetController().CartridgeDetected)
            {
                Program.SetBackcolor(LightCartridge, Color.Lime);
            }
            else
            {
                Program.SetBackcolor(LightCartridge, Color.DarkGray);
            }

            var versions = new XFeVersionInfo();
            GetController().FillVersionInfo(versions);

            
            // From here on, FormClosing applies the confirmation and heater logic.
            _started = true;
            initWindow.Hide();

            FileManager.FromUtility = true;

            FindLocalContent();
        }

        /// <summary>
        /// Three cases: a lost connection closes without questions; a normal close refuses while an
        /// assay or tests run, otherwise asks; and before _started, closing passes straight
        /// through.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_started && _SpecialClose)
            // Abrupt ending when connection is lost.
            {
                // The handlers are removed first, so background events stop reaching tab controls
                // while those are cleaned up.
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                EventAggregator.GetEvent<DeviceStatusChangeEvent_BG >().Unsubscribe(OnDeviceStatusChangeEvent);

                loaderTabCtrl.Cleanup();
                auditLogTabCtrl.Cleanup();
                measureTabCtrl.Cleanup();
                phGainTestTabCtrl.Cleanup();
                motorTabCtrl.Cleanup();
                motorTabStressTesterCtrl.Cleanup();
                injectionTabCtrl.Cleanup();
                calibrationTabStressTesterCtrl1.Cleanup();
                calibrationTabCtrl.Cleanup();
                barcodeTabCtrl.Cleanup();
            }

            else if (_started)
            {
                // Let's make sure we really want to close the app
                if (Program.mf.GetController().RunningProtocol)
                {
                    // Setting e.Cancel keeps the form open. The user must stop the assay and close
                    // again.
                    MessageBox.Show("We cannot close this application. Please terminate the running Assay first.", "Application Shutdown", MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
                else if (Program.mf.GetController().RunningTests)
                {
                    MessageBox.Show("We cannot close this application. Please terminate the running tests first.", "Application Shutdown", MessageBoxButtons.OK);
                    e.Cancel = true;
                    return;
                }
                else if (MessageBox.Show("Are you sure you want to close this application?", "Application Shutdown",
                    MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    bool heaterStatus;

                    // Stops the status timer and waits about 500 ms before the heaters are
                    // queried. This keeps polling out of the way of these reads.
                    PauseMonitoring(true);

                    // Determine if the temperature controller should still be on.
                    if (GetController().ControllerCommunication.Connected && !GetController().SimulationMode)
                    {
                        {
                            // Instruments with 8 wells per analyte only have the tray heater. On
                            // others, either the environment heater or the tray heater being on
                            // counts as running.
                            if (GetController().ControllerEO.NumWellsPerAnalyte != 8)
                            {
                                heaterStatus = (bool)GetController().ControllerTemperature.GetSpecialProperty("EnvHeaterStatus") ||
                                    GetController().ControllerTemperature.TrayHeaterStatus;
                            }
                            else
                            {
                                heaterStatus = GetController().ControllerTemperature.TrayHeaterStatus;
                            }
                        }
                        // Starts from the stored setting and only changes to true when the user
                        // switches the heaters on. Answering to keep or stop running heaters
                        // leaves the stored value as it was.
                        bool leaveHeaterON = Program.mf.ConfigurationService.Get<bool>(ConfigurationSetting.LeaveHeaterON);
                        if (heaterStatus)
                        {
                            // Yes leaves the heaters as they are; No switches off the environment
                            // heater, where one exists, and then the tray heater.
                            if (MessageBox.Show("Do you want to keep the temperature controller running?", "Temperature Controller",
                                MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                if (GetController().ControllerEO.NumWellsPerAnalyte != 8)
                                {
                                    GetController().ControllerTemperature.SetSpecialProperty("EnvHeaterStatus", false);
                                }
                                GetController().ControllerTemperature.TrayHeaterStatus = false;
                            }
                        }
                        else if (MessageBox.Show("The temperature controller is not running. Do you want to turn it ON to prevent temperature loss?",
                            "Temperature Controller", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            if (GetController().ControllerEO.NumWellsPerAnalyte != 8)
                            {
                                GetController().ControllerTemperature.SetSpecialProperty("EnvHeaterStatus", true);
                            }
                            GetController().ControllerTemperature.TrayHeaterStatus = true;
                            leaveHeaterON = true;
                        }
                        // Written back as "True" or "False" on every confirmed close while
                        // connected to real hardware, even when unchanged.
                        Program.mf.ConfigurationService.Set(ConfigurationSetting.LeaveHeaterON,
                            leaveHeaterON.ToString(CultureInfo.InvariantCulture), "");
                    }

                    EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                    EventAggregator.GetEvent<DeviceStatusChangeEvent_BG >().Unsubscribe(OnDeviceStatusChangeEvent);

                    loaderTabCtrl.Cleanup();
                    auditLogTabCtrl.Cleanup();
                    measureTabCtrl.Cleanup();
                    phGainTestTabCtrl.Cleanup();
                    motorTabCtrl.Cleanup();
                    motorTabStressTesterCtrl.Cleanup();
                    injectionTabCtrl.Cleanup();
                    calibrationTabStressTesterCtrl1.Cleanup();
                    calibrationTabCtrl.Cleanup();
                    // The controller is closed last, after every tab control has been cleaned up.
                    _CurrentController.Close();
                }
                else
                {
                    // Cancel in the confirmation keeps the form open and monitoring paused only if
                    // the OK path ran, so nothing is paused here.
                    e.Cancel = true;
                }
            }
        }
        #region PUBLIC METHODS

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IInstrumentController GetController()
        {
            // Returns the controller chosen during load. It is null before that, and callers
            // dereference it directly.
            return _CurrentController;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Offline
        {
            // True once OnStatus has seen the connection fail.
            get { return _offline; }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Status"></param>
        public void SetAgitateLight(bool Status)
        {
            // True paints the Z agitating light red; false returns it to dark gray.
            if (Status)
            {
                Program.SetBackcolor(lightZAgitating, Color.Red);
            }
            else
            {
                Program.SetBackcolor(lightZAgitating, Color.DarkGray);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Show"></param>
        public void ShowStopButton(bool Show)
        {
            // The stop flag passed on is true only when the cached Z home bit (index 2) and the
            // last stripper reading are both true.
            bool stop = false;

            // See if we need Stop X movements  (Stop Z is hidden along with other controls)
            if (_ZMotorStatus[2] && _StripperStatus)
            {
               stop = true;
            }


            // The 8-well family routes to the stress-tester motor control, and all others to the
            // standard motor tab.
            if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                || GetController().Descriptor == InstrumentDescriptor.xfe8E)
            {
                  motorTabStressTesterCtrl.ShowStopButton(Show, stop);
            }
            else
            {
                motorTabCtrl.ShowStopButton(Show, stop);
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public void UpdatePositions()
        {
            // Nothing changes when both axes still match their previous values.
            if (_XPreviousPosition != _XPosition || _ZPreviousPosition != _ZPosition)
            {
                _XPreviousPosition = _XPosition;
                _ZPreviousPosition = _ZPosition;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="PosX"></param>
        /// <param name="posZ"></param>
        /// <param name="Force"></param>
        public void SetPositions(long PosX, long posZ, bool Force = false)
        {
            // -10 is the unknown marker. Both at -10 shows NA on both boxes and keeps the stored
            // positions, so a later forced call can restore them.
            if (PosX == -10 && posZ == -10)
            {
                Program.SetText(textXPos, "NA");
                Program.SetText(textZPos, "NA");
            }
            else
            {
                // A single unknown axis shows ??? and stores -1. For example, PosX -10 with posZ
                // 1200 shows ??? for X, and Z shows 1200 if it changed or Force is set.
                if (PosX == -10)
                {
                    Program.SetText(textXPos, "???");
                    _XPosition = -1;
                }
                else
                {
                    // Force repaints even an unchanged value. PauseMonitoring and
                    // SetMonitoringStatus use it to replace NA with the stored number.
                    if (PosX != _XPosition || Force)
                    {
                        _XPosition = PosX;
                        Program.SetText(textXPos, _XPosition.ToString());
                    }
                }
                if (posZ == -10)
                {
                    Program.SetText(textZPos, "???");
                    _ZPosition = -1;
                }
                else
                {
                    if (posZ != _ZPosition || Force)
                    {
                        _ZPosition = posZ;
                        Program.SetText(textZPos, _ZPosition.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Enable"></param>
        public void EnableMainTab(bool Enable)
        {
            // Coming out of the protocol, update the numbers.
            if (Enable == false)
            {
                // 8th well version
                if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                    || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                {
                    // Disabling hides only the stop and abort buttons that are currently showing,
                    // by passing true; enabling passes false to the same set. The 8-well branch
                    // uses the stress-tester motor and calibration controls.
                    if (motorTabStressTesterCtrl._StopIsVisible)
                    {
                           motorTabStressTesterCtrl.HideStop(true);
                    }
                        if (measureTabCtrl._AbortVisible)
                        {
                            measureTabCtrl.HideAbort(true);
                        }

                        if (auditLogTabCtrl._AbortVisible)
                        {
                            auditLogTabCtrl.HideAbort(true);
                        }

                        if (calibrationTabStressTesterCtrl1._AbortVisible)
                        {
                            calibrationTabStressTesterCtrl1.HideAbort(true);
                        }
                }
                else
                {
                    // Same sequence as above for the standard motor and calibration tab controls.
                    if (motorTabCtrl._StopIsVisible)
                    {
                        motorTabCtrl.HideStop(true);
                    }

                 

                        if (measureTabCtrl._AbortVisible)
                        {
                            measureTabCtrl.HideAbort(true);
                        }

                        if (auditLogTabCtrl._AbortVisible)
                        {
                            auditLogTabCtrl.HideAbort(true);
                        }

                     
                        if (calibrationTabCtrl._AbortVisible)
                        {
                            calibrationTabCtrl.HideAbort(true);
                        }
                   
                }
            }
            else
            {


                // 8th well version

                if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                    || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                {
                    if (motorTabStressTesterCtrl._StopIsVisible)
                    {
                        motorTabStressTesterCtrl.HideStop(false);
                    }

                        if (measureTabCtrl._AbortVisible)
                        {
                            measureTabCtrl.HideAbort(false);
                        }

                        if (auditLogTabCtrl._AbortVisible)
                        {
                            auditLogTabCtrl.HideAbort(false);
                        }

                        if (calibrationTabStressTesterCtrl1._AbortVisible)
                        {
                            calibrationTabStressTesterCtrl1.HideAbort(false);
                        }
               }
                else  // for other versions of hardware (not 8th well now)
                {
                    if (motorTabCtrl._StopIsVisible)
                    {
                        motorTabCtrl.HideStop(false);
                    }

                    

                        if (measureTabCtrl._AbortVisible)
                        {
                            measureTabCtrl.HideAbort(false);
                        }

                        if (auditLogTabCtrl._AbortVisible)
                        {
                            auditLogTabCtrl.HideAbort(false);
                        }

                        
                        if (calibrationTabCtrl._AbortVisible)
                        {
                            calibrationTabCtrl.HideAbort(false);
                        }
                   
                }

            }


            // The flag is recorded and MainTab toggled through the helper, because callers include
            // OnClientAttentionRequestedEvent, which runs on a background thread.
            _MainTabStatus = Enable;
            Program.SetEnabled(MainTab, Enable);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string GetBusyText()
        {
            // Returns the text from the last SetMonitoringStatus call, or null before any call.
            return _busyText;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="Status"></param>
        public void PauseMonitoring(bool Status)
        {
            // Does nothing while disconnected or before the timer exists, which is the case when
            // load failed before creating it.
            if (!GetController().ControllerCommunication.Connected || statusTimer == null)
            {
                return;
            }
            _Monitoring = !Status;
            // While _InstrumentBusy is set, SetMonitoringStatus has already stopped the timer and
            // owns restarting it, so the timer is left alone here.
            if (Status && !_InstrumentBusy)
            {
                statusTimer.Stop();
            }

            // Only the LED (5), Temperatures (6), Injection (3) and Voltage (9) tabs run their own
            // monitoring, so only the current one of those is paused or resumed.
            switch (TranslateTabIndex(_currentTab))
            {
                case 5:
                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        ledTabStressTesterCtrl.PauseMonitoring(Status);
                    }
                    else
                    {
                        ledTabCtrl.PauseMonitoring(Status);
                    }
                    break;
                case 6:

                    temperatureTabCtrl.PauseMonitoring(Status);
                    break;
                case 3:
                    {
                        injectionTabCtrl.PauseMonitoring(Status);
                        break;
                    }
                case 9:
                    {
                        voltageTabCtrl.PauseMonitoring(Status);
                        break;
                    }
            }
            if (Status)
            {
                // Pausing blocks the caller for up to 500 ms after the timer stops, giving a tick
                // already in progress time to finish.
                _waitHandle.Reset();
                _waitHandle.WaitOne(500);
            }
            else if (!_InstrumentBusy)
            {
                // Resuming restarts polling only when no busy sequence is holding it off.
                statusTimer.Start();
            }

            if (Status)
            {
                // While paused the positions read NA. Resuming forces the stored values back, even
                // though they did not change.
                SetPositions(-10, -10);
            }
            else
            {
                SetPositions(_XPosition, _ZPosition, true);
            }
        }


        /// MONITORING
        /// <summary>
        /// This is called by ProtocolBase.
        /// Showing textMonitoringOFF will stop the monitoring so this puts everything together.
        /// </summary>
        public void SetMonitoringStatus(bool Status, string BusyText = "Instrument is Busy")
        {
            // The text is saved on every call, and shown in textBusyMessage only when monitoring
            // switches off.
            _busyText = BusyText;
            _Monitoring = Status;

            if (Status == false)
            {
                SetPositions(-10, -10);
            }
            else
            {
                SetPositions(_XPosition, _ZPosition, true); 
            }
           
            // Turn on monitoring if timer is off
            if (textMonitoringOFF.Visible & Status)
            {
                statusTimer.Start();
                Program.SetVisible(textMonitoringOFF, false);
                Program.SetVisible(textBusyMessage, false);
                // Clearing this lets PauseMonitoring manage the timer again and lets tab switches
                // enable tabs.
                _InstrumentBusy = false;
                Program.SetEnabled(buttonApply, true);
            }
            if ((textMonitoringOFF.Visible == false) & (Status == false))
            {
                statusTimer.Stop();
                Program.SetVisible(textMonitoringOFF, true);
                Program.SetVisible(textBusyMessage, true);
                Program.SetText(textBusyMessage, BusyText);
                _InstrumentBusy = true;
                Program.SetEnabled(buttonApply, false);

                // Pauses the caller up to 500 ms after the timer stops, as PauseMonitoring does.
                _waitHandle.Reset();
                _waitHandle.WaitOne(500);
            }
        }

        /// <summary>
        /// Starts the cartridge load on the stress-tester or standard motor control, depending on
        /// the instrument family. The return value is false on every path.
        /// </summary>
        public bool LoadCartridge(bool ReadBarcode)
        {
            if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                || GetController().Descriptor == InstrumentDescriptor.xfe8E)
            {
                motorTabStressTesterCtrl.StartLoadCartridge(ReadBarcode);
            }
            else
            {
                motorTabCtrl.StartLoadCartridge(ReadBarcode);
            }
            return false;
        }
        #endregion // PUBLIC METHODS

        #region PRIVATE METHODS
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        private int TranslateTabIndex(int Index)
        {
            // Maps a MainTab index to the designer order: 0 General Info, 1 Motor Positions, 2
            // Tests, 3 Injection, 4 Maintenance, 5 LED, 6 Temperatures, 7 LCD, 8 Grippers, 9
            // Voltage, 10 Loader, 11 Calibration, 12 Barcode, 13 Measure, 14 Gain Test, 15 Plate /
            // Cartridge Usage. On xfe8, xfe8Back and xfe8E the LCD tab was removed at load, so every
            // index from 7 up gains one. For example, a selected index of 7 (Grippers) becomes 8.
            // FillTab, SaveInfo, EnableTab and PauseMonitoring all switch on the translated value.
            int myIndex = Index;
            if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                || GetController().Descriptor == InstrumentDescriptor.xfe8E)
            {
                if (Index >= 7)
                {
                    myIndex += 1;
                }
            }
            return myIndex;
        }

        /// 
        /// <summary>
        /// 
        /// </summary>
        /// <param name="TabIndex"></param>
        private void FillTab(int TabIndex)
        {
            // Takes the raw selected index. On the 8-well family the translated value 7 never
            // occurs, so the LCD case only runs on other instruments.
            switch (TranslateTabIndex(TabIndex))
            {
                case 0:
                    // General info, motor and injection fill once, guarded by their _FillDone
                    // flags. Every other tab refills each time it is selected.
                    if (!generalInfoTabCtrl._FillDone)
                    {
                        generalInfoTabCtrl.Fill();
                    }
                    break;
                case 1:   // main position tab

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        if (!motorTabStressTesterCtrl._FillDone)
                        {
                            motorTabStressTesterCtrl.Fill();
                        }
                    }
                    else
                    {
                        if (!motorTabCtrl._FillDone)
                        {
                            motorTabCtrl.Fill();
                        }
                    }
                    break;
                case 5:   // LEDS tab

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        ledTabStressTesterCtrl.Fill();
                    }
                    else
                    {
                        ledTabCtrl.Fill();
                    }

                    break;
                case 6:  // Temperature tab

                    temperatureTabCtrl.Fill();
                    break;
                // Reached only on non-8-well instruments, because the LCD tab was removed there
                // and the translation skips 7.
                case 7:   // lCD tab

                    lcdTabCtrl.Fill();
                    break;
                case 3:   // injection tab

                    if (!injectionTabCtrl._FillDone)
                    {
                        injectionTabCtrl.Fill();
                    }

                    break;
                case 8:   // gripper tab

                    gripperTabCtrl.Fill();
                    break;
                case 9:   // voltage tab

                    voltageTabCtrl.Fill();
                    break;
                case 10:  // loader tab

                    loaderTabCtrl.Fill();
                    break;
                case 11:  // calibration tab

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        calibrationTabStressTesterCtrl1.Fill();
                    }
                    else
                    {
                        calibrationTabCtrl.Fill();
                    }

                    break;
                case 12:  // barcode tab

                    barcodeTabCtrl.Fill();
                    break;
                case 13:  // measure tab

                    measureTabCtrl.Fill();
                    break;
                case 2:  // test tab

                    testTabCtrl1.Fill();
                    break;
                case 14:  // pH tab

                    phGainTestTabCtrl.Fill();
                    break;
                    
                    case 15:  // Plate / Cartridge usage tab

                    plateCartridgeUsageCtrl1.Fill();
                    break;

                // AUDIT LOG TAB
                case 4:  // audit log tab 
                    auditLogTabCtrl.Fill();
                    break;
            }
        }

        /// 
        /// <summary>
        /// 
        /// </summary>
        private void FillMainWindow()
        {
            // Setting _Busy makes a timer tick that arrives during this update return immediately.
            _Busy = true;
            if (GetController().ControllerCommunication.Connected)
            {
                // Shows the port name next to the status, with a lime light when connected and red
                // otherwise.
                Program.SetText(textInstrumentStatus, "Connected (" + GetController().ControllerCommunication.PortName + ")");
                Program.SetBackcolor(lightInstrumentStatus, Color.Lime);
            }
            else
            {
                Program.SetBackcolor(lightInstrumentStatus, Color.Red);
            }

            if (GetController().ControllerBarcode.Connected)
            {
                Program.SetBackcolor(lightBarcodeStatus, Color.Lime);
                Program.SetText(textBarcodeStatus, "Connected");
            }
            else
            {
                Program.SetBackcolor(lightBarcodeStatus, Color.Red);
                Program.SetText(textBarcodeStatus, "----");
            }
            _Busy = false;
        }

        /// 
        /// <summary>
        /// 
        /// </summary>
        /// <param name="TabIndex"></param>
        private void SaveInfo(int TabIndex)
        {
            // Only tabs with editable settings save. Translated indexes 0, 1, 3, 4, 5 and 6 have
            // no case, and 15 is listed but does nothing.
            switch (TranslateTabIndex(TabIndex))
            {
                case 7:    // LCD tab
                    lcdTabCtrl.SaveInfo();
                    break;
                case 8:    // gripper tab
                    gripperTabCtrl.SaveInfo();
                    break;
                case 9:    // voltage tab
                    voltageTabCtrl.SaveInfo();
                    break;
                case 10:   // loader tab
                    loaderTabCtrl.SaveInfo();
                    break;
                case 11:   // Calibration tab

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        calibrationTabStressTesterCtrl1.SaveInfo();
                    }
                    else
                    {
                        calibrationTabCtrl.SaveInfo();
                    }

                    break;
                case 12:   // Barcode tab
                    barcodeTabCtrl.SaveInfo();
                    break;
                case 13:   // Measure tab
                    measureTabCtrl.SaveInfo();
                    break;
                case 2:    // Test tab
                    testTabCtrl1.SaveInfo();
                    break;
                case 14:    // ph tab
                    phGainTestTabCtrl.SaveInfo();
                    break;

                case 15:
                    break;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="Enable"></param>
        public void EnableTab(bool Enable)
        {
            // The Apply button follows the same flag, so it is disabled whenever the current tab
            // is.
            Program.SetEnabled(buttonApply, Enable);

            // Uses _currentTab, which SelectedIndexChanged keeps equal to the selected page.
            // Translated index 15 has no case, so the usage tab is never toggled.
            switch (TranslateTabIndex(_currentTab))
            {
                case 0:
                    generalInfoTabCtrl.EnableTab(Enable);
                    break;
                case 1:

                    // 8th well integration
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        motorTabStressTesterCtrl.EnableTab(Enable);
                    }
                    else
                    {
                        motorTabCtrl.EnableTab(Enable);
                    }
                    break;
                case 5:

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        ledTabStressTesterCtrl.EnableTab(Enable);
                    }
                    else
                    {
                        ledTabCtrl.EnableTab(Enable);
                    }
                    break;
                case 6:

                    temperatureTabCtrl.EnableTab(Enable);
                    break;
                case 7:

                    lcdTabCtrl.EnableTab(Enable);
                    break;
                case 3:

                    injectionTabCtrl.EnableTab(Enable);
                    break;

                case 8:

                    gripperTabCtrl.EnableTab(Enable);
                    break;
                case 9:

                    voltageTabCtrl.EnableTab(Enable);
                    break;
                case 10:

                    loaderTabCtrl.EnableTab(Enable);
                    break;
                case 11:

                    // 8th well version
                    if (GetController().Descriptor == InstrumentDescriptor.xfe8 || GetController().Descriptor == InstrumentDescriptor.xfe8Back
                        || GetController().Descriptor == InstrumentDescriptor.xfe8E)
                    {
                        calibrationTabStressTesterCtrl1.EnableTab(Enable);
                    }
                    else
                    {
                        calibrationTabCtrl.EnableTab(Enable);
                    }
                    break;
                case 12:

                    barcodeTabCtrl.EnableTab(Enable);
                    break;
                case 13:

                    measureTabCtrl.EnableTab(Enable);
                    break;
                case 2:

                    testTabCtrl1.EnableTab(Enable);
                    break;
                case 14:

                    phGainTestTabCtrl.EnableTab(Enable);
                    break;
                case 4:  // Audit log tab

                    auditLogTabCtrl.EnableTab(Enable);
                    break;
            }
        }

        /// 
        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnStatus(object source, ElapsedEventArgs e)
        {
            // Timer ticks run on pool threads and can overlap, so a tick returns at once while
            // another tick or FillMainWindow holds _Busy, or while the controller's monitoring is
            // busy.
            if (_Busy || GetController().ControllerMonitoring.Busy)
            {
                return;
            }

            _Busy = true;

            bool status = false;
            // The else-if chain handles exactly one case per tick: connection lost, reconnect
            // while offline, barcode lost, barcode regained, or normal polling. A barcode change
            // therefore delays polling by one tick.
            if (GetController().ControllerCommunication.CheckConnection() == false && _offline == false)
            {
                _offline = true;
                // _SpecialClose is set before the close is requested, so FormClosing takes its
                // no-questions path.
                _SpecialClose = true;
                Program.ShowOnUiThread(() => MessageBox.Show("Connection was lost with the instrument. Please check the cable and start the utility again."));
                Program.ForceClose(textInstrumentStatus);
            }
            else if (GetController().ControllerCommunication.CheckConnection() && _offline)
            {
                // User initiated an add/remove Cable but we were able to reconnect in time or the device was turned off and then back on
                GetController().Disconnect();
                // While offline and the port answers again, the controller is disconnected and
                // Connect is tried with the same instrument.
                if (GetController().Connect(myInstrument))
                {
                }
            }
            else if (GetController().ControllerBarcode.CheckConnection() == false && _offline == false && _barcodeWasConnected)
            {
                // A disconnect is reported once: the status event, then an attention request that
                // OnClientAttentionRequestedEvent turns into an OK-only message. The indicator
                // goes red and the barcode tab is disabled.
                _barcodeWasConnected = false;
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Barcode_NotConnected));
                ClientAttentionRequestedEventArgs e2 = null;
                e2 = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.BarcodeReaderDisconnected, "The Barcode connection was lost. Please check the connection.", false, false, null);
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG >().Publish(e2);
                Program.SetBackcolor(lightBarcodeStatus, Color.Red);
                Program.SetText(textBarcodeStatus, "----");
                barcodeTabCtrl.EnableTab(false);
            }
            else if (GetController().ControllerBarcode.CheckConnection() && _offline == false && _barcodeWasConnected == false)
            {
                // The reverse transition publishes a connected status, turns the light lime and
                // enables the barcode tab again.
                _barcodeWasConnected = true;
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.BarcodeConnected));
                Program.SetBackcolor(lightBarcodeStatus, Color.Lime);
                Program.SetText(textBarcodeStatus, "Connected");
                barcodeTabCtrl.EnableTab(true);
            }
            else if (_offline == false)
            {

                try
                {
                    // When MonitorDoor returns false, the cover and stripper are read too;
                    // otherwise their previous values are kept for this tick.
                    if (!GetController().MonitorDoor())
                    {
                        GetController().MonitorCover();
                        _StripperStatus = GetController().ControllerMonitoring.StripperStatus;

                    }

                    // Each indicator is compared with its last stored value and only repainted on
                    // change. Red means the flag is set, dark gray that it is clear.
                    status = GetController().ControllerMonitoring.DoorStatus;
                    if (status != _DoorStatus)
                    {
                        _DoorStatus = status;
                        if (status)
                        {
                            Program.SetBackcolor(lightDoorStatus, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightDoorStatus, Color.DarkGray);
                        }
                    }
                    status = GetController().ControllerMonitoring.CoverStatus1;
                    if (status != _CoverStatus[0])
                    {
                        _CoverStatus[0] = status;
                        if (status)
                        {
                            Program.SetBackcolor(lightCoverStatus1, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightCoverStatus1, Color.DarkGray);
                        }
                    }
                    status = GetController().ControllerMonitoring.CoverStatus2;
                    if (status != _CoverStatus[1])
                    {
                        _CoverStatus[1] = status;
                        if (status)
                        {
                            Program.SetBackcolor(lightCoverStatus2, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightCoverStatus2, Color.DarkGray);
                        }
                    }

                    // not needed for 8th well instruments
                    if (GetController().ControllerEO.NumWellsPerAnalyte != 8)
                    {
                        //     Sensor #1
                        status = (bool)GetController().ControllerMonitoring.GetSpecialProperty("GripperSensor1");
                        if (status != _GripperStatus[0])
                        {
                            _GripperStatus[0] = status;
                            if (status)
                            {
                                Program.SetBackcolor(lightGripper1, Color.Lime);
                            }
                            else
                            {
                                Program.SetBackcolor(lightGripper1, Color.DarkGray);
                            }
                        }
                        //     Sensor #2
                        status = (bool)GetController().ControllerMonitoring.GetSpecialProperty("GripperSensor2");
                        if (status != _GripperStatus[1])
                        {
                            _GripperStatus[1] = status;
                            if (status)
                            {
                                Program.SetBackcolor(lightGripper2, Color.Lime);
                            }
                            else
                            {
                                Program.SetBackcolor(lightGripper2, Color.DarkGray);
                            }
                        }


                        //     Environment Temperature
                        double myTemp = GetController().ControllerTemperature.CurrentEnvTemperature;

                        // Written every tick with two decimals in the current culture, for example
                        // 37.456 becomes 37.46.
                        Program.SetText(textEnvTemp, myTemp.ToString("F2"));
                        //     Environment overtemp
                        status = (bool)GetController().ControllerTemperature.GetSpecialProperty("TrayOverTemp");
                        if (status != _OverTempStatus[0])
                        {
                            _OverTempStatus[0] = status;
                            if (status)
                            {
                                Program.SetBackcolor(lightTrayStatus, Color.Red);
                            }
                            else
                            {
                                Program.SetBackcolor(lightTrayStatus, Color.DarkGray);
                            }
                        }
                        status = (bool)GetController().ControllerTemperature.GetSpecialProperty("EnvOverTemp");
                        if (status != _OverTempStatus[1])
                        {
                            _OverTempStatus[1] = status;
                            if (status)
                            {
                                Program.SetBackcolor(lightEnvWarning, Color.Red);
                            }
                            else
                            {
                                Program.SetBackcolor(lightEnvWarning, Color.DarkGray);
                            }
                        }
                        status = (bool)GetController().ControllerTemperature.GetSpecialProperty("PlenumOverTemp");
                        if (status != _OverTempStatus[2])
                        {
                            _OverTempStatus[2] = status;
                            if (status)
                            {
                                Program.SetBackcolor(lightPlenumWarning, Color.Red);
                            }
                            else
                            {
                                Program.SetBackcolor(lightPlenumWarning, Color.DarkGray);
                            }
                        }
                    }

                    //     Sample Tray Temperature
                    double myTemp2 = GetController().ControllerTemperature.CurrentSampleTrayTemperature;
                    // The sample tray temperature is written on every instrument type, using the
                    // same two-decimal format.
                    Program.SetText(textTrayTemp, myTemp2.ToString("F2"));

                    //     Read motor position here
                    long posX = GetController().ControllerMotor.XMotorPositionValue;
                    long posZ = GetController().ControllerMotor.ZMotorPositionValue;
                    // SetPositions repaints only the axes whose values changed, and treats -10 as
                    // unknown.
                    SetPositions(posX, posZ);

                    // Check the motor status window
                    CheckMotorStatus();
                }
                catch (Exception ex)
                {
                    // Any failure during polling is logged and the tick ends. The next tick tries
                    // again.
                    TraceHelper.WriteInfo("MainWindow.OnStatus; exception " + ex.Message);
                    _Busy = false;
                }

            }
            _Busy = false;
        }

        /// <summary>
        /// 
        /// </summary>
        public void CheckMotorStatus(MotorAxis? Axis = null, bool readStatus = true)
        {
            // Nothing is drawn or read while a protocol runs, which keeps status byte queries away
            // from the instrument during a run.
            if (!Program.mf.GetController().RunningProtocol)
            {
                // 96- and 24-well instruments draw on the main window lights. Other instruments
                // forward to the status window, and only while it is visible.
                if ((GetController().ControllerCommunication.NumberOfWells == 96) || (GetController().ControllerCommunication.NumberOfWells == 24))
                {
                    // Check Z Motor status
                    if (Axis == MotorAxis.Z || Axis == null)
                    {
                        // Agitating (index 8) and moving (index 0) come only from device events,
                        // so they are drawn from the cached flags before any byte is read.
                        if (_ZMotorStatus[8])
                        {
                            Program.SetBackcolor(lightZAgitating, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZAgitating, Color.DarkGray);
                        }

                        if (_ZMotorStatus[0])
                        {
                            Program.SetBackcolor(lightZMoving, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZMoving, Color.DarkGray);
                        }


                        // With readStatus false, as in the device-event refresh, the lights redraw
                        // from cached bits without querying the motor.
                        if (readStatus == true)
                        {
                            byte b = GetController().ControllerMotor.GetMotorStatusByte(MotorAxis.Z);

                            // Byte bits 0 and 2 to 7 map to array indexes 1 to 7 in order. Bit 1
                            // is skipped.
                            _ZMotorStatus[1] = GetController().ControllerMonitoring.BitStatus(0, b);  // Stopped
                            _ZMotorStatus[2] = GetController().ControllerMonitoring.BitStatus(2, b);  // Home
                            _ZMotorStatus[3] = GetController().ControllerMonitoring.BitStatus(3, b);  // Busy
                            _ZMotorStatus[4] = GetController().ControllerMonitoring.BitStatus(4, b);  // Valid Position
                            _ZMotorStatus[5] = GetController().ControllerMonitoring.BitStatus(5, b);  // Error
                            _ZMotorStatus[6] = GetController().ControllerMonitoring.BitStatus(6, b);  // Stalled
                            _ZMotorStatus[7] = GetController().ControllerMonitoring.BitStatus(7, b);  // Interlock
                        }

                        // For every bit, a set flag shows red and a clear one dark gray, including
                        // valid position.
                        if (_ZMotorStatus[1])
                        {
                            Program.SetBackcolor(lightZStopped, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZStopped, Color.DarkGray);
                        }

                        if (_ZMotorStatus[2])
                        {
                            Program.SetBackcolor(lightZHome, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZHome, Color.DarkGray);
                        }

                        if (_ZMotorStatus[3])
                        {
                            Program.SetBackcolor(lightZBusy, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZBusy, Color.DarkGray);
                        }

                        if (_ZMotorStatus[4])
                        {
                            Program.SetBackcolor(lightZVPos, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZVPos, Color.DarkGray);
                        }

                        if (_ZMotorStatus[5])
                        {
                            Program.SetBackcolor(lightZError, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZError, Color.DarkGray);
                        }

                        if (_ZMotorStatus[6])
                        {
                            Program.SetBackcolor(lightZStalled, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZStalled, Color.DarkGray);
                        }

                        if (_ZMotorStatus[7])
                        {
                            Program.SetBackcolor(lightZInterlock, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightZInterlock, Color.DarkGray);
                        }

                    }

                    // Check X Motor status
                    if ((Axis == MotorAxis.X) || (Axis == null))
                    {
                        if (_XMotorStatus[0])
                        {
                            Program.SetBackcolor(lightXMoving, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXMoving, Color.DarkGray);
                        }
                        // The X axis follows the same read rule and bit layout as Z, but has no
                        // agitating flag.
                        if (readStatus == true)
                        {
                            byte b = GetController().ControllerMotor.GetMotorStatusByte(MotorAxis.X);
                            _XMotorStatus[1] = GetController().ControllerMonitoring.BitStatus(0, b);  // Stopped
                            _XMotorStatus[2] = GetController().ControllerMonitoring.BitStatus(2, b);  // Home
                            _XMotorStatus[3] = GetController().ControllerMonitoring.BitStatus(3, b);  // Busy
                            _XMotorStatus[4] = GetController().ControllerMonitoring.BitStatus(4, b);  // Valid Position
                            _XMotorStatus[5] = GetController().ControllerMonitoring.BitStatus(5, b);  // Error
                            _XMotorStatus[6] = GetController().ControllerMonitoring.BitStatus(6, b);  // Stalled
                            _XMotorStatus[7] = GetController().ControllerMonitoring.BitStatus(7, b);  // Interlock
                        }

                        if (_XMotorStatus[1])
                        {
                            Program.SetBackcolor(lightXStopped, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXStopped, Color.DarkGray);
                        }
                        if (_XMotorStatus[2])
                        {
                            Program.SetBackcolor(lightXHome, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXHome, Color.DarkGray);
                        }
                        if (_XMotorStatus[3])
                        {
                            Program.SetBackcolor(lightXBusy, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXBusy, Color.DarkGray);
                        }
                        if (_XMotorStatus[4])
                        {
                            Program.SetBackcolor(lightXVPos, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXVPos, Color.DarkGray);
                        }
                        if (_XMotorStatus[5])
                        {
                            Program.SetBackcolor(lightXError, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXError, Color.DarkGray);
                        }
                        if (_XMotorStatus[6])
                        {
                            Program.SetBackcolor(lightXStalled, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXStalled, Color.DarkGray);
                        }
                        if (_XMotorStatus[7])
                        {
                            Program.SetBackcolor(lightXInterlock, Color.Red);
                        }
                        else
                        {
                            Program.SetBackcolor(lightXInterlock, Color.DarkGray);
                        }
                    }

                }
                else
                {
                    // On other instruments, if the status window is hidden, nothing is drawn at
                    // all.
                    if (_StatusWindow.Visible)
                    {
                        _StatusWindow.CheckMotorStatus(Axis, readStatus);
                    }
                }
            }
        }

        #endregion // PRIVATE METHODS 

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Refuses while an assay or tests are running. The form stays open with nothing saved.
            if (Program.mf.GetController().RunningProtocol)
            {
                MessageBox.Show("We cannot close this application. Please terminate the running Assay first.", "Application Shutdown", MessageBoxButtons.OK);
                return;
            }
            else if (Program.mf.GetController().RunningTests)
            {
                MessageBox.Show("We cannot close this application. Please terminate the running tests first.", "Application Shutdown", MessageBoxButtons.OK);
                return;
            }
            // The timer is stopped so no tick runs while the current tab saves and the close runs.
            // If the close is cancelled, the form is not disposed and the timer is restarted,
            // provided it was running before.
            bool timerWasRunning = statusTimer.Enabled;
            statusTimer.Stop();
            SaveInfo(MainTab.SelectedIndex);
            Close();
            if (timerWasRunning && !IsDisposed)
            {
                statusTimer.Start();
            }
            return;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Saves only the currently selected tab. The other tabs save when the user leaves
            // them.
            SaveInfo(MainTab.SelectedIndex);
        }

        private void MainTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tab being left is saved before the new one is filled. The stored index then
            // moves to the new page, so the next switch saves this one.
            SaveInfo(_previousTab);
            FillTab(MainTab.SelectedIndex);
            _previousTab = MainTab.SelectedIndex;
            _currentTab = _previousTab;
            // The new tab opens disabled while a busy sequence or the controller's monitoring is
            // running.
            if (_InstrumentBusy || GetController().ControllerMonitoring.Busy)
            // True if instrument busy or another protocol is running
            {
                EnableTab(false);
            }
            else
            {
                EnableTab(true);
            }
        }

        /// <summary>
        /// This is not executed as a thread!  The calling program's delegate triggers this.
        /// </summary>
        private void ShowMessageWindow()
        {
            // This is called on the threads started by OnClientAttentionRequestedEvent, and blocks that thread until
            // the window is hidden. Windows makes a dialog shown on this thread modal to this thread's windows only;
            // Mono's ShowDialog disables every open form from here, the main window too, while the main window's
            // thread draws it, and its message loop then fails. So the main window's thread shows the window.
            try
            {
                Invoke(new Action(_MessageWindow.Show));
            }
            catch (InvalidOperationException)
            {
                // The main window has closed: the program is ending.
                return;
            }
            // The window's visibility is polled every 100 ms from this thread.
            while (_MessageWindow.Visible)
            {
                Thread.Sleep(100);
            }
        }
        private void ButtonMotorStatus_Click(object sender, EventArgs e)
        {
            // Toggles the motor status window; only the 8-well layout makes this button visible.
            if (_StatusWindow.Visible)
            {
                _StatusWindow.Hide();
            }
            else
            {
                _StatusWindow.Show();
            }


        }


        #region Event handling

        /// <summary>
        /// Dispatches controller attention requests on a background thread. The shared message
        /// window's visibility decides whether a request opens a new window or updates the one
        /// already showing.
        /// </summary>
        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
            // Messages from the dll get handled here
        {
            // While tests are running, every attention request is ignored.
            if (TestServiceProvider.RunningTests)
                return;

            // These four request types only hide the message window; no message is shown for them.
            if (e.ClientAttentionRequest == ClientAttentionRequest.AlreTorFileSavingError ||
                e.ClientAttentionRequest == ClientAttentionRequest.EoWriteAndVerifyError ||
                e.ClientAttentionRequest == ClientAttentionRequest.AlreTorFileNameFormatReplaced ||
                e.ClientAttentionRequest == ClientAttentionRequest.DeviceRejectedCommand)
            {
                _MessageWindow.HideMessage();
                return;
            }
            // Every remaining request waits one second on this background thread before it is
            // handled.
            System.Threading.Thread.Sleep(1000);
            {
                // Asked during startup: the init window gives way to a modal motor type choice. A
                // choice other than none is applied, then ContinueAction(false) lets the
                // controller go on.
                if (e.ClientAttentionRequest == ClientAttentionRequest.ReceivedMotorType)
                {
                    initWindow.Hide();
                    SelectMotorType selectMotor = new SelectMotorType();
                    selectMotor.ShowDialog();
                    MotorType mt = selectMotor.Type;
                    if (mt != MotorType.none)
                    {
                        Program.mf.GetController().ControllerMotor.MotorType = mt;
                    }
                    Program.mf.GetController().ContinueAction(false);
                    initWindow.Show();
                    return;
                }

                

                if ((e == null))
                {
                    return;
                }


                ClientAttentionRequest theRequest = e.ClientAttentionRequest;
                // Loader motor warnings and the XDotZ motion start and finish requests skip this
                // block, reach the final return and do nothing.
                if (theRequest != ClientAttentionRequest.LoaderMotorTooHot &&
                      theRequest != ClientAttentionRequest.LoaderMotorError &&
                        theRequest != ClientAttentionRequest.XDotZInMotion &&
                         theRequest != ClientAttentionRequest.XDotZMotionFinished)
                {
                    // An empty message with the window hidden is dropped, except XDotZNotInMotion,
                    // which carries no text but must re-enable the UI below.
                    if ((e.MessageText.Length == 0 && !_MessageWindow.Visible) && (theRequest != ClientAttentionRequest.XDotZNotInMotion))
                    {
                        return;
                    }

                    // Sets the disconnect text with OK only. If the window is hidden, the generic
                    // branch below sets the text again and takes the cancel button from
                    // e.ShowCancel.
                    if (theRequest == ClientAttentionRequest.BarcodeReaderDisconnected)
                    {
                        _MessageWindow.SetMessage(e.MessageText);
                        _MessageWindow.ShowCancelButton(false);
                        _MessageWindow.ShowOKButton(true);
                    }
                    // Opening path: the window is hidden, so the main tab is disabled and the
                    // request type chooses the buttons. Each branch aborts any earlier window
                    // thread before starting a new ShowMessageWindow thread.
                    if (!_MessageWindow.Visible && theRequest != ClientAttentionRequest.TrayClosingWarning && theRequest != ClientAttentionRequest.XDotZNotInMotion)
                    {
                        EnableMainTab(false);
                        _MessageWindow.ShowOKButton(true);
                        // Protocol progress messages open the window with no buttons, so the user
                        // cannot dismiss them.
                        if (theRequest == ClientAttentionRequest.ProtocolWaitMessage || theRequest == ClientAttentionRequest.ProtocolBusyMessage || theRequest == ClientAttentionRequest.ProtocolStatusMessage)
                        {
                            _MessageWindow.SetMessage(e.MessageText);
                            _MessageWindow.ShowCancelButton(false);
                            _MessageWindow.ShowOKButton(false);
                            _MessageWindow.ShowTrayClosingWarning(false);
                            if (_WindowThread != null)
                            {
                                _WindowThread.Abort();
                            }
                            _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                            _WindowThread.Name = "ShowMessageWindowThread";
                            _WindowThread.Start();
                            return;
                        }

                        // DoHomeTray is set on the window together with an OK-only message.
                        if (theRequest == ClientAttentionRequest.FinishedWithMotors)
                        {
                            _MessageWindow.SetMessage(e.MessageText);
                            _MessageWindow.ShowCancelButton(false);
                            _MessageWindow.ShowOKButton(true);
                            _MessageWindow.DoHomeTray = true;
                            _MessageWindow.ShowTrayClosingWarning(false);
                            if (_WindowThread != null)
                            {
                                _WindowThread.Abort();
                            }
                            _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                            _WindowThread.Name = "ShowMessageWindowThread";
                            _WindowThread.Start();
                            return;
                        }

                        // The tray is commanded to the load position, and the request's own text
                        // is replaced by a fixed prompt offering OK and Cancel.
                        if (theRequest == ClientAttentionRequest.BarCodeReaderConnectionIssue)
                        {
                            GetController().ControllerMotor.XMotorPosition = MotorPosition.Load;
                            _MessageWindow.SetMessage("Please put a plate with a readable barcode on it.");
                            _MessageWindow.ShowCancelButton(true);
                            _MessageWindow.ShowOKButton(true);
                            _MessageWindow.ShowTrayClosingWarning(false);
                            if (_WindowThread != null)
                            {
                                _WindowThread.Abort();
                            }
                            _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                            _WindowThread.Name = "ShowMessageWindowThread";
                            _WindowThread.Start();
                            return;
                        }


                         // Barcode read errors, re-centrifuge notices and error windows all open
                         // with both OK and Cancel and the request's own text.
                         if (theRequest == ClientAttentionRequest.ReadingCartridgeBarcodeError || theRequest == ClientAttentionRequest.OOCReCentrifugeRequired || theRequest == ClientAttentionRequest.OOCReCentrifugePossible || theRequest == ClientAttentionRequest.ReadingPlateBarcodeError || theRequest == ClientAttentionRequest.ErrorWindow)
                         {

                             string bText = e.MessageText;
                             _MessageWindow.SetMessage(bText);
                             _MessageWindow.ShowCancelButton(true);
                             _MessageWindow.ShowOKButton(true);
                             _MessageWindow.ShowTrayClosingWarning(false);
                             if (_WindowThread != null)
                             {
                                 _WindowThread.Abort();
                             }
                             _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                             _WindowThread.Name = "ShowMessageWindowThread";
                             _WindowThread.Start();
                             return;
                         }


                        // Shows only Cancel. The tray warning is not reset in this branch.
                        if (theRequest == ClientAttentionRequest.AdvancedUserPopup)
                        {
                            string bText = e.MessageText;
                            _MessageWindow.SetMessage(bText);
                            _MessageWindow.ShowCancelButton(true);
                            _MessageWindow.ShowOKButton(false);
                            if (_WindowThread != null)
                            {
                                _WindowThread.Abort();
                            }
                            _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                            _WindowThread.Name = "ShowMessageWindowThread";
                            _WindowThread.Start();
                            return;
                        }

                        // All other requests open the window with e.ShowCancel deciding Cancel and
                        // OK left shown from above. Recalibration and gain-test stops open no
                        // window while hidden.
                        if (theRequest != ClientAttentionRequest.StopForReCalibration && theRequest != ClientAttentionRequest.StopForGainTesting && theRequest != ClientAttentionRequest.TrayClosingWarning)
                        {

                            string bText = e.MessageText;
                            _MessageWindow.SetMessage(bText);
                            _MessageWindow.ShowCancelButton(e.ShowCancel);
                            _MessageWindow.ShowTrayClosingWarning(false);
                            if (_WindowThread != null)
                            {
                                _WindowThread.Abort();
                            }
                            _WindowThread = new System.Threading.Thread(ShowMessageWindow);
                            _WindowThread.Name = "ShowMessageWindowThread";
                            _WindowThread.Start();
                        }

                        // A gain-test stop pauses monitoring even though no window opens for it.
                        if (theRequest == ClientAttentionRequest.StopForGainTesting)
                        {
                            PauseMonitoring(true);
                        }

                        return;
                    }


                    // The window is already visible, so protocol messages only replace its text
                    // and hide both buttons.
                    if (theRequest == ClientAttentionRequest.ProtocolWaitMessage || theRequest == ClientAttentionRequest.ProtocolBusyMessage ||
                        theRequest == ClientAttentionRequest.ProtocolStatusMessage)
                    {
                        _MessageWindow.SetMessage(e.MessageText);
                        _MessageWindow.ShowCancelButton(false);
                        _MessageWindow.ShowOKButton(false);
                        _MessageWindow.ShowTrayClosingWarning(false);
                        return;
                    }
                    // The tray warning is shown only on a window already open; while hidden, it
                    // was excluded from the opening path and ends here with nothing done.
                    if (theRequest == ClientAttentionRequest.TrayClosingWarning && _MessageWindow.Visible)
                    {
                        _MessageWindow.ShowTrayClosingWarning(true);
                        return;
                    }
                    // A recalibration stop resumes monitoring and, if the window is open, switches
                    // it to OK plus an optional Cancel.
                    if (theRequest == ClientAttentionRequest.StopForReCalibration)
                    {
                        PauseMonitoring(false);
                        if (_MessageWindow.Visible)
                        {
                            _MessageWindow.SetMessage(e.MessageText);
                            _MessageWindow.ShowCancelButton(e.ShowCancel);
                            _MessageWindow.ShowOKButton(true);
                            _MessageWindow.ShowTrayClosingWarning(false);
                        }
                    }



                    // While the window is open, this switches it to the OK-only message with
                    // DoHomeTray set, as the opening path does.
                    if (theRequest == ClientAttentionRequest.FinishedWithMotors)
                    {
                        _MessageWindow.SetMessage(e.MessageText);
                        _MessageWindow.ShowCancelButton(false);
                        _MessageWindow.ShowOKButton(true);
                        _MessageWindow.DoHomeTray = true;
                        _MessageWindow.ShowTrayClosingWarning(false);
                        return;
                    }

                    // done with the testing
                    if (theRequest == ClientAttentionRequest.XDotZNotInMotion)
                    {
                        PauseMonitoring(false);
                        EnableMainTab(true);
                        return;
                    }

                    if (theRequest == ClientAttentionRequest.StopForGainTesting)
                    {
                        // A gain-test stop pauses monitoring and, if the window is open, shows its
                        // text with no buttons.
                        PauseMonitoring(true);
                        if (_MessageWindow.Visible)
                        {
                            _MessageWindow.SetMessage(e.MessageText);
                            _MessageWindow.ShowCancelButton(false);
                            _MessageWindow.ShowOKButton(false);
                            _MessageWindow.ShowTrayClosingWarning(false);
                        }
                    }

                    return;

                }

                return;
            }

        }

        // Fired by OnDeviceStatusChangeEvent.operationStateChanged. Monitor status is updated automatically unless there is a protocol running and a Start MethodX()
        // command was sent.  In that case XYMoving and ZMoving are used to continue with the protocol.
        private void OnDeviceStatusChangeEvent(DeviceStatusChange e)
        {
            // Special handling for the 96 and 24 well versions
            if ((GetController().ControllerCommunication.NumberOfWells == 96) || (GetController().ControllerCommunication.NumberOfWells == 24))
            {

                // On 96- and 24-well instruments a moving event sets the moving flag, shows the
                // stop button, clears the other lights for that axis and replaces its position
                // with NA.
                if (e.Status == DeviceStatusChangeEventType.TrayMovingInactivity || e.Status == DeviceStatusChangeEventType.XMotorStatus_Moving)
                // Show that motors are moving.
                {
                    _XMotorStatus[0] = true;
                    ShowStopButton(true);
                    Program.SetBackcolor(lightXMoving, Color.Red);
                    Program.SetBackcolor(lightXStopped, Color.DarkGray);
                    Program.SetBackcolor(lightXHome, Color.DarkGray);
                    Program.SetBackcolor(lightXBusy, Color.DarkGray);
                    Program.SetBackcolor(lightXVPos, Color.DarkGray);
                    Program.SetBackcolor(lightXError, Color.DarkGray);
                    Program.SetBackcolor(lightXStalled, Color.DarkGray);
                    Program.SetBackcolor(lightXInterlock, Color.DarkGray);
                    Program.SetText(textXPos, "NA");
                }
                else if (e.Status == DeviceStatusChangeEventType.ProbesMovingInactivity || e.Status == DeviceStatusChangeEventType.ZMotorStatus_Moving)
                {
                    // The Z move also turns the agitating light off, because agitation is reported
                    // as a separate status.
                    _ZMotorStatus[0] = true;

                    ShowStopButton(true);

                    Program.SetBackcolor(lightZMoving, Color.Red);
                    Program.SetBackcolor(lightZStopped, Color.DarkGray);
                    Program.SetBackcolor(lightZHome, Color.DarkGray);
                    Program.SetBackcolor(lightZBusy, Color.DarkGray);
                    Program.SetBackcolor(lightZVPos, Color.DarkGray);
                    Program.SetBackcolor(lightZError, Color.DarkGray);
                    Program.SetBackcolor(lightZStalled, Color.DarkGray);
                    Program.SetBackcolor(lightZInterlock, Color.DarkGray);
                    Program.SetText(textZPos, "NA");
                    Program.SetBackcolor(lightZAgitating, Color.DarkGray);
                }
                else if (e.Status == DeviceStatusChangeEventType.Agitating)
                {
                    // Agitating counts as Z moving with index 8 set and clears the X moving flag,
                    // so a later redraw shows X idle.
                    _XMotorStatus[0] = false;

                    _ZMotorStatus[0] = true;   // Signal Z motor (SplitMixDispense signals to monitor X & Z from a stopped state).
                    ShowStopButton(true);
                    Program.SetBackcolor(lightZMoving, Color.Red);
                    Program.SetBackcolor(lightZStopped, Color.DarkGray);
                    Program.SetBackcolor(lightZHome, Color.DarkGray);
                    Program.SetBackcolor(lightZBusy, Color.DarkGray);
                    Program.SetBackcolor(lightZVPos, Color.DarkGray);
                    Program.SetBackcolor(lightZError, Color.DarkGray);
                    Program.SetBackcolor(lightZStalled, Color.DarkGray);
                    Program.SetBackcolor(lightZInterlock, Color.DarkGray);
                    Program.SetText(textZPos, "NA");
                    Program.SetBackcolor(lightZAgitating, Color.Red);
                    _ZMotorStatus[8] = true;
                }
                else if (e.Status != DeviceStatusChangeEventType.Probes_Cartridge_Loaded && e.Status != DeviceStatusChangeEventType.Probes_Cartridge_Unloaded)
                {
                    // Any other status except cartridge load and unload ends motion: the flags
                    // clear, both axes redraw from cached bits without querying, and the stop
                    // button hides.
                    _ZMotorStatus[8] = false;
                    _XMotorStatus[0] = false;
                    _ZMotorStatus[0] = false;
                    CheckMotorStatus(MotorAxis.Z, false);
                    CheckMotorStatus(MotorAxis.X, false);
                    ShowStopButton(false);
                }
            }
            else if (GetController().ControllerCommunication.NumberOfWells == 8)
            {    // Special handling for the 8 well version


                // On 8-well instruments the same flags live in the status window, which draws its
                // own lights. Only the position boxes on the main window switch to NA.
                if (e.Status == DeviceStatusChangeEventType.ProbesMovingInactivity || e.Status == DeviceStatusChangeEventType.ZMotorStatus_Moving)
                {
                    ShowStopButton(true);
                    _StatusWindow._ZMotorStatus[0] = true;
                    _StatusWindow.SetMovingZ();
                    Program.SetText(textZPos, "NA");
                }
                else if (e.Status == DeviceStatusChangeEventType.Agitating)
                {

                    _StatusWindow._ZMotorStatus[0] = true;
                    ShowStopButton(true);
                    _StatusWindow.SetAgitatingZ();
                    Program.SetText(textZPos, "NA");
                }
                else if (e.Status == DeviceStatusChangeEventType.TrayMovingInactivity || e.Status == DeviceStatusChangeEventType.XMotorStatus_Moving)
                {
                    _StatusWindow._XMotorStatus[0] = true;
                    ShowStopButton(true);
                    _StatusWindow.SetMovingX();
                    Program.SetText(textXPos, "NA");
                }
                else if (e.Status != DeviceStatusChangeEventType.Probes_Cartridge_Loaded && e.Status != DeviceStatusChangeEventType.Probes_Cartridge_Unloaded)
                {
                    // Same clearing as on larger instruments, redrawing X before Z.
                    // CheckMotorStatus forwards to the status window only when it is visible.
                    _StatusWindow._ZMotorStatus[8] = false;
                    _StatusWindow._XMotorStatus[0] = false;
                    _StatusWindow._ZMotorStatus[0] = false;
                    CheckMotorStatus(MotorAxis.X, false);
                    CheckMotorStatus(MotorAxis.Z, false);
                    ShowStopButton(false);
                }
            }

            // Cartridge detection light
            if (e.Status == DeviceStatusChangeEventType.Probes_Cartridge_Loaded)
            {
                // The cartridge light follows load and unload events on every instrument type,
                // after the motion handling above.
                Program.SetBackcolor(LightCartridge, Color.Lime);
            }
            else if (e.Status == DeviceStatusChangeEventType.Probes_Cartridge_Unloaded)
            {
                Program.SetBackcolor(LightCartridge, Color.DarkGray);
            }
        }
        #endregion

        bool IsProcessOpen(string name)
        {

            Process[] arrProcess = Process.GetProcessesByName("TorviNia");

            // Compares each running process name to the given name with exact, case-sensitive
            // ordinal equality and stops at the first match.
            foreach (Process pr in Process.GetProcesses())
            {
                if (string.Equals(pr.ProcessName ,name))
                {
                    return true;
                }
            }
            return false;
        }

        int GetNumProcessOpen(string name)
        {
            // The name is matched without the .exe suffix, and the count includes the calling
            // process. For example, two running copies return 2.
            return Process.GetProcessesByName(name).Count();
        }




        private void FindLocalContent()
        {
            // Reads the local content folder from configuration. If that folder does not exist, no
            // export is registered and no error is raised.
            string test;
            test = ConfigurationService.Get<string>(ConfigurationSetting.UtilityLocalContentPath);
            if (Directory.Exists(test))
            {
                // Excel
                string id = "06e5a124-926b-468f-ba89-aa954b6f8a58";
                // Each package's icon path is built inside a subfolder named by the package id
                // under the configured folder.
                string local = System.IO.Path.Combine(test, id);
                var rpt = new ReportGeneratorContentPackage
                {
                    Id = id,
                    Name = "Microsoft Excel",
                    ContentVersion = new SerializableVersion(2, 0, 0, 0),
                    Type = ExportType.Excel,
                    Icon = System.IO.Path.Combine(local, "Excel_icon.png"),
                    FileFilter = "Excel|*.xlsx"
                };
                // Registers the first export package; the second one below is built the same way
                // with its own id, type, icon and file filter.
                ExportService.AddExport(rpt);

                // GraphPad
                string id2 = "251ea119-9c95-49b5-84e1-f9e6be5f4528";
                string local2 = System.IO.Path.Combine(test, id2);
                var rpt2 = new ReportGeneratorContentPackage
                {
                    Id = id2,
                    Name = "GraphPad Prism",
                    ContentVersion = new SerializableVersion(2, 0, 0, 0),
                    Type = ExportType.GraphPadPrism,
                    Icon = System.IO.Path.Combine(local2, "Prism.png"),
                    FileFilter = "GraphPad | *.pzfx"
                };
                ExportService.AddExport(rpt2);
            }
        }
    }
}
