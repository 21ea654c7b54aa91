/*
 * Screen with two check tabs: the system check at index 0 and the consumable check at index 1. It
 * sends commands and navigation to whichever tab SelectedTabIndex names. OnImportsSatisfied fills
 * _CheckViews and subscribes to the result and select-all events, and most members index
 * _CheckViews, so that step must come first. Next starts the current tab's tests and marks this
 * screen as owner of the coming result. The result event then shows a dialog and may move to the
 * consumable tab or go home. Back cancels running tests, and going home warns when a check has not
 * run.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(MainCheckViewModel))]
    public class MainCheckViewModel : TalnoZaViewModelBase, IPartImportsSatisfiedNotification
    {
        private TalnoZa.ViewModel.Messages.TestResultViewModel _testResult;
        /// <summary>
        /// Set when a cancel is requested. CanPreviousWindow keeps Back disabled until the running
        /// tests stop, then clears it.
        /// </summary>
        private bool _cancelling;
        /// <summary>
        /// Set by ExecuteNextWindow and cleared after one result is shown. A
        /// DisplayTestsResultsEvent that does not follow a start from this screen is ignored.
        /// </summary>
        private bool _testOwner;
        private bool _selectAll;

        [Import]
        private SystemCheckViewModel _systemCheckViewModel;

        [Import]
        private ConsumableCheckInitViewModel _consumableCheckViewModel;

        [Import]
        private HomeViewModel _homeViewModel;

        private int _selectedTabIndex;

        /// <summary>
        /// SelectedTabIndex is used directly as an index here, so only 0 and 1 are valid values.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<IXFpInitializationCheckView> _CheckViews;


        public MainCheckViewModel()
        {
            ShowNavigator = false;
            _CheckViews = new System.Collections.ObjectModel.ObservableCollection<IXFpInitializationCheckView>();

            SelectAllCommand = new RelayCommand(ExecuteSelectAll, CanSelectAll);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);

            _cancelling = false;
            _testOwner = false;
        }


        private void OnDisplayTestsResultsEvent(bool Error)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnDisplayTestsResultsEvent(Error));
                return;
            }
            // A result is shown only when this screen started the run.
            if (!_testOwner)
            {
                return;
            }

            // The error flag and the tab together pick one of four result types, e.g. no error on
            // tab 1 gives ConsumableSuccess. Any other tab value shows nothing but still clears
            // _testOwner.
            if (Error && SelectedTabIndex == 0)
            {
                DisplayResultTest(TalnoZa.ViewModel.Messages.TestResultType.SystemFailure);
            }
            else if (!Error && SelectedTabIndex == 0)
            {
                DisplayResultTest(TalnoZa.ViewModel.Messages.TestResultType.SystemSuccess);
            }
            else if (Error && SelectedTabIndex == 1)
            {
                DisplayResultTest(TalnoZa.ViewModel.Messages.TestResultType.ConsumableFailure);
            }
            else if (!Error && SelectedTabIndex == 1)
            {
                DisplayResultTest(TalnoZa.ViewModel.Messages.TestResultType.ConsumableSuccess);
            }

            _testOwner = false;
        }

        private void OnRefreshSelectAllEvent(bool status)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnRefreshSelectAllEvent(status));
                return;
            }

            RaisePropertyChanged(() => SelectAll);
        }

        public void DisplayResultTest(TalnoZa.ViewModel.Messages.TestResultType Type)
        {
            var view = ServiceLocator.Current.GetInstance<TalnoZa.ViewModel.Messages.TestResultViewModel>();
            view.ResultType = Type;

            // The other tab was made unselectable when the tests started; it is enabled again
            // before the dialog appears.
            switch (SelectedTabIndex)
            {
                case 0:
                    _CheckViews[1].IsSelectable = true;
                    break;
                case 1:
                    _CheckViews[0].IsSelectable = true;
                    break;

            }
            view.NumberOfTestsToInclude = _CheckViews[SelectedTabIndex].NumTestsCompleted;

            TalnoZa.View.MiniChildWindow.Show(view);

            _CheckViews[SelectedTabIndex].IsSelectable = true;

            // Continue, read after Show returns, decides the route. A warning type goes home.
            // Otherwise a result on the system tab moves to the consumable tab and a result on the
            // consumable tab goes home. E.g. SystemSuccess with Continue moves SelectedTabIndex
            // from 0 to 1.
            if (view.Continue)
            {
                if (Type == TalnoZa.ViewModel.Messages.TestResultType.SystemWarning ||
                        Type == TalnoZa.ViewModel.Messages.TestResultType.ConsumableWarning)
                {
                    SetCurrentView(_homeViewModel, false);
                }
                else
                {
                    if (SelectedTabIndex == 0)
                    {
                        // The increment goes through the setter, which keeps the old index if the
                        // current tab still reports running tests.
                        SelectedTabIndex++;
                    }
                    else
                    {
                        SetCurrentView(_homeViewModel, false);
                    }
                }
            }

            // Views bound to CanChangeTab are told to re-read it after the run's result is
            // handled.
            RaisePropertyChanged(() => CanChangeTab);
        }

        #region Properties

        public bool SelectAll
        {
            get { return _CheckViews[SelectedTabIndex].SelectAll; }
            set
            {
                _CheckViews[SelectedTabIndex].SelectAll = !_CheckViews[SelectedTabIndex].SelectAll;
            }
        }

        public bool DisplaySelectAll
        {
            get { return _CheckViews[SelectedTabIndex].DisplaySelectAll; }
        }

        /// <summary>
        /// Tabs can be switched only while the current tab has no tests running.
        /// </summary>
        public bool CanChangeTab
        {
            get { return !_CheckViews[SelectedTabIndex].AreTestsRunning; }
        }

        #endregion

        #region Commands

        public RelayCommand SelectAllCommand { get; private set; }

        protected virtual void ExecuteSelectAll(object arg)
        {
            _CheckViews[SelectedTabIndex].DoSelectAll();
        }

        private bool CanSelectAll(object arg)
        {
            return !_CheckViews[SelectedTabIndex].AreTestsRunning;
        }

        public RelayCommand ShowHelp { get; private set; }

        protected virtual void ExecuteShowHelp(object arg)
        {
            _CheckViews[SelectedTabIndex].ShowHelp();
        }

        private bool CanShowHelp(object arg)
        {
            return !_CheckViews[SelectedTabIndex].AreTestsRunning;
        }

        #endregion

        public void OnImportsSatisfied()
        {
            // Each tab runs DoSelectAll before it is added, so its tests match its starting
            // SelectAll value.
            _systemCheckViewModel.DoSelectAll();
            _consumableCheckViewModel.DoSelectAll();
            _CheckViews.Add(_systemCheckViewModel);
            _CheckViews.Add(_consumableCheckViewModel);

            EventAggregator.GetEvent<DisplayTestsResultsEvent>().Subscribe(OnDisplayTestsResultsEvent);
            EventAggregator.GetEvent<RefreshSelectAllEvent>().Subscribe(OnRefreshSelectAllEvent);
        }

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // While tests run, the assigned index is replaced by the current one. The
                // notifications below still fire, so a bound tab control is pushed back to the
                // active tab.
                if (!CanChangeTab)
                {
                    value = _selectedTabIndex;
                }

                _selectedTabIndex = value;

                // The newly selected tab recomputes its select-all state. The consumable tab's
                // CheckSelectAll also publishes RefreshSelectAllEvent.
                CheckViews[_selectedTabIndex].CheckSelectAll();

                RaisePropertyChanged(() => SelectedTabIndex);
                RaisePropertyChanged(() => DisplaySelectAll);
                RaisePropertyChanged(() => HasHelp);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<IXFpInitializationCheckView> CheckViews
        {
            get { return _CheckViews; }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public override void ExecuteNextWindow(object arg)
        {
            try
            {
                switch (SelectedTabIndex)
                {
                    case 0:
                        // The other tab is locked for the length of the run, and DisplayResultTest
                        // unlocks it.
                        _CheckViews[1].IsSelectable = false;
                        break;
                    case 1:
                        _CheckViews[0].IsSelectable = false;
                        break;
                }

                // Ownership is set before starting, so a result event raised during StartTests is
                // already accepted.
                _testOwner = true;
                _CheckViews[SelectedTabIndex].StartTests();

                RaisePropertyChanged(() => CanChangeTab);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        public override void ExecutePreviousWindow(object arg)
        {
            try
            {
                // While tests run, Back cancels them. Otherwise a SystemWarning dialog is shown
                // and the screen goes home only if the user continues.
                if (_CheckViews[SelectedTabIndex].AreTestsRunning == true)
                {
                    _cancelling = true;
                    _CheckViews[SelectedTabIndex].CancelTests();
                }
                else
                {
                    var result = ServiceLocator.Current.GetInstance<TalnoZa.ViewModel.Messages.TestResultViewModel>();
                    result.ResultType = TalnoZa.ViewModel.Messages.TestResultType.SystemWarning;

                    TalnoZa.View.MiniChildWindow.Show(result);

                    if (result.Continue)
                    {
                        SetCurrentView(_homeViewModel, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        public override bool CanPreviousWindow(object arg)
        {
            // Back is enabled only while tests run, where it acts as cancel. It is disabled again
            // once a cancel is requested. This check also clears _cancelling once the tests have
            // stopped.
            if (_cancelling == true && _CheckViews[SelectedTabIndex].AreTestsRunning == true)
            {
                return false;
            }
            else if (_cancelling == true && _CheckViews[SelectedTabIndex].AreTestsRunning == false)
            {
                _cancelling = false;
            }

            if (_CheckViews[SelectedTabIndex].AreTestsRunning == true)
            {
                return true;
            }
            
            return false;
        }

        public override bool CanNextWindow(object arg)
        {
            // Next needs an idle tab with at least one selected test.
            if (_CheckViews[SelectedTabIndex].AreTestsRunning == true)
            {
                return false;
            }

            if (_CheckViews[SelectedTabIndex].NumTestsSelected == 0)
            {
                return false;
            }
            return true;
        }

        public bool HasHelp
        {
            // Returns the tab's HasHelp value.
            get { return _CheckViews[SelectedTabIndex].HasHelp; }
        }

        public override bool CanGoHome
        {
            get
            {
                // When both checks have run, the getter returns true with no dialog. Otherwise it
                // shows a warning and returns its Continue. None run gives
                // SystemConsumableWarning, only the system check run gives ConsumableWarning, and
                // only the consumable check run gives SystemWarning.
                var resultType = TalnoZa.ViewModel.Messages.TestResultType.Unknown;
                // did the user do either check?
                if (_CheckViews[0].HasRun && _CheckViews[1].HasRun)
                {
                    return true;
                }

                // they didn't run either
                if (_CheckViews[0].HasRun == false && _CheckViews[1].HasRun == false)
                {
                    resultType = TalnoZa.ViewModel.Messages.TestResultType.SystemConsumableWarning;
                }
                else if (_CheckViews[0].HasRun == true && _CheckViews[1].HasRun == false)
                {
                    resultType = TalnoZa.ViewModel.Messages.TestResultType.ConsumableWarning;
                }
                else
                {
                    resultType = TalnoZa.ViewModel.Messages.TestResultType.SystemWarning;
                }

                var result = ServiceLocator.Current.GetInstance<TalnoZa.ViewModel.Messages.TestResultViewModel>();
                result.ResultType = resultType;

                TalnoZa.View.MiniChildWindow.Show(result);

                return result.Continue;
            }
        }
    }
}
