/*
 * Turns instrument attention events into on-screen prompts. A Prism handler receives each
 * ClientAttentionRequest and re-queues itself through BeginInvoke while NeedInvoke is set. It then
 * maps the request to one of several outputs: a StatusMessageViewModel built from a
 * StatusMessageInfo, a notification of a resolved view model type, a manual barcode or plate-type
 * panel, or a mini child window. Status messages and notifications live in the shared
 * MessagesCollection, whose overlay Visibility turns Visible when something is added and Collapsed
 * when Close empties it. A System.Timers.Timer started by setting DisplayMaxTime removes the
 * current status message when it elapses, and every general attention request stops that timer
 * first.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Timers;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// MEF exports one shared instance per container, so every importer of MessagesViewModel
    /// receives the same object and sees the same MessagesCollection and the same panel
    /// visibilities.
    /// </summary>
    [Export(typeof(MessagesViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MessagesViewModel : TalnoZaViewModelBase
    {
        /// <summary>
        /// Auto-dismiss timer for the current status message. It is null until DisplayMaxTime is
        /// first set and is replaced by a new timer on each later set. The handlers stop and
        /// dispose it, but the field itself is not reset to null by any method here.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Visibility of the overlay that hosts MessagesCollection. It starts Collapsed,
        /// AddNotification and AddStatusMessage set it Visible, and Close collapses it when the
        /// list becomes empty.
        /// </summary>
        private Visibility _visibility = Visibility.Collapsed;
        /// <summary>
        /// Visibility of the manual cartridge barcode entry panel. While it is Visible, the
        /// open-tray and cartridge-load requests add no status message, and while it is not
        /// Collapsed the cartridge barcode failure notification is not added.
        /// </summary>
        private Visibility _cartrdigeManualBarcodeVisibility = Visibility.Collapsed;
        /// <summary>
        /// Visibility of the manual plate barcode entry panel. While it is Visible the barcoded
        /// plate load prompt is skipped, and while it is not Collapsed plate barcode connection
        /// failures produce neither a status message nor a notification.
        /// </summary>
        private Visibility _plateManualBarcodeVisibility = Visibility.Collapsed;
        /// <summary>
        /// Visibility of the plate type O panel. Only the RequestPreviousLoadInformation request
        /// sets it Visible, and Close collapses it when given the PlateTypeOActionViewModel.
        /// </summary>
        private Visibility _plateTypeOVisibility = Visibility.Collapsed;
        /// <summary>
        /// Interval handed to the auto-dismiss timer. System.Timers.Timer measures intervals in
        /// milliseconds, so a value of 3000 means three seconds.
        /// </summary>
        private long _displayMaxTime;
        /// <summary>
        /// Panel view models below are null while their panel is hidden. The matching request
        /// assigns them from ServiceLocator, and Close clears them. They are kept outside
        /// MessagesCollection.
        /// </summary>
        private RequestCartridgeBarcodeInfoViewModel _requestCartridgeBarcodeInfoViewModel;
        private RequestPlateBarCodeInfoViewModel _requestPlateBarCodeInfoViewModel;
        private PlateTypeOActionViewModel _requestPlateTypeOActionViewModel;
        /// <summary>
        /// Backing list for the overlay. It holds the status message and notifications of several
        /// MessagesBaseViewModel subtypes, while the three panel view models above never enter it.
        /// </summary>
        private ObservableCollection<MessagesBaseViewModel> _messsagesCollection;

        /// <summary>
        /// Starts with an empty list, so AddNotification and the removal loops can enumerate it
        /// right away, and with no timer until DisplayMaxTime is set.
        /// </summary>
        public MessagesViewModel()
        {
            _messsagesCollection = new ObservableCollection<MessagesBaseViewModel>();
            _timer = null;
        }

        /// <summary>
        /// Hooks both attention events after base initialization. Prism's Subscribe without a
        /// ThreadOption delivers on the publisher's thread, which is why both handlers check
        /// NeedInvoke before they touch bound state.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // General attention requests go to the large dispatcher below, which also stops the
            // auto-dismiss timer for each of them.
            EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent);
            // Software-update requests use a separate event whose payload is typed as the base
            // args; the handler casts it to the service-specific type.
            EventAggregator.GetEvent<ClientAttentionToServiceRequestedEvent_BG>().Subscribe(OnClientAttentionToServiceRequestedEvent);
        }

        /// <summary>
        /// Always null, so this view model hands no next view model to the base class.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// PropertyChanged is raised only on an actual change, so the repeated Visible assignments
        /// from AddNotification and AddStatusMessage raise no redundant notifications.
        /// </summary>
        public Visibility Visibility
        {
            get { return _visibility; }
            set { if (_visibility != value) { _visibility = value; RaisePropertyChanged(() => Visibility); } }
        }

        /// <summary>
        /// Each set stores the interval and starts a fresh timer whose Elapsed handler, OnTimer3,
        /// removes the current status message. The Timer constructor throws ArgumentException for
        /// an interval of zero or less, or above Int32.MaxValue. AutoReset defaults to true, so the
        /// timer keeps firing every interval until RemoveStatusMessages or the attention handler
        /// stops it. For example, setting 5000 schedules removal of the shown status message five
        /// seconds later.
        /// </summary>
        public long DisplayMaxTime
        {
            get { return _displayMaxTime; }
            set
            {
                _displayMaxTime = value;
                //Set up a timer for NOTIFICATION_DISPLAY_MAX_TIME before stop sending messages.
                _timer = new Timer(_displayMaxTime);
                // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread.
                // RemoveStatusMessages therefore marshals itself back through NeedInvoke before it
                // touches the collection.
                _timer.Elapsed += OnTimer3;
                _timer.Start();
            }
        }

        /// <summary>
        /// Equal values are ignored. The RequestCartridgeBarcodeInformation case sets this Visible
        /// and Close sets it Collapsed. The attention dispatcher reads it to gate several cartridge
        /// prompts.
        /// </summary>
        public Visibility CartrdigeManualBarcodeVisibility
        {
            get { return _cartrdigeManualBarcodeVisibility; }
            set
            {
                if (_cartrdigeManualBarcodeVisibility == value)
                {
                    return;
                }
                _cartrdigeManualBarcodeVisibility = value;
                RaisePropertyChanged(() => CartrdigeManualBarcodeVisibility);
            }
        }

        /// <summary>
        /// Equal values are ignored. The RequestPlateBarcodeInformation case sets this Visible and
        /// Close sets it Collapsed. The dispatcher reads it to gate the barcoded plate load prompt
        /// and the plate barcode failure handling.
        /// </summary>
        public Visibility PlateManualBarcodeVisibility
        {
            get { return _plateManualBarcodeVisibility; }
            set
            {
                if (_plateManualBarcodeVisibility == value)
                {
                    return;
                }
                _plateManualBarcodeVisibility = value;
                RaisePropertyChanged(() => PlateManualBarcodeVisibility);
            }
        }

        /// <summary>
        /// Set Visible by RequestPreviousLoadInformation and Collapsed by Close; unlike the two
        /// barcode panels, closing it does not hide the keyboard.
        /// </summary>
        public Visibility PlateTypeOVisibility
        {
            get { return _plateTypeOVisibility; }
            set
            {
                if (_plateTypeOVisibility == value)
                {
                    return;
                }
                _plateTypeOVisibility = value;
                RaisePropertyChanged(() => PlateTypeOVisibility);
            }
        }

        /// <summary>
        /// Bound to the manual cartridge barcode panel. The setter compares references, so
        /// assigning the same instance again raises nothing. Close assigns null after collapsing
        /// the panel.
        /// </summary>
        public RequestCartridgeBarcodeInfoViewModel RequestCartridgeBarcodeInfoViewModel
        {
            get
            {
                return _requestCartridgeBarcodeInfoViewModel;
            }
            set
            {
                if (_requestCartridgeBarcodeInfoViewModel == value)
                {
                    return;
                }
                _requestCartridgeBarcodeInfoViewModel = value;
                RaisePropertyChanged(() => RequestCartridgeBarcodeInfoViewModel);
            }
        }

        /// <summary>
        /// Bound to the manual plate barcode panel, with the same reference check as the cartridge
        /// panel. Close assigns null after it collapses PlateManualBarcodeVisibility.
        /// </summary>
        public RequestPlateBarCodeInfoViewModel RequestPlateBarCodeInfoViewModel
        {
            get
            {
                return _requestPlateBarCodeInfoViewModel;
            }
            set
            {
                if (_requestPlateBarCodeInfoViewModel == value)
                {
                    return;
                }
                _requestPlateBarCodeInfoViewModel = value;
                RaisePropertyChanged(() => RequestPlateBarCodeInfoViewModel);
            }
        }

        /// <summary>
        /// Exposed as PlateTypeOActionViewModel, although its backing field is named
        /// _requestPlateTypeOActionViewModel; both names refer to the same panel view model.
        /// </summary>
        public PlateTypeOActionViewModel PlateTypeOActionViewModel
        {
            get
            {
                return _requestPlateTypeOActionViewModel;
            }
            set
            {
                if (_requestPlateTypeOActionViewModel == value)
                {
                    return;
                }
                _requestPlateTypeOActionViewModel = value;
                RaisePropertyChanged(() => PlateTypeOActionViewModel);
            }
        }

        /// <summary>
        /// Handles software-update attention requests. The args arrive typed as the base class, so
        /// they are cast to ClientAttentionToServiceRequestedEventArgs, and anything else is
        /// ignored without logging. Both update prompts are shown as a QuestionViewModel in the
        /// view's MiniChildWindow rather than through MessagesCollection. Any request value not
        /// listed in the switch is logged and then dropped.
        /// </summary>
        private void OnClientAttentionToServiceRequestedEvent(ClientAttentionRequestedEventArgs ceargs)
        {
            try
            {
                var ce = ceargs as ClientAttentionToServiceRequestedEventArgs;
                if (ce == null)
                {
                    return;
                }

                // When NeedInvoke is set, the same method is queued through BeginInvoke with the
                // already cast args and this call returns, so logging and dialogs happen only on
                // the queued pass.
                if (NeedInvoke)
                {
                    BeginInvoke(() => OnClientAttentionToServiceRequestedEvent(ce));
                    return;
                }

                TraceHelper.WriteInfo("Client Attention To Service: {0}-{1}", ce.ClientAttentionRequest, ce.MessageText);

                var info = new StatusMessageInfo()
                {
                    IsPositiveButtonVisible = true,
                    IsNegativeButtonVisible = false,
                    IsTestMessage = ce.IsTestMessage
                };

                // The two cases differ only in the caption key. Both pass the original args to the
                // dialog as Eventdata.
                switch (ce.ClientAttentionRequest)
                {

                    case ClientAttentionRequest.ServiceSoftwareUpdateAvailable:
                        {
                            // GetInstance resolves through the container. If the type cannot be
                            // resolved the call throws, and the catch below passes that to
                            // ExceptionHelper.
                            var viewModel = ServiceLocator.Current.GetInstance<QuestionViewModel>();
                            viewModel.Caption = GetUIString("ContentAvailable");
                            viewModel.Eventdata = ce;
                            // MiniChildWindow hosts the question outside MessagesCollection, so
                            // Close and the overlay Visibility play no part in dismissing it.
                            View.MiniChildWindow.Show(viewModel);
                            break;
                        }

                    case ClientAttentionRequest.ServiceSoftwareUpdateReadyToStartTransition:
                        {
                            var viewModel = ServiceLocator.Current.GetInstance<QuestionViewModel>();
                            viewModel.Caption = GetUIString("RestartRequired");
                            viewModel.Eventdata = ce;
                            View.MiniChildWindow.Show(viewModel);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions end here and go to ExceptionHelper instead of propagating back to the
                // event publisher or to the dispatcher that ran the queued call.
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Central dispatcher for general attention requests. Each call first stops the
        /// auto-dismiss timer. Once on the right thread, it logs the request and picks an outcome
        /// by request value. The outcome is one of: nothing, only clearing the current status
        /// message, a new status message built from info, a notification added through
        /// AddNotification, or a dedicated panel or child window. Request values not named in the
        /// switch leave the screen as it is.
        /// </summary>
        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {
            try
            {
                // The timer is stopped before the NeedInvoke check, so on the first pass the old
                // timer stops raising OnTimer3 before the request is handled on the queued pass.
                if (_timer != null)
                {
                    _timer.Stop();
                    // Elapsed is detached as well as stopped, unlike in RemoveStatusMessages, so
                    // this timer instance no longer calls OnTimer3.
                    _timer.Elapsed -= OnTimer3;
                    _timer.Dispose();
                }

                if (NeedInvoke)
                {
                    // The args are captured unchanged for the queued pass, where the timer block
                    // above runs once more before the request is logged.
                    BeginInvoke(() => OnClientAttentionRequestedEvent(e));
                    return;
                }

                // Every request is logged at info level; the error cases below write an additional
                // warning entry.
                TraceHelper.WriteInfo("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);

                // These are the defaults every case starts from: positive button shown, negative
                // button hidden, and the test flag copied from the args. A case that never sets
                // IsNegativeButtonVisible, such as RequestCartridgeUnLoad, therefore shows a
                // single button.
                var info = new StatusMessageInfo()
                {
                    IsPositiveButtonVisible = true,
                    IsNegativeButtonVisible = false,
                    IsTestMessage = e.IsTestMessage
                };

                switch (e.ClientAttentionRequest)
                {
                    // Apart from the timer stop and the log entry, these requests change nothing
                    // on screen, and an existing status message stays in place.
                    case ClientAttentionRequest.CartridgeCartridgeReady:
                    case ClientAttentionRequest.CartridgeAssayComplete:
                    case ClientAttentionRequest.RequestClearCurrentAttention:
                    case ClientAttentionRequest.QuickDebugMode:
                    case ClientAttentionRequest.StopProgress:
                    case ClientAttentionRequest.FrontDoorIsOpen:
                    case ClientAttentionRequest.SoftwareUpdated:
                    case ClientAttentionRequest.AboutToHome:
                    case ClientAttentionRequest.BarcodeTestVerificationOn:
                        break;

                    // The barcode menu, barcode failure and plate barcode test transitions only
                    // clear the current status message and add nothing in its place.
                    case ClientAttentionRequest.BarcodeMenuOpen:
                        RemoveStatusMessages();
                        break;

                    case ClientAttentionRequest.BarcodeFailure:
                        RemoveStatusMessages();
                        break;

                    case ClientAttentionRequest.PlateBarcodeTestStarted:
                        RemoveStatusMessages();
                        break;

                    case ClientAttentionRequest.PlateBarcodeTestSuccessful:
                        RemoveStatusMessages();
                        break;

                    case ClientAttentionRequest.PlateBarcodeTestFailed:
                        RemoveStatusMessages();
                        break;

                    // Status-message cases fill info and call AddStatusMessage, which drops the
                    // previous status message first. This one also shows a cancel-assay button
                    // next to Continue.
                    case ClientAttentionRequest.RequestValidProcessBarcode:
                        // Status carries the request value into the StatusMessageInfo; every
                        // status-message case sets it the same way.
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("BarcodeTest");
                        info.Description = GetUIString("RequestValidCartridgeBarcode_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Plate barcode variant: the same title as the cartridge request but only a
                    // Continue button.
                    case ClientAttentionRequest.RequestValidSpotBarcode:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("BarcodeTest");
                        info.Description = GetUIString("RequestValidPlateBarcode_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    // A single OK button is shown; no negative label is set because that button
                    // stays hidden.
                    case ClientAttentionRequest.RequestEmptyTray:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("BarcodeTest");
                        info.Description = GetUIString("RequestEmptyTray_Message");
                        info.PositiveButtonLabel = GetUIString("protocol_edit_ok");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    // The three cleaning-plate prompts share the ProbesCleaner title. Placing the
                    // plate offers cancel, removing it does not, and the invalid-plate case uses
                    // the Error message type with a single OK.
                    case ClientAttentionRequest.RequestPutCleaningPlate:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("ProbesCleaner");
                        info.Description = GetUIString("RequestPutCleaningPlate_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestRemoveCleaningPlate:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("ProbesCleaner");
                        info.Description = GetUIString("RequestRemoveCleaningPlate_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.InvalidCleaningPlate:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ProbesCleaner");
                        info.Description = GetUIString("RequestInvalidCleaningPlate_Message");
                        info.PositiveButtonLabel = GetUIString("protocol_edit_ok");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    // The lid and unspotted-cartridge prompts reuse the
                    // RequestLoadUnspottedCartridge_Title key. Only the load and unload prompts
                    // offer cancel.
                    case ClientAttentionRequest.RequestRemoveLid:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RequestLoadUnspottedCartridge_Title");
                        info.Description = GetUIString("RequestRemoveLid_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestUnLoadUnspottedCartridge:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RequestLoadUnspottedCartridge_Title");
                        info.Description = GetUIString("RequestUnloadUnspottedCartridge_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestLoadUnspottedCartridge:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RequestLoadUnspottedCartridge_Title");
                        info.Description = GetUIString("RequestLoadUnspottedCartridge_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // The negative label depends on IsTestMessage: test runs get the cancel-test
                    // string and other runs get the cancel-assay string. The same choice recurs in
                    // the open-tray, cartridge-load and out-of-date cases.
                    case ClientAttentionRequest.RequestInjectionTestCartridge:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("InjectionTest");
                        info.Description = GetUIString("RequestInjectionTestCartridge_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        if (e.IsTestMessage)
                        {
                            info.NegativeButtonLabel = GetUIString("cancel_test_title");
                        }
                        else
                        {
                            info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        }
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // This prompt is skipped while the manual cartridge barcode panel is Visible,
                    // so a new load prompt is not added during manual entry. A skipped request is
                    // dropped, not deferred.
                    case ClientAttentionRequest.RequestOpenTrayForCartridge:
                        if (CartrdigeManualBarcodeVisibility != Visibility.Visible)
                        {
                            info.Status = e.ClientAttentionRequest;
                            info.MessageType = StatusMessageType.Info;
                            info.Title = GetUIString("PrepareCartridgePlateTitle");
                            info.Description = GetUIString("PrepareCartridgePlateMessage");
                            info.PositiveButtonLabel = GetUIString("ContinueLabel");
                            if (e.IsTestMessage)
                            {
                                info.NegativeButtonLabel = GetUIString("cancel_test_title");
                            }
                            else
                            {
                                info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                            }
                            info.IsNegativeButtonVisible = true;
                            // DeviceIcon is a WPF pack URI into the TalnoZa.Style assembly's
                            // Images folder; every icon below uses the same form.
                            info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Eject_Cartridge.png";
                            AddStatusMessage(info);
                        }
                        break;

                    // Same panel gate, with a three-way cancel label. A test message comes first,
                    // then an ExtraMessage exactly equal to "Maintenance" (a case-sensitive string
                    // comparison), and otherwise the cancel-assay string. For example, a non-test
                    // request with ExtraMessage "Maintenance" gets the plain Cancel label.
                    case ClientAttentionRequest.RequestBarcodedCartridgeLoad:
                        if (CartrdigeManualBarcodeVisibility != Visibility.Visible)
                        {
                            info.Status = e.ClientAttentionRequest;
                            info.MessageType = StatusMessageType.Info;
                            // This is the only case that sets IsDualImage and ExtraImage,
                            // alongside ExtraDescription and the usual DeviceIcon.
                            info.IsDualImage = true;
                            info.Title = GetUIString("LoadCartridgeTitle");
                            info.Description = GetUIString("CartridgePlateRequestMessage");
                            info.PositiveButtonLabel = GetUIString("ContinueLabel");
                            if (e.IsTestMessage)
                            {
                                info.NegativeButtonLabel = GetUIString("cancel_test_title");
                            }
                            else if (e.ExtraMessage == "Maintenance")
                            {
                                info.NegativeButtonLabel = GetUIString("Cancel");
                            }
                            else
                            {
                                info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                            }
                            info.IsNegativeButtonVisible = true;
                            info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Remove_Cartridge_Lid.png";
                            info.ExtraDescription = GetUIString("CartridgePlateRequestMessageExtra");
                            info.ExtraImage = "/TalnoZa.Style;component/Images/Dialog_Load_Cartridge_Plate.png";
                            AddStatusMessage(info);
                        }
                        break;

                    // Same panel gate and strings as the barcoded load, but with a single image
                    // and a fixed cancel-assay label regardless of IsTestMessage.
                    case ClientAttentionRequest.RequestVersion3CartridgeLoad:
                        if (CartrdigeManualBarcodeVisibility != Visibility.Visible)
                        {
                            info.Status = e.ClientAttentionRequest;
                            info.MessageType = StatusMessageType.Info;
                            info.Title = GetUIString("LoadCartridgeTitle");
                            info.Description = GetUIString("CartridgePlateRequestMessage");
                            info.PositiveButtonLabel = GetUIString("ContinueLabel");
                            info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                            info.IsNegativeButtonVisible = true;
                            info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Load_Cartridge_Plate.png";
                            AddStatusMessage(info);
                        }
                        break;

                    // Same gate again. It sets ExtraDescription but not IsDualImage or ExtraImage,
                    // so it differs from the barcoded load in those two fields.
                    case ClientAttentionRequest.AddPlateToSlotTwo:
                        if (CartrdigeManualBarcodeVisibility != Visibility.Visible)
                        {
                            info.Status = e.ClientAttentionRequest;
                            info.MessageType = StatusMessageType.Info;
                            info.Title = GetUIString("LoadCartridgeTitle");
                            info.Description = GetUIString("CartridgePlateRequestMessage");
                            info.ExtraDescription = GetUIString("CartridgePlateRequestMessageExtra");
                            info.PositiveButtonLabel = GetUIString("ContinueLabel");
                            info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                            info.IsNegativeButtonVisible = true;
                            info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Load_Cartridge_Plate.png";
                            AddStatusMessage(info);
                        }
                        break;

                    // Gated by the plate panel instead of the cartridge panel; its positive button
                    // carries the CloseDoorLabel string.
                    case ClientAttentionRequest.RequestBarcodedPlateLoad:
                        if (PlateManualBarcodeVisibility != Visibility.Visible)
                        {
                            info.Status = e.ClientAttentionRequest;
                            info.MessageType = StatusMessageType.Info;
                            info.Title = GetUIString("PlateRequestTitle");
                            info.Description = GetUIString("CellPlateRequestMessage");
                            info.PositiveButtonLabel = GetUIString("CloseDoorLabel");
                            info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                            info.IsNegativeButtonVisible = true;
                            info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Swap_Plate.png";
                            AddStatusMessage(info);
                        }
                        break;

                    // The slot-two plate prompts are not gated by either manual panel and offer
                    // only Continue; they differ only in the description key.
                    case ClientAttentionRequest.RequestBarcodedSlot2PlateLoad:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("LoadUtilityPlateTitle");
                        info.Description = GetUIString("UtilityPlateRequestMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Swap_Plate.png";
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestPlateSlotTwoLoad:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("LoadUtilityPlateTitle");
                        info.Description = GetUIString("UtilityPlateOnlyRequestMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Swap_Plate.png";
                        AddStatusMessage(info);
                        break;

                    // The unload and eject prompts leave IsNegativeButtonVisible at its default
                    // false, so only the Continue button appears.
                    case ClientAttentionRequest.RequestCartridgeUnLoad:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("UnloadSensorCartridge");
                        info.Description = GetUIString("RemoveCartridgeMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Unload_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestUtilityCartridgeUnLoad:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("UnloadSensorCartridge");
                        info.Description = GetUIString("RemoveUtilityCartridgeMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Unload_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestUtilityCartridgeEject:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RemoveUtilityCartridgeTitle");
                        info.Description = GetUIString("RemoveUtilityCartridgeMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Eject_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.RequestIncubatorForPlates:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("ReadyForCellPlateTitle");
                        info.Description = GetUIString("ReadyForCellPlateMessage");
                        info.PositiveButtonLabel = GetUIString("OpenTrayLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Load_Cell_Plate.png";
                        AddStatusMessage(info);
                        break;

                    // NegativeButtonLabel is set to empty while visibility stays false from the
                    // defaults, so only the Eject button is shown.
                    case ClientAttentionRequest.RequestStripCartridgeEject:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("StripCartridgeTitle");
                        info.Description = GetUIString("StripCartridgeMessage");
                        info.PositiveButtonLabel = GetUIString("Eject");
                        info.NegativeButtonLabel = string.Empty;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Eject_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // The button layout is inverted here: the positive button is hidden with an
                    // empty label and only cancel-assay is shown. DontShowCancelDialog is set on
                    // the info for this case alone.
                    case ClientAttentionRequest.SensorCartridgeNotDetected:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("CartridgeError");
                        info.Description = GetUIString("CartridgeNotDetectedMessage");
                        info.PositiveButtonLabel = "";
                        info.IsPositiveButtonVisible = false;
                        info.IsNegativeButtonVisible = true;
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/CartridgeOut.png";
                        info.DontShowCancelDialog = true;
                        AddStatusMessage(info);
                        break;

                    // The single positive button carries the OpenDoorTitle string; the empty
                    // negative label goes with the default hidden state.
                    case ClientAttentionRequest.PleaseReopenFrontDoor:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RequestReOpenDoorTitle");
                        info.Description = GetUIString("ReopenDoorMessage");
                        info.PositiveButtonLabel = GetUIString("OpenDoorTitle");
                        info.NegativeButtonLabel = string.Empty;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Eject_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // A Warning-type message with only Continue, using the expired-cartridge icon.
                    case ClientAttentionRequest.RequestLastTimeSpottedCartridge:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Warning;
                        info.Title = GetUIString("LastTimeCartridgeTitle");
                        info.Description = GetUIString("LastTimeCartridgeMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = string.Empty;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Expired_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // ShowCancel from the args controls both the cancel button and the wording.
                    // ExtraMessage is inserted as given, and a null value adds nothing after the
                    // label. For example, with ShowCancel true and ExtraMessage E, the description
                    // gets a new line "Expiration Date was: E" and then a new line "Continue
                    // anyway?". With ShowCancel false, only the expiry line is appended.
                    case ClientAttentionRequest.CartridgeOutOfDate:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Warning;
                        info.Title = GetUIString("CartridgeIsExpiredTitle");
                        info.Description = GetUIString("CartridgeIsExpiredMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");

                        if (e.IsTestMessage)
                        {
                            info.NegativeButtonLabel = GetUIString("cancel_test_title");
                        }
                        else
                        {
                            info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        }
                        info.IsNegativeButtonVisible = e.ShowCancel;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Expired_Cartridge.png";
                        if (e.ShowCancel)
                        {
                            info.Description += "\nExpiration Date was: " + e.ExtraMessage + "\nContinue anyway?";
                        }
                        else
                        {
                            info.Description += "\nExpiration Date was: " + e.ExtraMessage;
                        }
                        AddStatusMessage(info);
                        break;

                    // Plate-lot variant: cancel is always offered and the question is always
                    // appended, with no test-message or ShowCancel branching.
                    case ClientAttentionRequest.LotUsageOutOfDate:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Warning;
                        info.Title = GetUIString("PlateIsExpiredTitle");
                        info.Description = GetUIString("PlateIsExpiredMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Expired_Plate.png";
                        info.Description += "\nExpiration Date was: " + e.ExtraMessage + "\nContinue anyway?";
                        AddStatusMessage(info);
                        break;

                    // Any DoorClosingTimerViewModel notification is removed before the status
                    // message is added, so the countdown notification and this waiting message are
                    // not listed together. Both buttons are hidden and unlabelled, so this message
                    // offers no action and stays until a later request or the timer removes it.
                    case ClientAttentionRequest.RequestCloseDoorCountdown:
                        CloseDoorClosingTimer();
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("DoorClosingTitle");
                        info.Description = GetUIString("DoorClosingWaitMessage");
                        info.PositiveButtonLabel = string.Empty;
                        info.NegativeButtonLabel = string.Empty;
                        info.IsPositiveButtonVisible = false;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Place_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // Both door requests build the same single-button message whose button carries
                    // the CloseDoorLabel string.
                    case ClientAttentionRequest.RequestCloseDoor:
                    case ClientAttentionRequest.RequestCloseDoorAfterLoading:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("CloseDoorLabel");
                        info.Description = GetUIString("CloseDoor_Message");
                        info.PositiveButtonLabel = GetUIString("CloseDoorLabel");
                        info.NegativeButtonLabel = string.Empty;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Place_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // Errors
                    case ClientAttentionRequest.ErrorOpenTrayError:
                        // The error cases from here to the special errors also write a warning
                        // trace before building their message.
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("PlateError");
                        info.Description = GetUIString("PlateError_Message");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Plate_Fail.png";
                        AddStatusMessage(info);
                        break;

                    // Despite the cleaning-plate title, the description key is
                    // PlateAssayError_Message, and the icon is the unload-cartridge image.
                    case ClientAttentionRequest.ErrorInvalidCleaningPlateError:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("CleaningPlateError");
                        info.Description = GetUIString("PlateAssayError_Message");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Unload_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // Both cartridge load errors share one message offering open-door or
                    // cancel-assay.
                    case ClientAttentionRequest.ErrorCartridgeLoadError:
                    case ClientAttentionRequest.ErrorBarcodedCartridgeLoadError:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("Cartridge_Error");
                        info.Description = GetUIString("Catridge_ErrorMessage");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Cartridge_Fail.png";
                        AddStatusMessage(info);
                        break;

                    // The positive button carries the Manual string and no DeviceIcon is set.
                    case ClientAttentionRequest.ErrorBarcodeDecoderNotDetected:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("Barcode_Decoder_Error");
                        info.Description = GetUIString("BarCode_Decoder_ErrorMessage");
                        info.PositiveButtonLabel = GetUIString("Manual");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Max-usage error, offering open-door or cancel-assay with the cartridge-fail
                    // icon.
                    case ClientAttentionRequest.ErrorCartridgeProcessorFull:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("CartridgeMaxUsageErrorTitle");
                        info.Description = GetUIString("MaxUsageReachedMessage");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Cartridge_Fail.png";
                        AddStatusMessage(info);
                        break;

                    // Type-not-found errors offer Retry instead of open-door; the plate variant
                    // below mirrors this one with plate keys and icon.
                    case ClientAttentionRequest.ErrorDisplayCartridgeTypeNotFound:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("RequestDisplayCartridgeTypeNotFound_Title");
                        info.Description = GetUIString("RequestDisplayCartridgeTypeNotFound_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Invalid_Cartridge.png";
                        AddStatusMessage(info);
                        break;

                    // The title comes from the SupportPlateError_Message key and the description
                    // from InvalidPlateForLoad_Message.
                    case ClientAttentionRequest.ErrorInvalidSupplementalPlateError:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("SupportPlateError_Message");
                        info.Description = GetUIString("InvalidPlateForLoad_Message");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Invalid_Plate.png";
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorDisplayPlateTypeNotFound:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("RequestDisplayPlateTypeNotFound_Title");
                        info.Description = GetUIString("RequestDisplayPlateTypeNotFound_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Invalid_Plate.png";
                        AddStatusMessage(info);
                        break;

                    // The assay and maintenance variants share one wrong-plate message;
                    // ErrorWrongCellPlateType below builds an identical one.
                    case ClientAttentionRequest.ErrorWrongCellPlateTypeAssay:
                    case ClientAttentionRequest.ErrorWrongCellPlateTypeMaintenance:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("WrongPlate_Error");
                        info.Description = GetUIString("WrongPlate_ErrorMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Wrong_Cell_Plate.png";
                        AddStatusMessage(info);
                        break;

                    // This opens the plate type O panel instead of a status message, and the
                    // current status message is not removed. The view model is assigned before the
                    // panel turns Visible, so the panel is bound when it appears.
                    case ClientAttentionRequest.RequestPreviousLoadInformation:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        PlateTypeOActionViewModel = ServiceLocator.Current.GetInstance<PlateTypeOActionViewModel>();
                        PlateTypeOVisibility = Visibility.Visible;
                        break;

                    case ClientAttentionRequest.ErrorWrongCellPlateType:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("WrongPlate_Error");
                        info.Description = GetUIString("WrongPlate_ErrorMessage");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Wrong_Cell_Plate.png";
                        AddStatusMessage(info);
                        break;

                    // Calibration warning: a Warning-type message with Continue and cancel-assay,
                    // despite the warning trace it shares with the error cases.
                    case ClientAttentionRequest.CalibrationWarning:
                        TraceHelper.WriteWarning("Client Attention: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Warning;
                        info.Title = GetUIString("Calibration_Warning_Title");
                        info.Description = GetUIString("Calibration_Warning_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Home request: a single Continue button with the close-tray icon.
                    case ClientAttentionRequest.AutomationHomeRequest:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Info;
                        info.Title = GetUIString("RequestHomeTitle");
                        info.Description = GetUIString("ReadyToHome");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = string.Empty;
                        info.DeviceIcon = "/TalnoZa.Style;component/Images/close_tray.png";
                        AddStatusMessage(info);
                        break;

                    // Clears the status message and adds the door-closing countdown notification
                    // titled with DoorCloseSoon; AddNotification skips the add when one is already
                    // listed. CloseDoorClosingTimer removes this notification again when
                    // RequestCloseDoorCountdown arrives.
                    case ClientAttentionRequest.RequestProbeTipWaveLengthCheckCountdownStarted:
                        RemoveStatusMessages();
                        AddNotification<DoorClosingTimerViewModel>(GetUIString("DoorCloseSoon"));
                        break;

                    // Clears the status message and lists a PlateOrientationErrorActionViewModel
                    // notification instead.
                    case ClientAttentionRequest.RequestPlateOrientationWarning:
                        RemoveStatusMessages();
                        AddNotification<PlateOrientationErrorActionViewModel>(GetUIString("PlateOrientationWarning"));
                        break;

                    // The check is for Collapsed rather than for not Visible, so a Hidden panel
                    // also suppresses this notification, unlike the load prompts above that skip
                    // only on Visible. No status message is removed here.
                    case ClientAttentionRequest.ErrorCartridgeBarcodeConnectionFailure:
                        if (CartrdigeManualBarcodeVisibility == Visibility.Collapsed)
                        {
                            AddNotification<CartridgeBarcodeFailureActionViewModel>(GetUIString("CartridgeBarcodeReadError"));
                        }
                        break;

                    // Test runs get a status message with a single Continue button. Other runs get
                    // a PlateBarcodeFailureActionViewModel notification, which leaves any current
                    // status message in place.
                    case ClientAttentionRequest.ErrorPlateBarcodeConnectionFailure:
                        if (PlateManualBarcodeVisibility == Visibility.Collapsed)
                        {
                            if (info.IsTestMessage)
                            {
                                info.Status = e.ClientAttentionRequest;
                                info.MessageType = StatusMessageType.Error;
                                info.Title = GetUIString("critical_error");
                                info.Description = GetUIString("Plate_Barcode_Error");
                                info.PositiveButtonLabel = GetUIString("ContinueLabel");
                                info.IsNegativeButtonVisible = false;
                                info.DeviceIcon = "/TalnoZa.Style;component/Images/Dialog_Plate_Barcode.png";
                                AddStatusMessage(info);
                            }
                            else
                            {
                                AddNotification<PlateBarcodeFailureActionViewModel>(GetUIString("PlateBarcodeError"));
                            }
                        }
                        break;

                    // Opens the manual cartridge barcode panel. The view model is assigned before
                    // Visibility turns Visible. From then on, the gated cartridge prompts above
                    // are skipped until Close collapses the panel.
                    case ClientAttentionRequest.RequestCartridgeBarcodeInformation:
                        RequestCartridgeBarcodeInfoViewModel = ServiceLocator.Current.GetInstance<RequestCartridgeBarcodeInfoViewModel>();
                        CartrdigeManualBarcodeVisibility = Visibility.Visible;
                        break;

                    // Opens the manual plate barcode panel in the same order; the barcoded plate
                    // load prompt is skipped until Close collapses it.
                    case ClientAttentionRequest.RequestPlateBarcodeInformation:
                        RequestPlateBarCodeInfoViewModel = ServiceLocator.Current.GetInstance<RequestPlateBarCodeInfoViewModel>();
                        PlateManualBarcodeVisibility = Visibility.Visible;
                        break;

                    // Adds the tray temperature alarm notification without clearing the current
                    // status message.
                    case ClientAttentionRequest.TemperatureControllerWarningMessage:
                        AddNotification<TrayTemperatureAlarmStatusViewModel>(GetUIString("TemperatureAlarm"));
                        break;

                    // Shown as a mini child window outside MessagesCollection, so Close and the
                    // overlay Visibility do not track it.
                    case ClientAttentionRequest.InstrumentControllerInitializingStatus:
                        View.MiniChildWindow.Show(ServiceLocator.Current.GetInstance<UpdatingFirmwareProgressViewModel>());
                        break;

                    // Special Errors
                    case ClientAttentionRequest.ErrorNeedToSetMotorType:
                        // These errors set no DeviceIcon and write no warning trace beyond the
                        // info entry logged for every request.
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorNeedToSetMotorType_Title");
                        info.Description = GetUIString("ErrorNeedToSetMotorType_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorNeedToUpdateEOFirmware:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorNeedToUpdateEOFirmware_Title");
                        info.Description = GetUIString("ErrorNeedToUpdateEOFirmware_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    // The description is the raw MessageText from the args, not a UI string key; a
                    // null or empty text is shown as is.
                    case ClientAttentionRequest.MachineWarningDialog:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("Error");
                        info.Description = e.MessageText;
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorFirmwareNotCompatible:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorFirmwareNotCompatible_Title");
                        info.Description = GetUIString("ErrorFirmwareNotCompatible_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    // Falls back to the ErrorMonitoringError_Message string when MessageText is
                    // null or empty; otherwise it shows the text from the args.
                    case ClientAttentionRequest.ErrorMonitoringError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMonitoringError_Title");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        if (string.IsNullOrEmpty(e.MessageText))
                        {
                            info.Description = GetUIString("ErrorMonitoringError_Message");
                        }
                        else
                        {
                            info.Description = e.MessageText;
                        }

                        AddStatusMessage(info);
                        break;

                    // Movement errors offer Retry and cancel-assay. The Version3 cartridge case
                    // below uses exactly the same keys.
                    case ClientAttentionRequest.ErrorLoadCartridgeMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorLoadCartridgeMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorLoadVersion3CartridgeMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorLoadCartridgeMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Load-plate movement error; ErrorUnloadPlateMovementError below reuses this
                    // description key.
                    case ClientAttentionRequest.ErrorLoadPlateMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorLoadPlateMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // The interlock movement errors differ from the other movement errors only in
                    // their description keys.
                    case ClientAttentionRequest.ErrorLoadProbesInterlockMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorProbesInterlockMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorLoadTrayInterlockMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorTrayInterlockMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorUnknowLoadMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorUnknowMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // A single OK button; it shares its title key with ErrorNoCommunication.
                    case ClientAttentionRequest.ErrorBarcodeConnectionError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorNoCommunication_Title");
                        info.Description = GetUIString("ErrorBarcodeConnectionLost_Message");
                        info.PositiveButtonLabel = GetUIString("OK");
                        info.IsNegativeButtonVisible = false;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorUnloadPlateMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorLoadPlateMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Tray unload movement error with its own description key, Retry and
                    // cancel-assay.
                    case ClientAttentionRequest.ErrorUnloadTrayMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorTrayMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // The negative label here uses the generic Cancel string instead of
                    // cancel-assay.
                    case ClientAttentionRequest.ErrorUnloadProbesMovementError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorMovementError_Title");
                        info.Description = GetUIString("ErrorProbesMovementError_Message");
                        info.PositiveButtonLabel = GetUIString("Retry");
                        info.NegativeButtonLabel = GetUIString("Cancel");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Cartridge still attached: offers Continue or cancel-assay with no icon.
                    case ClientAttentionRequest.ErrorCartridgeStillAttached:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorCartridgeIsStillAttached_Title");
                        info.Description = GetUIString("ErrorCartridgeIsStillAttached_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    case ClientAttentionRequest.ErrorNoCommunication:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorNoCommunication_Title");
                        info.Description = GetUIString("ErrorNoCommunication_Message");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;

                    // Same fallback as the monitoring error: the UI string is used only when
                    // MessageText is null or empty.
                    case ClientAttentionRequest.ErrorUnknownError:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorUnknownError_Title");
                        info.PositiveButtonLabel = GetUIString("ContinueLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        if (string.IsNullOrEmpty(e.MessageText))
                        {
                            info.Description = GetUIString("ErrorUnknownError_Message");
                        }
                        else
                        {
                            info.Description = e.MessageText;
                        }
                        AddStatusMessage(info);
                        break;

                    // The positive button carries the OpenDoorLabel string, with cancel-assay as
                    // the alternative.
                    case ClientAttentionRequest.ErrorCartridgeAlreadyLoaded:
                        info.Status = e.ClientAttentionRequest;
                        info.MessageType = StatusMessageType.Error;
                        info.Title = GetUIString("ErrorCartridgeAlreadyLoaded_Title");
                        info.Description = GetUIString("ErrorCartridgeAlreadyLoaded_Message");
                        info.PositiveButtonLabel = GetUIString("OpenDoorLabel");
                        info.NegativeButtonLabel = GetUIString("cancel_assay_title");
                        info.IsNegativeButtonVisible = true;
                        AddStatusMessage(info);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from resolution, string lookup or collection changes goes to
                // ExceptionHelper, so a failing case does not reach the event publisher.
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Finds the first DoorClosingTimerViewModel in MessagesCollection, then closes and
        /// disposes it after the loop ends. The break matters because Close removes the item from
        /// the collection, and changing an ObservableCollection while a foreach enumerates it
        /// throws InvalidOperationException. Only the first match is handled; AddNotification never
        /// adds a second instance of one type.
        /// </summary>
        private void CloseDoorClosingTimer()
        {
            // MessagesCollection has a public setter, so this null check covers the case where it
            // has been replaced with null.
            if (MessagesCollection != null)
            {
                MessagesBaseViewModel doorClosingTimerMessage = null;
                foreach (MessagesBaseViewModel item in MessagesCollection)
                {
                    if (item as DoorClosingTimerViewModel != null)
                    {
                        doorClosingTimerMessage = item;
                        break;
                    }
                }
                if (doorClosingTimerMessage != null)
                {
                    // Close runs before Dispose, so the item leaves the list, and the overlay
                    // collapses if this was the last item, before the object is disposed.
                    Close(doorClosingTimerMessage);
                    doorClosingTimerMessage.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds a resolved notification of type T with the given title, unless one of that type is
        /// already listed, then shows the overlay. T must derive directly from
        /// MessagesBaseViewModel: a type that derives through an intermediate class fails the
        /// BaseType check, and the call does nothing, not even showing the overlay. When a T is
        /// already present, its title is not refreshed, but the overlay is still made Visible.
        /// </summary>
        private void AddNotification<T>(string title)
        {
            if (typeof(T).BaseType == typeof(MessagesBaseViewModel))
            {
                // If notification is Missing, try to add it to the list.
                if (!MessagesCollection.OfType<T>().Any())
                {
                    // If the resolved object is not a MessagesBaseViewModel, the as-cast yields
                    // null and nothing is added, yet the overlay is still set Visible below.
                    var notification = ServiceLocator.Current.GetInstance<T>() as MessagesBaseViewModel;
                    if (notification != null)
                    {
                        notification.Title = title;
                        // Appending keeps notifications in arrival order; a status message added
                        // later by AddStatusMessage lands after them.
                        MessagesCollection.Add(notification);
                    }
                }
                // Show the list
                Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The setter compares references, so assigning the current collection again raises
        /// nothing. Code here changes the list in place with Add and Remove, and
        /// ObservableCollection reports those changes to bindings itself.
        /// </summary>
        public ObservableCollection<MessagesBaseViewModel> MessagesCollection
        {
            get { return _messsagesCollection; }
            set
            {
                if (value != _messsagesCollection)
                {
                    _messsagesCollection = value;
                    RaisePropertyChanged(() => MessagesCollection);
                }
            }
        }

        /// <summary>
        /// Public entry for dismissing an item. The three panel view models are recognised by type
        /// first. The two barcode panels also hide the keyboard, and each panel is collapsed and
        /// its property cleared; these return early and never touch MessagesCollection. Any other
        /// item is removed only if present, and the overlay collapses once the list is empty.
        /// Closing an item that is not listed, or closing one twice, changes nothing.
        /// </summary>
        public void Close(MessagesBaseViewModel vm)
        {
            if (vm as RequestCartridgeBarcodeInfoViewModel != null)
            {
                KeyboardHelper.HideKeyboard();
                CartrdigeManualBarcodeVisibility = Visibility.Collapsed;
                RequestCartridgeBarcodeInfoViewModel = null;
                return;
            }

            if (vm as RequestPlateBarCodeInfoViewModel != null)
            {
                KeyboardHelper.HideKeyboard();
                PlateManualBarcodeVisibility = Visibility.Collapsed;
                RequestPlateBarCodeInfoViewModel = null;
                return;
            }

            if (vm as PlateTypeOActionViewModel != null)
            {
                PlateTypeOVisibility = Visibility.Collapsed;
                PlateTypeOActionViewModel = null;
                return;                
            }

            // The Contains check makes a repeated Close of the same status message or notification
            // a no-op instead of a failed removal.
            if (_messsagesCollection != null && _messsagesCollection.Contains(vm))
            {
                _messsagesCollection.Remove(vm);
                // The overlay collapses only when the last item leaves; removing one of two items
                // leaves it Visible with the other item showing.
                if (_messsagesCollection.Count == 0)
                {
                    Visibility = Visibility.Collapsed;
                }
            }
        }

        #region StatusMessageViewModel
        /// <summary>
        /// Replaces the current status message with one built from info. RemoveStatusMessages runs
        /// first, which also stops and disposes _timer. A StatusMessageViewModel is then resolved,
        /// given the parameters and appended after any notifications, and the overlay is shown.
        /// </summary>
        private void AddStatusMessage(StatusMessageInfo info)
        {
            RemoveStatusMessages();

            var viewModel = ServiceLocator.Current.GetInstance<StatusMessageViewModel>();
            // SetMessageParameters receives the whole info, so every field a case set, including
            // Status, the button labels and icons, reaches the view model in one call.
            viewModel.SetMessageParameters(info);
            MessagesCollection.Add(viewModel);

            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Stops the auto-dismiss timer, then removes and disposes the first StatusMessageViewModel
        /// found. It marshals itself like the handlers because OnTimer3 calls it from a timer
        /// thread. The loop only records the match and breaks, so Close removes it after
        /// enumeration has ended. With no status message present, only the timer is stopped.
        /// </summary>
        private void RemoveStatusMessages()
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => RemoveStatusMessages());
                return;
            }

            // Stopping the timer here keeps it from firing again for a message that is already
            // gone; a new timer starts only when DisplayMaxTime is set again. Unlike the main
            // handler, this path leaves the Elapsed subscription attached.
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
            }

            StatusMessageViewModel statusMessage = null;
            foreach (MessagesBaseViewModel item in MessagesCollection)
            {
                if ((item as StatusMessageViewModel) != null)
                {
                    statusMessage = (item as StatusMessageViewModel);
                    break;
                }
            }
            if (statusMessage != null)
            {
                // Close runs before Dispose here for the same reason as in CloseDoorClosingTimer.
                Close(statusMessage);
                statusMessage.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Elapsed handler for the DisplayMaxTime timer. It removes the current status message, and
        /// the timer is stopped as part of that call. Exceptions are passed to ExceptionHelper, so
        /// none leave the timer callback.
        /// </summary>
        private void OnTimer3(object sender, EventArgs e)
        {
            try
            {
                RemoveStatusMessages();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
    }
}
