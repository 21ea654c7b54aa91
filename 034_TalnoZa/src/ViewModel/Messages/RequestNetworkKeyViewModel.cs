namespace TalnoZa.ViewModel.Messages
{
    using System;
    using System.ComponentModel.Composition;
    using XFE.Infrastructure.Commands;
    using XFE.Infrastructure.Diagnostics;

    /// <summary>
    /// Class defines the RequestNetworkKeyViewModel
    /// </summary>
    [Export(typeof(RequestNetworkKeyViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RequestNetworkKeyViewModel : TalnoZaViewModelBase
    {
        private string _title;

        private string _message;

        private string _icon;

        string _networkKey;

        public RequestNetworkKeyViewModel()
            : base()
        {
            this.Title = "Network Key";
            // Icon is not set here and stays null until a caller assigns it.
            this.Message = "Please enter the Network Security Key.";

            ContinueCommand = new RelayCommand(ExecuteContinueCommand, CanContinue);
            CloseCommand = new RelayCommand(ExecuteCloseCommand, CanClose);
        }
        #region Properties
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged(() => Title);

                }
            }
        }
        /// <summary>
        /// Gets or sets the Message
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    RaisePropertyChanged(() => Message);

                }
            }
        }

        public string Icon
        {
            get { return _icon; }
            set
            {
                // Equals(object, object) handles a null current value, so assigning null to an
                // unset icon raises no notification.
                if (!Equals(_icon, value))
                {
                    _icon = value;
                    RaisePropertyChanged(() => Icon);

                }
            }
        }

        public string Key
        {
            get { return _networkKey; }
            set
            {
                // Skipping an unchanged value avoids raising PropertyChanged again when the
                // binding writes back the value it just read.
                if (_networkKey == value)
                    return;

                _networkKey = value;
                RaisePropertyChanged(() => Key);
            }
        }

        /// <summary>
        /// Writes the field directly, so no change notification is raised; a view already bound to
        /// Key keeps its old text until Key is set through the property.
        /// </summary>
        public void SetWirelessKey(string key)
        {
            _networkKey = key;
        }

        #endregion Properties

        public RelayCommand CloseCommand { get; private set; }
        /// <summary>
        /// method to carry out the close ViewModel action.
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteCloseCommand(object arg)
        {
            try
            {
                this.Key = null;
                this.CloseCurrentWindowCommand.Execute(null);
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// method to determine if it possible to close ViewModel
        /// View model can always close.
        /// </summary>
        /// <param name="arg"></param>
        /// <returns>a boolean.</returns>
        private bool CanClose(object arg) { return true; }

        /// <summary>
        /// Gets or sets the ContinueCommand
        /// </summary>
        public RelayCommand ContinueCommand { get; private set; }

        /// <summary>
        /// method to continue and close the current window
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteContinueCommand(object arg)
        {
            try
            {
                // Continue closes the window and keeps Key, while Close clears it; the caller
                // reads Key afterwards to tell what was entered.
                this.CloseCurrentWindowCommand.Execute(null);
            }
            catch (Exception ex)
            {
                // Failures while closing are passed to the shared handler rather than escaping the
                // command.
                ExceptionHelper.HandleException(ex);
            }

        }

        /// <summary>
        /// Always true, so Continue stays enabled even while Key is null or empty.
        /// </summary>
        private bool CanContinue(object arg) { return true; }
      
        /// <summary>
        /// Gets the NextViewModel
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
    }
}
