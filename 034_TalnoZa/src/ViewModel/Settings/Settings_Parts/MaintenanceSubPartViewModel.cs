/*
 * Backs the maintenance panel, which moves the instrument's tray, probes and cartridge and can
 * stop a running motion. Each Can check requires four things: a connected flag set by a system
 * status event, no motion in progress, a security permission and the instrument controller's own
 * capability flag. Each Execute calls the controller and then subscribes, once, to device status
 * events. Those events set StopActionVisible, which disables motion commands and exit while a
 * motion is reported, and each change re-queries the commands. Initialize must run before
 * connection and attention events can refresh the buttons.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.View;
using TalnoZa.ViewModel.Messages;
using TalnoZa.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
	[Export(typeof(MaintenanceSubPartViewModel))]
	public class MaintenanceSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpDiagnosticTestsSettingsSubPart
	{
        /// <summary>
        /// Starts false, so every motion command stays disabled until an InstrumentConnected status
        /// arrives; within this class it is only ever set to true.
        /// </summary>
        private bool _isConnected = false;
        /// <summary>
        /// Guards SubscribeDeviceStatusChangedEvent so the device status handler is registered at
        /// most once, however many motion commands are run.
        /// </summary>
        private bool _isSubscribed = false;
        /// <summary>
        /// True while a device status event reports a motion in progress (TrayMoveOut or
        /// ProbesMovingUp); false on construction, so stop is disabled and exit allowed at first.
        /// </summary>
        private bool _stopActionVisible;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaintenanceSubPartViewModel"/> class.
        /// </summary>
        public MaintenanceSubPartViewModel()
        {
            // Commands
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            // Each command pairs an Execute with a Can check; the Can checks are re-queried only
            // when UpdateCommands raises OnCanExecuteChanged.
            TrayOutCommand = new RelayCommand(ExecuteTrayOut, CanTrayOut);
            TrayInCommand = new RelayCommand(ExecuteTrayIn, CanTrayIn);
            ProbeDownCommand = new RelayCommand(ExecuteProbeDown, CanProbeDown);
            ProbeUpCommand = new RelayCommand(ExecuteProbeUp, CanProbeUp);
            CartridgeOutCommand = new RelayCommand(ExecuteCartridgeOut, CanCartridgeOut);
            CartridgeInCommand = new RelayCommand(ExecuteCartridgeIn, CanCartridgeIn);
            StopActionCommand = new RelayCommand(ExecuteStopAction, CanStopAction);
        }

        /// <summary>
        /// Filled by MEF after construction, so the constructor cannot use it; if it is still null
        /// when a Can check runs, that check catches the exception and reports the command as
        /// disabled.
        /// </summary>
        [Import]
        private IXFEServiceProxy InstrumentController { get; set; }

        [Import]
        private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
		
		/// <summary>
		/// Determine if the view is allowed to exit
		/// </summary>
        /// <returns>True if exit is allowed, false otherwise</returns>
		public bool CanExit()
		{
			// Exit is refused while a motion is reported in progress; CanGoBackToMain relies on
			// this result as well.
			if (StopActionVisible)
			     return false;

		    return true;
		}
        public void RefreshDisplay()
        {
            //Do Nothing
        }
        
        /// <summary>
        /// Indicates the status of Stop Action button
        /// </summary>
        public bool StopActionVisible
        {
            get { return _stopActionVisible; }
            set
            {
                // Traces every assignment, including ones that leave the value unchanged.
                TraceHelper.WriteDebug("Can Stop = {0}", value);
                // An unchanged value returns early, skipping the notification and the command
                // refresh.
                if (_stopActionVisible == value)
                    return;

                _stopActionVisible = value;

                RaisePropertyChanged( () => StopActionVisible);

                // The motion commands all test !StopActionVisible, so they must be re-queried
                // whenever this flag flips.
                UpdateCommands();
            }
        }

        /// <summary>
        /// Indicates if this view is expanded
        /// </summary>
        bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // Notifies on every set, even when the value has not changed.
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Parent of this view
        /// </summary>
        IXFpSettingsPart _parent;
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
		/// Header of this view
		/// </summary>
		public string Header
		{
			get
			{
				return "Maintenance";
			}
		}

        /// <summary>
        /// Executed to go back to the main page
        /// </summary>
        public RelayCommand GoBackToMain { get; private set; }

        protected virtual  void ExecuteGoBackToMain(object arg)
        {
            // With no parent, nothing happens; otherwise the parent is treated as a
            // DiagnosticTestPartViewModel and its tab 0 is selected to return to the main page.
            if (Parent == null)
                return;

            ((Parent as DiagnosticTestPartViewModel)).SelectedTabIndex = 0;
        }

        private bool CanGoBackToMain(object arg)
        {
            return CanExit();
        }

		/// <summary>
        /// Show the Help for this view (not implemented yet)
		/// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "part of command interface")]
        public RelayCommand ShowHelp { get; private set; }

        protected virtual void ExecuteShowHelp(object arg)
        {
        }

        private bool CanShowHelp(object arg)
        {
            return true;
        }

        /// <summary>
        /// Stop any current action currently running (ex: loading a cartrdige)
        /// </summary>
        public RelayCommand StopActionCommand { get; private set; }

        private void ExecuteStopAction(object arg)
        {
            try
            {
                // Only asks the controller to stop; StopActionVisible is cleared later, when a
                // device status event reports the new state.
                InstrumentController.StopProbes();
                TraceHelper.WriteInfo("ExecuteStopAction");
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Enabled exactly while StopActionVisible is true, which is the reverse of the motion
        /// commands.
        /// </summary>
        private bool CanStopAction(object arg)
        {
            try
            {
                return StopActionVisible;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return false;
        }

        /// <summary>
        /// Leaving also requires tray-in to be allowed, because ExecutePreviousWindow retracts the
        /// tray before navigating.
        /// </summary>
        public override bool CanPreviousWindow(object arg)
        {
            return (base.CanPreviousWindow(arg) && CanTrayIn(null));
        }

        public override void ExecutePreviousWindow(object arg)
        {
            // Tray-in is sent before the base navigation; ExecuteTrayIn catches and shows its own
            // errors, so navigation still proceeds if it fails.
            ExecuteTrayIn(null);

            base.ExecutePreviousWindow(arg);
        }

        /// <summary>
        /// Move the cartridge chamber (probes) out
        /// </summary>
        public RelayCommand TrayOutCommand { get; private set; }

        /// <summary>
        /// Returns true only when all five conditions hold, and false if any of them throws; for
        /// example, connected, idle and permitted but with CanTrayGoOut false gives false.
        /// </summary>
        public virtual bool CanTrayOut(object arg)
        {
            bool display = false;
            try
            {
                // Logs the value of each condition so that a disabled button can be traced to its
                // cause.
                TraceHelper.WriteDebug("CanTrayOut {0}  {1}   {2}   {3}   {4}", _isConnected, !StopActionVisible, (SecurityService != null), (SecurityService.CanDo("TrayOut")), InstrumentController.CanTrayGoOut);
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("TrayOut") && InstrumentController.CanTrayGoOut)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }
        
        public virtual void ExecuteTrayOut(object arg)
        {
            try
            {
                // Errors here go to ShowException, which reports them to the user, whereas the Can
                // checks use HandleException.
                InstrumentController.TrayOut();

			    // Runs only after the controller call returns without throwing, so a failed
			    // command does not subscribe.
			    SubscribeDeviceStatusChangedEvent();
            }
            catch(Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Move the cartridge chamber (probes) in
        /// </summary>
        public RelayCommand TrayInCommand { get; private set; }

        public virtual bool CanTrayIn(object arg)
        {
            bool display = false;
            try
            {
                // Uses the same gate as CanTrayOut, with the "TrayIn" permission and CanTrayGoIn.
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("TrayIn") && InstrumentController.CanTrayGoIn)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }

        public virtual void ExecuteTrayIn(object arg)
        {
            try
            {
                InstrumentController.TrayIn();

			    SubscribeDeviceStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Lower the probes
        /// </summary>
        public RelayCommand ProbeDownCommand { get; private set; }

        public virtual bool CanProbeDown(object arg)
        {
            bool display = false;
            try
            {
                // Uses the same gate, with the "ProbeDown" permission and CanLowerProbes.
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("ProbeDown") && InstrumentController.CanLowerProbes)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }

        public virtual void ExecuteProbeDown(object arg)
        {
            try
            {
                InstrumentController.LowerProbes();

			    SubscribeDeviceStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Raise the probes
        /// </summary>
        public RelayCommand ProbeUpCommand { get; private set; }

        public virtual bool CanProbeUp(object arg)
        {
            bool display = false;
            try
            {
                // Uses the same gate, with the "ProbeUp" permission and CanRaiseProbes.
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("ProbeUp") && InstrumentController.CanRaiseProbes)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }

        public virtual void ExecuteProbeUp(object arg)
        {
            try
            {
                InstrumentController.RaiseProbes();

			    SubscribeDeviceStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        ///  Strip the cartridge
        /// </summary>
        public RelayCommand CartridgeOutCommand { get; private set; }

        public virtual bool CanCartridgeOut(object arg)
        {
            bool display = false;
            try
            {
                // Uses the same gate, with the "CartridgeOut" permission and CanStripCartridge.
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("CartridgeOut") && InstrumentController.CanStripCartridge)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }

        public virtual void ExecuteCartridgeOut(object arg)
        {
            try
            {
                InstrumentController.StripCartridge();

			    SubscribeDeviceStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        ///  Load the cartridge
        /// </summary>
        public RelayCommand CartridgeInCommand { get; private set; }

        public virtual bool CanCartridgeIn(object arg)
        {
            bool display = false;
            try
            {
                // Uses the same gate, with the "CartridgeIn" permission and CanLoadCartridge.
                if (_isConnected && !StopActionVisible && (SecurityService != null) && SecurityService.CanDo("CartridgeIn") && InstrumentController.CanLoadCartridge)
                    display = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return display;
        }

        public virtual void ExecuteCartridgeIn(object arg)
        {
            try
            {
                InstrumentController.LoadCartridge();

			    SubscribeDeviceStatusChangedEvent();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Subscribes to attention and system status events here; the device status subscription
        /// waits until the first motion command runs.
        /// </summary>
        public override void Initialize()
        {
	        base.Initialize();

		    EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent);
		    EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChanged);
        }

        /// <summary>
        /// Refreshes the six motion commands and PreviousWindowCommand, whose Can checks depend on
        /// the connection and stop flags.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();

            TrayOutCommand.OnCanExecuteChanged();
            TrayInCommand.OnCanExecuteChanged();
            ProbeDownCommand.OnCanExecuteChanged();
            ProbeUpCommand.OnCanExecuteChanged();
            CartridgeOutCommand.OnCanExecuteChanged();
            CartridgeInCommand.OnCanExecuteChanged();
            PreviousWindowCommand.OnCanExecuteChanged();
        }

        private void OnSystemStatusChanged(SystemStatusChange systemStatusChange)
        {
            // Only InstrumentConnected changes state; any other status still refreshes the
            // commands.
            if (systemStatusChange.Status == SystemStatusChangeEventType.InstrumentConnected)
            {
                TraceHelper.WriteDebug("Maintenace Buttons Connected");
                _isConnected = true;
            }
            UpdateCommands();
        }

        private void OnDeviceStatusChangeEvent(DeviceStatusChange obj)
        {
            try
            {
                TraceHelper.WriteInfo("Device Change: {0}-{1}", obj.Status, obj.Message);

                // TrayMoveOut and ProbesMovingUp show the stop action, while ProbeMovedOut,
                // ProbeMovedUp and every other status hide it; for example, ProbesMovingUp then
                // ProbeMovedUp enables Stop and then re-enables the motion buttons.
                switch (obj.Status)
                {
                    case XFE.Infrastructure.Events.DeviceStatusChangeEventType.TrayMoveOut:
                            StopActionVisible = true;
                        break;
                    case XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbeMovedOut:
                            StopActionVisible = false;
                        break;
                    case XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbesMovingUp:
                            StopActionVisible = true;
                        break;
                    case XFE.Infrastructure.Events.DeviceStatusChangeEventType.ProbeMovedUp:
                            StopActionVisible = false;
                        break;
                    default:
                            StopActionVisible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            finally
            {
                // Placed in finally so the commands are refreshed even when the handler throws.
                UpdateCommands();
            }
         }

        /// <summary>
        /// An attention request carries nothing used here; it only re-queries the commands.
        /// </summary>
        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs obj)
        {
            try
            {
                UpdateCommands();
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        private void SubscribeDeviceStatusChangedEvent()
        {
            // Every motion command calls this, and the flag keeps the handler from being added
            // again on later calls.
            if (!_isSubscribed)
            {
                _isSubscribed = true;

			    EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Subscribe(OnDeviceStatusChangeEvent);
            }
        }
	}
}
