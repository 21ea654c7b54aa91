/*
 * Coordinates the application's main window: one shared view model holds the active child view
 * model, mirrors that view's titles, steps and command state into bindable properties, and owns
 * the clock, instrument status, tray temperature and navigation bar buttons. Initialize subscribes
 * to aggregator events, starts the instrument and update services, then picks the first view: a
 * results file from the command line, the welcome view, or home. After that, the current view is
 * replaced through the CurrentView setter, via SetCurrentViewEvent, the navigation commands or
 * SetCurrentView. The shell's next, previous, help and cancel commands forward to the current
 * view. Go Home stores the view it leaves in LastViewModel, and Go Back later returns to it.
 */
using System;
using System.Threading;
using System.Windows;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;
using TalnoZa.ViewModel.Messages;
using TalnoZa.ViewModel.Diagnostics;
using TalnoZa.ViewModel.Runtime;
using TalnoZa.Properties;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Practices.ServiceLocation;
using System.Diagnostics;
using System.Windows.Threading;
using System.Reflection;

namespace TalnoZa.ViewModel
{
    /// <summary>
    /// Exported as a shared MEF part, so every importer of ShellViewModel gets the same instance,
    /// and the child views imported below are resolved once for it.
    /// </summary>
    [Export(typeof(ShellViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ShellViewModel : TalnoZaViewModelBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses between the 12-hour and 24-hour clock patterns in OnTick; set from configuration
        /// in Initialize and replaced by UpdateDateTimeFormatEvent.
        /// </summary>
        private bool _use24HourTimeFormat;
        /// <summary>
        /// Raises OnTick on a thread-pool thread once per second; the field keeps the timer
        /// referenced for the life of the view model.
        /// </summary>
        private Timer _clock;

        /// <summary>
        /// View shown at startup when the ConfigurationSettings option is on; see Initialize.
        /// </summary>
        [Import]
        private WelcomeViewModel _welcomeViewModel;

        /// <summary>
        /// Builds the clock, initial status and commands; imports are not yet satisfied here, so
        /// work that needs imported parts waits for Initialize.
        /// </summary>
        public ShellViewModel()
        {
            _statusString = "status messages";

            // Due time 0 makes the first tick fire at once, so Time and Date fill in without
            // waiting a second.
            _clock = new Timer(OnTick, null, 0, 1000);
            // Goes through the SystemStatus setter, which also pushes the value to the App object
            // and to SystemStatusString.
            SystemStatus = SystemStatusChangeEventType.SystemUp;
            this.CurrentTemperature = "?";

            // Each navigation command pairs an Execute method with a Can method that asks
            // SecurityService for the matching action name.
            GoHomeCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteGoHome, this.CanGoHome);
            GoBackCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteGoBack, this.CanGoBack);
            PlateEditCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecutePlateEdit, this.CanPlateEdit);
            ProtocolEditCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteProtocolEdit, this.CanProtocolEdit);
            ReviewEditCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteReviewEdit, this.CanReviewEdit);
            ToggleKeyBoardCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteToggleKeyBoard);
            MemoryTrackCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteMemoryTrack);
            CloseRemoteMonitoringCommand = new XFE.Infrastructure.Commands.RelayCommand(this.ExecuteCloseRemoteMonitoring, this.CanCloseRemoteMonitoring);
        }
        #region views

        private TalnoZaViewModelBase _currentView;

        /// <summary>
        /// Setting a view activates it, marks it ready and re-raises every shell property that
        /// reads through to it, so bindings pick up the new view's titles, flags and commands. The
        /// value must not be null, because value.ToString() is logged before anything else.
        /// </summary>
        public TalnoZaViewModelBase CurrentView
        {
            get { return _currentView; }
            set
            {
                // Log messages wrap the switch, so a failure in Activate or a later step shows up
                // as a "Changing" entry with no matching "Changed" entry.
                TraceHelper.WriteInfo("Changing view to {0}", value.ToString());
                _currentView = value;
                // Activate runs before the property notifications, so when bindings re-read the
                // forwarded properties they already see the activated view.
                _currentView.Activate();
                _currentView.IsReady = true;

                RaisePropertyChanged(() => CurrentView);
                RaisePropertyChanged(() => ViewMainTitle);
                RaisePropertyChanged(() => TemplateName);
                RaisePropertyChanged(() => QuickHelpTitle);
                RaisePropertyChanged(() => IsHelpVisible);
                RaisePropertyChanged(() => ShowNavigator);
                RaisePropertyChanged(() => IsNextButtonVisible);
                RaisePropertyChanged(() => NextWindowCommand);
                RaisePropertyChanged(() => IsReady);
                RaisePropertyChanged(() => BackViewModel);
                RaisePropertyChanged(() => AssayName);
                RaisePropertyChanged(() => IsCancelAvailable);
                RaisePropertyChanged(() => CanNavigate);

                // Views that return null from GetSteps leave the previous step list and count in
                // place; only a non-null list replaces them.
                if (CurrentView.GetSteps() != null)
                {
                    this._steps = CurrentView.GetSteps();
                    _totalSteps = this._steps.Count;
                    RaisePropertyChanged(() => Steps);
                }

                // Steps are shown only for views past step zero. For example, CurrentStep 2 with
                // four steps marks indices 0 and 1 completed and 2 and 3 not completed.
                ShowSteps = this._currentView.CurrentStep > 0;
                if (this.ShowSteps && this.Steps != null && this.Steps.Count > 0)
                {
                    // Bounded by _totalSteps, which was taken from this same list when it was
                    // assigned, so the index stays inside the collection.
                    for (int i = 0; i < _totalSteps; i++)
                        this._steps[i].Completed = i < this._currentView.CurrentStep;

                    RaisePropertyChanged(() => CurrentStep);
                }

                // Refreshes the shell's own command state first, then lets the new view refresh
                // its commands.
                UpdateCommands();
                _currentView.UpdateCommands();

                TraceHelper.WriteInfo("Changed view to {0}", value.ToString());
            }
        }
        private bool _navigatingBack;

        /// <summary>
        /// Main Title of the current view we display
        /// </summary>
        public string ViewMainTitle
        {
            get
            {
                return CurrentView.ViewTitle;
            }
        }

        /// <summary>
        /// Sub Title for our current function
        /// </summary>
        public string TemplateName
        {
            get
            {
                return CurrentView.TemplateName;
            }

        }

        /// <summary>
        /// Title for quick help
        /// </summary>
        public string QuickHelpTitle
        {
            get
            {
                return CurrentView.QuickHelpTitle;
            }

        }

        /// <summary>
        /// When true, it allows the user to click on the Help button
        /// and see the help screen
        /// </summary>
        public bool IsHelpVisible
        {
            get
            {
                return CurrentView.IsHelpVisible;
            }
        }

        /// <summary>
        /// Patterns used by OnTick: "h:mm tt" gives, for example, 3:07 PM, and "HH:mm" gives 15:07
        /// for the same time.
        /// </summary>
        private string _12HourFormatString = "h:mm tt";
        private string _24HourFormatString = "HH:mm";

        /// <summary>
        /// Sentence that describes what the view is for
        /// </summary>
        public string ViewMainDescription
        {
            get
            {
                return CurrentView.ViewTitle;

            }

        }

        public IXfeAssay Assay
        {
            get
            {
                return CurrentView.Assay;
            }
        }

        public string AssayName
        {
            get
            {
                return CurrentView.AssayName;
            }
        }

        public bool ShowNavigator
        {
            get
            {
                return CurrentView.ShowNavigator;
            }
        }

        public bool IsNextButtonVisible
        {
            get
            {
                return CurrentView.IsNextButtonVisible;
            }
        }

        public bool IsCancelAvailable
        {
            get
            {
                return CurrentView.IsCancelAvailable;
            }

        }

        public bool CanNavigate
        {
            get
            {
                return CurrentView.CanNavigate;
            }

        }

        public int CurrentStep
        {
            get
            {
                return CurrentView.CurrentStep;
               
            }
        }

        /// <summary>
        /// Going forward from the shell always leads to the home view.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get
            {
                return HomeViewModel;
            }
        }

        public TalnoZaViewModelBase BackViewModel
        {
            get
            {
                return CurrentView.BackViewModel;
            }
        }
        #endregion
        #region MVC Navigation Menu

        /// <summary>
        /// Handler for UpdateTemplateEditNavigation. With true, Home and template editing are shown
        /// and Back is hidden; with false, all three are hidden. Either way the group button
        /// becomes the selected navigation button and the other two are cleared.
        /// </summary>
        private void OnTemplateEditNavUpdate(bool showButtons)
        {
            if (showButtons)
            {
                HomeButtonVisibility = System.Windows.Visibility.Visible;
                GoBackButtonVisibility = System.Windows.Visibility.Collapsed;
                TemplateEditVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                HomeButtonVisibility = System.Windows.Visibility.Collapsed;
                GoBackButtonVisibility = System.Windows.Visibility.Collapsed;
                TemplateEditVisibility = System.Windows.Visibility.Collapsed;
            }
            // Selection is reset on every call, even when the buttons are hidden.
            IsNavGroupButtonSelected = true;
            IsNavProtocolButtonSelected = false;
            IsNavReviewRunButtonSelected = false;
        }

        private void OnShowHomeUpdate(bool showHome)
        {
            if (showHome)
            {
                HomeButtonVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                HomeButtonVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handler for UpdateBeginRuntime: shows the runtime help button while a run is starting
        /// and collapses it otherwise.
        /// </summary>
        private void OnStartingRuntime(bool isStarting)
        {
            if (isStarting)
            {
                RTHelpButtonVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                RTHelpButtonVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        [Import]
        private XFE.Infrastructure.Interfaces.Services.IXFEServiceProxy InstrumentController { get; set; }

        public string Title
        {
            get
            {
                // GetEntryAssembly can return null when no managed entry point started the
                // process; the calling assembly is used as the fallback.
                var fvi = FileVersionInfo.GetVersionInfo((Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly()).Location);
                return Resources.ShellViewModel_Title_XF_e__ + string.Format("{0}.{1}.{2}",fvi.FileMajorPart, fvi.FileMinorPart, fvi.FileBuildPart);
            }
        }

        private string _statusString;

        public string StatusString
        {
            get
            {
                return _statusString;
            }

            set
            {
                _statusString = value;
                RaisePropertyChanged(() => StatusString);
            }
        }

        #endregion
        #region Steps ObservableCollection

        private int _totalSteps;

        private ObservableCollection<StepIndicator> _steps;

        public ObservableCollection<StepIndicator> Steps
        {
            get
            {
                return this._steps;
            }
        }

        #endregion
        #region Event Aggregator
   
        /// <summary>
        /// Resolved lazily from ServiceLocator on first use and then cached, so the locator must be
        /// set up before InitializeEvents runs.
        /// </summary>
        private IEventAggregator _eventAggregator;

        protected IEventAggregator EventAggregator
        {
            get
            {
                return (this._eventAggregator ?? (this._eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>()));
            }
        }


        #endregion

        #region Models messages
        [Import]
        public MessagesViewModel MessagesViewModel { get; set; }
        #endregion

        #region Models ProbeCleaningViewModel

        [Import]
        public ProbesCleaningViewModel ProbesCleaningViewModel { get; set; }

        #endregion

        #region Models HomeViewModel

        [Import]
        private HomeViewModel homeViewModel { get; set; }

        #endregion
        #region Models File Manager

        [Import]
        private IXfeFileManager FileManager { get; set; }

        #endregion
        #region Models PostrunViewModel

        [Import]
        protected PostRunViewModel PostRunView { get; set; }

        #endregion
        #region Models DriveListener
        [Import]
        public IXfeDriveListener DriveListener { get; set; }
        #endregion

        #region Clock
        private string _time;

        /// <summary>
        /// Written from the timer thread each second; the equality guard means a change
        /// notification is raised only when the formatted text differs, which is once a minute with
        /// either pattern.
        /// </summary>
        public string Time
        {
            get { return _time; }
            set
            {
                if (_time == value)
                    return;
                _time = value;
                RaisePropertyChanged(() => Time);
            }
        }

        private string _date;

        public string Date
        {
            get { return _date; }
            set
            {
                if (_date == value)
                    return;
                _date = value;
                RaisePropertyChanged(() => Date);
            }
        }
        #endregion
        #region instrument status
        private SystemStatusChangeEventType _systemStatus;

        /// <summary>
        /// Unchanged values return early, so App and SystemStatusString are only touched on a real
        /// change.
        /// </summary>
        public SystemStatusChangeEventType SystemStatus
        {
            get
            {
                return _systemStatus;
            }
            set
            {
                if (_systemStatus == value)
                    return;
                _systemStatus = value;

                //Hack to get status available outside of this view model
                App app = (App)App.Current;
                // Copies the status onto the application object so code without a reference to
                // this view model can read it.
                app.SystemStatus = value;

                RaisePropertyChanged(() => SystemStatus);
                // The display text is the enum member's name, which replaces the initial "Offline"
                // text on the first real change.
                SystemStatusString = SystemStatus.ToString();
            }
        }

        /// <summary>
        /// Handler for SystemStatusChangeEvent. SystemUp clears the serial number;
        /// InstrumentConnected, Offline and PoweringUp take the serial number from the event Id;
        /// Starting and Tuning keep the existing one. Any other status value is ignored.
        /// </summary>
        private void OnSystemStatusChangeEvent(SystemStatusChange obj)
        {
            try
            {
                switch (obj.Status)
                {
                    case SystemStatusChangeEventType.SystemUp:
                        SystemStatus = obj.Status;
                        SerialNumber = string.Empty;
                        break;
                    case SystemStatusChangeEventType.InstrumentConnected:
                        SystemStatus = obj.Status;
                        SerialNumber = obj.Id;
                        break;
                    case SystemStatusChangeEventType.Starting:
                        SystemStatus = obj.Status;
                        break;
                    case SystemStatusChangeEventType.Tuning:
                        SystemStatus = obj.Status;
                        break;
                    case SystemStatusChangeEventType.Offline:
                        SystemStatus = obj.Status;
                        SerialNumber = obj.Id;
                        break;
                    // PoweringUp is shown as InstrumentConnected, so the UI never displays a
                    // separate powering-up state.
                    case SystemStatusChangeEventType.PoweringUp:
                        SystemStatus = SystemStatusChangeEventType.InstrumentConnected;
                        SerialNumber = obj.Id;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        private string _systemStatusString = "Offline";

        public string SystemStatusString
        {
            get { return _systemStatusString; }
            set
            {
                _systemStatusString = value;
                RaisePropertyChanged(() => SystemStatusString);
            }
        }
        #endregion

        #region Nav Bar Controls
        /// <summary>
        /// All navigation buttons start collapsed until an event or command shows them.
        /// </summary>
        private Visibility _homeButtonVisibility = Visibility.Collapsed;
        private Visibility _goBackButtonVisibility = Visibility.Collapsed;
        private Visibility _rTHelpButtonVisibility = Visibility.Collapsed;
        private Visibility _templateEditVisibility = Visibility.Collapsed;

        public Visibility HomeButtonVisibility
        {
            get { return _homeButtonVisibility; }
            set
            {
                _homeButtonVisibility = value;
                RaisePropertyChanged(() => HomeButtonVisibility);
            }
        }
        public Visibility GoBackButtonVisibility
        {
            get { return _goBackButtonVisibility; }
            set
            {
                _goBackButtonVisibility = value;
                RaisePropertyChanged(() => GoBackButtonVisibility);
            }
        }
        public Visibility RTHelpButtonVisibility
        {
            get { return _rTHelpButtonVisibility; }
            set
            {
                _rTHelpButtonVisibility = value;
                RaisePropertyChanged(() => RTHelpButtonVisibility);
            }
        }
        public Visibility TemplateEditVisibility
        {
            get { return _templateEditVisibility; }
            set
            {
                _templateEditVisibility = value;
                RaisePropertyChanged(() => TemplateEditVisibility);
            }
        }
        private bool _isNavGroupButtonSelected = false;
        private bool _isNavProtocolButtonSelected = false;
        private bool _isNavReviewRunButtonSelected = false;

        public bool IsNavGroupButtonSelected
        {
            get { return _isNavGroupButtonSelected; }
            set
            {
                _isNavGroupButtonSelected = value;
                RaisePropertyChanged(() => IsNavGroupButtonSelected);
            }
        }
        public bool IsNavProtocolButtonSelected
        {
            get { return _isNavProtocolButtonSelected; }
            set
            {
                _isNavProtocolButtonSelected = value;
                RaisePropertyChanged(() => IsNavProtocolButtonSelected);
            }
        }
        public bool IsNavReviewRunButtonSelected
        {
            get { return _isNavReviewRunButtonSelected; }
            set
            {
                _isNavReviewRunButtonSelected = value;
                RaisePropertyChanged(() => IsNavReviewRunButtonSelected);
            }
        }

        #endregion
        #region Temperature

        /// <summary>
        /// Target and tolerance come from configuration in Initialize and are re-read when
        /// TrayTemperatureSettingsChangeEvent fires.
        /// </summary>
        private double _targetTemp;
        private double _tempTolerance;
        private string _currentTemperature;
        private string _currentTemperatureDecimalPart;
        private bool _isCold;
        private bool _isHot;

        public string CurrentTemperature
        {
            get { return _currentTemperature; }
            set
            {
                _currentTemperature = value;
                RaisePropertyChanged(() => CurrentTemperature);
            }
        }

        /// <summary>
        /// Holds the fractional part of the reading, including its leading "." and trailing symbol,
        /// so a view can style it apart from the whole-number part.
        /// </summary>
        public string CurrentTemperatureDecimalPart
        {
            get { return _currentTemperatureDecimalPart; }
            set
            {
                if (value != _currentTemperatureDecimalPart)
                {
                    _currentTemperatureDecimalPart = value;
                    RaisePropertyChanged(() => CurrentTemperatureDecimalPart);
                }
            }
        }

        public bool IsCold
        {
            get { return _isCold; }
            set
            {
                if (_isCold != value)
                {
                    _isCold = value;
                    RaisePropertyChanged(() => IsCold);
                }
            }
        }

        public bool IsHot
        {
            get { return _isHot; }
            set
            {
                if (_isHot != value)
                {
                    _isHot = value;
                    RaisePropertyChanged(() => IsHot);
                }
            }
        }

        /// <summary>
        /// Handler for UpdateDateTimeFormatEvent; the next OnTick uses the new pattern.
        /// </summary>
        private void OnUpdateDateTimeFormatEvent(bool use24HourFormat)
        {
            this._use24HourTimeFormat = use24HourFormat;
        }
        #endregion

        #region instrument information
        private string _serialNumber;

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                if (this._serialNumber == value)
                    return;
                this._serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }
        #endregion
        #region Show/Hide Steps
        private bool _showSteps;

        public bool ShowSteps
        {
            get { return _showSteps; }
            set
            {
                if (this._showSteps == value)
                {
                    return;
                }
                this._showSteps = value;
                RaisePropertyChanged(() => ShowSteps);
            }
        }
        #endregion

        /// <summary>
        /// Runs once imports are satisfied. It loads the temperature and clock settings, subscribes
        /// to events, starts services, chooses the first view and schedules recovery of abandoned
        /// run files. Any exception is shown to the user, and the steps after it are skipped.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                // Read before InitializeEvents, so the first temperature event already has a
                // target and tolerance to compare against.
                _targetTemp = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperature);
                _tempTolerance = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperatureDrift);
                _use24HourTimeFormat = ConfigurationService.Get<bool>(ConfigurationSetting.Format24HourClock);

                // Subscriptions come before any view is set, so events raised while the first view
                // activates already reach this view model.
                InitializeEvents();

                // Both services are started with null-conditional calls, so a missing import is
                // skipped instead of throwing.
                StartService();

                // Element 0 is the program path, so a file passed on the command line is element
                // 1.
                var commands = Environment.GetCommandLineArgs();
                // Opens a results file only when the first argument has an extension and the
                // second ends exactly in ".asyr". The comparison is case-sensitive, so "run.ASYR"
                // falls through to the normal startup path.
                if (commands.Length > 1 && Path.HasExtension(commands[0]) && Path.GetExtension(commands[1]) == ".asyr")
                {
                    // The file is opened read/write. If Open returns null, no view is assigned in
                    // this branch.
                    var assay = FileManager.Open(commands[1], FileAccess.ReadWrite, false);
                    if (assay != null)
                    {
                        PostRunView.SetAssay(assay, this);
                        CurrentView = PostRunView;
                    }
                }
                else
                {
                    // With the ConfigurationSettings option on, startup goes through the welcome
                    // view and may first run the backup script; otherwise it goes straight to
                    // home.
                    if (ConfigurationService.Get<bool>(ConfigurationSetting.ConfigurationSettings) == true)
                    {
                        // The script runs only when the backup directory has no
                        // InstrumentConfiguration.xml, and only if xfbackup.bat sits next to the
                        // executing assembly.
                        if (!File.Exists(XfeSettings.BackupDataDirectory + "InstrumentConfiguration.xml"))
                        {
                            String appdir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                            String batpath = appdir + "\\xfbackup.bat";
                            if (File.Exists(batpath))
                            {
                                TraceHelper.WriteInfo("Running batch file");
                                // Started hidden with the "-n" argument; WaitForExit blocks this
                                // thread until the script finishes, so the welcome view appears
                                // only afterwards.
                                Process varProcess = new Process() { StartInfo = { FileName = batpath, Arguments = "-n", WindowStyle = ProcessWindowStyle.Hidden } };
                                varProcess.Start();
                                varProcess.WaitForExit();
                            }
                        }
                        CurrentView = _welcomeViewModel;

                    }
                    else
                    {
                        CurrentView = HomeViewModel;
                    }
                }
                // Queued at SystemIdle so the recovery dialogs appear only after the dispatcher
                // has finished higher-priority work such as showing the first view.
                App.Current.Dispatcher.BeginInvoke((System.Action)(() => RecoverFiles()), DispatcherPriority.SystemIdle);
                
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Asks the file manager for abandoned run files. If any are found, it tells the user and
        /// then tries to recover them, showing a second dialog when recovery reports failure.
        /// Nothing is shown when FileManager is null or no files are found.
        /// </summary>
        private void RecoverFiles()
        {
            List<string> files;
            if (FileManager != null && FileManager.CheckForAbandonedRunFiles(out files))
            {
                DialogService.Show(GetUIString("AbandonedFiles"), GetUIString("AbandonedFilesDiscovered"), MessageBoxButton.OK, MessageBoxImage.None);
                if (!FileManager.RecoverRunfiles(files, true))
                {
                    DialogService.Show(GetUIString("AbandonedFiles"), GetUIString("AbandonedFilesError"), MessageBoxButton.OK, MessageBoxImage.None);
                }
            }
        }


        /// <summary>
        /// Called from Initialize. Each call to Prism's Subscribe adds another subscription, so
        /// calling this again would deliver each event more than once.
        /// </summary>
        protected void InitializeEvents()
        {
            EventAggregator.GetEvent<SetCurrentViewEvent>().Subscribe(OnCurrentViewEvent);
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChangeEvent);
            EventAggregator.GetEvent<UpdateCommandsEvent>().Subscribe(OnUpdateCommandsEvent);
            EventAggregator.GetEvent<UpdateDateTimeFormatEvent>().Subscribe(OnUpdateDateTimeFormatEvent);
            EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Subscribe(OnTemplateEditNavUpdate);
            EventAggregator.GetEvent<UpdateShowHomeNavigation>().Subscribe(OnShowHomeUpdate);
            EventAggregator.GetEvent<UpdateBeginRuntime>().Subscribe(OnStartingRuntime);

            // Temperature readings arrive as a double. Each one is rounded, split into a whole
            // part and a decimal part for display, and compared with the target band.
            var tempChangeEvent = EventAggregator.GetEvent<TemperatureChangeEvent_BG>();
            if (tempChangeEvent != null)
            {
                tempChangeEvent.Subscribe(obj =>
                    {
                        // Rounded to one decimal before both display and comparison, so 37.46 is
                        // handled as 37.5.
                        double temp = Math.Round(obj, 1);
                        // Readings below 1.0 are only logged; they still go on to update the
                        // display and the hot/cold flags.
                        if (temp < 1.0)
                        {
                            TraceHelper.WriteInfo("RECEIVED A BAD TEMPERATURE IN EVENT " + temp);
                        }

                        // N1 formats with the current culture, so splitting on that culture's
                        // decimal separator gives two parts. For example, 37.5 gives "37.5", then
                        // "37" and "5"; in a comma-decimal culture it gives "37,5", then the same
                        // two parts.
                        string[] splitTemp = temp.ToString("N1").Split(new[] { System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator }, StringSplitOptions.None);

                        CurrentTemperature = splitTemp[0];
                        // The decimal part is always prefixed with ".", whatever the culture's
                        // separator, and followed by the character with code 0xB0.
                        CurrentTemperatureDecimalPart = string.Format(".{0}{1}", splitTemp[1], (char)0xB0);

                        // Both tests are strict. With target 4.0 and tolerance 1.0, 5.2 is hot,
                        // 2.9 is cold, and 5.0 or 3.0 is neither.
                        IsHot = temp - _targetTemp > _tempTolerance;
                        IsCold = (_targetTemp - temp) > _tempTolerance;
                    });
            }

            // The event payload is ignored; the handler re-reads both values from configuration so
            // the next reading uses them.
            EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Subscribe(d =>
                {
                    _targetTemp = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperature);
                    _tempTolerance = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperatureDrift);
                });
        }

        #region commands

        /// <summary>
        /// Handler for UpdateCommandsEvent: makes the bound next, previous, help and cancel buttons
        /// re-query CanExecute, which forwards to the current view. The payload is not used.
        /// </summary>
        private void OnUpdateCommandsEvent(bool obj)
        {
            try
            {
                NextWindowCommand.OnCanExecuteChanged();
                PreviousWindowCommand.OnCanExecuteChanged();
                ShowHelpCommand.OnCanExecuteChanged();
                CancelCommand.OnCanExecuteChanged();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// This and the following overrides forward each shell command to the current view and fall
        /// back to the base behaviour only while no view is set.
        /// </summary>
        public override bool CanShowHelp(object arg)
        {
            return CurrentView == null ? base.CanShowHelp(arg) : CurrentView.CanShowHelp(arg);
        }

        public override void ExecuteShowHelp(object arg)
        {
            if (CurrentView == null)
            {
                base.ExecuteShowHelp(arg);
            }
            else
            {
                CurrentView.ExecuteShowHelp(arg);
            }
        }

        public override bool CanNextWindow(object arg)
        {
            return CurrentView == null ? base.CanNextWindow(arg) : CurrentView.CanNextWindow(arg);
        }

        public override void ExecuteNextWindow(object arg)
        {
            if (CurrentView == null)
            {
                base.ExecuteNextWindow(arg);
            }
            else
            {
                CurrentView.ExecuteNextWindow(arg);
            }
        }

        public override bool CanPreviousWindow(object arg)
        {
            return CurrentView == null ? base.CanPreviousWindow(arg) : CurrentView.CanPreviousWindow(arg);
        }

        public override void ExecutePreviousWindow(object arg)
        {
            if (CurrentView == null)
            {
                base.ExecutePreviousWindow(arg);
            }
            else
            {
                CurrentView.ExecutePreviousWindow(arg);
            }
        }

        public override bool CanCancel(object arg)
        {
            return CurrentView == null ? base.CanCancel(arg) : CurrentView.CanCancel(arg);
        }

        public override void ExecuteCancel(object arg)
        {
            if (CurrentView == null)
            {
                base.ExecuteCancel(arg);
            }
            else
            {
                CurrentView.ExecuteCancel(arg);
            }
        }

        #endregion
        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread, and relies on the property change
        /// mechanism to reach bindings from there.
        /// </summary>
        private void OnTick(object obj)
        {
            if (_use24HourTimeFormat)
            {
                this.Time = DateTime.Now.ToString(this._24HourFormatString);
            }
            else
            {
                this.Time = DateTime.Now.ToString(this._12HourFormatString);
            }
            // Uses the current culture's short date pattern; the setter's guard limits
            // notifications to once a day.
            this.Date = DateTime.Today.ToShortDateString();
        }

        /// <summary>
        /// Handler for SetCurrentViewEvent. Item1 is stored as the navigating-back flag and Item2
        /// becomes the current view. A null payload clears the flag and falls back to the home
        /// view. A non-null payload with a null Item2 throws inside the setter; that exception is
        /// logged by the catch here.
        /// </summary>
        private void OnCurrentViewEvent(Tuple<bool, TalnoZaViewModelBase> obj)
        {
            try
            {
                this._navigatingBack = obj != null && obj.Item1;

                CurrentView = obj != null ? obj.Item2 : HomeViewModel;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Disposes the instrument controller. Errors are passed to the exception helper instead of
        /// being thrown to the caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (InstrumentController != null)
                {
                    InstrumentController.Dispose();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Starts the instrument controller and then the update service. Either call is skipped if
        /// its import is null.
        /// </summary>
        private void StartService()
        {
            this.InstrumentController?.Start();

            this.UpdateService?.Start();
        }

        #region Nav Bar Controls

        #region below Nav Bar
        [Import]
        private AlreTorGoHomeViewModel AlreTorGoHomeViewModel { get; set; }
        #endregion

        #region Go Home Button

        public RelayCommand GoHomeCommand { get; private set; }

        /// <summary>
        /// Enabled only when SecurityService exists and allows "GoHome". If the security check
        /// throws, the exception is handled and the button stays disabled; the other Can methods
        /// below follow the same pattern with their own action names.
        /// </summary>
        public bool CanGoHome(object arg)
        {
            bool canGoHome = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("GoHome"))
                {
                    canGoHome = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canGoHome;
        }

        /// <summary>
        /// Leaves the current view for the go-home screen, remembering it so Go Back can return.
        /// Nothing happens unless the view allows going home and CanExit agrees.
        /// </summary>
        public void ExecuteGoHome(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("Execute GoHome");
                // CanGoHome is checked first, so CanExit is only asked of views that allow going
                // home.
                if (CurrentView.CanGoHome && CurrentView.CanExit())
                {
                    LastViewModel = CurrentView;
                    // Assay is read through CurrentView, so it must be taken here, before
                    // SetCurrentView replaces the view; afterwards it would come from the go-home
                    // screen.
                    AlreTorGoHomeViewModel.SetAssay(this.Assay, this);
                    SetCurrentView(AlreTorGoHomeViewModel, false);
                    HomeButtonVisibility = Visibility.Collapsed;
                    // Swaps the buttons so the user can only go back from the go-home screen;
                    // ExecuteGoBack reverses this.
                    GoBackButtonVisibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion
        #region HomeViewModel

        [Import]
        private HomeViewModel HomeViewModel { get; set; }

        #endregion
        #region GoBack Button

        public RelayCommand GoBackCommand { get; private set; }

        public bool CanGoBack(object arg)
        {
            bool canGoBack = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("GoBack"))
                {
                    canGoBack = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canGoBack;
        }

        /// <summary>
        /// Returns to the view stored in LastViewModel and gives it the assay of the view being
        /// left. The template view is shown without SetAssay. An unrecognised or null LastViewModel
        /// falls back to the group view.
        /// </summary>
        public void ExecuteGoBack(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("Execute GoBack");
                GoBackButtonVisibility = Visibility.Collapsed;
                HomeButtonVisibility = Visibility.Visible;
                // Views are matched by reference, which works because each is a single imported
                // instance.
                if (LastViewModel == TemplateViewModel)
                {
                    SetCurrentView(TemplateViewModel, false);
                }
                else
                {
                    if (LastViewModel == GroupViewViewModel)
                    {
                        GroupViewViewModel.SetAssay(this.Assay, this);
                        SetCurrentView(GroupViewViewModel, false);
                    }
                    else
                    {
                        if (LastViewModel == ProtocolViewModel)
                        {
                            ProtocolViewModel.SetAssay(this.Assay, this);
                            SetCurrentView(ProtocolViewModel, false);
                        }
                        else
                        {
                            if (LastViewModel == SummaryViewModel)
                            {
                                SummaryViewModel.SetAssay(this.Assay, this);
                                SetCurrentView(SummaryViewModel, false);
                            }
                            else
                            {
                                if (LastViewModel == MainCheckViewModel)
                                {
                                    MainCheckViewModel.SetAssay(this.Assay, this);
                                    SetCurrentView(MainCheckViewModel, false);
                                }
                                else
                                {
                                    if (LastViewModel == HomeViewModel)
                                    {
                                        HomeViewModel.SetAssay(this.Assay, this);
                                        SetCurrentView(HomeViewModel, false);
                                    }
                                    else
                                    {
                                        if (LastViewModel == HelpViewModel)
                                        {
                                            HelpViewModel.SetAssay(this.Assay, this);
                                            SetCurrentView(HelpViewModel, false);
                                        }
                                        else
                                        {
                                            if (LastViewModel == SettingsViewModel)
                                            {
                                                SettingsViewModel.SetAssay(this.Assay, this);
                                                SetCurrentView(SettingsViewModel, false);
                                            }
                                            else
                                            {
                                                if (LastViewModel == PostRunView)
                                                {
                                                    PostRunView.SetAssay(this.Assay, this);
                                                    SetCurrentView(PostRunView, false);
                                                }
                                                else
                                                {
                                                    //Default to go back to the GroupView
                                                    GroupViewViewModel.SetAssay(Assay, this);
                                                    SetCurrentView(GroupViewViewModel, false);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion
        #region PlateEdit Button

        [Import]
        private TemplateViewModel TemplateViewModel { get; set; }

        public RelayCommand PlateEditCommand { get; private set; }

        /// <summary>
        /// Backing field for ServiceProxy; the edit commands read it directly, so it must have been
        /// set by import or by an earlier read of ServiceProxy.
        /// </summary>
        IXFEServiceProxy _serviceProxy;

        public bool CanPlateEdit(object arg)
        {
            bool canPlateEdit = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("PlateEdit"))
                {
                    canPlateEdit = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canPlateEdit;
        }

        /// <summary>
        /// Switches to the group view with the current assay, but only when the instrument proxy
        /// reports valid EO firmware; otherwise the click does nothing. Protocol and review editing
        /// below follow the same pattern.
        /// </summary>
        public void ExecutePlateEdit(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("Execute PlateEdit");
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    GroupViewViewModel.SetAssay(Assay, this);
                    SetCurrentView(GroupViewViewModel, false);
                    // Called after the switch so that, when the user leaves the go-home screen
                    // through an edit button, Back is hidden and Home is shown again.
                    CheckReturnState();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }
        #endregion
        #region ProtocolEdit Button
        [Import]
        private GroupViewViewModel GroupViewViewModel { get; set; }

        [Import]
        private ProtocolViewModel ProtocolViewModel { get; set; }

        public RelayCommand ProtocolEditCommand { get; private set; }

        public bool CanProtocolEdit(object arg)
        {
            bool canProtocolEdit = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("ProtocolEdit"))
                {
                    canProtocolEdit = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canProtocolEdit;
        }

        public void ExecuteProtocolEdit(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("Execute ProtocolEdit");
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    this.ProtocolViewModel.SetAssay(this.Assay, this);
                    SetCurrentView(ProtocolViewModel, false);
                    CheckReturnState();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion
        #region ReviewEdit Button

        [Import]
        private SummaryViewModel SummaryViewModel { get; set; }

        public RelayCommand ReviewEditCommand { get; private set; }

        public bool CanReviewEdit(object arg)
        {
            bool canReviewEdit = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("ReviewEdit"))
                {
                    canReviewEdit = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canReviewEdit;
        }

        public void ExecuteReviewEdit(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("Execute ReviewEdit");
                if (_serviceProxy.IsEOFirmwareValid)
                {
                    this.SummaryViewModel.SetAssay(this.Assay, this);
                    SetCurrentView(SummaryViewModel, false);
                    CheckReturnState();

                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }
        #endregion
        #region Check return state

        /// <summary>
        /// Restores the normal button layout only when the go-home screen's Back button is showing;
        /// otherwise the buttons are left as they are.
        /// </summary>
        private void CheckReturnState()
        {
            if (GoBackButtonVisibility == Visibility.Visible)
            {
                GoBackButtonVisibility = Visibility.Collapsed;
                HomeButtonVisibility = Visibility.Visible;
            }
        }
        #endregion

        #region Close remote monitoring

        public RelayCommand CloseRemoteMonitoringCommand { get; private set; }

        public bool CanCloseRemoteMonitoring(object arg)
        {
            bool canCloseRemoteMonitoring = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("CloseRemoteMonitoring"))
                {
                    canCloseRemoteMonitoring = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return canCloseRemoteMonitoring;
        }

        /// <summary>
        /// Closes the remote monitoring session if the service can be resolved. ServiceLocator's
        /// GetInstance throws when nothing is registered, and that exception is shown to the user
        /// by the catch.
        /// </summary>
        public void ExecuteCloseRemoteMonitoring(object arg)
        {
            try
            {
                var rmService = ServiceLocator.Current.GetInstance<XFE.Infrastructure.Interfaces.Services.IRemoteMonitoringService>();
                if (rmService != null)
                {
                    rmService.CloseSession();
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion
        #region toggle Keyboard
        public RelayCommand ToggleKeyBoardCommand { get; private set; }

        /// <summary>
        /// Toggles the main window's mouse cursor between hidden and unset; unset lets the window
        /// fall back to the default cursor.
        /// </summary>
        private void ExecuteToggleKeyBoard(object arg)
        {
            if (App.Current.MainWindow.Cursor == System.Windows.Input.Cursors.None)
            {
                App.Current.MainWindow.Cursor = null;
            }
            else
            {
                App.Current.MainWindow.Cursor = System.Windows.Input.Cursors.None;
            }
        }
        #endregion

        #region track memory usage
        public RelayCommand MemoryTrackCommand { get; private set; }

        /// <summary>
        /// Writes a process and memory listing from the external tool at the fixed path to the
        /// trace log. It does nothing when the tool is absent, and any failure is swallowed without
        /// a message.
        /// </summary>
        void ExecuteMemoryTrack(object arg)
        {
            try
            {
                if (File.Exists("C:\\PsList.exe"))
                {
                    using (Process p = Process.Start(new ProcessStartInfo()
                        {
                            FileName = "C:\\PsList.exe",
                            WindowStyle = ProcessWindowStyle.Hidden,
                            CreateNoWindow = true,
                            UseShellExecute = false,
                            RedirectStandardOutput = true,
                            Arguments = "-d -m -x"
                        }))
                    {
                        // Output is read to the end before waiting, so the tool cannot block on a
                        // full output pipe while this thread waits for it to exit.
                        string output = p.StandardOutput.ReadToEnd();
                        p.WaitForExit(4000);
                        int exitCode = p.ExitCode;

                        // Each entry is stamped with the local time at logging, followed by the
                        // tool's full output on new lines.
                        TraceHelper.WriteInfo($"Processes list at {DateTime.Now} {Environment.NewLine}{output}");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Tracks Main Check
        [Import]
        private MainCheckViewModel MainCheckViewModel { get; set; }
        #endregion

        [Import]
        private SettingsViewModel SettingsViewModel { get; set; }
        
        [Import]
        private HelpViewModel HelpViewModel { get; set; }
        #region Service
        [Import]
        protected IXfeService NotificationService { get; set; }

        /// <summary>
        /// Filled by import through the setter; if it is read before the import is set, the getter
        /// resolves and caches the proxy from ServiceLocator.
        /// </summary>
        [Import]
        protected IXFEServiceProxy ServiceProxy
        {
            get
            {
                return (this._serviceProxy ?? (this._serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>()));
            }
            set
            {
                this._serviceProxy = value;
            }
        }
        #endregion

        [Import]
        private IXfeUpdateService UpdateService { get; set; }


        #endregion
    }
}
