using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using XFE.Infrastructure.Diagnostics;
using DocumentFormat.OpenXml.Spreadsheet;
using XFE.Infrastructure.Events;

namespace TestBase
{
    /// <summary>
    /// The ITestServiceProvider is used to run multiple tests and export test result files
    /// </summary>
    [Export(typeof(ITestServiceProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TestServiceProvider : ITestServiceProvider, IDisposable
    {
        #region MEF Imports

        /// <summary>
        /// The app and instrument locator
        /// </summary>
        [Import]
        public IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        /// <summary>
        /// The event aggregator
        /// </summary>
        [Import]
        private IEventAggregator EventAggregator { get; set; }

        #endregion

        #region IDisposable Member
        /// <summary>
        /// IDisposable member; the MEF imports are not released here
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region Global Variables

        private List<ITestInterface> _CurrentTestList;
        private bool _Running;
        private int _CurrentTestIndex;
        private bool _AbortAll;
        private bool _RunFromUtility;
        private bool _addMandatoryTests;
        private int _numFailures;
        private int _NumLoops;
        private int _currentLoopIndex;
        private TimeSpan _MaximumDuration;
        private DateTime _StartTime;
        private string _testNotes;


        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the TestServiceProvider class
        /// </summary>
        public TestServiceProvider()
        {
            _RunFromUtility = false;
            _addMandatoryTests = true;
        }


        #endregion

        #region Properties
        /// <summary>
        /// Optional Test Notes
        /// </summary>
        public string TestNotes
        {
            get
            {
                return _testNotes;
            }
            set
            {
                _testNotes = value;
            }
        }
        /// <summary>
        /// Indicates if tests are to be run from utilities
        /// </summary>
        public bool RunFromUtility
        {
            get
            {
                return _RunFromUtility;
            }
            set
            {
                _RunFromUtility = value;
            }
        }
        /// <summary>
        /// Indicates if mandatory tests should be added
        /// </summary>
        public bool AddMandatoryTests
        {
            get
            {
                return _addMandatoryTests;
            }

            set
            {
                _addMandatoryTests = value;
            }
        }
        /// <summary>
        /// Indicates if the TestServiceProvider is currently running tests
        /// </summary>
        public bool RunningTests
        {
            get
            {
                return _Running;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method that resends the last block to execute
        /// It is included for test development purpose.
        /// </summary>
        public void ResendLastTestRequest()
        {
            _CurrentTestList[_CurrentTestIndex].ResendPreviousRequest();
        }
        /// <summary>
        /// Method that validates that all tests in the list are
        /// compatible with the Instrument Program Settings
        /// or with the LMB Program Settings.
        /// It also orders the tests by priority.
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        /// <param name="Test">List of Tests to check</param>
        /// <returns></returns>
        public List<ITestInterface> CheckTestsList(IInstrumentController Controller, List<ITestInterface> Test, bool OrderTest = true)
        {
            //If OrderTest the mandatory tests will be first in the list

            List<ITestInterface> ListToCheck = new List<ITestInterface>();
            List<ITestInterface> CompatibleTests = new List<ITestInterface>();
            foreach (ITestInterface CurrentTest in Test)
            {
                // Each test is initialized against the controller before its compatibility is
                // checked, because the check depends on that state.
                CurrentTest.InitializeTest(Controller, RunFromUtility);
                if (CurrentTest.IsTestCompatible())
                {
                    ListToCheck.Add(CurrentTest);
                }
            }
            // With ordering on, tests are sorted by priority before their prerequisites are added
            // in front of them.
            if (OrderTest)
            {
                CompatibleTests = OrderTests(ListToCheck);
            }
            else
            {
                CompatibleTests.AddRange(ListToCheck);
            }
            List<ITestInterface> NewList = new List<ITestInterface>();
            foreach (ITestInterface CurrentTest in CompatibleTests)
            {
                // Mandatory tests are put just before the first test that needs them. A duplicate
                // is skipped, so a shared prerequisite runs only once per list. Example: A and B
                // both need M, which gives the order M, A, B.
                if (CurrentTest.MandatoryTests.Count > 0 && _addMandatoryTests)
                {
                    foreach (Guid MandatoryTestId in CurrentTest.MandatoryTests)
                    {
                        // The mandatory test comes from the locator and is not checked for
                        // compatibility, unlike the tests in the input list.
                        ITestInterface MandatoryTest = AppAndInstrumentLocator.GetTest(MandatoryTestId);
                        if (!NewList.Contains(MandatoryTest))
                        {
                            NewList.Add(MandatoryTest);
                        }
                    }
                    if (!NewList.Contains(CurrentTest))
                    {
                        NewList.Add(CurrentTest);
                    }
                }
                else if (!NewList.Contains(CurrentTest))
                {
                    NewList.Add(CurrentTest);
                }
            }
            return NewList;
        }

        /// <summary>
        /// Returns the list of compatible tests
        /// </summary>
        /// <param name="OnlyReleasedTest">when True only released tests is returned</param>
        /// <param name="TestType">Optional. The test type of the tests required. An empty string or null (default) will return all releaased tests.</param>
        /// <returns>List of compatible tests</returns>
        public List<ITestInterface> GetAvailableTests(IInstrumentController Controller, bool OnlyReleasedTest = true, string TestType = "")
        {
            List<ITestInterface> CompatibleTests = new List<ITestInterface>();
            foreach (ITestInterface CurrentTest in AppAndInstrumentLocator.Tests)
            {
                CurrentTest.InitializeTest(Controller, RunFromUtility);
                if (CurrentTest.IsTestCompatible())
                {
                    if (OnlyReleasedTest == false || CurrentTest.TestIsReleased)
                    {
                        // An empty or null TestType matches every type. The comparison ignores case
                        // because both sides are lowered.
                        if (string.IsNullOrEmpty(TestType) || string.Equals(TestType.ToLower(), CurrentTest.TestType.ToLower()))
                        {
                            CompatibleTests.Add(CurrentTest);
                        }
                    }
                }
            }
            return OrderTests(CompatibleTests);
        }

        /// <summary>
        /// Starts the multiple test
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        /// <param name="TestsGuid">List of Tests to run</param>
        /// <param name="NumLoops">NUmber of loops to run the tests</param>
        public void StartMultipleTest(IInstrumentController Controller, List<ITestInterface> Tests, int NumLoops=1, double MaximumDurationInHours=0.0, bool OrderTestBeforeRun = true)
        {
            TraceHelper.WriteInfo("Test StartMultipleTest");
            _Running = true;
            // The checked list can be longer than the input because mandatory tests are added.
            // Incompatible tests are dropped.
            _CurrentTestList = CheckTestsList(Controller, Tests, OrderTestBeforeRun);
            CompositePresentationEvent<TestStatusChange> TestStatusChangedEvent = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            // The handler runs on a background thread, so the list, the index and the counters are
            // changed outside the caller's thread.
            TestStatusChangedEvent.Subscribe(OnTestStatusChange, ThreadOption.BackgroundThread);
            // The index starts at -1, and the loop below raises it once when a compatible test is
            // found. The first test started is always index 0, because the checked list holds only
            // compatible tests or added prerequisites.
            _CurrentTestIndex = -1;
            _NumLoops = NumLoops;
            _currentLoopIndex = 0;
            // A zero or negative duration means there is no time limit.
            if (MaximumDurationInHours > 0)
            {
                _MaximumDuration = TimeSpan.FromHours(MaximumDurationInHours);
            }
            else
            {
                _MaximumDuration = TimeSpan.Zero;
            }
            _StartTime = DateTime.Now;
            bool TestStarted = false;
            // Failures are counted against every run of the checked list, one per test and loop, so
            // that the passes of all loops are taken from it.
            _numFailures = _CurrentTestList.Count * NumLoops;
            foreach (ITestInterface CurrentTest in _CurrentTestList)
            {
                TraceHelper.WriteInfo("Test StartMultipleTest InitializeTest");
                CurrentTest.InitializeTest(Controller, RunFromUtility);
                if (CurrentTest.IsTestCompatible() && !TestStarted)
                {
                    _CurrentTestIndex++;
                    TestStarted = true;

                }
            }
            TestStatusChangedEvent = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            // TestListStarted carries the number of requested tests.
            TestStatusChange test = new TestStatusChange(Guid.Empty, TestStatusChangeEventType.TestListStarted, Tests.Count);
            TestStatusChangedEvent.Publish(test);
            // With no compatible test the index is still -1, and the run ends at once.
            if (_CurrentTestIndex < 0)
            {
                EndMultipleTest();
                return;
            }
            TraceHelper.WriteInfo("Test StartMultipleTest StartTest");
            _CurrentTestList[_CurrentTestIndex].Notes = TestNotes;
            // The first test starts with loop index 0, and the second argument is false because it
            // is not the start of a repeated loop.
            _CurrentTestList[_CurrentTestIndex].StartTest(_RunFromUtility,false,0, _NumLoops);
        }
        /// <summary>
        /// Initialize the tests
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        public void InitializeTests(IInstrumentController Controller)
        {
            List<ITestInterface> Test = GetAvailableTests(Controller);
            TraceHelper.WriteInfo("Test InitializeTests");
            _CurrentTestList = CheckTestsList(Controller, Test);
            foreach (ITestInterface CurrentTest in _CurrentTestList)
            {
                TraceHelper.WriteInfo("Test StartMultipleTest InitializeTest");
                CurrentTest.InitializeTest(Controller, RunFromUtility);
            }            
        }

        /// <summary>
        /// Starts the multiple test
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        /// <param name="TestsGuid">List of Tests to run</param>
        /// <param name="NumLoops">NUmber of loops to run the tests</param>
        public void StartMultipleTest(IInstrumentController Controller, List<Guid> TestGuids, int NumLoops=1, double MaximumDurationInHours = 0.0, bool OrderTestBeforeRun = true)
        {
            List<ITestInterface> Tests = new List<ITestInterface>();
            foreach (Guid TestGuid in TestGuids)
            {
                ITestInterface Test = AppAndInstrumentLocator.GetTest(TestGuid);
                // Unknown GUIDs are dropped without any notice.
                if (Test != null)
                {
                    Tests.Add(Test);
                }
            }
            StartMultipleTest(Controller, Tests, NumLoops, MaximumDurationInHours, OrderTestBeforeRun);
        }

        /// <summary>
        /// Starts the multiple test
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        /// <param name="FileName">Configuration file with the list of tests to run</param>
        /// <param name="NumLoops">NUmber of loops to run the tests</param>
        public void StartMultipleTest(IInstrumentController Controller, string FileName, int NumLoops=1, double MaximumDurationInHours = 0.0, bool OrderTestBeforeRun = true)
        {
            List<Guid> TestsGuid=null;
            try
            {
                StreamReader objReader = new StreamReader(FileName);
                TestsGuid = new List<Guid>();
                while (true)
                {
                    string CurrentLine = objReader.ReadLine();
                    // ReadLine returns null at the end of the file, which ends the loop.
                    if (CurrentLine == null) { break; }
                    try
                    {
                        // Lines that are not valid GUIDs are skipped without notice.
                        Guid CurrentTestGuid = new Guid(CurrentLine);
                        TestsGuid.Add(CurrentTestGuid);
                    }
                    catch (Exception)
                    {
                    }
                }
                objReader.Close();
                objReader.Dispose();
            }
            catch
            {
                // If the file cannot be opened or read, the call returns without starting anything
                // and without raising an error.
                return;
            }

            StartMultipleTest(Controller, TestsGuid, NumLoops, MaximumDurationInHours, OrderTestBeforeRun);
        }

        /// <summary>
        /// Returns the list of tests in a configuration file
        /// </summary>
        /// <param name="Controller">The current Controller</param>
        /// <param name="FileName">Configuration file with the list of tests to run</param>
        /// <param name="OnlyReleasedTest">Indicates that we should only release tests will be returned</param>
        /// <returns>list of Tests stored in the file</returns>
        public List<ITestInterface> GetTestsFromFile(IInstrumentController Controller, string FileName, bool OnlyReleasedTest=true)
        {
            List<ITestInterface> CompatibleTests = null;
            try
            {
                StreamReader objReader = new StreamReader(FileName);
                CompatibleTests = new List<ITestInterface>();
                while (true)
                {
                    string CurrentLine = objReader.ReadLine();
                    if (CurrentLine == null) { break; }
                    try
                    {
                        // The file format: a line that begins with '{' is a test GUID. A later
                        // line "name;value" sets a parameter on the test read most recently.
                        // Parameter lines that come before any test are ignored.
                        if (CurrentLine.Length > 0)
                        {
                            CurrentLine = CurrentLine.TrimStart(new char[] { ' ', '\t' });
                            // Only trailing spaces are removed, so a trailing tab stays on the
                            // line.
                            CurrentLine = CurrentLine.TrimEnd(new char[] { ' ' });
                            if (CurrentLine[0] == '{')
                            {
                                Guid CurrentTestGuid = new Guid(CurrentLine);
                                ITestInterface CurrentTest = AppAndInstrumentLocator.GetTest(CurrentTestGuid);
                                if (CurrentTest != null)
                                {
                                    CurrentTest.InitializeTest(Controller, RunFromUtility);
                                    // A test is kept when it is both released and compatible, or
                                    // when OnlyReleasedTest is false.
                                    if (!OnlyReleasedTest || (CurrentTest.TestIsReleased && CurrentTest.IsTestCompatible()))
                                    {
                                        CompatibleTests.Add(CurrentTest);
                                    }
                                }
                            }
                            else if (CompatibleTests.Count > 0)
                            {
                                int IndexOfSemiColon = CurrentLine.IndexOf(';');
                                //First the name
                                if (IndexOfSemiColon >= 0)
                                {
                                    string ParName = CurrentLine.Substring(0, IndexOfSemiColon);
                                    // Everything after the first ';' is the value. Example:
                                    // "Gain;1;2" sets Gain to "1;2".
                                    string ParValue = CurrentLine.Substring(IndexOfSemiColon + 1, CurrentLine.Length - IndexOfSemiColon - 1);
                                    ITestInterface LastTest = CompatibleTests[CompatibleTests.Count - 1];
                                    TestParameter CurrentPar = LastTest.GetParameter(ParName);
                                    if (CurrentPar != null)
                                    {
                                        if (CurrentPar.Value is double)
                                        {
                                            double New_Value = Convert.ToDouble(ParValue);
                                            LastTest.ModifyParameter(ParName, New_Value);
                                        }
                                        else if (CurrentPar.Value is int)
                                        {
                                            int New_Value = Convert.ToInt32(ParValue);
                                            LastTest.ModifyParameter(ParName, New_Value);
                                        }
                                        else if (CurrentPar.Value is long)
                                        {
                                            long New_Value = Convert.ToInt64(ParValue);
                                            LastTest.ModifyParameter(ParName, New_Value);
                                        }
                                        else
                                        {
                                            // Any value that is not a number is matched to an
                                            // entry of the parameter's selection list, ignoring
                                            // case. If nothing matches, the parameter stays
                                            // unchanged.
                                            foreach (object CurrentSel in (List<object>)CurrentPar.SelectionList)
                                            {
                                                if (String.Equals(CurrentSel.ToString().ToLower(), ParValue.ToString().ToLower()))
                                                {
                                                    LastTest.ModifyParameter(ParName, CurrentSel);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                objReader.Close();
                objReader.Dispose();
            }
            catch
            {
                // Null here means the file could not be read, which is different from an empty
                // list read from a file with no usable tests.
                return null;
            }
            return CompatibleTests;
        }


        /// <summary>
        /// Aborts all remaining Tests
        /// </summary>
        /// <param name="AllTests">Boolean indicating if all tests should be aborted</param>
        public void AbortMultipleTest(bool AllTests = true)
        {
            _AbortAll = AllTests;
            // Only the current test is aborted. What happens to the rest of the list is decided in
            // OnTestStatusChange, based on AbortAll.
            _CurrentTestList[_CurrentTestIndex].AbortTest();
        }

        /// <summary>
        /// Orders the tests based on the Priority Number
        /// From least to greatest
        /// </summary>
        /// <param name="CompatibleTests">The list of tests to order</param>
        /// <returns>List ordered</returns>
        private List<ITestInterface> OrderTests(List<ITestInterface> CompatibleTests)
        {
            List<ITestInterface> OrderedList = new List<ITestInterface>();
            List<double> OrderedListPriorities = new List<double>();
            foreach (ITestInterface Test in CompatibleTests)
            {
                double CurrentPriority = Test.TestPriority;
                // Tests with a priority of 0 always go to the front. Each new one is placed ahead
                // of any earlier ones, so their input order is reversed.
                if (CurrentPriority == 0.0)
                {
                    OrderedList.Insert(0, Test);
                    OrderedListPriorities.Insert(0, CurrentPriority);
                }
                else
                {
                    int Index = 0;
                    bool Inserted = false;
                    foreach (double TestPriority in OrderedListPriorities)
                    {
                        // A test is placed before the first entry with a strictly greater
                        // priority, so tests with the same non-zero priority keep their input
                        // order. Example: priorities 3, 1, 3 give 1, 3, 3.
                        if (CurrentPriority < TestPriority)
                        {
                            OrderedList.Insert(Index, Test);
                            OrderedListPriorities.Insert(Index, CurrentPriority);
                            Inserted = true;
                            break;
                        }
                        Index++;
                    }
                    if (!Inserted)
                    {
                        OrderedList.Add(Test);
                        OrderedListPriorities.Add(CurrentPriority);
                    }
                }
            }
            return OrderedList;
        }



        /// <summary>
        /// Returns the index of the next compatible test
        /// </summary>
        /// <returns>Index of Compatible test</returns>
        private int NextCompatibleTest()
        {
            // The search starts after the current index and does not wrap around to the start of
            // the list.
            for (int Index = _CurrentTestIndex + 1; Index < _CurrentTestList.Count; Index++)
            {
                if (_CurrentTestList[Index].IsTestCompatible())
                {
                    return Index;
                }
            }
            return -1;
        }




        /// <summary>
        /// Handles the test status changed event
        /// </summary>
        /// <param name="testStatusChange">test status change argument</param>
        private void OnTestStatusChange(TestStatusChange testStatusChange)
        {
            // A completed test that passed lowers the failure count, which starts at the number of
            // test runs, so TestListCompleted reports how many of them did not pass. The
            // check runs before the early return below, so every TestCompleted event is counted
            // once.
            if (testStatusChange.Status == TestStatusChangeEventType.TestStatusCompleted && _CurrentTestList[_CurrentTestIndex].CurrentTestResult == TestResult.Passed)
            {
                _numFailures--;
            }
            // Internal sequence status changes do not advance the list; only completion, abort and
            // removal events move to the next test.
            if (testStatusChange.Status == TestStatusChangeEventType.SequenceInternalStatusChanged)
            {
                return;
            }
            if (testStatusChange.Status == TestStatusChangeEventType.TestStatusAborted && _AbortAll == true)
            {
                // When all tests are aborted, each remaining compatible test is marked
                // Inconclusive before the list ends. NextCompatibleTest returns -1 when no later
                // test is compatible, which ends the loop. The handler is removed first, so that
                // their completions start no further test and end the list no second time.
                EventAggregator.GetEvent<TestStatusChangedEventBackground>().Unsubscribe(OnTestStatusChange);
                while(_CurrentTestIndex < _CurrentTestList.Count-1 && NextCompatibleTest() >= 0) 
                {
                    _CurrentTestIndex = NextCompatibleTest();
                    _CurrentTestList[_CurrentTestIndex].CompleteTest(TestResult.Inconclusive, "Aborting all tests");
                }
                EndMultipleTest();
                return;
            }
            if (testStatusChange.Status == TestStatusChangeEventType.TestStatusCompleted)
            {
                // The last test of the list has finished: the loop counter advances and the list
                // either ends or restarts from the first test.
                if (_CurrentTestIndex + 1 >= _CurrentTestList.Count)
                {
                    while (_CurrentTestIndex < _CurrentTestList.Count - 1)
                    {
                        _CurrentTestIndex = NextCompatibleTest();
                        _CurrentTestList[_CurrentTestIndex].CompleteTest(TestResult.Inconclusive, "Aborting all tests");
                    }
                    _currentLoopIndex++;
                    TimeSpan DurationT = DateTime.Now - _StartTime;
                    bool keepLooping = true;
                    // The maximum duration is only checked between loops, so a loop that is
                    // already running is never cut short. A zero duration means no time limit.
                    if (_currentLoopIndex < _NumLoops)
                    {
                        if (DurationT.CompareTo(_MaximumDuration) > 0 && _MaximumDuration != TimeSpan.Zero)
                            keepLooping = false;
                    }
                    else
                        keepLooping = false;

                    if (!keepLooping) // this are the end of all loops or we are out of time
                    {
                        EndMultipleTest();
                        return;
                        
                    }
                    else
                    {
                        // start new loop                        
                        _CurrentTestIndex=0;                        
                    }
                    _CurrentTestList[_CurrentTestIndex].Notes = TestNotes;
                    // The second argument is true here because this test starts a new loop, not
                    // the first pass.
                    _CurrentTestList[_CurrentTestIndex].StartTest(_RunFromUtility,true,_currentLoopIndex, _NumLoops);
                    return;
                }

                // Skips incompatible tests. A result of -1 means no compatible test remains in
                // this pass.
                _CurrentTestIndex= NextCompatibleTest();
                if (_CurrentTestIndex < 0)
                {
                    _currentLoopIndex++;
                    if (_currentLoopIndex >= _NumLoops)
                    {
                        EndMultipleTest();
                        return;
                    }
                    // Here the index is reset and the first test starts the next loop.
                    _CurrentTestIndex = 0;
                    _CurrentTestList[_CurrentTestIndex].Notes = TestNotes;
                    _CurrentTestList[_CurrentTestIndex].StartTest(_RunFromUtility, true, _currentLoopIndex, _NumLoops);
                    return;
                }                
                _CurrentTestList[_CurrentTestIndex].Notes = TestNotes;
                _CurrentTestList[_CurrentTestIndex].StartTest(_RunFromUtility,false, _currentLoopIndex, _NumLoops);
                return;
            }
            // A single aborted or removed test moves the list on to the next compatible test when
            // AbortAll is false.
            if (testStatusChange.Status == TestStatusChangeEventType.TestStatusAborted || testStatusChange.Status == TestStatusChangeEventType.TestStatusStopped)
            {
                if (_AbortAll == false)
                {
                    // The aborted test was the last one, so the list ends at once and no further
                    // loops are run.
                    if (_CurrentTestIndex + 1 >= _CurrentTestList.Count)
                    {
                        EndMultipleTest();
                        return;
                    }
                    _CurrentTestIndex = NextCompatibleTest();
                    if (_CurrentTestIndex < 0)
                    {
                        _currentLoopIndex++;
                        if (_currentLoopIndex >= _NumLoops)
                        {
                            
                            EndMultipleTest();
                            return;
                        }
                        else
                        {
                            _CurrentTestIndex = 0;
                        }
                    }
                    _CurrentTestList[_CurrentTestIndex].Notes = TestNotes;
                    _CurrentTestList[_CurrentTestIndex].StartTest(_RunFromUtility, true, _currentLoopIndex, _NumLoops);
                }
            }
        }


        private void EndMultipleTest()
        {
            // Waits one second before TestListCompleted is published and the handler is
            // unsubscribed.
            Thread.Sleep(1000);
            _Running = false;
            TestStatusChangedEventBackground TestStatusChangedEvent=null;
            TestStatusChangedEvent = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            // The count sent with TestListCompleted is the number of requested tests that did not
            // report a pass.
            TestStatusChange test = new TestStatusChange(Guid.Empty, TestStatusChangeEventType.TestListCompleted, _numFailures);
            TestStatusChangedEvent.Publish(test);
            TestStatusChangedEvent = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            // Unsubscribing here pairs with the Subscribe in StartMultipleTest, so each run adds
            // the handler once and removes it once.
            TestStatusChangedEvent.Unsubscribe(OnTestStatusChange);
            return;
        }

        public void ChangeNumLoops(int NewNumLoops)
        {
            // The loop count can only be lowered while a run is active. For example, 5 loops can
            // be cut to 2, but a request for 8 is ignored.
            if (_NumLoops > NewNumLoops)
            {
                _NumLoops = NewNumLoops;
            }
        }
        #endregion
    }
}
