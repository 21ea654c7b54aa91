/*
 * Help-section part, exported through MEF, that shows software, serial and board versions and
 * offers software and firmware update commands. Initialize subscribes to three aggregator events.
 * UpdateSaved refreshes both commands' enabled state, FirmwareLoadEvent drives the imported
 * firmware-progress view model, and SystemStatusChangeEvent waits for statistics. On the first
 * StatisticsReceived, versions are copied from the service proxy, change notifications are raised
 * and the handler unsubscribes. Both updates ask for confirmation first, and the firmware update
 * runs on its own thread.
 */
namespace TalnoZa.Help.HelpParts.ViewModel
{
    using System;
    using System.ComponentModel.Composition;
    using Events;
    using Interfaces;
    using Microsoft.Practices.Prism.Events;
    using TalnoZa.ViewModel;
    using TalnoZa.ViewModel.Messages;
    using XFE.Infrastructure.Helpers;
    using XFE.Infrastructure.Commands;
    using XFE.Infrastructure.Events;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so each instance has its own
    /// selection flag and its own subscriptions.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("2")]
    [Export(typeof(IXFpHelpPart))]
    public class SoftwareVersionHelpPartViewModel : TalnoZaViewModelBase, IXFpHelpPart
    {
        /// <summary>
        /// A plain field: setting Selected raises no PropertyChanged.
        /// </summary>
        private bool _selected = false;

        /// <summary>
        /// LoadFirmwareAction uses this import without a null check, so the import must be filled
        /// before any firmware event arrives.
        /// </summary>
        [Import]
        UpdatingFirmwareProgressViewModel _updatingfirmwareprogress;

        public bool IsHidden
        {
            get
            {
                return false;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Header and Header2 are fixed English strings, unlike the dialog texts, which come from
        /// GetUIString.
        /// </summary>
        public string Header
        {
            get
            {
                return "Software";
            }
        }
        public string Header2
        {
            get
            {
                return "Version";
            }
        }

        public string Icon
        {
            get
            {
                return "Software_Version_Icon";
            }
        }

        [Import(typeof(XFE.Infrastructure.Interfaces.Services.IXfeUpdateService))]
        public XFE.Infrastructure.Interfaces.Services.IXfeUpdateService SoftwareUpdateService { get; set; }

        /// <summary>
        /// Imported under the firmware contract type but declared as the general update-service
        /// interface, so RunUpdate and UpdatePending are called through that interface.
        /// </summary>
        [Import(typeof(XFE.Infrastructure.Interfaces.Services.IXfeFirmwareUpdateService))]
        public XFE.Infrastructure.Interfaces.Services.IXfeUpdateService FirmwareUpdateService { get; set; }

        [Import(typeof(XFE.Infrastructure.Interfaces.Services.IXfeContentService))]
        public XFE.Infrastructure.Interfaces.Services.IXfeContentService ContentService { get; set; }

        /// <summary>
        /// The commands are created before the property imports are filled, which works because
        /// their predicates read the services only when evaluated. SoftwareVersion shows the
        /// localized "Waiting" text until statistics arrive.
        /// </summary>
        public SoftwareVersionHelpPartViewModel()
        {
            this.UpdateProductCommand = new RelayCommand(this.ExecuteUpdateProduct, this.CanUpdateProduct);
            this.UpdateFirmwareCommand = new RelayCommand(this.ExecuteUpdateFirmware, this.CanUpdateFirmware);

            this._softwareVersion = GetUIString("Waiting");
        }

        /// <summary>
        /// False when the import is missing. This class raises no PropertyChanged for this property
        /// or for FirmwareUpdateAvailable.
        /// </summary>
        public bool SoftwareUpdateAvailable
        {
            get
            {
                return this.SoftwareUpdateService != null && this.SoftwareUpdateService.UpdatePending;
            }
        }

        public bool FirmwareUpdateAvailable
        {
            get
            {
                return this.FirmwareUpdateService != null && this.FirmwareUpdateService.UpdatePending;
            }
        }

        /// <summary>
        /// The version fields have no setters and are written only by PopulateVersions. A caller
        /// must raise PropertyChanged afterwards, as OnSystemStatusChanged does.
        /// </summary>
        private string _softwareVersion;
        public string SoftwareVersion
        {
            get { return _softwareVersion; }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
        }

        private string _mainBoardVersion;
        public string MainBoardVersion
        {
            get { return _mainBoardVersion; }
        }

        private string _EOBoardVersion;
        public string EOBoardVersion
        {
            get { return _EOBoardVersion; }
        }

        private string _motorBoardVersion;
        public string MotorBoardVersion
        {
            get { return _motorBoardVersion; }
        }

        /// <summary>
        /// When NeedInvoke is true, the method re-posts itself through BeginInvoke and returns, so
        /// the progress-view and command updates below run in the second pass.
        /// </summary>
        private void LoadFirmwareAction(LoadFirmwareChange loadFirmwareChange)
        {
            if (NeedInvoke)
            {
                // The deferred call gets a new LoadFirmwareChange built from Type, Board and Info,
                // not the incoming instance.
                LoadFirmwareChange tmpFirmwareChange = new LoadFirmwareChange(loadFirmwareChange.Type, loadFirmwareChange.Board, loadFirmwareChange.Info);
                BeginInvoke(new Action(() => { LoadFirmwareAction(tmpFirmwareChange); }));
                return;
            }

            // Count sets the total and resets the written count to 0. For example, Count 400
            // followed by InProgress 100 shows 100 of 400. It also publishes a busy attention
            // request whose text is not localized.
            if (loadFirmwareChange.Type == LoadFirmwareChangeType.Count)
            {
                this._updatingfirmwareprogress.LinesToWrite = loadFirmwareChange.Info;
                this._updatingfirmwareprogress.LinesWritten = 0;    
                ClientAttentionRequestedEventArgs e = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.ClientBusy, "Updating firmware.", false, false, null);
                EventAggregator.GetEvent<XFE.Infrastructure.Events.ClientAttentionRequestedEvent_BG>().Publish(e);
            }
            else if (loadFirmwareChange.Type == LoadFirmwareChangeType.FirmwareUpdated)
            {
                // Closes the progress window and then re-evaluates both commands, so the firmware
                // button reflects the service's new pending state.
                this._updatingfirmwareprogress.CloseCurrentWindowCommand.Execute(null);
                this.UpdateCommands();
            }
            else if (loadFirmwareChange.Type == LoadFirmwareChangeType.InProgress)
            {
                this._updatingfirmwareprogress.LinesWritten = loadFirmwareChange.Info;
            }
            else if (loadFirmwareChange.Type == LoadFirmwareChangeType.Error)
            {
                // Info is appended to the message text as it stands.
                DialogService.ShowMessage("Error while loading firmware: " + loadFirmwareChange.Info, "");
            }
        }

        /// <summary>
        /// Only StatisticsReceived is handled. The handler unsubscribes even when the proxy has no
        /// software version yet; in that case the fields keep their previous values, and later
        /// statistics never refresh them.
        /// </summary>
        private void OnSystemStatusChanged(SystemStatusChange e)
        {
            if (e.Status == SystemStatusChangeEventType.StatisticsReceived)
            {
                this.PopulateVersions();
                this.RaisePropertyChanged(() => this.SoftwareVersion);
                this.RaisePropertyChanged(() => this.SerialNumber);
                this.RaisePropertyChanged(() => this.MainBoardVersion);
                this.RaisePropertyChanged(() => this.MotorBoardVersion);
                this.RaisePropertyChanged(() => this.EOBoardVersion);
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Unsubscribe(this.OnSystemStatusChanged);
            }
        }

        [Import]
        private XFE.Infrastructure.Interfaces.Services.IXFEServiceProxy _serviceProxy;

        /// <summary>
        /// Copies nothing unless a non-empty SoftwareVersion is present. EOBoardVersion takes the
        /// first entry of EOBoards and keeps its previous value (initially null) when that list is
        /// null or empty.
        /// </summary>
        private void PopulateVersions()
        {
            if (this._serviceProxy != null && this._serviceProxy.XFEVersionInfo != null && !string.IsNullOrEmpty(this._serviceProxy.XFEVersionInfo.SoftwareVersion))
            {
                this._softwareVersion = this._serviceProxy.XFEVersionInfo.SoftwareVersion;
                this._serialNumber = this._serviceProxy.XFEVersionInfo.InstrumentSerial;
                this._mainBoardVersion = this._serviceProxy.XFEVersionInfo.MainBoard;
                this._motorBoardVersion = this._serviceProxy.XFEVersionInfo.MotorBoard;
                if (this._serviceProxy.XFEVersionInfo.EOBoards != null && this._serviceProxy.XFEVersionInfo.EOBoards.Count > 0)
                {
                    this._EOBoardVersion = this._serviceProxy.XFEVersionInfo.EOBoards[0];
                }
            }
        }

        #region UpdateProduct

        public RelayCommand UpdateProductCommand { get; private set; }

        /// <summary>
        /// Runs the software update on the calling thread, and only after the user confirms the
        /// restart warning.
        /// </summary>
        private void ExecuteUpdateProduct(object arg)
        {
            if (DialogService.Question(GetUIString("RestartRequired"), GetUIString("UpdateWarningMessage"), GetUIString("ContinueLabel"), GetUIString("Cancel")))
            {
                this.SoftwareUpdateService.RunUpdate();
            }
        }

        /// <summary>
        /// Same test as SoftwareUpdateAvailable.
        /// </summary>
        private bool CanUpdateProduct(object arg)
        {
            return this.SoftwareUpdateService != null && this.SoftwareUpdateService.UpdatePending;
        }
        #endregion

        #region UpdateFirmware

        public RelayCommand UpdateFirmwareCommand { get; private set; }

        /// <summary>
        /// After confirmation, RunUpdate runs on a new thread so the calling thread is not held.
        /// LoadFirmwareAction copes with progress events that arrive off the UI thread.
        /// </summary>
        private void ExecuteUpdateFirmware(object arg)
        {
            if (DialogService.Question(GetUIString("RestartRequired"), GetUIString("UpdateFirmwareWarningMessage"), GetUIString("ContinueLabel"), GetUIString("Cancel")))
            {
                System.Threading.Thread tr = new System.Threading.Thread(() =>
                {
                    this.FirmwareUpdateService.RunUpdate();

                });
                tr.Start();
            }
        }

        /// <summary>
        /// Requires the software-service import to be present and the firmware service to report
        /// UpdatePending.
        /// </summary>
        private bool CanUpdateFirmware(object arg)
        {
            return this.SoftwareUpdateService != null && this.FirmwareUpdateService.UpdatePending;
        }

        #endregion

        /// <summary>
        /// Null: this part has no following view model.
        /// </summary>
        protected override TalnoZa.ViewModel.TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// Until Initialize runs, no events reach this instance: the commands never refresh on
        /// UpdateSaved, no firmware progress is shown, and the versions stay at "Waiting".
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Re-evaluates both CanExecute predicates, so bound buttons pick up a changed
            // UpdatePending after an update is saved.
            EventAggregator.GetEvent<UpdateSaved>().Subscribe(e =>
            {
                this.UpdateProductCommand.OnCanExecuteChanged();
                this.UpdateFirmwareCommand.OnCanExecuteChanged();
            });

            EventAggregator.GetEvent<FirmwareLoadEvent>().Subscribe(LoadFirmwareAction);
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChanged);
        }
    }
}
