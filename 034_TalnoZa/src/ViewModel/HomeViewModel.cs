using System;
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;

namespace TalnoZa.ViewModel
{
    /// <summary>
    /// Class HomeViewModel.
    /// </summary>
    [Export(typeof(HomeViewModel))]
    public class HomeViewModel : TalnoZaViewModelBase
    {
        /// <summary>
        /// Software updates go through this import. Firmware updates use the separately imported
        /// FirmwareUpdateService, which is exported under the IXfeFirmwareUpdateService contract.
        /// </summary>
        [Import] private IXfeUpdateService _updateService;
        IXFEServiceProxy _serviceProxy;
        private bool _softwareUpdateAvailable;

        public HomeViewModel()
        {
            StartAssayCommand = new RelayCommand(ExecuteStartAssay, CanStartAssay);
            DiagnosticViewCommand = new RelayCommand(ExecuteDiagnosticView, CanDiagnosticView);
            SettingsViewCommand = new RelayCommand(ExecuteSettingsView, CanSettingsView);
            HelpViewCommand = new RelayCommand(ExecuteHelpView, CanHelpView);
            UpdateCommand = new RelayCommand(ExecuteUpdate);
            ShutdownCommand = new RelayCommand(ExecuteShutdown, CanShutdown);
            ResetCommand = new RelayCommand(ExecuteReset, CanReset);
	        // The home screen is shown without the navigator bar.
	        ShowNavigator = false;

        }

        [Import]
        protected IXFEServiceProxy ServiceProxy
        {
            // Resolves the proxy from the service locator on first read and caches it in the
            // field. An injected value set through the setter takes precedence and is never
            // replaced.
            get { return _serviceProxy ?? (_serviceProxy = ServiceLocator.Current.GetInstance<IXFEServiceProxy>()); }
            set { _serviceProxy = value; }
        }

        [Import]
        public IXfeMetricsLogService MetricsLogService { get; set; }

        #region ViewModel linkages

        /// <summary>
        /// Reference to the TemplateViewModel.
        /// </summary>
        [Import]
        private TemplateViewModel TemplateViewModel { get; set; }

        /// <summary>
        /// Reference to the SettingsViewModel.
        /// </summary>
        [Import]
        private SettingsViewModel SettingsViewModel { get; set; }

        /// <summary>
        /// Reference to the HelpViewModel.
        /// </summary>
        [Import]
        private HelpViewModel HelpViewModel { get; set; }

        /// <summary>
        /// Gets the firmware update service.
        /// </summary>
        /// <value>The firmware update service.</value>
        [Import(typeof(IXfeFirmwareUpdateService))]
        public IXfeUpdateService FirmwareUpdateService { get; set; }

        public void HideHelpIcon()
        {
            bool value = false;
            // Publishing false for UpdateBeginRuntime is what hides the help icon. This view model
            // only sends the flag; the handling is done by the subscribers.
            EventAggregator.GetEvent<UpdateBeginRuntime>().Publish(value);
        }

        #endregion
        /// <summary>
        /// Gets the next view model.
        /// </summary>
        /// <value>The next view model.</value>
        protected override TalnoZaViewModelBase NextViewModel { get { return TemplateViewModel; } }					

        /// <summary>
        /// Updates the commands.
        /// </summary>
        public override void UpdateCommands()
        {
            base.UpdateCommands();

            // Only the start-assay command is re-queried here, because its enablement depends on
            // firmware validity as well as permissions. The other commands depend only on the
            // security service.
            StartAssayCommand.OnCanExecuteChanged();
        }

        #region StartAssayCommand

        public RelayCommand StartAssayCommand { get; private set; }

        public virtual bool CanStartAssay(object arg)
        {
            // Stays false unless all three conditions hold: a security service exists, it grants
            // StartAssay, and the firmware is valid.
            bool canDo = false;
            try
            {
                // Reads the backing field rather than the ServiceProxy property, so the lazy
                // lookup through the service locator does not run here. Any exception, including
                // one from the proxy, is handled below and leaves the command disabled.
                if ((SecurityService != null) && SecurityService.CanDo("StartAssay") && _serviceProxy.IsEOFirmwareValid)
                {
                    canDo = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return canDo;
        }

		public virtual void ExecuteStartAssay(object arg)
        {
            try
            {
                // Firmware validity is checked again at execution time because it can change
                // between the last CanStartAssay query and the click. When it is false, the view
                // stays on the home screen without any message.
                if(_serviceProxy.IsEOFirmwareValid)
                {
                    // The template view model must receive the assay and this view model before it
                    // becomes the current view. Publishing the home-navigation flag afterwards
                    // shows the home button on the page just entered.
                    TemplateViewModel.SetAssay(Assay,this);
                    SetCurrentView(TemplateViewModel);

                    bool showhome = true;
                    EventAggregator.GetEvent<UpdateShowHomeNavigation>().Publish(showhome);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion

        #region ShutdownCommand

        public RelayCommand ShutdownCommand { get; private set; }

        public virtual bool CanShutdown(object arg)
        {
            try
            {
                // A missing security service or a thrown exception both disable shutdown.
                return ((SecurityService != null) && SecurityService.CanDo("ShutdownSystem"));
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
                return false;
            }
        }

        public virtual void ExecuteShutdown(object arg)
        {
            // With no dialog service, nothing is asked, logged or shut down.
            if (DialogService != null)
            {
                if (DialogService.Question(GetUIString("ShutdownCaption"), GetUIString("ShutdownCommandMessage"), GetUIString("Yes_Label"), GetUIString("no")))
                {
                    // The metrics log entry is written before the shutdown starts, so the request
                    // is recorded even if the process ends during the call. The date uses the
                    // current culture's short date format.
                    var logentry = new ServiceLogEntry();
                    logentry.Date = DateTime.Now.ToShortDateString();
                    logentry.FSE = "User";
                    logentry.Service = "Shutdown requested by user.";
                    // An exception thrown here escapes this handler, and the trace message and
                    // shutdown below are then skipped.
                    MetricsLogService.WriteFSEEntry(logentry);

                    TraceHelper.WriteInfo("Application is shutting down by user request.");
                    // In simulation mode only the WPF application closes. Otherwise XfeHelper
                    // shuts down the system.
                    if (XfeSettings.IsSimulationMode)
                    {
                        System.Windows.Application.Current.Shutdown();
                    }
                    else
                    {
                        XfeHelper.Shutdown();
                    }
                }
            }
        }
        #endregion

        #region ResetCommand

        /// <summary>
        /// Gets the reset command.
        /// </summary>
        /// <value>The reset command.</value>
        public RelayCommand ResetCommand { get; private set; }

        /// <summary>
        /// Determines whether this instance [can reset] the specified argument.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns><c>true</c> if this instance [can reset] the specified argument; otherwise, <c>false</c>.</returns>
        public virtual bool CanReset(object arg)
        {
            try
            {
                return ((SecurityService != null) && SecurityService.CanDo("ResetSystem"));
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
                return false;
            }
        }

        /// <summary>
        /// Executes the reset.
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteReset(object arg)
        {
            // With no dialog service, the reboot request is ignored.
            if (DialogService != null)
            {
                if (DialogService.Question(GetUIString("ResetCaption"), GetUIString("ResetCommandMessage"), GetUIString("Yes_Label"), GetUIString("no")))
                {
                    // Mirrors the shutdown path. The log entry and trace come first, and the
                    // reboot always goes through XfeHelper, even in simulation mode.
                    var logentry = new ServiceLogEntry();
                    logentry.Date = DateTime.Now.ToShortDateString();
                    logentry.FSE = "User";
                    logentry.Service = "Reboot requested by user.";
                    MetricsLogService.WriteFSEEntry(logentry);

                    TraceHelper.WriteInfo("Application is rebooting by user request.");
                    XfeHelper.Reboot();
                }
            }
        }
        #endregion

        #region DiagnosticViewCommand

        /// <summary>
        /// Gets the diagnostic view command.
        /// </summary>
        /// <value>The diagnostic view command.</value>
        public RelayCommand DiagnosticViewCommand { get; private set; }

        /// <summary>
        /// Determines whether this instance [can show the diagnostic view] the specified argument.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns><c>true</c> if this instance [can show the diagnostic view] the specified argument; otherwise, <c>false</c>.</returns>
        public virtual bool CanDiagnosticView(object arg)
        {
            bool canDo = false;
            try
            {
                if ((SecurityService != null) && SecurityService.CanDo("DiagnosticView"))
                {
                    canDo = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return canDo;
        }

        /// <summary>
        /// Executes the diagnostic view.
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteDiagnosticView(object arg)
        {
        }
        #endregion

        #region SettingsViewCommand

        /// <summary>
        /// Gets the settings view command.
        /// </summary>
        /// <value>The settings view command.</value>
        public RelayCommand SettingsViewCommand { get; private set; }

        /// <summary>
        /// Determines whether this instance [can show the settings view] the specified argument.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns><c>true</c> if this instance [can show the settings view] the specified argument; otherwise, <c>false</c>.</returns>
        public virtual bool CanSettingsView(object arg)
        {
            bool canDo = false;
            try
            {
                if ((SecurityService != null) && SecurityService.CanDo("SettingsView"))
                {
                    canDo = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return canDo;
        }

        /// <summary>
        /// Executes the settings view.
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteSettingsView(object arg)
        {
	        try
	        {
				SettingsViewModel.SetAssay(Assay, this);
				SetCurrentView(SettingsViewModel);

		        // Clears template-edit navigation before showing home navigation, so the settings
		        // page does not inherit editing controls from a previous template view.
		        bool templateedit = false;
				EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Publish(templateedit);

				bool showhome = true;
				EventAggregator.GetEvent<UpdateShowHomeNavigation>().Publish(showhome);
	        }
	        catch (Exception ex)
	        {
				ExceptionHelper.ShowException(ex);
	        }
        }
        #endregion

        #region HelpViewCommand

        /// <summary>
        /// Gets the help view command.
        /// </summary>
        /// <value>The help view command.</value>
        public RelayCommand HelpViewCommand { get; private set; }

        /// <summary>
        /// Determines whether this instance [can show the help view] the specified argument.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns><c>true</c> if this instance [can show the help view] the specified argument; otherwise, <c>false</c>.</returns>
        public virtual bool CanHelpView(object arg)
        {
            bool canDo = false;
            try
            {
                if ((SecurityService != null) && SecurityService.CanDo("HelpView"))
                {
                    canDo = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return canDo;
        }

        /// <summary>
        /// Executes the help view.
        /// </summary>
        /// <param name="arg">The argument.</param>
        public virtual void ExecuteHelpView(object arg)
        {
	        try
	        {
				HelpViewModel.SetAssay(Assay, this);
				SetCurrentView(HelpViewModel);

		        // Same navigation sequence as the settings view: assay first, then view switch,
		        // then the two navigation flags.
		        bool templateedit = false;
				EventAggregator.GetEvent<UpdateTemplateEditNavigation>().Publish(templateedit);

				bool showhome = true;
				EventAggregator.GetEvent<UpdateShowHomeNavigation>().Publish(showhome);
	        }
	        catch (Exception ex)
	        {
				ExceptionHelper.ShowException(ex);
	        }
        }
        #endregion

        #region UpdateCommand

        /// <summary>
        /// Gets the update command.
        /// </summary>
	    public RelayCommand UpdateCommand { get; private set; }

	    private void ExecuteUpdate(object arg)
	    {
			// With no update service imported, the command does nothing. The user is asked to
			// confirm only when an update can actually run.
			if (_updateService != null)
			{
				if (DialogService.Question(GetUIString("RestartRequired"), GetUIString("UpdateWarningMessage"), GetUIString("ContinueLabel"), GetUIString("Cancel")))
				{
					// The dialog warns that a restart is required. RunUpdate runs only after the
					// user picks Continue.
					_updateService.RunUpdate();
				}
			}
	    }

	    /// <summary>
	    /// Gets whether a software update is available.
	    /// </summary>
	    public bool SoftwareUpdateAvailable
	    {
		    get { return _softwareUpdateAvailable; }
		    set
		    {
			    // Change notification is raised only on an actual change, so repeated UpdateSaved
			    // events with the same pending state do not trigger rebinding.
			    if (value != _softwareUpdateAvailable)
			    {
				    _softwareUpdateAvailable = value;
				    RaisePropertyChanged(() => SoftwareUpdateAvailable);
			    }
		    }
	    }

	    public bool FirmwareUpdateAvailable
	    {
		    // Computed on each read and not cached. Bindings to it, and to UpdateAvailable, are
		    // refreshed only when some other code raises a change notification for them.
		    get { return ((FirmwareUpdateService != null) && FirmwareUpdateService.UpdatePending); }
	    }

	    public bool UpdateAvailable
	    {
			// True when either kind of update is pending. For example, no software update but a
			// firmware update pending gives true.
			get { return (SoftwareUpdateAvailable || FirmwareUpdateAvailable); }
	    }

		public override void Initialize()
		{
			// Reads the initial pending state, then re-reads it whenever an UpdateSaved event
			// arrives, so the flag follows saves made elsewhere. Each call to Initialize adds
			// another subscription.
			SoftwareUpdateAvailable = _updateService.UpdatePending;

			EventAggregator.GetEvent<UpdateSaved>().Subscribe((e) =>
				{
					SoftwareUpdateAvailable = _updateService.UpdatePending;
				});
		}
	    #endregion
	}

}
