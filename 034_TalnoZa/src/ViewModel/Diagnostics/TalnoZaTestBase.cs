/*
 * Base view model for diagnostic pages that run a list of instrument tests and show their
 * progress. Derived pages put tests in TestsOnThisView for display and in TestsToBeRun for a run;
 * ExecuteStartTest sends the underlying test objects to the imported test service against the
 * configured controller. Initialize must be called before events reach the page: it subscribes
 * handlers that match incoming Ids to TestsOnThisView, update flags, progress bars and the
 * current-test text, and answer tests that wait for the user. Start is enabled only after an
 * InstrumentConnected event, and EndTest runs when every test in the run is complete or cancelled.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Diagnostics
{
    public abstract class TalnoZaTestBase : TalnoZaViewModelBase
    {
        #region private fields

        [Import]
        private IDialogService _dialogService;
        [Import]
        private ITestServiceProvider _testServiceProvider;
        [Import]
        private IAppAndInstrumentLocator _appAndInstrumentLocator;

        /// <summary>
        /// Used as the format string in CurrentTestString, with the test name as its only argument.
        /// </summary>
        private string currentStringConst = GetUIString("CurrentTestString");

        #region test objects

        /// <summary>
        /// Tests in the current run; EndTest replaces it with an empty list, and the status,
        /// progress and user-action handlers ignore events while it is empty.
        /// </summary>
        protected List<TalnoZaTest> TestsToBeRun;

        /// <summary>
        /// Incoming event Ids are matched against this list, not TestsToBeRun, so a test must be
        /// here for its progress to show.
        /// </summary>
        protected List<TalnoZaTest> TestsOnThisView;

        //bool to indicate that System.EndTest has been start and trigger flag
        private bool _needToEnd;
        /// <summary>
        /// bool to indicate that tests are being manually aborted
        /// </summary>
        private bool _isAborting;

        private string _currentTestString;

        /// <summary>
        /// If tests failed
        /// </summary>
        public bool TestsFailed;

        /// <summary>
        /// Has the machine been connected
        /// </summary>
        private bool _isConnected;

        /// <summary>
        /// Start test button text
        /// </summary>
        private string _startTestButtonString;

        /// <summary>
        /// Are the test are running
        /// </summary>
        private bool _areTestRunning;

        /// <summary>
        /// Set true once a run is handed to the test service; apart from the constructor nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _hasRun;
        /// <summary>
        /// Reset to 0 at each start and incremented by SetTestStatus for passed, failed and aborted
        /// tests, but not for tests that never started.
        /// </summary>
        private int _numTestsCompleted;

        /// <summary>
        /// Are we in the state where we are initializing the system 
        /// </summary>
        public bool IsInitialization;

        #endregion

        #endregion

        #region constructors

        /// <summary>
        /// constructor
        /// </summary>
        public TalnoZaTestBase()
        {
            TestsToBeRun = new List<TalnoZaTest>();
            TestsOnThisView = new List<TalnoZaTest>();
            // Each command's CanExecute is re-queried through UpdateCommands, which the
            // AreTestsRunning setter calls on every change.
            SelectAllCommand = new RelayCommand(ExecuteSelectAll, CanSelectAll);
            StartTestCommand = new RelayCommand(ExecuteStartTest, CanStartTest);
            AbortTestCommand = new RelayCommand(ExecuteAbortTest, CanAbortTest);
            // The button shows the waiting text until OnSystemStatusChanged sees the instrument
            // connect and swaps in the start text.
            StartTestString = GetUIString("Waiting");
            IsAborting = false;
            HasRun = false;
        }

        #endregion

        #region public methods

        /// <summary>
        /// set up the event handlers
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // Status and progress handlers are delivered on the UI thread; the user-action and
            // system handlers use the default option, and three handlers also check NeedInvoke and
            // re-post themselves with BeginInvoke when it is set.
            EventAggregator.GetEvent<TestStatusChangedEventBackground>().Subscribe(OnTestStatusChange, ThreadOption.UIThread);
            EventAggregator.GetEvent<TestProgressEventBackground>().Subscribe(OnTestProgressChange, ThreadOption.UIThread);
            EventAggregator.GetEvent<TestNeedUserActionEvent>().Subscribe(OnTestNeedUserAction);
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChanged);
        }

        #endregion

        #region public properties

        /// <summary>
        /// the string to show on screen
        /// </summary>
        public string CurrentTestString
        {
            get { return _currentTestString; }
            set
            {
                // The check compares against the stored, already formatted text, so setting the
                // same test name twice still formats it again and raises the event.
                if (_currentTestString == value)
                    return;

                // Null or empty is stored unchanged to clear the display; any other value is
                // placed into the resource format before storing.
                if (String.IsNullOrEmpty(value))
                    _currentTestString = value;
                else
                    _currentTestString = String.Format(currentStringConst, value);

                RaisePropertyChanged(() => CurrentTestString);
            }
        }

        /// <summary>
        /// Start test button text
        /// </summary>
        public string StartTestString
        {
            get { return _startTestButtonString; }
            set
            {
                // No equality check, so every assignment raises the change event.
                _startTestButtonString = value;

                RaisePropertyChanged(() => StartTestString);
            }
        }

        /// <summary>
        /// Are the tests currently run
        /// </summary>
        public bool AreTestsRunning
        {
            get { return _areTestRunning; }
            set
            {
                // Start, Abort and SelectAll guards all read this flag, so every change re-queries
                // all commands through UpdateCommands.
                _areTestRunning = value;
                UpdateCommands();
            }
        }
        #endregion

        #region protected properties

        /// <summary>
        /// App locator instance
        /// </summary>
        [Import]
        private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        #endregion

        #region commands

        /// <summary>
        /// start test command
        /// </summary>
        public RelayCommand StartTestCommand { get; private set; }

        /// <summary>
        /// abort trst command
        /// </summary>
        public RelayCommand AbortTestCommand { get; private set; }

        /// <summary>
        /// start test
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void ExecuteStartTest(object arg)
        {
            // Set before the service call so the commands switch to their running state at once.
            AreTestsRunning = true;

            //get the name of the controller we should be using
            string controllerName = XfeSettings.ControllerName;

            //correct the name if we are in the simulation mode
            if (XfeSettings.IsSimulationMode && !(controllerName.Contains("Sim")))
            {
                controllerName += "Sim";
            }

            // The completed-test counter starts from zero for each run.
            NumTestsCompleted = 0;

            // Only the underlying test objects go to the service; the page wrappers stay here and
            // are updated from the events that come back.
            _testServiceProvider.StartMultipleTest(
                AppAndInstrumentLocator.GetController(controllerName),
                TestsToBeRun.Select(c => c.Test).ToList());
            HasRun = true;   //start the whole test
        }

        protected virtual bool CanStartTest(object arg)
        {
            // The base only requires that an InstrumentConnected event has been seen; derived
            // pages can add further conditions.
            return _isConnected;
        }

        protected virtual bool CanAbortTest(object arg)
        {
            // Abort is enabled exactly while the running flag is set.
            return _areTestRunning;
        }

        /// <summary>
        /// abort test
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void ExecuteAbortTest(object arg)
        {
            //if we are here from a single test the we need to abort current test
            //and set the report
            if (arg is TalnoZaTest)
            {
                // With a single test as the argument, a false answer from the dialog leads to
                // AbortMultipleTest(false).
                if (!DialogService.WarningQuestion(
                    GetUIString("AbortTest"),
                    GetUIString("AbortCurrentTestMessage"),
                    "Cancel", "Skip Test"))
                {
                    _testServiceProvider.AbortMultipleTest(false);
                }
            }
            else
            {
                //if we are here from a collection of tests
                if (!DialogService.WarningQuestion(
                    GetUIString("AbortTests"),
                    GetUIString("AbortTestMessage"),
                    "Continue", "Cancel Tests"))
                {
                    // For a whole-run abort a false answer calls AbortMultipleTest(true) and sets
                    // IsAborting; nothing in this class sets it back to false after the
                    // constructor.
                    _testServiceProvider.AbortMultipleTest(true);
                    IsAborting = true;
                }
            }
        }
        #endregion

        #region select all

        /// <summary>
        /// select all instruments
        /// </summary>
        public RelayCommand SelectAllCommand { get; private set; }

        /// <summary>
        /// select all
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void ExecuteSelectAll(object arg)
        {
            // The base version does nothing but re-query whether Start can execute.
            StartTestCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// can I select all
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanSelectAll(object arg)
        {
            // Select-all is blocked while a run is in progress.
            return !(AreTestsRunning);
        }
        #endregion

        public override void UpdateCommands()
        {
            base.UpdateCommands();

            StartTestCommand.OnCanExecuteChanged();
            SelectAllCommand.OnCanExecuteChanged();
            AbortTestCommand.OnCanExecuteChanged();
        }
        #region event handelers
        /// <summary>
        /// connected to machine
        /// </summary>
        /// <param name="e"></param>
        private void OnSystemStatusChanged(SystemStatusChange e)
        {
            // Only the connection event is handled, and the handler then unsubscribes itself, so
            // later system status changes are not seen by this page.
            if (e.Status == SystemStatusChangeEventType.InstrumentConnected)
            {
                _isConnected = true;
                StartTestString = GetUIString("home_start");
                UpdateCommands();
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Unsubscribe(OnSystemStatusChanged);
            }
        }

        /// <summary>
        /// get the test that matches this guid from the test on this page
        /// </summary>
        /// <param name="testId"></param>
        /// <returns></returns>
        private TalnoZaTest GetUITestFromGuid(Guid testId)
        {
            // Returns null when the Id belongs to no test on this page; each caller checks for
            // null before using the result.
            return TestsOnThisView.FirstOrDefault(i => i.Test.TestId == testId);
        }

        /// <summary>
        /// test status changed
        /// </summary>
        /// <param name="testStatusChange"></param>
        private void OnTestStatusChange(TestStatusChange testStatusChange)
        {
            // When NeedInvoke is set, the same call is re-posted through BeginInvoke and this pass
            // returns without doing anything.
            if (NeedInvoke)
            {
                BeginInvoke(() => OnTestStatusChange(testStatusChange));
                return;
            }

            // Events are ignored while no run is active, and TestListCompleted is skipped; the end
            // of a run is detected by counting finished tests instead.
            if ((TestsToBeRun.Count > 0) && (testStatusChange.Status != TestStatusChangeEventType.TestListCompleted))
            {
                if (testStatusChange.Status == TestStatusChangeEventType.TestStatusRunning)
                {
                    _needToEnd = false;
                    TalnoZaTest xmt = GetUITestFromGuid(testStatusChange.Id);

                    // Only a checked test is marked current, but any matching test gets the name
                    // display and the running flags on itself and its header.
                    if (xmt != null && xmt.IsChecked)
                        xmt.IsCurrent = true;

                    if (xmt != null) CurrentTestString = xmt.Test.TestName;

                    // here for set status in test header
                    if (xmt != null)
                    {
                        xmt.TestRunning = true;
                        xmt.Header.TestRunning = true;
                    }
                }
                else if (testStatusChange.Status == TestStatusChangeEventType.TestStatusWaiting)
                {
                    // The wait times are truncated to whole seconds, e.g. 12.8 s done of 30 s
                    // gives 12 and 30, and IsWait is set so the bar shows a wait.
                    SetTestValues(
                        GetUITestFromGuid(testStatusChange.Id),
                        (int)testStatusChange.WaitTimeDone.TotalSeconds,
                        (int)testStatusChange.TotalWaitTime.TotalSeconds,
                        true);
                }
                else if ((testStatusChange.Status == TestStatusChangeEventType.TestStatusCompleted)
                     || (testStatusChange.Status == TestStatusChangeEventType.TestStatusAborted)
                     || (testStatusChange.Status == TestStatusChangeEventType.TestStatusStopped))
                {
                    // Result flags are set first so the count below already includes the test that
                    // just finished.
                    SetTestStatus(GetUITestFromGuid(testStatusChange.Id));
                    int CompleteOrAborted = 0;
                    foreach (TalnoZaTest xTest in TestsToBeRun)
                    {

                        if (xTest.IsComplete || xTest.IsCancelled) CompleteOrAborted++;
                    }
                    // EndTest runs only when every test in the run is complete or cancelled, e.g.
                    // with 3 tests the count is 2 after the second finishes and the run goes on.
                    if (CompleteOrAborted == TestsToBeRun.Count)
                    {
                        EndTest();
                    }
                }
            }

        }

        /// <summary>
        /// Progress has been made in the test
        /// </summary>
        /// <param name="testProgressChange"></param>
        private void OnTestProgressChange(TestProgressChange testProgressChange)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnTestProgressChange(testProgressChange));
                return;
            }

            // Progress events are ignored while no run is active.
            if (TestsToBeRun.Count > 0)
            {
                // Position and Range become the bar's value and maximum; the default argument also
                // clears IsWait.
                SetTestValues(GetUITestFromGuid(testProgressChange.TestId),
                    testProgressChange.Position,
                    testProgressChange.Range);
            }
        }

        /// <summary>
        /// the test needs some feedback from the user
        /// </summary>
        /// <param name="testAction"></param>
        private void OnTestNeedUserAction(TestNeedUserAction testAction)
        {
            if (NeedInvoke)
            {
                BeginInvoke(() => OnTestNeedUserAction(testAction));
                return;
            }

            // User-action requests are ignored while no run is active, so the test is left without
            // an answer.
            if (TestsToBeRun.Count > 0)
            {
                MessageBoxResult result;

                // Keys are the MessageId with and without the "_Title" suffix; an empty lookup
                // falls back to the test's name for the title and to the text carried in the
                // notification for the body.
                string messageTitleToDisplay = GetUIString(testAction.MessageId.ToString() + "_Title");

                string messageToDisplay = GetUIString(testAction.MessageId.ToString());

                if (String.IsNullOrEmpty(messageTitleToDisplay))
                {
                    messageTitleToDisplay = _appAndInstrumentLocator.GetTest(testAction.Id).TestName;
                }

                if (String.IsNullOrEmpty(messageToDisplay))
                {
                    messageToDisplay = testAction.Message; //we have a string embedded in the test notification
                }

                switch (testAction.Type)
                {
                    case TestAnswerType.Information:
                        // Information uses the test name and the raw message, not the looked-up
                        // strings; if Show returns none of the four values handled below, no
                        // answer is sent.
                        result = _dialogService.Show(_appAndInstrumentLocator.GetTest(testAction.Id).TestName, testAction.Message, MessageBoxButton.OK);
                        break;
                    case TestAnswerType.OkCancel:
                        // A true answer maps to OK and a false one to Cancel.
                        if (_dialogService.WarningQuestion(messageTitleToDisplay, messageToDisplay, GetUIString("protocol_edit_ok"), GetUIString("Cancel")))
                            result = MessageBoxResult.OK;
                        else
                            result = MessageBoxResult.Cancel;
                        break;
                    case TestAnswerType.YesNoCancel:
                        bool? triple_result = _dialogService.Question(messageTitleToDisplay, messageToDisplay, GetUIString("Yes_Label"), GetUIString("no"), GetUIString("Cancel"));
                        // Question returns true for Yes, false for No and null for Cancel, and
                        // these map to the matching results.
                        if (triple_result != null)   // would be null if user has cancelled
                            if ((bool)triple_result) result = MessageBoxResult.Yes;
                            else result = MessageBoxResult.No;
                        else
                            result = MessageBoxResult.Cancel;
                        break;
                    default:
                        // Unknown answer types are treated as Cancel without showing any dialog.
                        result = MessageBoxResult.Cancel;
                        break;
                }

                // Each result resumes the waiting test with the matching answer; the test is
                // fetched by Id through the locator, not from this page's lists.
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        _appAndInstrumentLocator.GetTest(testAction.Id).ContinueTest(TestAnswer.Yes);
                        break;
                    case MessageBoxResult.No:
                        _appAndInstrumentLocator.GetTest(testAction.Id).ContinueTest(TestAnswer.No);
                        break;
                    case MessageBoxResult.Cancel:
                        _appAndInstrumentLocator.GetTest(testAction.Id).ContinueTest(TestAnswer.Cancel);
                        break;
                    case MessageBoxResult.OK:
                        _appAndInstrumentLocator.GetTest(testAction.Id).ContinueTest(TestAnswer.Ok);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the running flag, which re-queries the commands, and the current-test text.
        /// TestsFailed is then true if any test in the run failed, and that includes aborted and
        /// never-started ones because SetTestStatus marks them failed.
        /// </summary>
        protected virtual void EndTest()
        {
            AreTestsRunning = false;
            CurrentTestString = String.Empty;
            // Must be read before the list is replaced below, or it would always be false.
            TestsFailed = TestsToBeRun.Any(i => i.IsFail);
            //clean the list as we are done
            TestsToBeRun = new List<TalnoZaTest>();
        }

        /// <summary>
        /// Ignores null, which the callers pass when the Id is not on this page; the defaults set
        /// the maximum to 0 and clear IsWait unless the caller supplies them.
        /// </summary>
        protected virtual void SetTestValues(TalnoZaTest xmt, int progressBarValue, int progressBarMaxValue = 0, bool isWait = false)
        {
            if (xmt != null)
            {
                xmt.ProgressBarCurrentValue = progressBarValue;
                xmt.ProgressBarMaximum = progressBarMaxValue;
                xmt.IsWait = isWait;
            }
        }

        /// <summary>
        /// Copies the test's final result onto the wrapper and its Header. Passed and Failed set
        /// IsComplete and Aborted and NotStarted set IsCancelled; these are the flags
        /// OnTestStatusChange counts to decide when the run is over.
        /// </summary>
        protected virtual void SetTestStatus(TalnoZaTest xmt)
        {
            if (xmt != null)
            {
                xmt.IsWait = false;
                // get the test result
                if (xmt.Test.CurrentTestResult == TestResult.Passed)
                {
                    xmt.IsPass = true;
                    xmt.Header.IsComplete = true;
                    xmt.Header.DisplayDuration = false;
                    xmt.Header.TestRunning = false;
                    xmt.IsComplete = true;
                    xmt.DisplayDuration = false;
                    xmt.TestRunning = false;
                    // Passed tests count toward NumTestsCompleted.
                    NumTestsCompleted++;
                }
                else if (xmt.Test.CurrentTestResult == TestResult.Failed)
                {
                    xmt.IsFail = true;
                    xmt.Header.IsFail = true;
                    xmt.IsComplete = true;
                    xmt.DisplayDuration = false;
                    xmt.Header.IsComplete = true;
                    xmt.Header.DisplayDuration = false;
                    xmt.Header.TestRunning = false;
                    xmt.TestRunning = false;
                    // Failed tests count toward NumTestsCompleted the same way as passed ones.
                    NumTestsCompleted++;

                }
                else if (xmt.Test.CurrentTestResult == TestResult.Aborted ||
                    xmt.Test.CurrentTestResult == TestResult.NotStarted)
                {
                    // Aborted and never-started tests are shown as cancelled and also failed, but
                    // only aborted ones count toward NumTestsCompleted.
                    xmt.IsCurrent = false;
                    xmt.IsCancelled = true;
                    xmt.IsFail = true;
                    xmt.IsPass = false;
                    xmt.DisplayDuration = false;
                    xmt.Header.DisplayDuration = false;
                    xmt.Header.IsCancelled = true;
                    xmt.Header.IsFail = true;
                    xmt.Header.IsPass = false;
                    xmt.Header.TestRunning = false;
                    xmt.TestRunning = false;
                    if (xmt.Test.CurrentTestResult == TestResult.Aborted)
                        NumTestsCompleted++;
                }
                // Checked tests advance the header's test index whatever the result, even one that
                // matched none of the branches above.
                if (xmt.IsChecked)
                    ++xmt.Header.CurrentTestIndex;

            }
        }


        /// <summary>
        /// bool to indicate that tests are being manually aborted
        /// </summary>
        public bool IsAborting
        {
            get { return _isAborting; }
            set
            {
                // Plain store with no change notification.
                _isAborting = value;
            }
        }

        /// <summary>
        /// Has help instructions for this page
        /// </summary>
        public virtual bool HasHelp { get { return false; } }

        /// <summary>
        /// Method to execute when the help (How-to) Button is clicked
        /// </summary>
        public virtual void ShowHelp()
        { }

        /// <summary>
        /// Has the tests been run
        /// </summary>
        public bool HasRun
        {
            // Plain store with no change notification.
            get { return _hasRun; }
            set { _hasRun = value; }
        }

        public int NumTestsCompleted
        {
            // Plain store with no change notification; ExecuteStartTest resets it and
            // SetTestStatus increments it.
            get { return _numTestsCompleted; }
            set { _numTestsCompleted = value; }
        }

        public virtual void CheckSelectAll()
        {
        }
    }
}
