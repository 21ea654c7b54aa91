/*
 * Edits the outgoing-mail settings (sender address, password, SMTP host, port and SSL), saves them
 * through ConfigurationService and can send a test message. Initialize loads the stored values
 * while Initialized is false, so the property setters refresh commands without marking the view
 * dirty. Once loading is done, any edit sets IsDirty. The test runs on a BackgroundWorker:
 * ExecuteTestEmailSettings attaches the handlers and starts it, DoWork sends the mail and records
 * IsTestSuccess, and the completion handler reports that result and detaches the handlers. The
 * password is stored encrypted with RijndaelSecurity and decrypted on load.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using TalnoZa.Interfaces;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Security;
using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Exported to MEF by its concrete type, so composition creates it and fills the [Import] field
    /// below.
    /// </summary>
    [Export(typeof(EmailSettingsSubPartViewModel))]
    public class EmailSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        /// <summary>
        /// Set by the hosting settings part; GoBackToMain does nothing while it is null.
        /// </summary>
        private IXFpSettingsPart _parent;
        private string _fromAddress;
        private string _senderPassword;
        private string _serverAddress;
        private int _port;
        private bool _useSSL;
        private string _testEmailAddress;
        /// <summary>
        /// Outcome of the last test, written by DoWork on the worker thread and read by the
        /// completion handler; each load resets it to None.
        /// </summary>
        private TestSettingsStatus _isTestSuccess;
        /// <summary>
        /// One worker is reused for every test, and its IsBusy flag is what stops a second test
        /// from starting while one is running.
        /// </summary>
        private readonly BackgroundWorker _testEmailSettingsWorker = new BackgroundWorker();
        private bool _isSending;
        /// <summary>
        /// Filled by MEF during composition; IsSending copies its value into this view model's
        /// IsBusy.
        /// </summary>
        [Import]
        private SettingsViewModel _settingsViewModel;

        public string FromAddress
        {
            get
            {
                return _fromAddress;
            }

            // Marks the view dirty only after Initialize has finished, so loading stored values
            // doesn't count as an edit; UpdateCommands re-queries the test command's guard, which
            // reads this address.
            set
            {
                _fromAddress = value;

                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => FromAddress);
            }
        }

        public string SenderPassword
        {
            get
            {
                return _senderPassword;
            }

            // The test guard doesn't check the password, so an empty one still allows a test, and
            // the SMTP login is attempted with it.
            set
            {
                _senderPassword = value;

                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => SenderPassword);
            }
        }

        public string ServerAddress
        {
            get
            {
                return _serverAddress;
            }

            // A blank or whitespace host keeps the test command disabled through
            // CanTestEmailSettings.
            set
            {
                _serverAddress = value;

                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => ServerAddress);
            }
        }

        public int Port
        {
            get
            {
                return _port;
            }

            // A value of 0 or below keeps the test command disabled; the value is saved as text
            // and read back with Get<int>.
            set
            {
                _port = value;

                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => Port);
            }
        }

        public bool UseSSL
        {
            get
            {
                return _useSSL;
            }

            // Copied into SmtpClient.EnableSsl for the test and saved as "True" or "False".
            set
            {
                _useSSL = value;

                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => UseSSL);
            }
        }


        public string TestEmailAddress
        {
            get
            {
                return _testEmailAddress;
            }

            // Never sets IsDirty, because SaveChanges doesn't write the test recipient; assigning
            // the current value returns before any notification.
            set
            {
                if (_testEmailAddress == value)
                    return;

                _testEmailAddress = value;
                RaisePropertyChanged(() => TestEmailAddress);

                UpdateCommands();
            }
        }

        public TestSettingsStatus IsTestSuccess
        {
            get
            {
                return _isTestSuccess;
            }

            set
            {
                _isTestSuccess = value;
                RaisePropertyChanged(() => IsTestSuccess);
            }
        }

        public bool IsSending
        {
            get
            {
                return _isSending;
            }

            // Also sets IsBusy on the imported settings view model, so that view model reports
            // busy for as long as a test is being sent; DoWork calls this from the worker thread.
            set
            {
                _isSending = value;
                RaisePropertyChanged(() => IsSending);
                _settingsViewModel.IsBusy = value;
            }
        }


        /// <summary>
        /// Each command pairs an Execute method with a Can guard; the test command's guard is
        /// re-queried whenever UpdateCommands runs.
        /// </summary>
        public EmailSettingsSubPartViewModel()
        {
            // Commands
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            ApplySettings = new RelayCommand(ExecuteApplySettings, CanApplySettings);
            ResetSettings = new RelayCommand(ExecuteResetSettings, CanResetSettings);
            TestEmailSettingsCommand = new RelayCommand(ExecuteTestEmailSettings, CanTestEmailSettings);
        }

        /// <summary>
        /// Handlers are attached just before each run and detached in the completion handler, so
        /// repeated tests don't pile up duplicate handlers that would send or report twice.
        /// </summary>
        private void WorkerSubscribe()
        {
            _testEmailSettingsWorker.DoWork += _backgroundWorker_DoWork;
            _testEmailSettingsWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;
        }

        private void WorkerUnSubscribe()
        {
            _testEmailSettingsWorker.DoWork -= _backgroundWorker_DoWork;
            _testEmailSettingsWorker.RunWorkerCompleted -= _backgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs after DoWork returns, including when DoWork caught a failure. It clears the busy
        /// state, shows success only for Pass and a warning otherwise, then detaches the handlers
        /// so the next test attaches exactly one set.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsSending = false;

            if (IsTestSuccess == TestSettingsStatus.Pass)
            {
                DialogService.ShowSuccess("eMail Sent",
                    "Check your test email account to make sure you received the test email.", "Continue");
            }
            else
            {
                DialogService.ShowWarning("eMail Failed",
                    "Unable to send test email. Check your email settings.", "Ok");
            }

            WorkerUnSubscribe();
        }

        /// <summary>
        /// Any exception is caught, whether from building the addresses or from the SMTP send. It
        /// is logged with its message and becomes Fail, so the completion handler always has a
        /// result to show.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                IsSending = true;

                using (var msg = new System.Net.Mail.MailMessage())
                {
                    // Builds the address from FromAddress with "AlreTor" as the display name. The same
                    // address is also the login user name below.
                    msg.From = new System.Net.Mail.MailAddress(FromAddress, "AlreTor");
                    msg.To.Add(TestEmailAddress);
                    msg.Subject = GetUIString("TestEmailMessageSubject");
                    msg.Body = GetUIString("TestEmailMessageBody");
                    // Logs in with the sender address and password instead of the current Windows
                    // account; MaxIdleTime of 1000 ms lets the pooled connection close one second
                    // after it goes idle.
                    var client = new System.Net.Mail.SmtpClient
                    {
                        UseDefaultCredentials = false,
                        Host = ServerAddress,
                        Credentials = new System.Net.NetworkCredential(FromAddress, SenderPassword),
                        DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network,
                        EnableSsl = UseSSL,
                        Port = Port,
                        ServicePoint =
                            {
                                MaxIdleTime = 1000
                            }
                    };

                    client.Send(msg);
                    // Reached only when Send returns without throwing.
                    IsTestSuccess = TestSettingsStatus.Pass;
                }

            }
            catch (Exception ex)
            {
                TraceHelper.WriteInfo("SEND FAIL " + ex.Message);
                IsTestSuccess = TestSettingsStatus.Fail;
            }
        }

        #region Interface IXFpSystemSettingsSubPart

        /// <summary>
        /// A view with no unsaved edits exits at once; a dirty view asks ConfirmExit and stays if
        /// that returns false.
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

        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        #endregion


        #region Interface IXFpSubPart

        public string Header
        {
            get
            {
                return "Email";
            }
        }

        public void RefreshDisplay()
        {
            //do nothing
        }

        #endregion

        #region Commands
        // Commands
        public RelayCommand GoBackToMain { get; private set; }
        /// <summary>
        /// Without a parent this does nothing; otherwise, if CanExit allows it, it switches the
        /// parent SystemSettingsPartViewModel to tab index 0.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null)
                return;

            if (CanExit())
            {
                var firstLevelParent = Parent as SystemSettingsPartViewModel;

                firstLevelParent.SelectedTabIndex = 0;
            }
        }


        private bool CanGoBackToMain(object arg)
        {
            return true;
        }


        public RelayCommand ShowHelp { get; private set; }
        protected virtual void ExecuteShowHelp(object arg)
        {
            //do nothing at this stage
        }
        private bool CanShowHelp(object arg)
        {
            return true;
        }


        /// <summary>
        /// Command to test email settings.
        /// </summary>
        public RelayCommand TestEmailSettingsCommand { get; private set; }

        /// <summary>
        /// guard method, name standard shared with other commands
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool CanTestEmailSettings(object arg)
        {
            // Requires valid sender and recipient addresses per RegexHelper, a non-blank host and
            // a positive port. For example, Port 0 or a blank ServerAddress keeps the test
            // disabled even when both addresses are valid.
            return
                RegexHelper.IsValidEmailAddress(FromAddress) &&
                string.IsNullOrWhiteSpace(ServerAddress) == false &&
                Port > 0 &&
                RegexHelper.IsValidEmailAddress(TestEmailAddress);
        }

        /// <summary>
        /// Execute method, name standard shared with other commands
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteTestEmailSettings(object arg)
        {
            // A click while a test is still running is ignored; handlers are attached only when a
            // run actually starts, which keeps them balanced with the detach in the completion
            // handler.
            if (!_testEmailSettingsWorker.IsBusy)
            {
                WorkerSubscribe();
                _testEmailSettingsWorker.RunWorkerAsync();
            }
        }

        public RelayCommand ApplySettings { get; private set; }
        protected virtual void ExecuteApplySettings(object arg)
        {
            SaveChanges();
        }
        /// <summary>
        /// Apply needs unsaved edits as well as the base class's CanSave.
        /// </summary>
        private bool CanApplySettings(object arg)
        {
            if (IsDirty == false)
            {
                return false;
            }

            return CanSave(arg);
        }

        public RelayCommand ResetSettings { get; private set; }
        protected virtual void ExecuteResetSettings(object arg)
        {
            CancelChanges();
        }
        /// <summary>
        /// Reset is offered only when there is something to discard and the base class's CanCancel
        /// agrees.
        /// </summary>
        private bool CanResetSettings(object arg)
        {
            if (CanCancel(arg) && IsDirty)
            {
                return true;
            }

            return false;
        }
        #endregion




        /// <summary>
        /// Writes the five mail settings, with the password encrypted first. Port and UseSSL are
        /// stored as their ToString text, such as "587" and "True", which Initialize reads back
        /// with Get&lt;int&gt; and Get&lt;bool&gt;. IsDirty is cleared only on the success path, so
        /// without a service the warning appears and the view stays dirty.
        /// </summary>
        public override void SaveChanges() //Apply settings 
        {
            base.SaveChanges();

            if (ConfigurationService != null) //check service is available
            {
                ConfigurationService.Set(ConfigurationSetting.EmailFromAddress, FromAddress, "");
                var ed = RijndaelSecurity.Encrypt(SenderPassword); //secure the password so it isnt stored in clear text
                ConfigurationService.Set(ConfigurationSetting.EmailSenderPassword, ed, "");
                ConfigurationService.Set(ConfigurationSetting.EmailServerAddress, ServerAddress, "");
                ConfigurationService.Set(ConfigurationSetting.EmailServerPort, Port.ToString(), "");
                ConfigurationService.Set(ConfigurationSetting.EmailServerSSL, UseSSL.ToString(), "");

                IsDirty = false;
                UpdateCommands();
            }
            else
            {
                DialogService.ShowWarning("Error", "Unable to save changes.", "Ok");
            }

        }

        /// <summary>
        /// Clearing Initialized first is required: Initialize loads only when Initialized is false,
        /// and loading while it is false keeps the setters from marking the view dirty again.
        /// </summary>
        public override void CancelChanges()   //Reset Settings
        {
            base.CancelChanges();
            Initialized = false;
            Initialize();
            IsDirty = false;
            UpdateCommands();
        }

        public override void Initialize()    //Load current settings into variables
        {
            base.Initialize();

            // Skipped once loaded, so calling Initialize again keeps unsaved edits until
            // CancelChanges clears Initialized.
            if (ConfigurationService != null && !Initialized)
            {
                FromAddress = ConfigurationService.Get<string>(ConfigurationSetting.EmailFromAddress);

                var pwEncoded = ConfigurationService.Get<string>(ConfigurationSetting.EmailSenderPassword);

                // A missing or empty stored password becomes an empty string without a call to
                // Decrypt.
                SenderPassword = string.IsNullOrEmpty(pwEncoded) ? string.Empty : RijndaelSecurity.Decrypt(pwEncoded);

                ServerAddress = ConfigurationService.Get<string>(ConfigurationSetting.EmailServerAddress);
                Port = ConfigurationService.Get<int>(ConfigurationSetting.EmailServerPort);
                UseSSL = ConfigurationService.Get<bool>(ConfigurationSetting.EmailServerSSL);

                // Each load clears the last test outcome and the busy state.
                IsTestSuccess = TestSettingsStatus.None;
                IsSending = false;

                // Set last, so only edits made after this point mark the view dirty.
                Initialized = true;
            }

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
        /// Adds a CanExecute refresh for the test command to whatever the base class refreshes, so
        /// the test button follows its field guards.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();
            TestEmailSettingsCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Allows settings viewmodel to clear this viewmodel and ensure we don't try to test the settings with a partial password
        /// </summary>
        /// <param name="p"></param>
        internal void SetSenderPassword(string p)
        {
            // Writes the field directly, so no PropertyChanged is raised for SenderPassword and a
            // bound control isn't told of the new value; dirty state and command guards still
            // update as they do in the setter.
            _senderPassword = p;

            if (Initialized)
            {
                IsDirty = true;
            }

            UpdateCommands();
        }
    }
}
