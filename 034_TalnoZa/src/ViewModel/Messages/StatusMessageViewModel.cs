using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Messages
{
    /// <summary>
    /// A new instance is created per dialog, so each message keeps its own buttons and flags.
    /// </summary>
    [Export(typeof(StatusMessageViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class StatusMessageViewModel : MessagesBaseViewModel
    {
        [Import]
        private ITestServiceProvider _testServiceProvider;
        
        private string _description;
        private string _extraDescription;
        private string _icon;
        private string _deviceIcon;
        private string _extraImage;
        private bool _isDualImage;
        private bool _isImageBelowText;
        private string _positiveButtonLabel;
        private string _negativeButtonLabel;
        private bool _isPositiveButtonVisible;
        private bool _isNegativeButtonVisible;
        private bool _dontShowCancelDialog;
        private bool _isTestMessage;

        /// <summary>
        /// Constructor
        /// </summary>
        public StatusMessageViewModel()
        {
            PositiveResponseCommand = new RelayCommand(ExecutePositiveResponse);
            NegativeResponseCommand = new RelayCommand(ExecuteNegativeResponse);
        }

        /// <summary>
        /// Sets the ViewModel attributes to the ones provided.
        /// </summary>
        /// <param name="info">The info to initialize the Message view</param>
        public void SetMessageParameters(StatusMessageInfo info)
        {
            Status = info.Status;
            Title = info.Title;
            Description = info.Description;
            // The positive label and both visibility flags are written to their fields directly,
            // so no change notification is raised for them.
            _positiveButtonLabel = info.PositiveButtonLabel;
            // This goes through the property setter so that the label switch also sets the
            // maintenance/test origin flags.
            NegativeButtonLabel = info.NegativeButtonLabel;
            _isPositiveButtonVisible = info.IsPositiveButtonVisible;
            _isNegativeButtonVisible = info.IsNegativeButtonVisible;
            DeviceIcon = info.DeviceIcon;
            IsImageBelowText = info.IsImageBelowText;
            IsDualImage = info.IsDualImage;
            ExtraImage = info.ExtraImage;
            ExtraDescription = info.ExtraDescription;

            _dontShowCancelDialog = info.DontShowCancelDialog;
            _isTestMessage = info.IsTestMessage;
            // This repeats the ExtraDescription assignment above, but bypasses change
            // notification.
            _extraDescription = info.ExtraDescription;

            // Any message type not listed here leaves Icon holding its previous value.
            switch (info.MessageType)
            {
                case StatusMessageType.Info:
                    Icon = "/TalnoZa.Style;component/Images/AlreTor_Status_Icon_Action_Needed.png";
                    break;
                    
                case StatusMessageType.Warning:
                    Icon = "/TalnoZa.Style;component/Images/AlreTor_Status_Icon_Warning.png";
                    break;
                    
                case StatusMessageType.Error:
                    Icon = "/TalnoZa.Style;component/Images/AlreTor_Status_Icon_Error.png";
                    break;
                    
                case StatusMessageType.Help:
                    Icon = "/TalnoZa.Style;component/Images/AlreTor_Status_Icon_Help.png";
                    break;

                case StatusMessageType.Passed:
                    Icon = "/TalnoZa.Style;component/Images/AlreTor_Status_Icon_Passed.png";
                    break;
            }
        }

        /// <summary>
        /// Text shown in the view body.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Extra Description shown in the view body.
        /// </summary>
        public string ExtraDescription
        {
            get { return _extraDescription; }
            set
            {
                if (_extraDescription != value)
                {
                    _extraDescription = value;
                    RaisePropertyChanged(() => ExtraDescription);
                }
            }
        }

        /// <summary>
        /// Current message Icon.
        /// </summary>
        public string Icon
        {
            get { return _icon; }
            set
            {
                if (!Equals(_icon, value))
                {
                    _icon = value;
                    RaisePropertyChanged(() => Icon);
                }
            }
        }

        /// <summary>
        /// Current message DeviceIcon.
        /// </summary>
        public string DeviceIcon
        {
            get { return _deviceIcon; }
            set
            {
                if (!Equals(_deviceIcon, value))
                {
                    _deviceIcon = value;
                    RaisePropertyChanged(() => DeviceIcon);
                }
            }
        }

        /// <summary>
        /// ExtraImage
        /// </summary>
        public string ExtraImage
        {
            get { return _extraImage; }
            set
            {
                _extraImage = value;
                RaisePropertyChanged(() => ExtraImage);
            }
        }

        /// <summary>
        /// IsDualImage
        /// </summary>
        public bool IsDualImage
        {
            get { return _isDualImage; }
            set
            {
                _isDualImage = value;
                RaisePropertyChanged(() => IsDualImage);
            }
        }


        /// <summary>
        /// IsImageBelowText
        /// </summary>
        public bool IsImageBelowText
        {
            get { return _isImageBelowText; }
            set
            {
                if (_isImageBelowText == value)
                {
                    return;
                }

                _isImageBelowText = value;

                RaisePropertyChanged(() => IsImageBelowText);
            }
        }

        /// <summary>
        /// Button Yes Label.
        /// </summary>
        public string PositiveButtonLabel
        {
            get { return _positiveButtonLabel; }
            set
            {
                if (_positiveButtonLabel != value)
                {
                    _positiveButtonLabel = value;
                    RaisePropertyChanged(() => PositiveButtonLabel);
                }
            }
        }

        /// <summary>
        /// Button No Label.
        /// </summary>
        public string NegativeButtonLabel
        {
            get { return _negativeButtonLabel; }
            set
            {
                if (_negativeButtonLabel != value)
                {
                    _negativeButtonLabel = value;
                    RaisePropertyChanged(() => NegativeButtonLabel);

                    // The message origin is taken from the exact label text. Any other label,
                    // including a localized one, leaves both flags as they were.
                    switch (value)
                    {
                        case "Cancel":
                            MessageFromMaintenance = true;
                            MessageFromTest = false;
                            break;
                        case "Cancel Tests":
                            MessageFromMaintenance = false;
                            MessageFromTest = true;
                            break;
                        case "Cancel Assay":
                            MessageFromMaintenance = false;
                            MessageFromTest = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// IsYesButtonVisible
        /// </summary>
        public bool IsPositiveButtonVisible
        {
            get { return _isPositiveButtonVisible; }
            set
            {
                if (_isPositiveButtonVisible != value)
                {
                    _isPositiveButtonVisible = value;
                    RaisePropertyChanged(() => IsPositiveButtonVisible);
                }
            }
        }
        /// <summary>
        /// IsNoButtonVisible
        /// </summary>
        public bool IsNegativeButtonVisible
        {
            get { return _isNegativeButtonVisible; }
            set
            {
                if (_isNegativeButtonVisible != value)
                {
                    _isNegativeButtonVisible = value;
                    RaisePropertyChanged(() => IsNegativeButtonVisible);
                }
            }
        }

        /// <summary>
        /// Called when the user clicks the Yes button.
        /// </summary>
        public RelayCommand PositiveResponseCommand { get; private set; }

        /// <summary>
        /// Called when the user chooses the option for the "Yes" in the Message view
        /// </summary>
        public virtual void ExecutePositiveResponse(object arg)
        {
            // The assay continues first and the dialog closes afterwards. If ContinueAssay throws,
            // the dialog stays open and the handler reports the error.
            try
            {
                TraceHelper.WriteInfo("ExecutePositiveResponse");
                ServiceProxy.ContinueAssay((int)XFE.Client.Domain.ContinueCondition.Continue);
                Close(this);
            }
            catch (System.Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Called when the user clicks the No button.
        /// </summary>
        public RelayCommand NegativeResponseCommand { get; private set; }

        /// <summary>
        /// This executes when the user chooses the option for the "No" in the Message view
        /// </summary>
        public virtual void ExecuteNegativeResponse(object arg)
        {
            try
            {
                //if is a test message for the multiple sample test we abort the test
                if (_isTestMessage)
                {
                    if (DialogService.WarningQuestion(GetUIString("AbortTest"),
                        GetUIString("AbortTestMessage"), GetUIString("Yes_Label"),
                        GetUIString("no")))
                    {
                        // The null-conditional means the dialog still closes even if no test
                        // service was imported.
                        _testServiceProvider?.AbortMultipleTest(false);
                        Close(this);
                    }
                    return;
                }

                TraceHelper.WriteInfo("ExecuteNegativeResponse");

                // When DontShowCancelDialog is set, the assay is cancelled with no confirmation
                // prompt. The short-circuit stops CancelAssay() from being called at all.
                if (_dontShowCancelDialog || CancelAssay())
                {
                    ServiceProxy.CancelAssay();
                    Close(this);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
    }

    /// <summary>
    /// Parameters used to build the StatusMessageView.
    /// </summary>
    public struct StatusMessageInfo
    {
        /// <summary>
        /// Get / Set the status event.
        /// </summary>
        public ClientAttentionRequest Status { get; set; }

        /// <summary>
        /// Gets / Sets the message type.
        /// </summary>
        public StatusMessageType MessageType { get; set; }

        /// <summary>
        /// Gets / sets View Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets / Sets View description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets / sets Positive Button label.
        /// </summary>
        public string PositiveButtonLabel { get; set; }

        /// <summary>
        /// Gets / Sets Negative Button label.
        /// </summary>
        public string NegativeButtonLabel { get; set; }

        /// <summary>
        /// Gets / sets if the Negative button is visible.
        /// </summary>
        public bool IsNegativeButtonVisible { get; set; }

        /// <summary>
        /// Gets / sets if the Positive button is visible or not.
        /// </summary>
        public bool IsPositiveButtonVisible { get; set; }

        /// <summary>
        /// Device image next to the buttons.
        /// </summary>
        public string DeviceIcon { get; set; }

        /// <summary>
        /// Puts the message image below or above the text
        /// </summary>
        public bool IsImageBelowText { get; set; }

        // Determine if this comes from a regular assay or a Multiple sample test
        public bool IsTestMessage { get; set; }

        // Is True if we want to show another image in the Message Body
        public bool IsDualImage { get; set; }

        // Extra Description at the top of the MessageView
        public string ExtraDescription { get; set; }

        // Image for the extra message
        public string ExtraImage { get; set; }


        // Disables the cancel dialog presented when the user cancels.
        public bool DontShowCancelDialog;
    }
}
