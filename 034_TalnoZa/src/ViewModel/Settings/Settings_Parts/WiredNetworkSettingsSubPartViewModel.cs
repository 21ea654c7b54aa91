/*
 * Holds the editable settings of the wired network adapter for a settings screen. It also runs a
 * background ping test against a configurable server. Initialize loads values from the adapter
 * whose connection ID is "Ethernet" or from the configuration service, and the property setters
 * mark the view model dirty once loading has finished. SaveChanges pushes the values to the
 * adapter, writes them back to configuration, re-reads the adapter and reboots when the computer
 * name changed. Focus handlers let the view blank a field that still shows its stored value and
 * restore it if the user leaves it empty.
 */
namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    using System;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using XFE.Infrastructure.Commands;
    using XFE.Infrastructure.Helpers;
    using Interfaces;
    using XFE.Infrastructure.Interfaces.Services;

    /// <summary>
    /// Exported to MEF under its own concrete type, so importers must ask for this type rather than
    /// the interface.
    /// </summary>
    [Export(typeof(WiredNetworkSettingsSubPartViewModel))]
    public class WiredNetworkSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        #region Construction

        /// <summary>
        /// Wires each command to its Execute and Can pair, and exposes the focus handlers as
        /// delegates the view can invoke.
        /// </summary>
        public WiredNetworkSettingsSubPartViewModel()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            ApplySettings = new RelayCommand(ExecuteApplySettings, CanApplySettings);
            ResetSettings = new RelayCommand(ExecuteResetSettings, CanResetSettings);
            PingCommand = new RelayCommand(ExecutePing, CanPing);
            IPAddressGotFocusAction = HandleIpAddressGotFocus;
            IPAddressLostFocusAction = HandleIpAddressLostFocus;
            DNSServerGotFocusAction = HandleDnsServerGotFocus;
            DNSServerLostFocusAction = HandleDnsServerLostFocus;
            DefaultGatewayGotFocusAction = HandleDefaultGatewayGotFocus;
            DefaultGatewayLostFocusAction = HandleDefaultGatewayLostFocus;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set through Parent by the owning settings part; navigation back to the main tab does
        /// nothing while it is null.
        /// </summary>
        private IXFpSettingsPart _parent;

        /// <summary>
        /// Filled by MEF composition; IsSending forwards its busy state here, so it must be
        /// composed before a ping runs.
        /// </summary>
        [Import] private SettingsViewModel _settingsViewModel;

        /// <summary>
        /// Reused for every ping; its handlers are attached per run and detached on completion.
        /// </summary>
        private readonly BackgroundWorker _testNetwrokSettingsWorker = new BackgroundWorker();
        private bool _autoIP = true;
        private string _ipAddress = string.Empty;
        private string _subnetMask = string.Empty;
        private string _defaultGateway = string.Empty;
        private string _dnsServer = string.Empty;
        private string _winsServer = string.Empty;
        private string _macAddress = string.Empty;
        private string _computerName = string.Empty;
        /// <summary>
        /// Tracks a computer-name change separately from IsDirty, because such a change ends in a
        /// reboot after saving.
        /// </summary>
        private bool _computerDirty;
        private int _gatewayCostMetric;
        private string _serverToPing = string.Empty;
        private TestSettingsStatus _isTestSuccess;
        private bool _isSending;

        /// <summary>
        /// Called right before each RunWorkerAsync so that exactly one pair of handlers is attached
        /// per run.
        /// </summary>
        private void WorkerSubscribe()
        {
            _testNetwrokSettingsWorker.DoWork += _testNetwrokSettingsWorker_DoWork;
            _testNetwrokSettingsWorker.RunWorkerCompleted += _testNetwrokSettingsWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Detaching after each run keeps the next WorkerSubscribe from stacking a second set of
        /// handlers, which would show the result dialog twice.
        /// </summary>
        private void WorkerUnSubscribe()
        {
            _testNetwrokSettingsWorker.DoWork -= _testNetwrokSettingsWorker_DoWork;
            _testNetwrokSettingsWorker.RunWorkerCompleted -= _testNetwrokSettingsWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Raised after DoWork ends and reports the outcome stored in IsTestSuccess, since DoWork
        /// passes no result through the event arguments.
        /// </summary>
        private void _testNetwrokSettingsWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            IsSending = false;
            if (IsTestSuccess == TestSettingsStatus.Pass)
            {
                DialogService.ShowSuccess("Ping Successfull", "You have successfully pinged the server.", "OK");
            }
            else
            {
                DialogService.ShowWarning("Ping Failed",
                                          "The Ping was not successful. Check your Network settings and try again.",
                                          "Ok");
            }
            WorkerUnSubscribe();
        }

        /// <summary>
        /// Sends one ICMP echo with a 120 ms timeout, a 32-byte payload and DontFragment set. Only
        /// a reply with Success status counts as Pass. A null reply, a timeout, an unresolvable
        /// host or any exception from Send all give Fail.
        /// </summary>
        private void _testNetwrokSettingsWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            IsSending = true;
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
                PingReply reply = pingSender.Send(ServerToPing, 120, buffer, options);
                if (reply != null && reply.Status == IPStatus.Success)
                    IsTestSuccess = TestSettingsStatus.Pass;
                else
                {
                    IsTestSuccess = TestSettingsStatus.Fail;
                }
            }
            catch (Exception)
            {
                IsTestSuccess = TestSettingsStatus.Fail;
            }
        }

        /// <summary>
        /// Like the other editable fields, it sets IsDirty only after Initialize has finished, so
        /// values loaded during initialization do not count as user edits.
        /// </summary>
        public bool AutoIP
        {
            get { return _autoIP; }
            set
            {
                _autoIP = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => AutoIP);
            }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => IPAddress);
            }
        }

        public string SubnetMask
        {
            get { return _subnetMask; }
            set
            {
                _subnetMask = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => SubnetMask);
            }
        }

        public string DefaultGateway
        {
            get { return _defaultGateway; }
            set
            {
                _defaultGateway = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => DefaultGateway);
            }
        }

        public string DNSServer
        {
            get { return _dnsServer; }
            set
            {
                _dnsServer = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => DNSServer);
            }
        }

        public string WiNSServer
        {
            get { return _winsServer; }
            set
            {
                _winsServer = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => WiNSServer);
            }
        }

        /// <summary>
        /// Display only: it is read from the adapter and never marks the view model dirty.
        /// </summary>
        public string MACAddress
        {
            get { return _macAddress; }
            set
            {
                _macAddress = value;
                RaisePropertyChanged(() => MACAddress);
            }
        }

        public int GatewayCostMetric
        {
            get { return _gatewayCostMetric; }
            set
            {
                _gatewayCostMetric = value;
                if (Initialized)
                    IsDirty = true;
                UpdateCommands();
                RaisePropertyChanged(() => GatewayCostMetric);
            }
        }

        /// <summary>
        /// Null and unchanged values are ignored. Otherwise the name is compared case-sensitively
        /// against the stored computer name, but only once initialized. For example, typing "LAB-2"
        /// when "LAB-1" is stored sets _computerDirty, and typing "LAB-1" back clears it. During
        /// loading the flag is always cleared.
        /// </summary>
        public string ComputerName
        {
            get { return _computerName; }
            set
            {
                if (_computerName != value && value != null)
                {
                    _computerName = value;
                    if (Initialized && !_computerName.Equals(ConfigurationService.Get<string>(ConfigurationSetting.XfeComputerName)))
                    {
                        _computerDirty = true;
                    }
                    else
                    {
                        _computerDirty = false;
                    }
                }
                UpdateCommands();
                RaisePropertyChanged(() => ComputerName);
            }
        }

        /// <summary>
        /// Refreshes the commands after each change, so PingCommand becomes available as soon as a
        /// non-blank server is entered.
        /// </summary>
        public string ServerToPing
        {
            get { return _serverToPing; }
            set
            {
                _serverToPing = value;
                RaisePropertyChanged(() => ServerToPing);
                UpdateCommands();
            }
        }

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
        /// Mirrors the busy state onto the shared settings view model. It is also set from DoWork,
        /// on the worker thread.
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

        #region Implementation of IXFpSystemSettingsSubPart

        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public string Header { get { return "Wired Network Connection"; } }

        #endregion

        #region public methods

        /// <summary>
        /// If the name changed and the user declines, the stored name is restored through the
        /// setter, which clears _computerDirty. SaveChanges then finds no change, so no reboot
        /// happens.
        /// </summary>
        public void ShowRebootDialog()
        {
            if (_computerDirty)
            {
                if (!DialogService.Question(GetUIString("ComputerNameChange_Title"), GetUIString("ComputerNameChange_Text"),
                           GetUIString("Yes_Label"), GetUIString("no")))
                {
                    ComputerName = ConfigurationService.Get<string>(ConfigurationSetting.XfeComputerName);
                }
            }

        }

        /// <summary>
        /// Only IsDirty triggers the confirmation here; returns false when the user cancels
        /// leaving.
        /// </summary>
        public bool CanExit()
        {
            if (IsDirty)
            {
                if (!ConfirmExit())
                {
                    return false;
                }
            }
            return true;
        }

        public void RefreshDisplay()
        {

        }
        #endregion

        #region private methods
        /// <summary>
        /// Pairs with HandleDefaultGatewayGotFocus: if the user leaves the field empty, the stored
        /// gateway comes back. The backing field is written directly, so IsDirty is not set and
        /// commands are not refreshed.
        /// </summary>
        private void HandleDefaultGatewayLostFocus(object o)
        {
            if (string.Empty.Equals(DefaultGateway))
            {
                _defaultGateway = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDefaultGateway);
                RaisePropertyChanged(() => DefaultGateway);
            }
        }

        /// <summary>
        /// Blanks the field when it still shows the stored value (case-insensitive), so the user
        /// can type a new address without deleting the old one first.
        /// </summary>
        private void HandleDefaultGatewayGotFocus(object o)
        {
            if (ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDefaultGateway).Equals(DefaultGateway, StringComparison.OrdinalIgnoreCase))
            {
                _defaultGateway = string.Empty;
                RaisePropertyChanged(() => DefaultGateway);
            }
        }

        /// <summary>
        /// Restores the stored DNS server when the field is left empty, bypassing the setter so no
        /// dirty state is recorded.
        /// </summary>
        private void HandleDnsServerLostFocus(object o)
        {
            if (string.Empty.Equals(DNSServer))
            {
                _dnsServer = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDNSServer);
                RaisePropertyChanged(() => DNSServer);
            }
        }

        /// <summary>
        /// Clears the field on focus only if it still equals the stored DNS value; an edited value
        /// is left untouched.
        /// </summary>
        private void HandleDnsServerGotFocus(object o)
        {
            if (ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDNSServer).Equals(DNSServer, StringComparison.OrdinalIgnoreCase))
            {
                _dnsServer = string.Empty;
                RaisePropertyChanged(() => DNSServer);
            }
        }

        private void HandleIpAddressLostFocus(object o)
        {
            if (string.Empty.Equals(IPAddress))
            {
                _ipAddress = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingIPAddress);
                RaisePropertyChanged(() => IPAddress);
            }
        }

        /// <summary>
        /// The comparison ignores case and is made against the configuration value, not the
        /// adapter's live address.
        /// </summary>
        private void HandleIpAddressGotFocus(object o)
        {
            if (ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingIPAddress).Equals(IPAddress, StringComparison.OrdinalIgnoreCase))
            {
                _ipAddress = string.Empty;
                RaisePropertyChanged(() => IPAddress);
            }
        }
        #endregion

        #region Commands

        public RelayCommand ApplySettings { get; private set; }

        /// <summary>
        /// Defers to SaveChanges, which also handles the reboot prompt.
        /// </summary>
        protected virtual void ExecuteApplySettings(object arg)
        {
            SaveChanges();
        }

        /// <summary>
        /// Requires a pending change, either to the fields or to the computer name, and the base
        /// CanSave to agree.
        /// </summary>
        private bool CanApplySettings(object arg)
        {
            if (IsDirty || _computerDirty)
            {
                if (CanSave(arg))
                {
                    return true;
                }
            }
            return false;
        }

        public RelayCommand ResetSettings { get; private set; }

        /// <summary>
        /// Defers to CancelChanges, which reloads everything from the adapter and configuration.
        /// </summary>
        protected virtual void ExecuteResetSettings(object arg)
        {
            CancelChanges();
        }

        /// <summary>
        /// The same dirty test as CanApplySettings, but gated by the base CanCancel instead.
        /// </summary>
        private bool CanResetSettings(object arg)
        {
            if (CanCancel(arg))
            {
                if (IsDirty || _computerDirty)
                {
                    return true;
                }
            }
            return false;
        }

        public RelayCommand GoBackToMain { get; private set; }

        /// <summary>
        /// Switches the parent part back to its first tab, after any confirmation CanExit asks for.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null)
                return;
            if (CanExit())
            {
                (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 0;
            }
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

        public RelayCommand PingCommand { get; private set; }

        /// <summary>
        /// Whitespace-only server names keep the ping disabled.
        /// </summary>
        bool CanPing(object arg)
        {
            return !string.IsNullOrWhiteSpace(ServerToPing);

        }

        /// <summary>
        /// A click while a ping is running is ignored, because the worker's IsBusy stays true until
        /// RunWorkerCompleted.
        /// </summary>
        public void ExecutePing(object arg)
        {
            if (!_testNetwrokSettingsWorker.IsBusy)
            {
                WorkerSubscribe();
                _testNetwrokSettingsWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// These delegates are assigned in the constructor so that the view can bind to the focus
        /// handlers.
        /// </summary>
        public Action<object> IPAddressGotFocusAction { get; private set; }
        public Action<object> IPAddressLostFocusAction { get; private set; }
        public Action<object> DefaultGatewayGotFocusAction { get; private set; }
        public Action<object> DefaultGatewayLostFocusAction { get; private set; }
        public Action<object> DNSServerGotFocusAction { get; private set; }
        public Action<object> DNSServerLostFocusAction { get; private set; }
        #endregion
        #region Private Methods

        private bool IsValidIPAdress(string address)
        {
            System.Net.IPAddress ip;
            return System.Net.IPAddress.TryParse(address, out ip);
        }

        #endregion

        #region Overrides of TalnoZaSettingsViewModelBase

        /// <summary>
        /// Order matters. The reboot prompt runs first, so a declined name change is reverted
        /// before anything is written. If no adapter is found, the method returns before any
        /// configuration write and before the reboot check.
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();
            ShowRebootDialog();
            using (AdapterWrapper adapter = AdapterWrapper.GetAdapterWrapperByConnectionID("Ethernet"))
            {
                if (adapter == null)
                    return;
                adapter.ComputerName = ComputerName;
                // With DHCP only the flag is set. Otherwise the single IP address, mask, DNS
                // server and gateway are applied, and the gateway always gets metric 1, not
                // GatewayCostMetric.
                if (AutoIP)
                {
                    adapter.DHCP = true;
                }
                else
                {
                    adapter.EnableStatic(new[] { IPAddress }, new[] { SubnetMask });
                    adapter.DNSServer = new[] { DNSServer };

                    adapter.SetGateway(new[] { DefaultGateway }, new ushort[] { 1 });

                }
                if (ConfigurationService != null)
                {
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingTestServer, ServerToPing);
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingIPAddress, IPAddress);
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingSubnetMask, SubnetMask);
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingDefaultGateway, DefaultGateway);
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingDNSServer, DNSServer);
                    // The metric uses the invariant culture, and AutoIP is stored as "True" or
                    // "False".
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingGatewayCostMetric, GatewayCostMetric.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    ConfigurationService.Set(ConfigurationSetting.XfmNetworkingDHCP, AutoIP.ToString());
                    // This case-insensitive comparison decides whether the reboot below happens,
                    // independently of the case-sensitive check in the ComputerName setter.
                    if (!string.Equals(ComputerName,
                        ConfigurationService.Get<string>(ConfigurationSetting.XfeComputerName), StringComparison.OrdinalIgnoreCase))
                    {
                        ConfigurationService.Set(ConfigurationSetting.XfeComputerName, ComputerName);
                        _computerDirty = true;
                    }
                    else
                    {
                        _computerDirty = false;
                    }

                    // Re-reading the adapter shows the values it actually took. Because
                    // Initialized is true, those setters mark the view dirty again, which is why
                    // IsDirty is cleared afterwards.
                    using (AdapterWrapper adapterWrapper = AdapterWrapper.GetAdapterWrapperByConnectionID("Ethernet"))
                    {
                        if (adapterWrapper != null)
                            GetPropertiesFromAdapter(adapterWrapper);
                    }
                    IsDirty = false;
                    UpdateCommands();
                }
                else
                {
                    DialogService.Show("Error", "Unable to save changes", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None);
                }
            }
            // Set only when a new computer name was written to configuration.
            if (_computerDirty)
            {
                XfeHelper.Reboot(3);
            }
        }

        /// <summary>
        /// Clearing Initialized lets Initialize run its loading block again. Loading then goes
        /// through the setters without marking the view dirty.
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
        /// The guard makes repeated calls no-ops until CancelChanges clears Initialized. Without a
        /// configuration service nothing loads.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (ConfigurationService != null && !Initialized)
            {
                IsTestSuccess = TestSettingsStatus.None;
                ServerToPing = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingTestServer);
                using (AdapterWrapper adapterWrapper = AdapterWrapper.GetAdapterWrapperByConnectionID("Ethernet"))
                {
                    if (adapterWrapper != null)
                    {
                        MACAddress = adapterWrapper.MACAddress;
                        ComputerName = adapterWrapper.ComputerName;
                    }

                    // With DHCP on and an adapter present, the live addresses are shown. Otherwise
                    // the stored static values are used, even if DHCP is on but no adapter was
                    // found.
                    AutoIP = ConfigurationService.Get<bool>(ConfigurationSetting.XfmNetworkingDHCP);
                    if (AutoIP && adapterWrapper != null)
                    {
                        GetPropertiesFromAdapter(adapterWrapper);
                    }
                    else
                    {
                        IPAddress = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingIPAddress);
                        SubnetMask = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingSubnetMask);
                        DefaultGateway = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDefaultGateway);
                        DNSServer = ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDNSServer);
                        GatewayCostMetric = ConfigurationService.Get<int>(ConfigurationSetting.XfmNetworkingGatewayCostMetric);
                    }
                }

                // Set last, so none of the assignments above counts as an edit.
                Initialized = true;
            }
        }

        private void GetPropertiesFromAdapter(AdapterWrapper adapterWrapper)
        {
            IPAddress = adapterWrapper.IPAddress != null && adapterWrapper.IPAddress.Length > 0
                 ? adapterWrapper.IPAddress[0] : ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingIPAddress);
            SubnetMask = adapterWrapper.SubnetMask != null && adapterWrapper.SubnetMask.Length > 0
                 ? adapterWrapper.SubnetMask[0] : ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingSubnetMask);
            DefaultGateway = adapterWrapper.Gateway != null && adapterWrapper.Gateway.Length > 0
                 ? adapterWrapper.Gateway[0] : ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDefaultGateway);
            DNSServer = adapterWrapper.DNSServer != null && adapterWrapper.DNSServer.Length > 0
                 ? adapterWrapper.DNSServer[0] : ConfigurationService.Get<string>(ConfigurationSetting.XfmNetworkingDNSServer);
            GatewayCostMetric = adapterWrapper.GatewayCostMetric != null && adapterWrapper.GatewayCostMetric.Length > 0
                 ? adapterWrapper.GatewayCostMetric[0] : ConfigurationService.Get<int>(ConfigurationSetting.XfmNetworkingGatewayCostMetric);
        }

        /// <summary>
        /// The on-screen keyboard is shown before the base activation runs.
        /// </summary>
        public override void Activate()
        {
            KeyboardHelper.ShowKeyboard();
            base.Activate();
        }

        /// <summary>
        /// Unlike CanExit, a pending computer-name change alone also asks for confirmation. The
        /// keyboard is hidden only when navigation actually proceeds.
        /// </summary>
        public override void ExecuteNextWindow(object arg)
        {
            if (IsDirty || _computerDirty)
            {
                if (!ConfirmExit())
                {
                    return;
                }
            }
            KeyboardHelper.HideKeyboard();
            base.ExecuteNextWindow(arg);
        }

        /// <summary>
        /// Applies the same confirmation and keyboard handling as ExecuteNextWindow, for the
        /// backward direction.
        /// </summary>
        public override void ExecutePreviousWindow(object arg)
        {
            if (IsDirty || _computerDirty)
            {
                if (!ConfirmExit())
                {
                    return;
                }
            }
            KeyboardHelper.HideKeyboard();
            base.ExecutePreviousWindow(arg);
        }


        /// <summary>
        /// Adds PingCommand to the refresh, so setters that call this also update the Ping button.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();
            PingCommand.OnCanExecuteChanged();
        }
        #endregion
    }
}
