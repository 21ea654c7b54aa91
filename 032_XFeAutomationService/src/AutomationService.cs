/*
 * Runs the remote-automation side of an assay as a WCF service, hosted as one instance for all
 * calls, and tracks the run in an AutomationStateMachine. Client calls check the machine state; if
 * allowed, they tell the instrument to continue through IXFEServiceProxy, or publish an
 * AutomationStateChangeEvent, and may request a transition. Instrument progress comes back through
 * Prism event-aggregator subscriptions, whose handlers request further transitions, update the
 * locally kept TrayStatus, or append text to the static ErrorList that GetErrors returns. The
 * constructor must start the machine and subscribe before it asks for system status, and attention
 * requests are dropped until a status event sets the static initialized flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Discovery;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using System.ServiceModel;
using XFE.Infrastructure.Events.AutomationService;

namespace XFeAutomationService
{
    /// <summary>
    /// Defines the automation service contract – communication between AnalysisEngine and XF Explorer
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AutomationService : IAutomationService
    {
        #region Public methods

        /// <summary>
        /// The state machine is created and started before any subscription exists, so a handler
        /// that fires as soon as it is subscribed finds a running machine rather than a null field.
        /// </summary>
        public AutomationService()
        {           
            // stateMachine is static, so this assignment replaces any machine a previously
            // constructed instance was using.
            stateMachine = new AutomationStateMachine();
            stateMachine.Start();
            TraceHelper.WriteInfo("Creating AutomationService with initial state of Ready");
            // Subscriptions must be in place before Initialize publishes the status request; with
            // Prism's default publisher-thread delivery, a reply published straight back, such as
            // a Ready status that sets initialized, would otherwise be missed.
            InitializeEvents();
            Initialize();
        }
    

        /// <summary>
        /// Resolved from the ServiceLocator on the first read and cached afterwards; a value
        /// assigned through the setter is returned from then on without asking the locator.
        /// </summary>
        protected IEventAggregator EventAggregator
        {
            get { return _eventAggregator ?? (_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>()); }
            set { _eventAggregator = value; }
        }

        protected IXFEServiceProxy ServiceProxy
        {
            // While ServiceLocator.Current is null this returns null and caches nothing, so a
            // later read retries the lookup; once a proxy is resolved it is kept for the life of
            // the service.
            get
            {
                if(ServiceLocator.Current == null)
                    return null;
                return _serviceProxy ?? (_serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>());
            }
            set { _serviceProxy = value; }
        }

        public string GetData(int value)
        {
            // Echoes the argument, for example 5 gives "You entered: 5"; no state is read or
            // changed.
            return string.Format("You entered: {0}", value);
        }

        /// <summary>
        /// Static and public, so every instance and any other code in the process share one list;
        /// nothing in this class removes entries, so GetErrors returns everything recorded since
        /// start-up.
        /// </summary>
        static public ObservableCollection<string> ErrorList = new ObservableCollection<string>();
        
        // Warnings - also currently stored in ErrorList

        public string GetErrors()
        {
            // Each entry is followed by "\n", so entries "A" and "B" give "A\nB\n", and an empty
            // list gives an empty string.
            string e = string.Empty;
            foreach (string s in ErrorList)
            {
                e += s;   
                e += "\n";
            }
            return e;
        }

        public string GetStatus()
        {
            // The text comes entirely from the state machine; TrayStatus is not part of it and is
            // read through GetTrayStatus.
            return stateMachine.Status;
        }


        /// <summary>
        /// This is the service's own record of the tray, changed only by the load and unload calls
        /// and the event handlers below; it is not refreshed from the instrument when read.
        /// </summary>
        public TrayStatus TrayStatus { get; set; }

        public string GetTrayStatus()
        {
            // Returns the enum name, for example "Open" or "Closed".
            return TrayStatus.ToString();
        }

        /// <summary>
        /// Unlike TrayStatus, this asks the instrument through the proxy for the live tray
        /// position, so it needs a resolved ServiceProxy.
        /// </summary>
        private TrayStatus GetTrayState()
        {
            if (ServiceProxy.IsTrayOpen)
            {
                return TrayStatus.Open;
            }
            return TrayStatus.Closed;
        }

        /// <summary>
        /// Three states accept an open request. When one matches, only ContinueAssay is sent; no
        /// transition is requested and TrayStatus is not changed here. A later attention request
        /// moves the state and marks the tray Open.
        /// </summary>
        public bool OpenTray()
        {
            // WaitingForReadyToStripCartridge accepts an open request only while TrayStatus is Closed, so a second call
            // after the tray was marked Open is rejected.
            if (stateMachine.State == XFeState.WaitingForReadyToLoadCartridgeAndCalibrantPlate ||
                stateMachine.State ==  XFeState.WaitingForReadyToLoadCellPlate ||
                (stateMachine.State == XFeState.WaitingForReadyToStripCartridge && TrayStatus == TrayStatus.Closed))
            {
                TraceHelper.WriteInfo("Open Tray: Automation Service Calling Continue Assay");
                // This is the only step OpenTray sends; unlike the load and unload methods, it
                // leaves the state change entirely to the instrument's reply events.
                ServiceProxy.ContinueAssay(0);
            } 
            else 
            {
                // For example, in state Ready with the tray Closed the entry reads "Open Tray
                // Error!!! Illegal Transition: Current State: Ready, Tray Status: Closed." and the
                // method returns false without contacting the instrument.
                string errorMessage = string.Format("Open Tray Error!!! Illegal Transition: Current State: {0}, Tray Status: {1}.",stateMachine.State.ToString(),TrayStatus.ToString());
                ErrorList.Add(errorMessage);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepted only in WaitingForLoadCartridgeAndCalibrantPlate: it continues the assay,
        /// requests CartridgeLoaded and records the tray as Closed. In any other state it records
        /// an error, returns false and sends nothing.
        /// </summary>
        public bool LoadCartridge()
        {
  
            if (stateMachine.State == XFeState.WaitingForLoadCartridgeAndCalibrantPlate)
            {
                TraceHelper.WriteInfo("Load Cartridge: Automation Service Calling Continue Assay");
                ServiceProxy.ContinueAssay(0);
                // ContinueAssay is called before the transition is requested. If the proxy throws,
                // the state stays at WaitingForLoadCartridgeAndCalibrantPlate and the call can be retried.
                stateMachine.Request(AutomationTransition.CartridgeLoaded);
                // Marking the tray Closed here is what lets a later OpenTray pass its
                // WaitingForReadyToStripCartridge check, because attention requests that ask for a
                // load set TrayStatus to Open.
                TrayStatus = TrayStatus.Closed;
             } 
            else 
            {
                ErrorList.Add("Load Cartridge Error!!! Illegal Transition: Current State: " + stateMachine.State.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as LoadCartridge, gated on WaitingForLoadCellPlate and requesting
        /// PlateLoaded; a rejected call returns false without contacting the instrument.
        /// </summary>
        public bool LoadCellPlate()
        {
          if (stateMachine.State == XFeState.WaitingForLoadCellPlate)
            {
                TraceHelper.WriteInfo("Load Cell Plate: Automation Service Calling Continue Assay");
                // As in LoadCartridge, ContinueAssay runs before the transition, so an exception
                // from the proxy leaves the state unchanged and the call can be repeated.
                ServiceProxy.ContinueAssay(0);
                stateMachine.Request(AutomationTransition.PlateLoaded);
                TrayStatus = TrayStatus.Closed;
            } 
            else 
            {
                ErrorList.Add("Load Cell Plate Error!!! Illegal Transition: Current State: " + stateMachine.State.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern again, gated on WaitingForStripCartridge and requesting CartridgeUnloaded;
        /// the tray ends up recorded as Closed after an accepted call.
        /// </summary>
        public bool UnloadCartridge()
        {
            if (stateMachine.State == XFeState.WaitingForStripCartridge)
            {
                TraceHelper.WriteInfo("Unload Cartridge: Automation Service Calling Continue Assay");
                ServiceProxy.ContinueAssay(0);
                stateMachine.Request(AutomationTransition.CartridgeUnloaded);
                // Closing the tray record here resets the Open flag set by the
                // REMOVE_CARTRIDGE_AND_PLATE attention request.
                TrayStatus = TrayStatus.Closed;
            }
            else
            {
                ErrorList.Add("Unload Cartridge Error!!! Illegal Transition: Current State: " + stateMachine.State.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// No state check is made and true is returned in every case; the template name travels as
        /// the event payload, and whatever handles LoadProtocol does the loading, with any failure
        /// arriving later as an attention request or status event.
        /// </summary>
        public bool LoadTemplate(string name)
        {
            AutomationStateChangeEventType e = AutomationStateChangeEventType.LoadProtocol;
            // The empty-message overload is not used here; the name goes in the second argument
            // and the descriptive text in the third.
            EventAggregator.GetEvent<AutomationStateChangeEvent>().Publish(new AutomationStateChangeEventArgs(e, name, "Client requesting to Load Template"));
            return true;
        }

        public bool Run()
        {
            // Only Ready starts a run. In any other state the error goes to ErrorList,
            // but this method still returns true, so callers must check GetErrors.
            if (stateMachine.State == XFeState.Ready)
            {
                AutomationStateChangeEventType status = AutomationStateChangeEventType.StartAssay;
                // The state does not change here. It moves to running only when the instrument's
                // busy request (the run has started) comes back through OnClientAttentionRequestedEvent.
                EventAggregator.GetEvent<AutomationStateChangeEvent>().Publish(new AutomationStateChangeEventArgs(status, "", "Client requesting to Start Assay Run")); 
            } 
            else 
            {
                string errorMessage = string.Empty;
                // For example, calling Run while in WaitingForLoadCellPlate with the tray Open
                // adds "Run Request Error!!! Illegal Transition: Current State:
                // WaitingForLoadCellPlate, Tray Status: Open." to ErrorList.
                errorMessage = string.Format("Run Request Error!!! Illegal Transition: Current State: {0}, Tray Status: {1}.",stateMachine.State.ToString(),TrayStatus.ToString());
                ErrorList.Add(errorMessage);
            }
            return true;
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Subscribes the handlers that feed instrument progress into the state machine. Any
        /// exception is passed to ExceptionHelper and construction goes on, so a failure part-way
        /// leaves the later subscriptions missing.
        /// </summary>
        private void InitializeEvents()
        {
            try
            {
                if (EventAggregator != null)
                {
                    // Without a thread option Prism delivers on the publisher's thread, so this
                    // handler runs synchronously inside the publisher's Publish call.
                    EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChangeEvent);
                    
                    // The same handler serves both attention-request events, here and at the
                    // ClientAttentionToServiceRequestedEvent_BG subscription below, so either
                    // event type goes through one switch.
                    EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent);
                    // BackgroundThread makes protocol-step handling run off the publisher's
                    // thread, so it can run at the same time as the other handlers that request
                    // transitions on the shared state machine.
                    EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>().Subscribe(OnProtocolItemChangeEvent, ThreadOption.BackgroundThread);

                    EventAggregator.GetEvent<ClientAttentionToServiceRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent);
                    // Status send events carry only a SystemStatusChangeEventType, which is why
                    // their handler takes the bare status instead of a SystemStatusChange object.
                    EventAggregator.GetEvent<SystemStatusSendEvent>().Subscribe(OnSystemStatusSendEvent);
                }
            }
            catch(Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>
        /// Mirrors InitializeEvents: each unsubscribe must name the same handler method used when
        /// subscribing, including both attention-request events that share
        /// OnClientAttentionRequestedEvent.
        /// </summary>
        public void UnsubscribeToEvents()
        {
            try
            {
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Unsubscribe(OnSystemStatusChangeEvent);
                EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>().Unsubscribe(OnProtocolItemChangeEvent);

                EventAggregator.GetEvent<ClientAttentionToServiceRequestedEvent_BG>().Unsubscribe(OnClientAttentionRequestedEvent);
                EventAggregator.GetEvent<SystemStatusSendEvent>().Unsubscribe(OnSystemStatusSendEvent);
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>
        /// Asks the rest of the system for its status, then records the tray as Closed if the
        /// instrument reports it shut.
        /// </summary>
        private void Initialize()
        {
            // When the Microfluidic Assaying Service starts up, a service from the Instrument/Remote Client Interface is requested that publishes information on the system status 
            RequestSystemStatus();
            // The null check comes first and short-circuits, so IsTrayOpen is never read on a
            // missing proxy; a missing proxy falls into the else branch and is reported as an open
            // tray, and TrayStatus keeps its previous value.
            if (ServiceProxy != null && !ServiceProxy.IsTrayOpen)
            {
                TrayStatus = TrayStatus.Closed;
            }
            else
            {
                TraceHelper.WriteError("Tray is Open upon starting Automation Service");
                ErrorList.Add("Tray is Open upon starting Automation Service");
            }
        }

        // Lets the Automation service know the status of the rest of the system
        private void RequestSystemStatus()
        {
            AutomationStateChangeEventType status = AutomationStateChangeEventType.RequestSystemStatus;
            // The empty second argument is the name slot used by LoadTemplate; a status request
            // carries no name.
            EventAggregator.GetEvent<AutomationStateChangeEvent>().Publish(new AutomationStateChangeEventArgs(status, "", "Service requesting Instrument Status"));
        }

        // Processes the ClientAttentionRequests
        
        static bool initialized;
        /// <summary>
        /// initialized is static, set only by the status handlers below and never cleared in this
        /// class. Once set, each attention request maps to a state transition, a TrayStatus change,
        /// an automatic ContinueAssay, or an entry in ErrorList.
        /// </summary>
        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {
            // The trace happens before the initialized check, so requests that are later dropped
            // still appear in the log.
            TraceHelper.WriteInfo("Client Attention requested to Automation Service: {0}-{1}" , e.ClientAttentionRequest, e.MessageText);
            // Attention requests that arrive before an InstrumentConnected, Ready, BusySuccessInfo or SucessInfo status
            // has set initialized are logged above and then dropped without any state change. This
            // covers transitions as well as errors.
            if(!initialized) return;
            // None of the cases checks the current state first; whether a requested transition
            // applies is left to stateMachine.Request.
            switch (e.ClientAttentionRequest)
            {
                case ClientAttentionRequest.InstrumentBusy:
                    // This is the transition Run waits for: Run only publishes StartAssay, and the
                    // state moves once the instrument reports itself busy.
                    stateMachine.Request(AutomationTransition.AssayStarted);
                    break;
                case ClientAttentionRequest.PlateRequest_Event:
                    stateMachine.Request(AutomationTransition.CartridgeExpired);
                    break;
                case ClientAttentionRequest.AttentionRequestMessageLog:
                    stateMachine.Request(AutomationTransition.CartridgeRequested);
                    break;
                case ClientAttentionRequest.AttentionRequestMotorPosAlert:
                    // Each request that asks for something to be inserted or removed marks the
                    // tray Open before the transition; while it stays Open, OpenTray rejects a
                    // call in WaitingForReadyToStripCartridge until a load or unload call sets it
                    // Closed.
                    TrayStatus = TrayStatus.Open;
                    stateMachine.Request(AutomationTransition.WaitForCartridgeInsertConfirmed);
                    break;
                case ClientAttentionRequest.REMOVE_CARTRIDGE_AND_PLATE:
                    TrayStatus = TrayStatus.Open;
                    stateMachine.Request(AutomationTransition.WaitForCartridgeUnloadConfirmed);
                    break;
                case ClientAttentionRequest.InstrumentReady:
                    // InstrumentReady is treated as the end of the plate unload rather than as a
                    // general ready signal.
                    stateMachine.Request(AutomationTransition.PlateUnloaded);
                    break;
                case ClientAttentionRequest.PlateRequest:
                    TrayStatus = TrayStatus.Open;
                    stateMachine.Request(AutomationTransition.WaitingForPlateInsertConfirmed);
                    break;
                // The controller reports the end of the protocol's last instruction once per run; its
                // protocol step End comes once per loop of each measure instruction.
                case ClientAttentionRequest.AssayEndedWithSuccess:
                    stateMachine.Request(AutomationTransition.MovePlateAway);
                    break;
                case ClientAttentionRequest.CARTRIDGE_UNLOAD:
                    // The success banner is written at error level even though the assay
                    // completed.
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    TraceHelper.WriteError("Assay completed Successfully");
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    stateMachine.Request(AutomationTransition.AssayDone);
                    break;
                case ClientAttentionRequest.WaitForDrySupernatant:
                    // The same SamplingStart transition is requested by the
                    // ActualCalibrationIsDone protocol step, so either source can move the state
                    // on.
                    stateMachine.Request(AutomationTransition.SamplingStart);
                    break;
                case ClientAttentionRequest.LoadCartridgeAfterSupernatant:
                    TrayStatus = TrayStatus.Open;
                    stateMachine.Request(AutomationTransition.WaitForCartridgeInsertConfirmedAfterSupernatant);
                    break;
                case ClientAttentionRequest.AssayComplete:
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    TraceHelper.WriteError("Assay completed Successfully");
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    // The machine is closed before the confirmation is published.
                    stateMachine.Request(AutomationTransition.AssayClosed);
                    TraceHelper.WriteInfo("Automation Service Closing Completed Assay");
                    // This class itself subscribes to ClientAttentionRequestedEvent_BG on the
                    // publisher thread, so this publish re-enters this method synchronously; with
                    // no case for AssayClosingConfirmed it ends in the default branch and is
                    // traced as not handled.
                    EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(new ClientAttentionRequestedEventArgs(ClientAttentionRequest.AssayClosingConfirmed));
                    break;
                case ClientAttentionRequest.CartridgeEmpty:
                    // Cartridge-empty, cassette-error and plate-expired requests are handled
                    // alike: the tray is recorded Closed, a warning is traced and the assay
                    // continues automatically with no transition and no ErrorList entry.
                    TrayStatus = TrayStatus.Closed;
                    TraceHelper.WriteWarning("Warning Last Time for Cartridge: " + e.MessageText);
                    TraceHelper.WriteInfo("Automation Service Calling Continue Assay");
                    ServiceProxy.ContinueAssay(0);
                    break;
                case ClientAttentionRequest.AttentionRequestCassetteError:
                    TrayStatus = TrayStatus.Closed;
                    TraceHelper.WriteWarning("Warning Cartridge Expired: " + e.MessageText);
                    TraceHelper.WriteInfo("Automation Service Calling Continue Assay");
                    ServiceProxy.ContinueAssay(0);
                    break;
				case ClientAttentionRequest.PlateExpired:
                    TrayStatus = TrayStatus.Closed;
                    TraceHelper.WriteWarning("Warning Plate Expired: " + e.MessageText);
                    TraceHelper.WriteInfo("Automation Service Calling Continue Assay");
                    ServiceProxy.ContinueAssay(0);
                    break;
                case ClientAttentionRequest.TempOutOfRangeWarning:
                    // Only traced; nothing is added to ErrorList and the state does not change.
                    TraceHelper.WriteWarning("Temperature Out Of Range Warning: " + e.MessageText);
                    break;
                case ClientAttentionRequest.InstrumentOffline:
                    // From here on, most cases only append "Error: " plus the message, for example
                    // MessageText "Timeout" gives "Error: Timeout"; the state and tray record are
                    // left unchanged, so the run keeps its current state.
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.BarcodeError:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Barcode_DeviceNotConnected:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.TemperatureNotReady:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.InstrumentError:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.HeaterDropEagerWarning:
                    // Warning-level heater requests are stored with the same "Error: " prefix as
                    // real errors, so GetErrors does not separate them.
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.HeaterDropEagerError:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.HeaterDropFailure:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.HeaterGivebackWarning:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.HeaterGivebackError:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.DetectCartridgeFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.DetectIncubatorFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.DetectPlateFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.DetectTrayFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.CouldNotMoveCartridge:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.CouldNotMoveIncubator:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.CouldNotMovePlate:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.CouldNotMoveTray:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_InvalidState:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_InvalidCartridgeState:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_InvalidRequest:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_Failure:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_InvalidData:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_InvalidRange:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_NotSupported:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_DeviceNotReady:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_DeviceBusy:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_DeviceConflict:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_BadConnection:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_BadPacket:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_BadProtocol:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_LockedOut:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_Timeout:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_Aborted:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.Command_BadChecksum:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.UploadToAnalysisEngineFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.CalibrationFailed:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.XFlashCalibrationErrors:
                    // Unlike the plain error cases, calibration errors are both recorded and
                    // followed by an automatic ContinueAssay, so the run goes on past them.
                    TraceHelper.WriteWarning("Calibration Errors: " + e.MessageText);
                    ErrorList.Add("Calibration Errors: " + e.MessageText);
                    TraceHelper.WriteInfo("Automation Service Calling Continue Assay");
                    ServiceProxy.ContinueAssay(0);
                    break;
                case ClientAttentionRequest.ValidationError:
                    // Each of the two validation cases adds four ErrorList entries: three banner
                    // lines plus one message line.
                    ErrorList.Add("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    ErrorList.Add("Assay did NOT complete Successfully");
                    ErrorList.Add("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    // A ValidationError request maps to the ErrorClose transition, while the
                    // ValidationFailed case below maps to the transition named ValidationError.
                    stateMachine.Request(AutomationTransition.ErrorClose);
                    ErrorList.Add("ERROR!!! Request to Cancel Assay!!!! " + e.MessageText);
                    TraceHelper.WriteWarning("Errors during Assay: " + e.MessageText);
                    break;
                case ClientAttentionRequest.ValidationFailed:
                    ErrorList.Add("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    ErrorList.Add("Assay did NOT complete Successfully");
                    ErrorList.Add("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    stateMachine.Request(AutomationTransition.ValidationError);
                    ErrorList.Add("ERROR!!! Assay did NOT complete Successfully!!!! " + e.MessageText);
                    TraceHelper.WriteWarning("Errors during Assay: " + e.MessageText);
        
                    break;
                case ClientAttentionRequest.ClosingError:
                    ErrorList.Add("Error: " + e.MessageText);
                    break;
                case ClientAttentionRequest.RebootWarning:
                    // The trace and the ErrorList entry use fixed text; the request's MessageText
                    // is not recorded.
                    TraceHelper.WriteWarning("Service Warning: Controller must be rebooted");
                    ErrorList.Add("Error: Service Warning - Controller must be rebooted");
                    break;
                case ClientAttentionRequest.None:
                    // None is ignored silently, while any value without a case reaches default and
                    // is traced as not handled.
                    break;
                default:
                    TraceHelper.WriteInfo("Client Attention requested to Automation Service Not Handled!: {0}-{1}", e.ClientAttentionRequest, e.MessageText);
                    break;
            }
        }
        
        /// <summary>
        /// Processing Protocol Change events from Execution Engine
        /// </summary>
        /// <param name="obj">event object</param>
        protected void OnProtocolItemChangeEvent(ProtocolItemChange obj)
        {
            try
            {
                // Instruction and TimeSinceStart are only traced; the switch below looks at
                // ProtocolIndex alone, and the time is logged as total minutes.
                TraceHelper.WriteInfo("Protocol Change event requested to Automation Service: Instruction={0} Command={1} Time: {2}", obj.Instruction, obj.ProtocolIndex, obj.TimeSinceStart.TotalMinutes);
                switch (obj.ProtocolIndex)
                {
                    case ProtocolSubInstruction.CalibrateSensors:
                        // The start of calibration marks the tray Closed and moves the cartridge
                        // state; the end of calibration moves the state on. Every other
                        // sub-instruction is only traced.
                        TrayStatus = TrayStatus.Closed;
                        stateMachine.Request(AutomationTransition.MoveCartridge);
                        break;
                    // The controller reports the end of calibration as a protocol step, not as an attention request.
                    case ProtocolSubInstruction.ActualCalibrationIsDone:
                        stateMachine.Request(AutomationTransition.SamplingStart);
                        break;
                    default:
                        TraceHelper.WriteInfo("Un handled protocol instruction: {0}", obj.ProtocolIndex);
                        break;
                }	
            }
            catch(Exception e)
            {
                // Catching here keeps an exception from stateMachine.Request on the background
                // thread from being lost; it is passed to ExceptionHelper and the step is dropped.
                ExceptionHelper.HandleException(e);
            }
        }

        // Processing System Status events (Automation Request events to go to REad Buffers/ Change Instrument Mode, etc are sent here too
        private void OnSystemStatusChangeEvent(SystemStatusChange obj)
        {
            try
            {
                // Failure statuses append to ErrorList, InstrumentConnected sets the static
                // initialized flag, and the busy family is ignored; no case here requests a state
                // transition.
                TraceHelper.WriteInfo("System Status Change event requested to Automation Service: {0} {1}", obj.Status, obj.Message);
                switch (obj.Status)
                {
                    case SystemStatusChangeEventType.Offline:
                        ErrorList.Add("System Status Changed to: Instrument Offline!"); 
                        TraceHelper.WriteError("Instrument Offline!");                  
                        break;

                    case SystemStatusChangeEventType.InstrumentConnected:
                        // The controller's connected status on the change event, or a Ready status
                        // on the send event, enables handling of attention requests.
                        initialized = true;
                        break;
                    case SystemStatusChangeEventType.Error:
						// The message of an Error status is taken as the error code, so a message
						// of "42" gives "System Status Changed to ERROR! Error Code: 42".
						string code = obj.Message;
                        ErrorList.Add("System Status Changed to ERROR! Error Code: " + code);
                        TraceHelper.WriteError("Error code: {0}", code);
                        break;
                    case SystemStatusChangeEventType.Aborting:
                         ErrorList.Add("System Status Changed to: Assay Cancelled"); 
                        break;
                    case SystemStatusChangeEventType.NotConnected:
                        ErrorList.Add("System Status Changed to: Instrument Not Connected!");
                        TraceHelper.WriteError("Instrument Not Connected!"); 
                        break;
                    case SystemStatusChangeEventType.Barcode_NotConnected:
                        ErrorList.Add("System Status Changed to: Barcode Not Connected!");
                        TraceHelper.WriteError("Barcode Not Connected!"); 
                        break;
                    // -------------------------------------------------------
                    // We want to ignore these messages.
                    // They are mirrored with our Service messages already
                    //-------------------------------------------------------
                    case SystemStatusChangeEventType.Busy:
                    case SystemStatusChangeEventType.BusyError:
                    case SystemStatusChangeEventType.BusyWarning:
                    case SystemStatusChangeEventType.BusyInfo:
                    case SystemStatusChangeEventType.ReceivedBarcode:
                        break;

                    default:
                        // Ready is not listed in this switch and lands here, so on this event it
                        // does not set initialized; only OnSystemStatusSendEvent treats Ready as
                        // initializing.
                        TraceHelper.WriteInfo("Un handled system status change: {0}", obj.Status);
                        break;
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        private void OnSystemStatusSendEvent(SystemStatusChangeEventType status)
        {
            try
            {
                // Ready, BusySuccessInfo and SucessInfo set initialized; failures append fixed
                // text, since this event carries no message.
                TraceHelper.WriteInfo("System Status Update event sent to Automation Service: {0} ", status );
                switch (status)
                {
                    case SystemStatusChangeEventType.Offline:
                        ErrorList.Add("Error! System is offline");
                        break;
                    case SystemStatusChangeEventType.Ready:
                        initialized = true;
                        break;
                    case SystemStatusChangeEventType.BusySuccessInfo:
                        initialized = true;
                        break;
                    case SystemStatusChangeEventType.SucessInfo:
                        initialized = true;
                        break;
                    case SystemStatusChangeEventType.Error:
                        // Here Error is read as the instrument not being initialized, which
                        // differs from the error-code text recorded for Error by
                        // OnSystemStatusChangeEvent.
                        ErrorList.Add("Error! System is not initialized");
                        break;
                    case SystemStatusChangeEventType.NotConnected:
                        ErrorList.Add("System Status is: Instrument Not Connected!");
                        break;
                    case SystemStatusChangeEventType.Barcode_NotConnected:
                        ErrorList.Add("System Status Changed to: Barcode Not Connected!");
                        TraceHelper.WriteError("Barcode Not Connected!");
                        break;
                    // The busy family and ReceivedBarcode are ignored, the same set
                    // OnSystemStatusChangeEvent skips.
                    case SystemStatusChangeEventType.Busy:
                        break;
                    case SystemStatusChangeEventType.BusyError:
                        break;
                    case SystemStatusChangeEventType.BusyWarning:
                        break;
                    case SystemStatusChangeEventType.BusyInfo:
                        break;
                    case SystemStatusChangeEventType.ReceivedBarcode:
                        break;
                    default:
                        // InstrumentConnected is not handled on this event and is traced here, so
                        // only the change event sets initialized for it.
                        TraceHelper.WriteInfo("Un handled system status send event: {0}", status);
                        break;
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        #endregion

        

        /// <summary>
        /// Static, so every instance and the static handlers' state share one machine; each
        /// constructor call replaces it with a freshly started one.
        /// </summary>
        private static AutomationStateMachine stateMachine; 
        private AutomationTransition automationStatus;

        /// <summary>
        /// Backing field for the lazily resolved EventAggregator property; null until first read or
        /// until the setter assigns it.
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Backing field for ServiceProxy; it stays null while ServiceLocator.Current is null, so
        /// reads keep retrying until a proxy resolves.
        /// </summary>
        private IXFEServiceProxy _serviceProxy;
    }
}
