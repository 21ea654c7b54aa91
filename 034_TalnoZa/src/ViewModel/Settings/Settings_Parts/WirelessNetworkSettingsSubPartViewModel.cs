/*
 * Backs the wireless tab of the system settings. It lists networks from IXfeWirelessService,
 * connects to or disconnects from the selected one, shows the current network's security, IP and
 * MAC addresses, and pings a configured server. Network scan, connection and disconnection events
 * from the event aggregator drive the list, and each handler moves itself to the UI thread before
 * touching it. The selected network acts as a lock: while one is selected, scans do not rebuild
 * the list, so refresh and connect clear the selection. The ping runs on a BackgroundWorker whose
 * handlers are attached per run and detached on completion, and its progress is mirrored into the
 * parent settings view model's busy flag.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using TalnoZa.Interfaces;
using TalnoZa.View;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Wireless Network System Settings ViewModel.
    /// </summary>
    [Export(typeof(WirelessNetworkSettingsSubPartViewModel))]
    public class WirelessNetworkSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        /// <summary>
        /// Reused for every ping; ExecutePing attaches its handlers just before each run and the
        /// completion handler detaches them.
        /// </summary>
        private readonly BackgroundWorker _testNetwrokSettingsWorker = new BackgroundWorker();
        /// <summary>
        /// Starts empty so the ping command stays disabled until an address is entered or loaded
        /// from configuration.
        /// </summary>
        private string _serverToPing = String.Empty;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WirelessNetworkSettingsSubPartViewModel()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            RefreshListCommand = new RelayCommand(ExecuteRefresh, CanRefresh);

            ConnectCommand = new RelayCommand(ExecuteConnect, CanConnect);

            _networklist = new ObservableCollection<WirelessNetworkInfo>();
            RetryWirelessConnectionCommand = new RelayCommand(ExecuteRetryWirelessConnection, CanRetryWirelessConnection);

            // The initial label is a literal; later labels come from SetConnectButtonCaption
            // through localized strings.
            ConnectButtonLabel = "Connect";

            PingCommand = new RelayCommand(ExecutePing, CanPing);
        }

        private void WorkerSubscribe()
        {
            // Called once per ping. Without the matching WorkerUnSubscribe at completion, each
            // later ping would run the handlers one extra time for every earlier run.
            _testNetwrokSettingsWorker.DoWork += _testNetwrokSettingsWorker_DoWork;
            _testNetwrokSettingsWorker.RunWorkerCompleted += _testNetwrokSettingsWorker_RunWorkerCompleted;
        }

        private void WorkerUnSubscribe()
        {
            _testNetwrokSettingsWorker.DoWork -= _testNetwrokSettingsWorker_DoWork;
            _testNetwrokSettingsWorker.RunWorkerCompleted -= _testNetwrokSettingsWorker_RunWorkerCompleted;
        }

        void _testNetwrokSettingsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork has returned, so IsTestSuccess already holds this ping's result.
            IsSending = false;
            if(IsTestSuccess == TestSettingsStatus.Pass)
            {
                DialogService.ShowSuccess("Ping Successfull",
                                          "You have successfully pinged the server.",
                                          "OK");
            }
            else
            {
                DialogService.ShowWarning("Ping Failed",
                                          "The Ping was not successful. Check your Network settings and try again.",
                                          "Ok");
            }
            // Detaching here keeps exactly one subscription per run, because the next ExecutePing
            // attaches the handlers again.
            WorkerUnSubscribe();
        }

        void _testNetwrokSettingsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Set on the worker thread; through the setter this also marks the settings view model
            // busy for the duration of the ping.
            IsSending = true;
            try
            {
                Ping pinger = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128,
                // but change the fragmentation behavior.
                options.DontFragment = true;

                // Create a buffer of 32 bytes of data to be transmitted.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                // The timeout is in milliseconds, so a reply slower than 120 ms counts as a
                // failure.
                int timeout = 120;
                PingReply reply = pinger.Send(ServerToPing, timeout, buffer, options);
                // Any status other than Success, such as TimedOut or DestinationHostUnreachable,
                // records Fail.
                if (reply != null && reply.Status == IPStatus.Success)
                {
                    IsTestSuccess = TestSettingsStatus.Pass;
                }
                else
                {
                    IsTestSuccess = TestSettingsStatus.Fail;
                }
            }
            catch (Exception)
            {
                // Exceptions from Send, for example for a host name that cannot be resolved, are
                // recorded as a failed test instead of escaping the worker.
                IsTestSuccess = TestSettingsStatus.Fail;
            }
        }

        /// <summary>
        ///     Property to indicate if Test Connection was successful..
        /// </summary>
        public TestSettingsStatus IsTestSuccess
        {
            get { return _isTestSuccess; }
            set
            {
                _isTestSuccess = value;
                RaisePropertyChanged(() => IsTestSuccess);
            }
        }

        /// <summary>
        /// Boolean property to indicate if sending in progress..
        /// </summary>
        public Boolean IsSending
        {
            get { return _isSending; }
            set
            {
                _isSending = value;
                RaisePropertyChanged((() => IsSending));
                // Forwards the state to the parent settings view model so the whole settings
                // screen reflects a ping in progress.
                _settingsViewModel.IsBusy = value;
            }
        }

        /// <summary>
        /// Find visibility of the scroll bar.
        /// </summary>
        public Visibility ScrollBarVisibility
        {
            get
            {
                // Visible from seven entries on: six networks give Collapsed and seven give
                // Visible. Callers raise this property themselves after changing NetworkList,
                // because the collection change alone does not notify it.
                if (NetworkList.Count >= 7)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Value of the connect or disconnect label.
        /// </summary>
        public string ConnectButtonLabel
        {
            get
            {
                return _connectbuttonlabel;
            }
            private set
            {
                _connectbuttonlabel = value;
                RaisePropertyChanged(() => ConnectButtonLabel);
            }
        }

        /// <summary>
        /// Parent part of this tab.
        /// </summary>
        public IXFpSettingsPart Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Header of the wifi setting tab.
        /// </summary>
        public string Header
        {
            get { return "Wireless Network Connection"; }
        }

        /// <summary>
        /// Returns if the adapter is available.
        /// </summary>
        public bool IsAdapterAvailable
        {
            get
            {
                try
                {
                    // Reading the interface can throw when the adapter is gone; that case is
                    // treated the same as NotPresent.
                    return XfeWirelessService.NetworkInterface.OperationalStatus != OperationalStatus.NotPresent;
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError("While determining adapter availability: " + ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Current network name.
        /// </summary>
        public string CurrentNetwork
        {
            get { return XfeWirelessService.CurrentNetwork; }
        }

        /// <summary>
        /// Property of the selected SSID network.
        /// </summary>
        public WirelessNetworkInfo SelectedNetwork
        {
            get { return _selectedNetwork; }
            set
            {
                // The caption is recomputed only when a different object is selected. The change
                // notification and ConnectCommand's enabled state are refreshed on every
                // assignment, including null.
                if (!ReferenceEquals(_selectedNetwork, value))
                {
                    _selectedNetwork = value;
                    SetConnectButtonCaption();
                }

                RaisePropertyChanged(() => SelectedNetwork);
                ConnectCommand.OnCanExecuteChanged();
            }
        }
        
        /// <summary>
        /// Address of the server to ping.
        /// </summary>
        public string ServerToPing
        {
            get
            {
                return _serverToPing;
            }
            set
            {
                _serverToPing = value;
                RaisePropertyChanged(() => ServerToPing);
                // CanPing depends on this value, so the base UpdateCommands is called after each
                // change.
                UpdateCommands();
            }
        }

        /// <summary>
        /// Returns a label telling whether the current network is a secure network.
        /// </summary>
        public string IsSecure
        {
            get
            {
                try
                {
                    // Without a current network there is nothing to describe, so the label is
                    // blank instead of Yes or No.
                    if (CurrentNetwork == String.Empty) return String.Empty;
                    return XfeWirelessService.IsSecure ? GetUIString("Yes_Label") : GetUIString("no");
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError("While detecting network security: {0}", ex);
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// The IP Address of the current network.
        /// </summary>
        public string IPAddress
        {
            get
            {
                try
                {
                    IPAddress[] ipAddress = XfeWirelessService.CurrentIPAddresses;
                    StringBuilder tempIPAddress = new StringBuilder();
                    foreach (IPAddress ip in ipAddress)
                    {
                        tempIPAddress.Append(ip + ",");
                    }
                    return tempIPAddress.ToString().TrimEnd(',');
                }

                catch (Exception ex)
                {
                    TraceHelper.WriteError("While retrieving IP Address(es): {0}", ex);
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// The MAC Address of the current network.
        /// </summary>
        public string MACAddress
        {
            get
            {
                try
                {
                    return XfeWirelessService.NetworkInterface.GetPhysicalAddress().ToString();
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError(String.Format("While trying to obtain the MAC Address for the current adapter: {0}", ex));
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the network key.
        /// </summary>
        public String NetworkKey
        {
            get { return _networkKey; }
            set
            {
                // Equal values return early, so a repeated assignment raises no notification.
                if (_networkKey == value) return;
                _networkKey = value;
                RaisePropertyChanged(() => NetworkKey);
            }
        }

        /// <summary>
        /// Returns the list of available wirelsss network.
        /// </summary>
        public ObservableCollection<WirelessNetworkInfo> NetworkList
        {
            get
            {
                return _networklist;
            }
        }

        /// <summary>
        /// Returns if the user can exit current view.
        /// </summary>
        public bool CanExit()
        {
            // Leaving is refused only when there are unsaved changes and the user declines the
            // confirmation.
            if (IsDirty && !ConfirmExit())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///  Refreshs the display.
        /// </summary>
        public void RefreshDisplay()
        {

        }

        public RelayCommand PingCommand { get; private set; }
        private bool CanPing(object arg)
        {
            return !String.IsNullOrWhiteSpace(ServerToPing);
        }

        public void ExecutePing(object arg)
        {
            // A second press while a ping is running is ignored, which also keeps the handlers
            // from being attached twice.
            if (_testNetwrokSettingsWorker.IsBusy) return;
            WorkerSubscribe();
            // The address is saved to configuration before the ping, whatever its outcome, so
            // Initialize loads it again next time.
            ConfigurationService.Set(ConfigurationSetting.NetworkDiagnoticPingServer, ServerToPing, "");
            _testNetwrokSettingsWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Gets the command to go back to the System Settings Part.
        /// </summary>
        public RelayCommand GoBackToMain { get; private set; }
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            // Returns to the first tab, index 0, of the parent settings part.
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 0;
        }
        private bool CanGoBackToMain(object arg)
        {
            return true;
        }

        /// <summary>
        /// Get the command to show wireless Support help.
        /// </summary>
        public RelayCommand ShowHelp { get; private set; }
        protected virtual void ExecuteShowHelp(object arg)
        {
        }
        private bool CanShowHelp(object arg)
        {
            return true;
        }

        /// <summary>
        /// Refreshes network connections.
        /// </summary>
        public RelayCommand RefreshListCommand { get; private set; }
        public void ExecuteRefresh(Object a)
        {
            try
            {
                // OnNetworkScanned skips rebuilding the list while a network is selected, so the
                // selection is cleared around the refresh and restored afterward only if the same
                // entry is still listed. During a connection attempt the selection is kept.
                WirelessNetworkInfo selectedNetwork = SelectedNetwork;

                if (!_connecting)
                {
                    SelectedNetwork = null;
                }

                XfeWirelessService.RefreshAvailableNetworks();

                // Contains uses the element type's Equals, so the old object is restored only if
                // an equal entry is still in the list.
                if (selectedNetwork != null && NetworkList.Contains(selectedNetwork) && !_connecting)
                {
                    SelectedNetwork = selectedNetwork;
                }
            }
            catch (Exception ex)
            {
                // Also reached when the adapter disappears; the availability property is re-raised
                // so the view can show that state.
                TraceHelper.WriteError("While attempting to refresh network: " + ex);

                //update ui if the adapter became unavailable
                RaisePropertyChanged(() => IsAdapterAvailable);
            }
        }
        public Boolean CanRefresh(Object a)
        {
            return true;
        }

        /// <summary>
        /// Connects to or disconnects from the selected network.
        /// </summary>
        public RelayCommand ConnectCommand { get; private set; }
        public void ExecuteConnect(Object a)
        {
            //Already connected to the selected network.  Disconnect.
            if (_selectedNetwork.SSID.Equals(CurrentNetwork, StringComparison.OrdinalIgnoreCase)
            && _selectedNetwork.IsConnected)
            {
                // Reached when the selected SSID matches the current network, compared without
                // regard to case, and the entry is marked connected; the button then acts as
                // disconnect.
                try
                {
                    XfeWirelessService.Disconnect();
                }
                catch (Exception ex)
                {
                    DialogService.Show("Disconnect Error",
                                              "Unable to disconnect from wireless network.");
                    TraceHelper.WriteError("While attempting to disconnect from wireless network: " + ex);
                }
            }
            else
            {
                try
                {
                    string key = "";
                    // Marks a connection in progress, so ExecuteRefresh, which the connection and
                    // disconnection handlers call, keeps the current selection meanwhile.
                    _connecting = true;
                    // A key is requested only for ciphers in KeyedCiphers whose entry has no key
                    // stored yet; open networks and entries that already hold a key skip the
                    // prompt.
                    if (KeyedCiphers.Contains(_selectedNetwork.Cipher) && String.IsNullOrEmpty(_selectedNetwork.Key))
                    {
                        key = GetNetworkKey();
                    }

                    // An empty key, whether from no prompt or a blank answer, leaves the entry's
                    // key as it was.
                    if (key.Length > 0)
                    {
                        NetworkKey = key;
                        _selectedNetwork.Key = NetworkKey;
                    }

                    //Connected to a different network.  Disconnect first.
                    if (XfeWirelessService.IsConnected())
                    {
                        // The adapter is connected to another network, so it disconnects first and
                        // blocks for up to 60000 ms on the named Synchronizer handle. On timeout
                        // an error is shown but Connect is still attempted.
                        XfeWirelessService.Disconnect();

                        //Wait up to 60 seconds.
                        if (!Synchronizer.WaitOne(60000))
                        {
                            TraceHelper.WriteError("Waited more than 60s for network disconnection.");
                            DialogService.Show("Connection Error",
                                                      "Timeout while waiting for network disconnect.");
                        }
                    }

                    XfeWirelessService.Connect(_selectedNetwork);
                    // Cleared after Connect returns, so later refreshes clear the selection again.
                    _connecting = false;
                }
                catch (Exception ex)
                {
                    DialogService.Show("Connection Error",
                                              "Unable to connect to the wireless network.");
                    TraceHelper.WriteError("While attempting to connect to wireless network: " + ex);
                }
                finally
                {
                    if (_selectedNetwork != null)
                    {
                        // The key is wiped from the entry in finally, so it is held only for the
                        // Connect call, whether that succeeds or fails.
                        _selectedNetwork.Key = "";
                    }
                }
            }

            TraceHelper.WriteInfo(CurrentNetwork.ToString());
            // After either branch, the selection and the entered key are reset and the derived
            // properties are re-raised, so the connect command stays disabled until a new network
            // is chosen.
            SelectedNetwork = null;
            RaisePropertyChanged(() => NetworkList);
            RaisePropertyChanged(() => ScrollBarVisibility);
            NetworkKey = "";
            RaisePropertyChanges();
        }
        public Boolean CanConnect(Object a)
        {
            // ExecuteConnect reads _selectedNetwork without further checks, so connecting requires
            // a selection.
            return _selectedNetwork != null;
        }

        public RelayCommand RetryWirelessConnectionCommand { get; private set; }
        void ExecuteRetryWirelessConnection(object obj)
        {
            try
            {
                // Failures are only logged; the UI refresh below runs in both cases so the adapter
                // status is shown as it now is.
                XfeWirelessService.Initialize();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("While retrying connection: " + ex);
            }

            RaisePropertyChanged(() => IsAdapterAvailable);
            ExecuteRefresh(null);
            RaisePropertyChanges();
        }

        bool CanRetryWirelessConnection(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sets the caption of the connect/disconnect button.
        /// </summary>
        private void SetConnectButtonCaption()
        {
            // The label says Disconnect when the selection's SSID equals the current network,
            // ignoring case, and says Connect otherwise or when nothing is selected.
            if (_selectedNetwork == null)
            {
                ConnectButtonLabel = GetUIString("Connect");
                return;
            }
            if (_selectedNetwork.SSID.Equals(CurrentNetwork, StringComparison.OrdinalIgnoreCase))
            {
                ConnectButtonLabel = GetUIString("Disconnect");
                return;
            }
            ConnectButtonLabel = GetUIString("Connect");
        }

        /// <summary>
        /// Callback from the cenral system network scann event.
        /// </summary>
        private void OnNetworkScanned(bool requested)
        {
            try
            {
                if (NeedInvoke)
                {
                    // Event callbacks can arrive off the UI thread; the call is re-posted there
                    // because NetworkList is bound to the view.
                    BeginInvoke(() => OnNetworkScanned(requested));
                    return;
                }

                // While a selection exists the list is left alone, so a rescan does not replace
                // the entry the user has chosen.
                if (_selectedNetwork != null) return;

                NetworkList.Clear();
                foreach (WirelessNetworkInfo wirelessNetwork in XfeWirelessService.AvailableWirelessNetworks)
                {
                    NetworkList.Add(wirelessNetwork);
                }

                // Each entry's IsConnected is set from an SSID comparison with the current
                // network, ignoring case; ExecuteConnect checks this flag before disconnecting.
                foreach (WirelessNetworkInfo network in NetworkList)
                {
                    if (network.SSID.Equals(CurrentNetwork, StringComparison.OrdinalIgnoreCase))
                    {
                        network.IsConnected = true;
                    }
                    else
                    {
                        network.IsConnected = false;
                    }
                }

                RaisePropertyChanged(() => ScrollBarVisibility);
                RaisePropertyChanged(() => NetworkList);
            }
            catch (Exception ex)
            {
                TraceHelper.WriteWarning("While reading network rescan: " + ex);
            }
        }

        /// <summary>
        /// Callback from the connection event.
        /// </summary>
        private void OnNetworkConnection(string ssid)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnNetworkConnection(ssid));
                return;
            }
            // An AdHocNetworkFormed state after a connection event is reported to the user as a
            // failed connection; other states that are not Connected show nothing.
            if (XfeWirelessService.GetInterfaceState() != InterfaceState.Connected)
            {
                if (XfeWirelessService.GetInterfaceState() == InterfaceState.AdHocNetworkFormed)
                {
                    DialogService.ShowMessage(GetUIString("WirelessFailedConnectMessage"), GetUIString("OK_Label"));
                }
            }

            ExecuteRefresh(null);
            RaisePropertyChanges();
        }

        private void OnNetworkDisconnected(string ssid)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnNetworkDisconnected(ssid));
                return;
            }
            // A disconnection refreshes the list and the derived properties in the same way as a
            // connection event.
            ExecuteRefresh(null);
            RaisePropertyChanges();
        }

        /// <summary>
        /// Raises property changes on dependent variables.
        /// </summary>
        private void RaisePropertyChanges()
        {
            // These properties are computed from the service on each read, so they must be
            // re-raised whenever the connection changes.
            RaisePropertyChanged(() => CurrentNetwork);
            RaisePropertyChanged(() => IsSecure);
            RaisePropertyChanged(() => IPAddress);
            RaisePropertyChanged(() => MACAddress);
            SetConnectButtonCaption();
        }

        /// <summary>
        /// Service used to connect to wireless networks.
        /// </summary>
        [Import]
        public IXfeWirelessService XfeWirelessService { get; set; }

        /// <summary>
        /// Stores the key of a secure wireless network.
        /// </summary>
        public void SetWirelessKey(String key)
        {
            // Writes the field directly, so unlike the NetworkKey setter it raises no change
            // notification.
            _networkKey = key;
        }

        /// <summary>
        /// Actions to take when the view gets activated.
        /// </summary>
        public override void Activate()
        {
            // Shows the list the service already knows at once, then subscribes for later scan and
            // connection events.
            KeyboardHelper.ShowKeyboard();
            base.Activate();
            OnNetworkScanned(false);
            EventAggregator.GetEvent<WirelessNetworkScan>().Subscribe(OnNetworkScanned);
            EventAggregator.GetEvent<WirelessNetworkConnection>().Subscribe(OnNetworkConnection);
            EventAggregator.GetEvent<WirelessNetworkDisconnected>().Subscribe(OnNetworkDisconnected);
        }

        /// <summary>
        /// Action to take to initialize wireless networks settings.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (ConfigurationService != null)
            {
                // Loads the address pinged last; going through the setter also refreshes the
                // commands.
                ServerToPing = ConfigurationService.Get<String>(ConfigurationSetting.NetworkDiagnoticPingServer);
                Initialized = false;
                Initialized = true;
            }

            OnNetworkScanned(false);
            EventAggregator.GetEvent<WirelessNetworkScan>().Subscribe(OnNetworkScanned);
            EventAggregator.GetEvent<WirelessNetworkConnection>().Subscribe(OnNetworkConnection);
            EventAggregator.GetEvent<WirelessNetworkDisconnected>().Subscribe(OnNetworkDisconnected);
        }

        /// <summary>
        /// Request user to enter a network key.
        /// </summary>        
        public String GetNetworkKey()
        {
            const String blankString = "";
            var requestNetworkKeyViewModel = ServiceLocator.Current.GetInstance<Messages.RequestNetworkKeyViewModel>();
            MiniChildWindow.Show(requestNetworkKeyViewModel);
            // The answer is read from the key view model once Show returns; an empty answer yields
            // an empty string.
            if (requestNetworkKeyViewModel.Key.Length <= 0) return blankString;
            return requestNetworkKeyViewModel.Key;
        }
        #region Private Fields

        private bool _connecting;
        private IXFpSettingsPart _parent;
        /// <summary>
        /// Ciphers for which ExecuteConnect asks for a key before connecting.
        /// </summary>
        private static readonly CipherType[] KeyedCiphers = { CipherType.TKIP, CipherType.CCMP, CipherType.WEP, CipherType.WPA_TKIP, CipherType.WPA_CCMP, CipherType.RSN_TKIP, CipherType.RSN_CCMP };

        /// <summary>
        /// Auto-reset wait handle that ExecuteConnect waits on for disconnection; each signal
        /// releases one WaitOne. Because it is named, any code on the machine that opens the same
        /// name shares it.
        /// </summary>
        private static readonly EventWaitHandle Synchronizer = new EventWaitHandle(false, EventResetMode.AutoReset, "{DFAAE405-8B6B-4733-8063-8616D1AF52C8}");

        private WirelessNetworkInfo _selectedNetwork;
        private ObservableCollection<WirelessNetworkInfo> _networklist;
        private TestSettingsStatus _isTestSuccess;
        private Boolean _isSending;
        private string _connectbuttonlabel;
        private String _networkKey;

        /// <summary>
        /// Supplied by MEF import; the IsSending setter writes its IsBusy flag.
        /// </summary>
        [Import]
        private SettingsViewModel _settingsViewModel;

        #endregion Private Fields
    }
}
