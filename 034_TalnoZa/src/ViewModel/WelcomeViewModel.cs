/*
 * Drives the welcome screen of a step-by-step flow. Moving forward sets the system check into
 * initialization mode, hands the current assay and the home view model to the main check view
 * model, and switches to it. Moving back first shows a consumable warning and returns home only
 * when that warning's Continue flag is set. Both paths write "false" to the configuration setting
 * before switching views, and any exception goes to ExceptionHelper for display.
 */
using System;
using System.ComponentModel.Composition;
using TalnoZa.View;
using TalnoZa.ViewModel.Diagnostics;
using TalnoZa.ViewModel.Messages;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel
{
    /// <summary>
    /// Exported to MEF. The three imported view models are filled by composition after
    /// construction, so they are unset while the constructor runs.
    /// </summary>
    [Export(typeof(WelcomeViewModel))]
    public class WelcomeViewModel : TalnoZaViewModelBase
    {
        [Import]
        private MainCheckViewModel _mainCheckViewModel;
        [Import]
        private SystemCheckViewModel _systemCheckViewModel;
        [Import]
        private HomeViewModel _homeViewModel;

        public WelcomeViewModel()
        {
            ShowNavigator = false;
        }

        protected override TalnoZaViewModelBase NextViewModel => _mainCheckViewModel;

        #region Window Navigation Command
        public override void ExecuteNextWindow(object arg)
        {
            try
            {
                // The system check is put into initialization mode and the next view model marked
                // not ready before the assay is handed over and the view changes.
                _systemCheckViewModel.IsInitialization = true;
                NextViewModel.IsReady = false;
                NextViewModel.SetAssay(Assay, _homeViewModel);
                ConfigurationService.Set(ConfigurationSetting.ConfigurationSettings, "false", "");
                SetCurrentView(NextViewModel, false);
                bool welcomeView = true;
                // Notify change status of ShowHomeNavigation 
                EventAggregator.GetEvent<Events.UpdateShowHomeNavigation>().Publish(welcomeView);
            }
            catch (Exception ex)
            {
                // Handle all unexpected exceptions
                ExceptionHelper.ShowException(ex);
            }
        }

        public override void ExecutePreviousWindow(object arg)
        {
            try
            {
                // Resolved from the service locator on each call rather than imported, and set to
                // the consumable-warning result type before it is shown.
                var testResultViewModel = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<TestResultViewModel>();
                testResultViewModel.ResultType = TestResultType.SystemConsumableWarning;

                MiniChildWindow.Show(testResultViewModel);

                // Continue is read as soon as Show returns; when it is false the welcome view
                // stays current.
                if (testResultViewModel.Continue)
                {
                    ConfigurationService.Set(ConfigurationSetting.ConfigurationSettings, "false", "");
                    SetCurrentView(_homeViewModel, false);
                }
            }
            catch (Exception ex)
            {
                // Handle all unexpected exceptions
                ExceptionHelper.ShowException(ex);
            }
        }
        /// <summary>
        /// Going back is always allowed, because the warning dialog decides whether the view
        /// actually leaves.
        /// </summary>
        public override bool CanPreviousWindow(object arg)
        {
            return true;
        }
        #endregion
    }
}
