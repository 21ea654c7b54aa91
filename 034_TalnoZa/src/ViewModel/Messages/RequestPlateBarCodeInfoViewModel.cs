using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Messages
{
    [Export(typeof(RequestPlateBarCodeInfoViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RequestPlateBarCodeInfoViewModel : MessagesBaseViewModel
    {
        /// <summary>
        /// Twelve characters in all: a leading letter, five letters or digits, five digits, then
        /// one final character. Inside the brackets the pipe is a literal member of the set, so a
        /// barcode ending in "|" also matches.
        /// </summary>
        private const string PlateBarcodeRegex = @"^[A-Za-z][a-zA-Z0-9]{5}[0-9]{5}[K|V|k|v]$";

        /// <summary>
        /// Built once per instance and reused for every CanAcceptInput check, which runs on each
        /// keystroke through UpdateCommands.
        /// </summary>
        readonly Regex _plateBarcodeRegex = new Regex(PlateBarcodeRegex);

        private bool _isTrayOpen;
        /// <summary>
        /// Starts empty rather than null because CanAcceptInput calls ToUpper on it before any
        /// input arrives.
        /// </summary>
        private string _barcode = string.Empty;

        public RequestPlateBarCodeInfoViewModel()
        {
            Title = GetUIString("PlateBarcodeError");
            AcceptInputCommand = new RelayCommand(ExecuteAcceptInputCommand, CanAcceptInput);
            OpenTrayCommand = new RelayCommand(ExecuteOpenTrayCommand, CanOpenTray);
            CloseTrayCommand = new RelayCommand(ExecuteCloseTrayCommand, CanCloseTray);
        }
        /// <summary>
        /// Every change re-evaluates all four commands, so the OK button enables as soon as the
        /// text matches the pattern.
        /// </summary>
        public string Barcode
        {
            get { return _barcode; }
            set
            {
                _barcode = value;
                RaisePropertyChanged(() => Barcode);
                UpdateCommands();
            }
        }
        public bool IsTrayOpen
        {
            get { return _isTrayOpen; }
            // Only this view model writes the tray state, from the service proxy at start-up and
            // from device status events after that.
            private set
            {
                _isTrayOpen = value;
                RaisePropertyChanged(() => IsTrayOpen);
                UpdateCommands();
            }
        }

        [Import]
        protected IPlateBarcodeCacheProvider PlateBarcodeCacheProvider { get; set; }

        [Import]
        protected IXfePlateService PlateService { get; set; }

        /// <summary>
        /// Command to accept the ean input
        /// </summary>
        public RelayCommand AcceptInputCommand { get; private set; }

        /// <summary>
        /// Sets whether the commond is enabled or disabled 
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool CanAcceptInput(object arg)
        {
            // The check runs against the upper-cased text, and the same upper-cased value is what
            // ExecuteAcceptInputCommand sends. A null Barcode set from the view would throw here.
            return _plateBarcodeRegex.IsMatch(_barcode.ToUpper());
        }

        /// <summary>
        /// Called when the user clicks the OK/Yes button
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteAcceptInputCommand(object arg)
        {
            // The barcode is sent upper-cased so the service receives the same form that passed
            // validation.
            ServiceProxy.SetBarcodeAndContinue(_barcode.ToUpper());
            Close(this);
        }

        /// <summary>
        /// Command to open the tray
        /// </summary>
        public RelayCommand OpenTrayCommand { get; private set; }

        /// <summary>
        /// Sets whether OpenTrayCommand is enabled or disabled
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool CanOpenTray(object arg)
        {
            return !_isTrayOpen;
        }

        /// <summary>
        /// Called when the user clicks the OpenTray button
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteOpenTrayCommand(object arg)
        {
            try
            {
                // Only the request is sent here; IsTrayOpen changes when the device status event
                // reports back, not at this point.
                ServiceProxy.OpenTrayForBarcode(true);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Command to close the tray
        /// </summary>
        public RelayCommand CloseTrayCommand { get; private set; }

        /// <summary>
        /// Sets whether CloseTrayCommand is enabled or disabled
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool CanCloseTray(object arg)
        {
            return _isTrayOpen;
        }

        /// <summary>
        /// Called when the user clicks the CloseTray button
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteCloseTrayCommand(object arg)
        {
            try
            {
                ServiceProxy.OpenTrayForBarcode(false);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        protected override void Initialize()
        {
            // The subscription comes before reading the current tray state. A status change that
            // arrives in between is then still applied.
            EventAggregator.GetEvent<DeviceStatusChangeEvent_BG>().Subscribe(OnDeviceStatusChangeEvent);

            IsTrayOpen = ServiceProxy.IsTrayOpen;
            KeyboardHelper.ShowKeyboard();
        }

        private void OnDeviceStatusChangeEvent(DeviceStatusChange obj)
        {
            // Any status other than TrayOpen, including statuses unrelated to the tray, marks the
            // tray as closed.
            IsTrayOpen = obj.Status == DeviceStatusChangeEventType.TrayOpenHere;
        }

        public void UpdateCommands()
        {
            AcceptInputCommand.OnCanExecuteChanged();
            OpenTrayCommand.OnCanExecuteChanged();
            CloseTrayCommand.OnCanExecuteChanged();
            // CancelCommand is refreshed too, so its enabled state follows the tray and barcode
            // changes.
            CancelCommand.OnCanExecuteChanged();
        }
    }
}
