/*
 * View model for the consumable check page of the diagnostic tests part. Its commands act on the
 * first entry of CheckViews, which runs the tests, and their enabled states follow that view's
 * AreTestsRunning and NumTestsSelected. Results arrive through the event aggregator. The handlers
 * subscribed in OnImportsSatisfied move to the UI thread and show a success or failure window only
 * when this page started the run. The _cancelling and _testOwner flags carry state between the
 * commands and those handlers.
 */
using System;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using XFE.Infrastructure.Diagnostics;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel.Composition.Hosting;
using System.Windows.Controls;
using TalnoZa.ViewModel.Messages;
using TalnoZa.Interfaces;
using TalnoZa.View;
using XFE.Infrastructure.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(ConsumableCheckSubPartViewModel))]
    public class ConsumableCheckSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpDiagnosticTestsSettingsSubPart, IPartImportsSatisfiedNotification
    {
        private TestResultViewModel _testResult;
        /// <summary>
        /// Set when a cancel is requested during a run; it keeps Cancel disabled until the run
        /// stops, after which CanCancelTests resets it.
        /// </summary>
        private bool _cancelling;
        /// <summary>
        /// True from ExecuteStartTests until a DisplayTestsResultsEvent is handled, so results from
        /// runs this page did not start are ignored.
        /// </summary>
        private bool _testOwner;
        private bool _firstUse;
        private int _selectedTabIndex;
        /// <summary>
        /// Nothing in this class adds entries, and every member reads only index 0, so at least one
        /// view must be present before any command state or CanExit is evaluated.
        /// </summary>
        private readonly ObservableCollection<IXFpInitializationCheckView> _CheckViews;
        private bool _selectAll;
        private bool _isExpanded;
        private IXFpSettingsPart _parent;

        #region Constructors

        public ConsumableCheckSubPartViewModel()
            : base()
        {
            _CheckViews = new ObservableCollection<IXFpInitializationCheckView>();
            this.SelectAllCommand = new RelayCommand(ExecuteSelectAll, CanSelectAll);
            this.StartTests = new RelayCommand(ExecuteStartTests, CanStartTests);
            this.CancelTests = new RelayCommand(ExecuteCancelTests, CanCancelTests);
            this.GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            this.ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            _cancelling = false;
            _testOwner = false;
        }
        #endregion Constructors

        #region IXFpDiagnosticTestsSettingsSubPart

        /// <summary>
        /// Leaving is blocked while the first check view is running tests; this page has no
        /// save/discard prompt.
        /// </summary>
        public bool CanExit()
        {
            if (_CheckViews[0].AreTestsRunning)
            {
                return false;
            }
            return true;
        }

        public void RefreshDisplay()
        {
        }

        #endregion IXFpDiagnosticTestsSettingsSubPart


        #region Properties

        public bool FirstUse
        {
            get
            {
                return this._firstUse;
            }
            set
            {
                this._firstUse = value;
            }
        }

        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                int index = value;
                _selectedTabIndex = index;
                RaisePropertyChanged(() => SelectedTabIndex);
            }
        }

        public ObservableCollection<IXFpInitializationCheckView> CheckViews
        {
            get
            {
                return _CheckViews;
            }
        }

        public bool SelectAll
        {
            get
            {
                // Reads through to the first check view; OnRefreshSelectAllEvent raises the change
                // notification again when that view's state changes.
                return _CheckViews[0].SelectAll;
            }
            set
            {
                _CheckViews[0].SelectAll = !(_CheckViews[0].SelectAll);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => this.IsExpanded);
            }
        }

        #endregion Properties

        #region IXFpSystemSettingsSubPart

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

        public string Header
        {
            get
            {
                return "Consumable Check";
            }
        }

        #endregion IXFpSystemSettingsSubPart

        #region GoBackToMain

        public RelayCommand GoBackToMain { get; private set; }

        /// <summary>
        /// Returns to tab 0 of the parent diagnostic tests part; CanGoBackToMain keeps this
        /// disabled while tests run.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (this.Parent == null)
            {
                return;
            }
            (this.Parent as DiagnosticTestPartViewModel).SelectedTabIndex = 0;
        }

        private bool CanGoBackToMain(object arg)
        {
            return this.CanExit();
        }
        #endregion GoBackToMain

        #region ShowHelp

        public RelayCommand ShowHelp { get; private set; }

        protected virtual void ExecuteShowHelp(object arg)
        {
        }

        private bool CanShowHelp(object arg)
        {
            return true;
        }

        #endregion ShowHelp


        #region SelectAllCommand

        public RelayCommand SelectAllCommand { get; private set; }

        protected virtual void ExecuteSelectAll(object arg)
        {
            _CheckViews[0].DoSelectAll();
        }

        private bool CanSelectAll(object arg)
        {
            return !_CheckViews[0].AreTestsRunning;
        }

        #endregion SelectAllCommand

        #region StartTests

        public RelayCommand StartTests { get; private set; }

        /// <summary>
        /// Ownership is claimed before starting, so the result event for this run is displayed
        /// here; an exception while starting is shown to the user.
        /// </summary>
        protected virtual void ExecuteStartTests(object arg)
        {
            try
            {
                _testOwner = true;
                _CheckViews[0].StartTests();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        private bool CanStartTests(object arg)
        {
            // Uses the first check view, the same one that start and cancel act on.
            if (_CheckViews[0].AreTestsRunning)
            {
                return false;
            }
            if (_CheckViews[0].NumTestsSelected == 0)
            {
                return false;
            }
            return true;
        }

        #endregion StartTests

        #region CancelTests

        public RelayCommand CancelTests { get; private set; }

        /// <summary>
        /// During a run, it marks a cancel as pending and forwards it to the check view; otherwise
        /// it shows a result window of type SystemWarning.
        /// </summary>
        protected virtual void ExecuteCancelTests(object arg)
        {
            try
            {
                if (_CheckViews[0].AreTestsRunning)
                {
                    _cancelling = true;
                    _CheckViews[0].CancelTests();
                }
                else
                {
                    TestResultViewModel result = ServiceLocator.Current.GetInstance<TestResultViewModel>();
                    result.ResultType = TestResultType.SystemWarning;
                    MiniChildWindow.Show(result);
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Example: during a run with no cancel pending, it returns true. After a cancel request it
        /// returns false until AreTestsRunning turns false. The next evaluation then clears
        /// _cancelling and still returns false, because nothing is running.
        /// </summary>
        private bool CanCancelTests(object arg)
        {
            if (_cancelling && _CheckViews[0].AreTestsRunning)
            {
                return false;
            }
            else
            {
                if (_cancelling && !_CheckViews[0].AreTestsRunning)
                {
                    _cancelling = false;
                }
            }

            if (_CheckViews[0].AreTestsRunning)
            {
                return true;
            }
            return false;
        }

        #endregion CancelTests

        /// <summary>
        /// May be called off the UI thread. It then posts itself again through BeginInvoke and
        /// returns, so the body runs only on the UI thread. Error picks ConsumableFailure or
        /// ConsumableSuccess, and clearing _testOwner makes later events ignored until the next
        /// start.
        /// </summary>
        private void OnDisplayTestsResultsEvent(bool Error)
        {
            if (NeedInvoke)
            {
                BeginInvoke(new Action(()=>
                {
                    this.OnDisplayTestsResultsEvent(Error);
                }));
                return;
            }
            if (!_testOwner)
            {
                return;
            }
            if (Error)
            {
                this.DisplayResultTest(TestResultType.ConsumableFailure);
            }
            else
            {
                this.DisplayResultTest(TestResultType.ConsumableSuccess);
            }
            _testOwner = false;
        }

        /// <summary>
        /// Also moved to the UI thread; it raises the SelectAll notification so bindings read the
        /// check view's flag again.
        /// </summary>
        private void OnRefreshSelectAllEvent(bool status)
        {
            if (NeedInvoke)
            {
                BeginInvoke(new Action(()=>
                {
                    this.OnRefreshSelectAllEvent(status);
                }));
                return;
            }
            RaisePropertyChanged(() => this.SelectAll);
        }

        /// <summary>
        /// Gets a result window model from the service locator and passes it FirstUse and the
        /// number of completed tests. It then shows the window and makes the check view selectable
        /// again.
        /// </summary>
        public void DisplayResultTest(TestResultType Type)
        {
            TestResultViewModel resultViewModel = ServiceLocator.Current.GetInstance<TestResultViewModel>();
            resultViewModel.FirstUse = this.FirstUse;
            resultViewModel.ResultType = Type;
            resultViewModel.NumberOfTestsToInclude = _CheckViews[0].NumTestsCompleted;
            MiniChildWindow.Show(resultViewModel);
            _CheckViews[0].IsSelectable = true;
        }
        /// <summary>
        /// Called by MEF after the imports are set; the base handling runs before the two event
        /// subscriptions are made.
        /// </summary>
        public new void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();

            // Subscribe to DisplayTestsResults event
            EventAggregator.GetEvent<DisplayTestsResultsEvent>().Subscribe(this.OnDisplayTestsResultsEvent);
            // Subscribe to RefreshSelectAll event
            EventAggregator.GetEvent<RefreshSelectAllEvent>().Subscribe(OnRefreshSelectAllEvent);
        }
    }
}
