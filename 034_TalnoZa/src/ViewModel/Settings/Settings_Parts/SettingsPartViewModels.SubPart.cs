/*
 * Provides two view models for a system settings screen. MainSettingsSubPartsViewModel is a menu
 * whose commands switch the parent SystemSettingsPartViewModel to a numbered tab.
 * NetworkDirectorySettingsSubPartViewModel edits a network share's path, domain, user name and
 * password and loads them from ConfigurationService in Initialize. It writes them only through
 * Save, which runs after validation: SaveChanges calls ExecuteValidateNetworkShare, and that
 * method either saves directly when the share is turned off or runs a BackgroundWorker access test
 * whose completion handler saves or warns. While Connected is true, a 30-second timer rechecks
 * access, and on failure it turns the share off and goes through SaveChanges again.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Security;
using System.Timers;
using System.Windows;
using Telerik.Windows.Controls;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain;
using Microsoft.Practices.Prism.Commands;
using XFE.Infrastructure;
using System.Windows.Threading;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Diagnostics;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Menu of the system settings screen. Each Display command moves the parent to a fixed tab
    /// index, and the sub-pages return here through tab 0. Parent is expected to be a
    /// SystemSettingsPartViewModel, because every command casts it with as before setting
    /// SelectedTabIndex.
    /// </summary>
    [Export(typeof(MainSettingsSubPartsViewModel))]
    public class MainSettingsSubPartsViewModel : IXFpSystemSettingsSubPart
    {
        #region Contructors

        /// <summary>
        /// Every command pairs an Execute method with a Can method that returns true, so all menu
        /// entries stay enabled regardless of state.
        /// </summary>
        public MainSettingsSubPartsViewModel()
        {
            DisplayEnvironmentalSettings = new RelayCommand(ExecuteDisplayEnvironmentalSettings, CanDisplayEnvironmentalSettings);
            DisplayAutoNamingSettings = new RelayCommand(ExecuteDisplayAutoNamingSettings, CanDisplayAutoNamingSettings);
            DisplayWiredNetworkSettings = new RelayCommand(ExecuteDisplayWiredNetworkSettings, CanDisplayWiredNetworkSettings);
            DisplayWirelessNetworkSettings = new RelayCommand(ExecuteDisplayWirelessNetworkSettings, CanDisplayWirelessNetworkSettings);
            DisplayNetworkDirectorySettings = new RelayCommand(ExecuteDisplayNetworkDirectorySettings, CanDisplayNetworkDirectorySettings);
            DisplayEmailSettings = new RelayCommand(ExecuteDisplayEmailSettings, CanDisplayEmailSettings);
            DisplayDateTimeSettings = new RelayCommand(ExecuteDisplayDateTimeSettings, CanDisplayDateTimeSettings);
            DisplayCalculationSettings = new RelayCommand(ExecuteDisplayCalculationSettings, CanDisplayCalculationSettings);
            DisplayAdminSettings = new RelayCommand(ExecuteDisplayAdminSettings, CanDisplayAdminSettings);
        }

        #endregion

        #region IXFpSystemSettingsSubPart Members

        /// <summary>
        /// Assigned by the owning settings part. While it is null, every Display command returns
        /// without doing anything.
        /// </summary>
        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Header
        {
            get { return "System Settings"; }
        }

        /// <summary>
        /// The menu holds no editable state, so leaving it never needs confirmation.
        /// </summary>
        public bool CanExit()
        {
            return true;
        }

        #endregion

        #region Commands

        private IXFpSettingsPart _parent;

        public RelayCommand DisplayEnvironmentalSettings { get; private set; }
        /// <summary>
        /// Selects tab 1. Tab 0 is the menu itself, which is the tab GoBackToMain in the network
        /// page selects.
        /// </summary>
        protected virtual void ExecuteDisplayEnvironmentalSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 1;
        }
        private bool CanDisplayEnvironmentalSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayAutoNamingSettings { get; private set; }
        protected virtual void ExecuteDisplayAutoNamingSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 2;
        }
        private bool CanDisplayAutoNamingSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayWiredNetworkSettings { get; private set; }
        protected virtual void ExecuteDisplayWiredNetworkSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 3;
        }
        private bool CanDisplayWiredNetworkSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayWirelessNetworkSettings { get; private set; }
        protected virtual void ExecuteDisplayWirelessNetworkSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 4;
        }
        private bool CanDisplayWirelessNetworkSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayNetworkDirectorySettings { get; private set; }
        protected virtual void ExecuteDisplayNetworkDirectorySettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 5;
        }
        private bool CanDisplayNetworkDirectorySettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayEmailSettings { get; private set; }
        protected virtual void ExecuteDisplayEmailSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 6;
        }
        private bool CanDisplayEmailSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayDateTimeSettings { get; private set; }
        protected virtual void ExecuteDisplayDateTimeSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 7;
        }
        private bool CanDisplayDateTimeSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayCalculationSettings { get; private set; }
        protected virtual void ExecuteDisplayCalculationSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 8;
        }
        private bool CanDisplayCalculationSettings(object arg)
        {
            return true;
        }

        public RelayCommand DisplayAdminSettings { get; private set; }
        protected virtual void ExecuteDisplayAdminSettings(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 8;
        }
        private bool CanDisplayAdminSettings(object arg)
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Network share settings page. Edits are held in memory and marked dirty. Apply validates them
    /// by testing access on a background worker, then stores them and maps the share to drive Z:. A
    /// periodic timer keeps rechecking access while connected.
    /// </summary>
    [Export(typeof(NetworkDirectorySettingsSubPartViewModel))]
    public class NetworkDirectorySettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        #region Constructors

        /// <summary>
        /// The 30000 ms interval gives one access check every 30 seconds. The timer is created
        /// stopped and with no handler, and it starts only when Connected changes to true. Setting
        /// Connected to false here changes nothing, because _connected is already false and the
        /// setter returns early.
        /// </summary>
        public NetworkDirectorySettingsSubPartViewModel()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            ApplySettings = new RelayCommand(ExecuteApplySettings, CanApplySettings);
            ResetSettings = new RelayCommand(ExecuteResetSettings, CanResetSettings);
            ValidateNetworkShareCommand = new RelayCommand(ExecuteValidateNetworkShare, CanValidateNetworkShare);
            _timer = new Timer(30000);
            Connected = false;
        }
        /// <summary>
        /// Handlers are attached just before each run and detached in the completion handler, so
        /// every test run has exactly one subscription and handlers do not pile up across runs.
        /// </summary>
        void TestSubscribeEvent()
        {
            _testNetwrokShareSettingsWorker.DoWork += _testNetwrokShareSettingsWorker_DoWork;
            _testNetwrokShareSettingsWorker.RunWorkerCompleted += _testNetwrokShareSettingsWorker_RunWorkerCompleted;
        }

        void TestUnSubscribeEvent()
        {
            _testNetwrokShareSettingsWorker.DoWork -= _testNetwrokShareSettingsWorker_DoWork;
            _testNetwrokShareSettingsWorker.RunWorkerCompleted -= _testNetwrokShareSettingsWorker_RunWorkerCompleted;
        }
        /// <summary>
        /// Ends a validation run. It clears the busy flag first. If the test did not pass, it
        /// warns; when _CancelOnBadSave was set by CanExit, it also reverts the edits through
        /// CancelChanges, and then the flag is cleared. A passing test goes on to Save, which
        /// stores the settings and mounts the drive.
        /// </summary>
        private void _testNetwrokShareSettingsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsSending = false;
            if (IsTestSuccess != TestSettingsStatus.Pass)
            {
                DialogService.ShowWarning("Error", string.Format("Error while accessing network share."), "Ok");
                if (_CancelOnBadSave)
                {
                    CancelChanges();
                }
                _CancelOnBadSave = false;

            }
            else
            {
                Save();
            }
            TestUnSubscribeEvent();

        }
        /// <summary>
        /// Runs on the worker's background thread. CheckAccess returning 0 counts as Pass and any
        /// other value as Fail, and the result also drives Connected, which starts or stops the
        /// polling timer. If an exception is thrown, the share is turned off and the result is
        /// Fail, while Connected keeps its old value.
        /// </summary>
        private void _testNetwrokShareSettingsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            IsSending = true;
            try
            {
                IsTestSuccess = _xfeDriveManager.CheckAccess(NetworkSharepath, NetworkShareUserName, NetworkShareDomainName, NetworkShareUserPassword) == 0 ? TestSettingsStatus.Pass : TestSettingsStatus.Fail;
                if (IsTestSuccess == TestSettingsStatus.Fail)
                {
                    Connected = false;
                }
                else
                {
                    Connected = true;
                }

            }
            catch (Exception)
            {
                IsEnabled = false;
                IsTestSuccess = TestSettingsStatus.Fail;
            }
        }
        #endregion

        #region IXfeSystemSettings Part

        /// <summary>
        /// Set by CanExit when the user leaves with unsaved edits. It makes a failed validation run
        /// revert the edits instead of keeping them.
        /// </summary>
        private bool _CancelOnBadSave = false;

        private Timer _timer;

        /// <summary>
        /// Tracks whether OnTimer is attached and the timer started. It keeps the += and -= calls
        /// paired, so the handler is never attached twice.
        /// </summary>
        private bool _timerRunning = false;

        private readonly BackgroundWorker _testNetwrokShareSettingsWorker = new BackgroundWorker();

        private IXFpSettingsPart _parent;
        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        #endregion
        #region Private Fields

        /// <summary>
        /// The settings start as empty strings until Initialize loads the stored values.
        /// </summary>
        private string _networkSharePath = string.Empty;
        private string _networkShareDomainName = string.Empty;
        private string _networkShareUserName = string.Empty;
        private string _networkShareUserPassword = string.Empty;
        #endregion

        #region Dependency Injection
        /// <summary>
        /// MEF imports, filled in by the container after construction. Because of this, they cannot
        /// be used from the constructor.
        /// </summary>
        [Import]
        IXfeDriveManager _xfeDriveManager;
        [Import]
        SettingsViewModel _settingsViewModel;
        #endregion

        #region Properties

        private bool _enabled;
        /// <summary>
        /// Whether the share should be in use. Any real change marks the page dirty, even during
        /// Initialize, which is why Initialize and CancelChanges clear IsDirty at their end.
        /// </summary>
        public bool IsEnabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                RaisePropertyChanged(() => IsEnabled);
                IsDirty = true;

            }
        }

        private bool _connected;
        /// <summary>
        /// Besides notifying, the setter starts or stops polling. For example, going from false to
        /// true attaches OnTimer and starts the 30 s timer if it is not already running; going from
        /// true to false detaches and stops it. ConnectionStatus is raised as well, because it is
        /// derived from this value.
        /// </summary>
        public bool Connected
        {
            get
            {
                return _connected;
            }
            set
            {
                if (_connected == value) return;
                _connected = value;
                RaisePropertyChanged(() => Connected);
                RaisePropertyChanged(() => ConnectionStatus);
                if (Connected)
                {
                    if (!_timerRunning)
                    {
                        _timerRunning = true;
                        _timer.Elapsed += OnTimer;
                        _timer.Start();
                    }
                }
                else
                {
                    if (_timerRunning)
                    {
                        _timerRunning = false;
                        _timer.Elapsed -= OnTimer;
                        _timer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// Periodic recheck. System.Timers.Timer raises Elapsed on a thread-pool thread. On Fail it
        /// stops the timer (via Connected), turns the share off and calls SaveChanges. With the
        /// share off, that call unmounts if the last test passed and stores the off selection. An
        /// exception is only traced, leaving the state unchanged and the timer running.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            try
            {
                IsTestSuccess = _xfeDriveManager.CheckAccess(NetworkSharepath, NetworkShareUserName, NetworkShareDomainName, NetworkShareUserPassword) == 0 ? TestSettingsStatus.Pass : TestSettingsStatus.Fail;
                if (IsTestSuccess == TestSettingsStatus.Fail)
                {
                    Connected = false;
                    IsEnabled = false;
                    SaveChanges();
                }
                else
                {
                    Connected = true;
                }
            }
            catch (Exception)
            {
                TraceHelper.WriteInfo("Exception while checking access of network drive");
            }
        }
        /// <summary>
        /// Setting the value marks the page dirty only once Initialize has finished, so loading
        /// stored values does not count as an edit. There is no equality check, so every assignment
        /// refreshes the commands and raises the change.
        /// </summary>
        public string NetworkSharepath
        {
            get
            {
                return _networkSharePath;
            }
            set
            {
                _networkSharePath = value;
                if (Initialized) IsDirty = true;

                UpdateCommands();
                RaisePropertyChanged(() => NetworkSharepath);
            }
        }     
        
        public string NetworkShareDomainName
        {
            get
            {
                return _networkShareDomainName;
            }
            set
            {
                _networkShareDomainName = value;
                if (Initialized) IsDirty = true;

                UpdateCommands();
                RaisePropertyChanged(() => NetworkShareDomainName);
            }
        }    
        
        public string NetworkShareUserName
        {
            get
            {
                return _networkShareUserName;
            }
            set
            {
                _networkShareUserName = value;
                if (Initialized) IsDirty = true;

                UpdateCommands();
                RaisePropertyChanged(() => NetworkShareUserName);
            }
        }   
        
        /// <summary>
        /// Holds the decrypted password in memory. It is encrypted again only when Save writes it
        /// to the configuration.
        /// </summary>
        public string NetworkShareUserPassword
        {
            get
            {
                return _networkShareUserPassword;
            }
            set
            {
                _networkShareUserPassword = value;
                if (Initialized) IsDirty = true;

                UpdateCommands();
                RaisePropertyChanged(() => NetworkShareUserPassword);
            }
        }

        /// <summary>
        /// Derived only from _connected, not from IsTestSuccess. That is why Connected,
        /// IsTestSuccess and UpdateCommands each raise a change for it.
        /// </summary>
        public string ConnectionStatus
        {
            get
            {
                if (!_connected)
                {
                    return "DISCONNECTED";
                }
                return "CONNECTED";
            }
        }

        private TestSettingsStatus _isTestSuccess;
        public TestSettingsStatus IsTestSuccess
        {
            get { return _isTestSuccess; }
            set
            {
                _isTestSuccess = value;
                RaisePropertyChanged(() => IsTestSuccess);
                RaisePropertyChanged(() => ConnectionStatus);
            }
        }

        private bool _isSending;
        /// <summary>
        /// Mirrors the flag into SettingsViewModel.IsBusy, so the whole settings view shows busy
        /// while a validation run is active.
        /// </summary>
        public bool IsSending
        {
            get { return _isSending; }
            set
            {
                _isSending = value;
                RaisePropertyChanged(() => IsSending);
                _settingsViewModel.IsBusy = value;
            }
        }
        #endregion

        #region IXfeSettingsSubView Members
        public string Header
        {
            get { return "Network Directory"; }
        }
        #endregion

        #region External Commands
        public RelayCommand ValidateNetworkShareCommand { get; private set; }
        /// <summary>
        /// An empty or whitespace-only path disables validation and therefore disables saving
        /// through this command.
        /// </summary>
        public bool CanValidateNetworkShare(object arg) { return !string.IsNullOrWhiteSpace(NetworkSharepath); }
        /// <summary>
        /// With the share turned off, this unmounts when the last test passed (resetting the status
        /// to None) and saves. With the share turned on, it starts a background access test, and
        /// the test saves if it passes. A test that is already running is not restarted, so
        /// repeated clicks are ignored.
        /// </summary>
        public void ExecuteValidateNetworkShare(object arg)
        {
            // Calls made before Initialize completes, including those during loading, are ignored,
            // so they neither test nor save.
            if (!Initialized) return;
            if (_enabled == false)
            {
                // The drive is unmounted only if the last test passed. The status is then reset to
                // None, and the page is marked dirty so Save has a change to record.
                if (IsTestSuccess == TestSettingsStatus.Pass)
                {
                    _xfeDriveManager.UnmountNetworkDrive();

                    IsTestSuccess = TestSettingsStatus.None;
                    IsDirty = true;
                    UpdateCommands();
                }
                Save();
            }
            else
            {
                if (!_testNetwrokShareSettingsWorker.IsBusy)
                {
                    TestSubscribeEvent();
                    _testNetwrokShareSettingsWorker.RunWorkerAsync();
                }
            }

        }
        
        public RelayCommand GoBackToMain { get; private set; }
        /// <summary>
        /// Returns to the menu tab 0 only if CanExit allows it. CanExit may ask about unsaved edits
        /// and also stops the polling timer.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null) return;
            if (CanExit()) (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 0;
        }
        private bool CanGoBackToMain(object arg)
        {
            return true;
        }

        public RelayCommand ShowHelp { get; private set; }
        protected virtual void ExecuteShowHelp(object arg)
        {
        }
        private bool CanShowHelp(object arg)
        {
            return true;
        }

        public RelayCommand ApplySettings { get; private set; }
        /// <summary>
        /// If the share is off, turning it off is confirmed with the user first, using localized
        /// strings. Answering no leaves everything unsaved. In both branches, the saving itself
        /// happens through SaveChanges and therefore through validation.
        /// </summary>
        protected virtual void ExecuteApplySettings(object arg)
        {
            if(!_enabled)
            {
                if(DialogService.Question(GetUIString("EnableConnectionDialogCaption"), GetUIString("EnableConnectionDialogText"), GetUIString("Yes_Label"), GetUIString("no")))
                {
                    SaveChanges();
                }
                return;
            }
            SaveChanges();
        }
        /// <summary>
        /// Available only when there are unsaved edits and the base class allows saving.
        /// </summary>
        private bool CanApplySettings(object arg)
        {
            if (!IsDirty) return false;
            if (!CanSave(arg)) return false;

            return true;
        }

        public RelayCommand ResetSettings { get; private set; }
        protected virtual void ExecuteResetSettings(object arg)
        {
            CancelChanges();
        }
        /// <summary>
        /// Available only when the base class allows cancelling and there is something to revert.
        /// </summary>
        private bool CanResetSettings(object arg)
        {
            if (!CanCancel(arg)) return false;
            if (!IsDirty) return false;

            return true;
        }

        /// <summary>
        /// With unsaved edits, it first sets _CancelOnBadSave and then asks through ConfirmExit;
        /// declining keeps the user on the page. On leaving, the polling timer is stopped so the
        /// hidden page does not keep checking. RefreshDisplay restarts it.
        /// </summary>
        public bool CanExit()
        {
            if (IsDirty)
            {
                _CancelOnBadSave = true;
                if (!ConfirmExit()) return false;
            }
            if (Connected)
            {
                if(_timerRunning)
                {
                    _timerRunning = false;
                    _timer.Elapsed -= OnTimer;
                    _timer.Stop();
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Restarts polling when the page is shown again while still connected, undoing the stop
        /// done by CanExit.
        /// </summary>
        public void RefreshDisplay()
        {
            if (Connected)
            {
                if (!_timerRunning)
                {
                    _timerRunning = true;
                    _timer.Elapsed += OnTimer;
                    _timer.Start();
                }
            }
        }
        #region External Notifications

        /// <summary>
        /// Loads the stored settings once. It returns early without a ConfigurationService or when
        /// already initialized. CancelChanges clears Initialized to force a reload. Property
        /// setters used here do not mark the page dirty, because Initialized is still false until
        /// the end.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (ConfigurationService == null) return;

            if (Initialized) return;

            IsTestSuccess = TestSettingsStatus.None;

            NetworkSharepath = ConfigurationService.Get<string>(ConfigurationSetting.NetworkSharePath);
            NetworkShareDomainName = ConfigurationService.Get<string>(ConfigurationSetting.NetworkShareDomainName);
            NetworkShareUserName = ConfigurationService.Get<string>(ConfigurationSetting.NetworkShareUser);
            // The password is stored encrypted with RijndaelSecurity and is decrypted here. Save
            // encrypts it again.
            string insecurePassword = XFE.Infrastructure.Security.RijndaelSecurity.Decrypt(ConfigurationService.Get<string>(ConfigurationSetting.NetworkShareUserPassword));

            NetworkShareUserPassword = insecurePassword;
            // Reconciles the in-memory on/off state with the stored selection. If the page is off
            // but the stored selection is on, the drive is remounted: on success the share is
            // turned on and Connected is set, which starts polling; on failure the stored
            // selection is set to false and a warning is shown. If the page is on but the stored
            // selection is off, the share is simply turned off.
            if (!_enabled && ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection))
            {
				// Unmounting first replaces any existing Z: mapping. A nonzero result from
				// MountNetworkDrive is treated as failure.
				DriveMappingHelper.UnmountNetworkDrive("Z:", _networkSharePath);
				if (DriveMappingHelper.MountNetworkDrive("Z:", _networkSharePath, NetworkShareUserName, NetworkShareUserPassword, _networkShareDomainName) != 0)
                {
                    ConfigurationService.Set(ConfigurationSetting.NetworkShareSaveSelection, _enabled.ToString(CultureInfo.InvariantCulture), "");
                    IsEnabled = false;
                    DialogService.ShowWarning("Network Failure", string.Format("Unable to connect to the network drive. Check your settings and try again."), "Ok");
                }
                else{
                    IsEnabled = true;
                    Connected = true;
                }
            }
            else if (_enabled && !ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection))
            {
                IsEnabled = false;
            }
            Initialized = true;
            IsDirty = false;
        }

        /// <summary>
        /// Besides the base commands, it re-evaluates the validate command, whose state depends on
        /// the path, and refreshes the status text.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();
            ValidateNetworkShareCommand.OnCanExecuteChanged();
            RaisePropertyChanged(() => ConnectionStatus);
        }

        /// <summary>
        /// Shows the on-screen keyboard before the base class activates the page.
        /// </summary>
        public override void Activate()
        {
            KeyboardHelper.ShowKeyboard();
            base.Activate();
        }

        /// <summary>
        /// Navigating away with unsaved edits asks for confirmation, and declining cancels the
        /// navigation. The keyboard is hidden only when the page is actually left.
        /// </summary>
        public override void ExecuteNextWindow(object arg)
        {
            if (IsDirty && !ConfirmExit()) return;
            KeyboardHelper.HideKeyboard();
            base.ExecuteNextWindow(arg);
        }

        public override void ExecutePreviousWindow(object arg)
        {
            if (IsDirty && !ConfirmExit()) return;
            KeyboardHelper.HideKeyboard();
            base.ExecutePreviousWindow(arg);
        }

        /// <summary>
        /// Saving always goes through validation. Settings are written only from Save(), after the
        /// background access test passes or with the share turned off.
        /// </summary>
        public override void SaveChanges()
        {
            ExecuteValidateNetworkShare(null);
        }

        /// <summary>
        /// Reverts by reloading from the configuration. Initialized has to be cleared first,
        /// otherwise Initialize returns without loading. IsDirty is cleared afterwards because
        /// loading can set it through IsEnabled.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            
            Initialized = false;
            Initialize();

            IsDirty = false;
            UpdateCommands();
        }
        /// <summary>
        /// Sets the password field directly, so unlike the property no change notification is
        /// raised for NetworkShareUserPassword. It still marks the page dirty after initialization
        /// and refreshes the commands.
        /// </summary>
        internal void SetNetworkPassword(string p)
        {
            _networkShareUserPassword = p;
            if (Initialized) IsDirty = true;

            UpdateCommands();
        }

        #endregion
        /// <summary>
        /// Runs after a passing access test or with the share turned off. With ConfigurationService
        /// missing, nothing is stored and a warning is shown instead.
        /// </summary>
        private void Save()
        {
            // The base save runs first, before any settings are written here.
            base.SaveChanges();

            if (ConfigurationService != null)
            {
                // With the share on, it writes the path, domain and user, and the password only
                // when it is not null, stored encrypted. It then remounts Z: with these values. If
                // the mount fails, it warns and stores the selection as off, and returns with
                // IsDirty still set, so Apply stays available. If the mount succeeds, it stores
                // the selection as on and marks the page clean.
                if (_enabled)
                {
                    ConfigurationService.Set(ConfigurationSetting.NetworkSharePath, NetworkSharepath, "");
                    ConfigurationService.Set(ConfigurationSetting.NetworkShareDomainName, NetworkShareDomainName, "");
                    ConfigurationService.Set(ConfigurationSetting.NetworkShareUser, NetworkShareUserName, "");
                    string encryptPassword = "";
                    if (NetworkShareUserPassword != null)
                    {
                        encryptPassword = XFE.Infrastructure.Security.RijndaelSecurity.Encrypt(NetworkShareUserPassword);
                        ConfigurationService.Set(ConfigurationSetting.NetworkShareUserPassword, encryptPassword, "");
                    }
					DriveMappingHelper.UnmountNetworkDrive("Z:", NetworkSharepath);
                    if (DriveMappingHelper.MountNetworkDrive("Z:", NetworkSharepath, NetworkShareUserName, NetworkShareUserPassword, NetworkShareDomainName) != 0)
                    {
                        DialogService.ShowWarning("Network Failure", string.Format("Unable to connect to the network drive. Check your settings and try again."), "Ok");
                        bool disable = false;
                        ConfigurationService.Set(ConfigurationSetting.NetworkShareSaveSelection, disable.ToString(CultureInfo.InvariantCulture), "");
                        return;
                    }
                    ConfigurationService.Set(ConfigurationSetting.NetworkShareSaveSelection, _enabled.ToString(CultureInfo.InvariantCulture), "");

                    IsDirty = false;
                    UpdateCommands();

                    return;
                }
                // With the share off, only the selection is stored, as false. The stored path and
                // credentials are left as they were.
                ConfigurationService.Set(ConfigurationSetting.NetworkShareSaveSelection, _enabled.ToString(CultureInfo.InvariantCulture), "");
                IsDirty = false;
                UpdateCommands();
                return;
            }
            DialogService.ShowWarning("Error", "Unable to save changes.", "Ok");
        }
    }

}
