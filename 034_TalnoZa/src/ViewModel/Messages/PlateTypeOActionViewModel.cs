/*
 * Backs the dialog that guides the user through the plate type O instructions at the instrument.
 * The user can open or close the tray through the service proxy, then accept, which tells the
 * instrument to continue the assay and closes the dialog. Tray state comes from device status
 * events subscribed in Initialize and is seeded once from the proxy. Every change of IsTrayOpen
 * re-evaluates all four commands, so only one of open and close is enabled at a time.
 */
using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;

namespace TalnoZa.ViewModel.Messages
{

    /// <summary>
    ///         ViewModel for the plate type O instructions.
    /// </summary>
    [Export(typeof(PlateTypeOActionViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PlateTypeOActionViewModel : MessagesBaseViewModel
    {
        /// <summary>
        /// Mirrors the tray state reported by the device; it is changed only through IsTrayOpen so
        /// the commands stay in step with it.
        /// </summary>
        private bool _isTrayOpen;

        /// <summary>
        ///     Default constructor.
        /// </summary>
        public PlateTypeOActionViewModel()
        {
            Title = GetUIString("RequestPlateTypeO_Title");
            AcceptInputCommand = new RelayCommand(ExecuteAcceptInputCommand, CanAcceptInput);
            OpenTrayCommand = new RelayCommand(ExecuteOpenTrayCommand, CanOpenTray);
            CloseTrayCommand = new RelayCommand(ExecuteCloseTrayCommand, CanCloseTray);
        }

        /// <summary>
        /// A flag indicating if  the Tray Is Open or Closed
        /// </summary>
        public bool IsTrayOpen
        {
            get { return _isTrayOpen; }
            private set
            {
                _isTrayOpen = value;
                RaisePropertyChanged(() => IsTrayOpen);
                // CanOpenTray and CanCloseTray read this flag, so their enabled state must be
                // refreshed on every change.
                UpdateCommands();
            }
        }

        /// <summary>
        ///     Gets the AcceptInput Command. Closes the dialog.
        ///     When executed, it acknowledges to the instrument that the user
        ///     has completed the plat type O instructions.
        /// </summary>
        public RelayCommand AcceptInputCommand { get; private set; }
        public bool CanAcceptInput(object arg)
        {
            return true;
        }
        public void ExecuteAcceptInputCommand(object arg)
        {
            // The instrument is told to continue before the dialog closes; accept is always
            // enabled.
            ServiceProxy.ContinueAssay(0);
            Close(this);
        }

        public RelayCommand OpenTrayCommand { get; private set; }
        public bool CanOpenTray(object arg)
        {
            return !_isTrayOpen;
        }
        public void ExecuteOpenTrayCommand(object arg)
        {
            try
            {
                // Only requests the tray to move; IsTrayOpen changes later when the device reports
                // its status, not here. Failures go to the shared exception handler instead of
                // escaping the command.
                ServiceProxy.OpenTrayForBarcode(true);
            }
            catch (Exception exception)
            {
                ExceptionHelper.HandleException(exception);
            }
        }

        public RelayCommand CloseTrayCommand { get; private set; }
        public bool CanCloseTray(object arg)
        {
            return _isTrayOpen;
        }
        public void ExecuteCloseTrayCommand(object arg)
        {
            try
            {
                ServiceProxy.OpenTrayForBarcode(false);
            }
            catch (Exception exception)
            {
                ExceptionHelper.HandleException(exception);
            }
        }

        protected override void Initialize()
        {
            EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Subscribe(OnDeviceStatusChangeEvent);
            // Subscribing before reading the current state means a status change that arrives
            // after the read still updates the flag.
            IsTrayOpen = ServiceProxy.IsTrayOpen;
        }

        private void OnDeviceStatusChangeEvent(DeviceStatusChange obj)
        {
            // Any status other than TrayOpenHere, including unrelated ones, counts as closed.
            IsTrayOpen = obj.Status == DeviceStatusChangeEventType.TrayOpenHere;
        }

        public void UpdateCommands()
        {
            AcceptInputCommand.OnCanExecuteChanged();
            OpenTrayCommand.OnCanExecuteChanged();
            CloseTrayCommand.OnCanExecuteChanged();
            // CancelCommand comes from the base class and is refreshed together with this class's
            // own commands.
            CancelCommand.OnCanExecuteChanged();
        }
    }
}
