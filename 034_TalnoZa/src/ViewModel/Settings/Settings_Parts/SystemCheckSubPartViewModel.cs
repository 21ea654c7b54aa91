/*
 * Drives the system check panel through the first entry of CheckViews: selecting tests, starting
 * and cancelling them, and showing a result dialog when they finish. CanExit, SelectAll and every
 * command read _CheckViews[0], and the collection starts empty, so a view must be added through
 * CheckViews before any of them is evaluated. Result and select-all events arrive through the
 * event aggregator, subscribed in OnImportsSatisfied. A result dialog is shown only for a run this
 * instance started, which _testOwner tracks.
 */
using XFE.Infrastructure.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ServiceLocation;
using TalnoZa.ViewModel.Messages;
using TalnoZa.View;
using XFE.Infrastructure.Events;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
	[Export(typeof(SystemCheckSubPartViewModel))]
    public class SystemCheckSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpDiagnosticTestsSettingsSubPart, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Set when cancel is requested, which keeps Cancel disabled until the tests report they
        /// have stopped; CanCancelTests then clears it.
        /// </summary>
        bool _cancelling;
		/// <summary>
		/// Set by ExecuteStartTests and cleared after the results are shown; result events arriving
		/// while it is false are ignored.
		/// </summary>
		private bool _testOwner;
		/// <summary>
		/// Passed to each result dialog; set to true in the constructor.
		/// </summary>
		private bool _firstUse;

		private readonly ObservableCollection<IXFpInitializationCheckView> _CheckViews;

		/// <summary>
        /// Initializes a new instance of the <see cref="SystemCheckSubPartViewModel"/> class.
		/// </summary>
		public SystemCheckSubPartViewModel()
		{
            _CheckViews = new ObservableCollection<IXFpInitializationCheckView>();

            // Commands
            SelectAllCommand = new RelayCommand(ExecuteSelectAll, CanSelectAll);
            StartTests = new RelayCommand(ExecuteStartTests, CanStartTests);
            CancelTests = new RelayCommand(ExecuteCancelTests, CanCancelTests);
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);

            _cancelling = false;
			_testOwner = false;
			FirstUse = true;
		}
		
		/// <summary>
		/// Determine if the view is allowed to exit
		/// </summary>
		public bool CanExit()
		{
			// Indexes the first view, so an empty collection throws ArgumentOutOfRangeException
			// here.
			if (_CheckViews[0].AreTestsRunning)
				return false;

			return true;
		}
		
		public void RefreshDisplay()
		{
			//Do Nothing
		}

		public bool FirstUse
		{
			get { return _firstUse; }
			set { _firstUse = value; }
		}
		
		/// <summary>
		/// Currently selected tab
		/// </summary>
		int _selectedTabIndex;
		public int SelectedTabIndex
		{
			get
			{
				return _selectedTabIndex;
			}
			set
			{
				int newValue = value;
				_selectedTabIndex = newValue;
				RaisePropertyChanged(() => SelectedTabIndex);
			}
		}


        /// <summary>
		/// Flag indicating if this view is expanded
		/// </summary>
		bool _isExpanded;
		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}
			set
			{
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
		/// Header text of this view
		/// </summary>
		public string Header
		{
			get
			{
                return "System Check";
			}
		}

        public ObservableCollection<IXFpInitializationCheckView> CheckViews
        {
            get { return _CheckViews; }
        }

        public bool SelectAll
        {
            get
            {
                return _CheckViews[0].SelectAll;
            }

            set
            {
                // Ignores the assigned value and toggles the first view's flag, so assigning true
                // while it is already true leaves it false.
                _CheckViews[0].SelectAll = !_CheckViews[0].SelectAll;
            }

        }

        /// <summary>
        /// Goes back to the main page
        /// </summary>
        public RelayCommand GoBackToMain { get; private set; }

       protected virtual  void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null)
                return;

            ((Parent as DiagnosticTestPartViewModel)).SelectedTabIndex = 0;
        }

        private bool CanGoBackToMain(object arg)
        {
            return this.CanExit();
        }

        /// <summary>
        /// Shows the Help for this view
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
        /// Selects all tests
        /// </summary>
        public RelayCommand SelectAllCommand { get; private set; }

        protected virtual void ExecuteSelectAll(object arg)
        {
            _CheckViews[0].DoSelectAll();
        }

        private bool CanSelectAll(object arg)
        {
            return !_CheckViews[0].AreTestsRunning;
        }

        /// <summary>
        /// Start the tests
        /// </summary>
        public RelayCommand StartTests { get; private set; }

        protected virtual void ExecuteStartTests(object arg)
        {
            try
			{
				// Set before starting, so a result event raised while StartTests runs is still
				// accepted.
				_testOwner = true;
				_CheckViews[0].StartTests();
			}
			catch(Exception ex)
			{

			    ExceptionHelper.ShowException(ex);
			}
        }

        private bool CanStartTests(object arg)
        {
			// Uses the first check view, the same one that start and cancel act on.
			if (_CheckViews[0].AreTestsRunning)
				return false;

			// At least one test must be selected before Start is enabled.
			if (_CheckViews[0].NumTestsSelected == 0)
				return false;

            return true;
        }

        /// <summary>
        /// Cancel the tests if any are running
        /// </summary>
        public RelayCommand CancelTests { get; private set; }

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
                    // When no tests are running, Cancel shows a SystemWarning result dialog
                    // instead of cancelling.
                    TestResultViewModel _testResult = ServiceLocator.Current.GetInstance<TestResultViewModel>();
                    _testResult.ResultType = TestResultType.SystemWarning;

                    MiniChildWindow.Show(_testResult);
				}
            }
            catch(Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        private bool CanCancelTests(object arg)
        {
			// Disabled while a requested cancel is still running; the first check after the tests
			// stop clears _cancelling and returns false, so Cancel is enabled only while tests run
			// with no cancel pending.
			if (_cancelling && _CheckViews[0].AreTestsRunning)
				return false;
			if (_cancelling && !_CheckViews[0].AreTestsRunning)
				_cancelling = false;

			if (_CheckViews[0].AreTestsRunning)
   				return true;

			return false;
        }

		void OnDisplayTestsResultsEvent(bool Error)
		{

			// When NeedInvoke is true, the same call is queued through BeginInvoke and this pass
			// returns, so the rest runs only on the invoked pass.
			if (NeedInvoke)
			{
				BeginInvoke(new Action(() =>
									   {
                                           OnDisplayTestsResultsEvent(Error);
									   }));
				return;
			}

			if (!_testOwner)
				return;

			// An error maps to SystemFailure, and no error maps to SystemSuccess.
			if (Error)
				DisplayResultTest(TestResultType.SystemFailure);

			else
				DisplayResultTest(TestResultType.SystemSuccess);

			// Cleared so that later result events are ignored until the next start.
			_testOwner = false;
		}
        
		void OnRefreshSelectAllEvent(bool status)
		{
			if (NeedInvoke)
			{
				BeginInvoke(new Action(() =>
				{
					OnRefreshSelectAllEvent(status);
				}));
				return;
			}

			// The status argument is unused; raising the notification makes bindings re-read
			// SelectAll from the first view.
			RaisePropertyChanged(() => SelectAll);
		}

        public void DisplayResultTest(TestResultType Type)
        {
            TestResultViewModel _testResult = ServiceLocator.Current.GetInstance<TestResultViewModel>();
            _testResult.FirstUse = FirstUse;
            _testResult.ResultType = Type;
			// The result dialog counts only tests completed on the first check view.
			_testResult.NumberOfTestsToInclude = _CheckViews[0].NumTestsCompleted;

            MiniChildWindow.Show(_testResult);
			// Lets tests on the first view be selected again once the results are shown.
			_CheckViews[0].IsSelectable = true;
        }

        public void OnImportsSatisfied()
		{
			base.OnImportsSatisfied();

			// Subscribed here, after the base handles imports, rather than in the constructor.
			EventAggregator.GetEvent<DisplayTestsResultsEvent>().Subscribe(OnDisplayTestsResultsEvent);
			EventAggregator.GetEvent<RefreshSelectAllEvent>().Subscribe(OnRefreshSelectAllEvent);

		}
	}
}
