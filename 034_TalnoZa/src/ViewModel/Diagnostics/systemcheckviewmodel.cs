/*
 * Presents three groups of diagnostic tests (overall system, measurement system and thermal
 * performance) as check boxes, and queues the checked ones before handing off to the base start
 * handler. MEF fills the groups through the LazyTests setter, which sorts the imported tests by
 * metadata ID and routes each one by its ID prefix. Selection lives in three places: each header's
 * IsChecked, each test's IsChecked and the SelectAll flag. ExecuteSelectAll pushes selection
 * downward to the headers and tests, and CheckSelectAll recomputes SelectAll upward from them,
 * with _allowSelectAllCheck suppressing that recomputation while bulk changes are in progress.
 * Abort closes out unfinished checked tests, and navigation is blocked while tests run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using View = TalnoZa.View.MiniChildWindow;

namespace TalnoZa.ViewModel.Diagnostics
{
    /// <summary>
    /// Exported under both the interface and the concrete type, so importers can ask for either.
    /// </summary>
    [Export(typeof(IXFpInitializationCheckView))]
    [Export(typeof(SystemCheckViewModel))]
    public class SystemCheckViewModel : TalnoZaTestBase, IXFpInitializationCheckView
    {
        #region Constructor(s)
        /// <summary>
        /// Sets how many StepIndicator entries the constructor puts into _steps, which GetSteps
        /// returns.
        /// </summary>
        private const int totalSteps = 2;
        private readonly ObservableCollection<StepIndicator> _steps;
        /// <summary>
        /// While false, CheckSelectAll returns at once. It is false during construction and inside
        /// ExecuteSelectAll, so SelectAll is recomputed once from the final state rather than after
        /// every individual change.
        /// </summary>
        private bool _allowSelectAllCheck;
        /// <summary>
        /// NextViewModel chooses between this import and _consumableCheckInitVM based on
        /// IsInitialization.
        /// </summary>
        [Import] private ConsumableCheckViewModel _consumableCheckViewModel;
        [Import] private ConsumableCheckInitViewModel _consumableCheckInitVM;
        [Import] private DiagnosticTestResultDialogViewModel _diagnosticTestResultDialogViewModel;

        public SystemCheckViewModel()
        {
            _allowSelectAllCheck = false;

            _overallSystemTests = new TalnoZaTestHeader { TestName = GetUIString("OverallSystem") };
            // Each header gets a back-reference to this view model through _parent.
            _overallSystemTests._parent = this;
            _measurementSystemTests = new TalnoZaTestHeader { TestName = GetUIString("MeasurementSystem") };
            _measurementSystemTests._parent = this;
            _thermalTests = new TalnoZaTestHeader
                                { TestName = GetUIString("ThermalPerformance") };
            _thermalTests._parent = this;

            ViewTitle = "System Check";

            _steps = new ObservableCollection<StepIndicator>();
            for(var i = 0; i < totalSteps; i++)
            {
                _steps.Add(new StepIndicator());
            }

            // Only the flag is set here. The headers and tests are not checked until
            // ExecuteSelectAll runs, for example from SetAssay.
            SelectAll = true;
            IsSelectable = true;
            _allowSelectAllCheck = true;
        }
        #endregion

        #region Public Properties
        public override int CurrentStep
        {
            // Always step 1, whatever the state of the view model.
            get { return 1; }
        }

        /// <summary>
        /// Hides the base member with a read-only view of the base value.
        /// </summary>
        public new bool TestsFailed
        {
            get { return base.TestsFailed; }
        }

        private TalnoZaTestHeader _overallSystemTests;
        public TalnoZaTestHeader OverallSystemTests
        {
            get { return _overallSystemTests; }
            set
            {
                _overallSystemTests = value;
                RaisePropertyChanged(() => OverallSystemTests);
            }
        }

        private TalnoZaTestHeader _measurementSystemTests;
        public TalnoZaTestHeader MeasurementSystemTests
        {
            get { return _measurementSystemTests; }
            set
            {
                _measurementSystemTests = value;
                RaisePropertyChanged(() => MeasurementSystemTests);
            }
        }

        private TalnoZaTestHeader _thermalTests;
        public TalnoZaTestHeader ThermalTests
        {
            get { return _thermalTests; }
            set
            {
                _thermalTests = value;
                RaisePropertyChanged(() => ThermalTests);
            }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get
            {
                // The initialization flow goes on to the initialization consumable check;
                // otherwise the regular consumable check follows.
                if(IsInitialization)
                {
                    return _consumableCheckInitVM;
                }
                return _consumableCheckViewModel;
            }
        }

        public bool DisplaySelectAll
        {
            get { return true; }
        }

        /// <summary>
        /// Counts only individual tests, never headers. For example, 2 checked overall tests, 0
        /// measurement tests and 3 thermal tests give 5. The count is recomputed on each read, and
        /// nothing here raises a change notification for it.
        /// </summary>
        public int NumTestsSelected
        {
            get
            {
                var cnt = 0;
                foreach(var test in _overallSystemTests.Tests)
                {
                    if(test.IsChecked)
                    {
                        cnt++;
                    }
                }
                foreach(var test in _measurementSystemTests.Tests)
                {
                    if(test.IsChecked)
                    {
                        cnt++;
                    }
                }
                foreach(var test in _thermalTests.Tests)
                {
                    if(test.IsChecked)
                    {
                        cnt++;
                    }
                }
                return cnt;
            }
        }

        private bool _selectAll;
        public bool SelectAll
        {
            get { return _selectAll; }
            set
            {
                // Assigning the value it already holds raises no notification.
                if(_selectAll != value)
                {
                    _selectAll = value;
                    RaisePropertyChanged(() => SelectAll);
                }
            }
        }

        /// <summary>
        /// SelectAll becomes true only when all three headers are checked and every test in every
        /// group is checked. A group with a checked header and no tests therefore counts as fully
        /// selected. The result is published on RefreshSelectAllEvent even when it is unchanged.
        /// </summary>
        public override void CheckSelectAll()
        {
            if(!_allowSelectAllCheck)
            {
                return;
            }
            var select = true;
            if(!(_overallSystemTests.IsChecked && _measurementSystemTests.IsChecked
                 && _thermalTests.IsChecked))
            {
                select = false;
            }
            else
            {
                foreach(var test in _overallSystemTests.Tests)
                {
                    if(!test.IsChecked)
                    {
                        select = false;
                        break;
                    }
                }
                foreach(var test in _measurementSystemTests.Tests)
                {
                    if(!test.IsChecked)
                    {
                        select = false;
                        break;
                    }
                }
                foreach(var test in _thermalTests.Tests)
                {
                    if(!test.IsChecked)
                    {
                        select = false;
                        break;
                    }
                }
            }
            SelectAll = select;
            EventAggregator.GetEvent<RefreshSelectAllEvent>().Publish(SelectAll);
        }

        private bool _isSelectable;
        public bool IsSelectable
        {
            get { return _isSelectable; }
            set
            {
                if(_isSelectable != value)
                {
                    _isSelectable = value;
                    RaisePropertyChanged(() => IsSelectable);
                }
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Passing null makes ExecuteSelectAll apply the current SelectAll value to every header
        /// and test.
        /// </summary>
        public void DoSelectAll()
        {
            ExecuteSelectAll(null);
        }

        /// <summary>
        /// Each assignment replaces the three Tests collections with fresh ones. Tests whose ID
        /// matches none of the three prefixes are dropped. The routed tests are then appended to
        /// TestsOnThisView in group order.
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<ITestInterface, IExportOrderMap>> LazyTests
        {
            set
            {
                _overallSystemTests.Tests = new ObservableCollection<TalnoZaTest>();
                _measurementSystemTests.Tests = new ObservableCollection<TalnoZaTest>();
                _thermalTests.Tests = new ObservableCollection<TalnoZaTest>();
                // The sort is by string, so "OverallSystemTest10" comes before
                // "OverallSystemTest2".
                foreach(var item in value.OrderBy(s => s.Metadata.ID))
                {
                    if(item.Metadata.ID.StartsWith("OverallSystemTest"))
                    {
                        _overallSystemTests.Tests.Add(new TalnoZaTest(_overallSystemTests) { Test = item.Value });
                    }
                    else if(item.Metadata.ID.StartsWith("MeasurementSystemTest"))
                    {
                        _measurementSystemTests.Tests.Add(new TalnoZaTest(_measurementSystemTests) { Test = item.Value });
                    }
                    else if(item.Metadata.ID.StartsWith("ThermalPerformanceTest"))
                    {
                        _thermalTests.Tests.Add(new TalnoZaTest(_thermalTests) { Test = item.Value });
                    }
                }
                TestsOnThisView.AddRange(_overallSystemTests.Tests);
                TestsOnThisView.AddRange(_measurementSystemTests.Tests);
                TestsOnThisView.AddRange(_thermalTests.Tests);
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// A null argument copies _selectAll onto all headers and tests. A header argument copies
        /// that header's IsChecked onto its own tests. Any other argument reaches only the base
        /// handler. Once the guard is lifted, CheckSelectAll derives SelectAll from the result.
        /// </summary>
        protected override void ExecuteSelectAll(object arg)
        {
            _allowSelectAllCheck = false;
            if(arg == null)
            {
                _overallSystemTests.IsChecked = _selectAll;
                _measurementSystemTests.IsChecked = _selectAll;
                _thermalTests.IsChecked = _selectAll;
                foreach(var test in _overallSystemTests.Tests)
                {
                    test.IsChecked = _selectAll;
                }
                foreach(var test in _measurementSystemTests.Tests)
                {
                    test.IsChecked = _selectAll;
                }
                foreach(var test in _thermalTests.Tests)
                {
                    test.IsChecked = _selectAll;
                }
            }
            else if(arg is TalnoZaTestHeader)
            {
                var newValue = ((TalnoZaTestHeader)arg).IsChecked;
                foreach(var test in ((TalnoZaTestHeader)arg).Tests)
                {
                    test.IsChecked = newValue;
                }
                // This only ever clears SelectAll. Setting it back to true is left to
                // CheckSelectAll at the end, which requires every header and every test to be
                // checked.
                if(!newValue && _selectAll)
                {
                    SelectAll = newValue;
                }
            }
            base.ExecuteSelectAll(arg);
            _allowSelectAllCheck = true;
            CheckSelectAll();
        }

        /// <summary>
        /// Public entry point that runs the start command handler with a null argument.
        /// </summary>
        public void StartTests()
        {
            ExecuteStartTest(null);
        }

        /// <summary>
        /// Public entry point that runs the abort command handler with a null argument, which is
        /// the only path that reaches the cleanup in ExecuteAbortTest.
        /// </summary>
        public void CancelTests()
        {
            ExecuteAbortTest(null);
        }

        /// <summary>
        /// Resets each header, then adds the checked tests to TestsToBeRun in group order (overall,
        /// measurement, thermal) while counting each group's SelectedTestCount. EndTest later uses
        /// those counts.
        /// </summary>
        protected override void ExecuteStartTest(object arg)
        {
            _overallSystemTests.Reset();
            _measurementSystemTests.Reset();
            _thermalTests.Reset();

            foreach(var test in _overallSystemTests.Tests)
            {
                if(test.IsChecked)
                {
                    TestsToBeRun.Add(test);
                    _overallSystemTests.SelectedTestCount++;
                }
            }

            foreach(var test in _measurementSystemTests.Tests)
            {
                if(test.IsChecked)
                {
                    TestsToBeRun.Add(test);
                    _measurementSystemTests.SelectedTestCount++;
                }
            }

            foreach(var test in _thermalTests.Tests)
            {
                if(test.IsChecked)
                {
                    TestsToBeRun.Add(test);
                    _thermalTests.SelectedTestCount++;
                }
            }

            base.ExecuteStartTest(arg);
        }

        /// <summary>
        /// Method to execute the Abort Test Command.
        /// </summary>
        /// <param name="arg">The argument.</param>
        protected override void ExecuteAbortTest(object arg)
        {
            // Counts how many of the first two groups were complete before the base abort handler
            // runs, giving 0, 1 or 2. Either group can supply the first count; it need not be the
            // overall group.
            var passedOverallEngineTest = 0;
            if(_overallSystemTests.IsComplete)
            {
                passedOverallEngineTest++;
            }
            if(_measurementSystemTests.IsComplete)
            {
                passedOverallEngineTest++;
            }

            base.ExecuteAbortTest(arg);

            // Cleanup runs only for a null argument, and only while IsAborting is still set, which
            // is cleared here so the cleanup runs once.
            if(arg != null)
            {
                return;
            }

            if(!IsAborting)
            {
                return;
            }

            IsAborting = false;
            // Each checked test that had not finished is marked cancelled, failed and complete,
            // and is no longer running or current. Unchecked tests and tests that had already
            // finished keep their state.
            foreach(var testHeader in _overallSystemTests.Tests)
            {
                if(!testHeader.IsComplete && testHeader.IsChecked)
                {
                    testHeader.IsCancelled = true;
                    testHeader.IsFail = true;
                    testHeader.IsComplete = true;
                    testHeader.DisplayDuration = false;
                    testHeader.TestRunning = false;
                    testHeader.IsCurrent = false;
                }
            }

            foreach(var testHeader in _measurementSystemTests.Tests)
            {
                if(!testHeader.IsComplete && testHeader.IsChecked)
                {
                    testHeader.IsCancelled = true;
                    testHeader.IsFail = true;
                    testHeader.IsComplete = true;
                    testHeader.DisplayDuration = false;
                    testHeader.TestRunning = false;
                    testHeader.IsCurrent = false;
                }
            }

            foreach(var testHeader in _thermalTests.Tests)
            {
                if(!testHeader.IsComplete && testHeader.IsChecked)
                {
                    testHeader.IsCancelled = true;
                    testHeader.IsFail = true;
                    testHeader.IsComplete = true;
                    testHeader.DisplayDuration = false;
                    testHeader.TestRunning = false;
                    testHeader.IsCurrent = false;
                }
            }

            // A checked group jumps its index to the number of tests it holds and is marked
            // complete.
            if(_overallSystemTests.IsChecked)
            {
                _overallSystemTests.CurrentTestIndex = _overallSystemTests.Tests.Count;
                _overallSystemTests.IsComplete = true;
            }

            if(_measurementSystemTests.IsChecked)
            {
                _measurementSystemTests.CurrentTestIndex = _measurementSystemTests.Tests.Count;
                _measurementSystemTests.IsComplete = true;
                // For example, if only the overall group was complete the count is 1: the
                // measurement group keeps its own pass/fail state, while the thermal group is
                // forced to fail because it needs a count of 2.
                if(passedOverallEngineTest < 1)
                {
                    _measurementSystemTests.IsFail = true;
                    _measurementSystemTests.IsPass = false;
                }
            }

            if(_thermalTests.IsChecked)
            {
                _thermalTests.CurrentTestIndex = _thermalTests.Tests.Count;
                _thermalTests.IsComplete = true;

                if(passedOverallEngineTest < 2)
                {
                    _thermalTests.IsFail = true;
                    _thermalTests.IsPass = false;
                }
            }
        }

        /// <summary>
        /// Returns false if the base refuses or tests are running. Otherwise any checked header
        /// allows the start; failing that, the groups are scanned until one checked test is found.
        /// If nothing is checked, or every group is empty, the start is refused.
        /// </summary>
        protected override bool CanStartTest(object arg)
        {
            if(!base.CanStartTest(arg) || AreTestsRunning)
            {
                return false;
            }

            if(_overallSystemTests.IsChecked || _measurementSystemTests.IsChecked
               || _thermalTests.IsChecked)
            {
                return true;
            }
            var isChecked = false;

            foreach(var testHeader in _overallSystemTests.Tests)
            {
                if(testHeader.IsChecked)
                {
                    isChecked = true;
                    break;
                }
            }

            if(!isChecked)
            {
                foreach(var testHeader in _measurementSystemTests.Tests)
                {
                    if(testHeader.IsChecked)
                    {
                        isChecked = true;
                        break;
                    }
                }
            }

            if(!isChecked)
            {
                foreach(var testHeader in _thermalTests.Tests)
                {
                    if(testHeader.IsChecked)
                    {
                        isChecked = true;
                        break;
                    }
                }
            }

            return isChecked;
        }

        public override bool CanNextWindow(object arg)
        {
            // Moving forward is refused while tests are running.
            return base.CanNextWindow(arg) && !AreTestsRunning;
        }

        public override void ExecutePreviousWindow(object arg)
        {
            // On the first back navigation during initialization, the consumable check is marked
            // saved and a result dialog is shown. It reports failure if either this check or the
            // consumable check failed. Later back navigations skip the dialog, and the base
            // navigation runs in both cases.
            if(IsInitialization && !_consumableCheckInitVM.IsSaved)
            {
                _consumableCheckInitVM.IsSaved = true;
                _diagnosticTestResultDialogViewModel.IsFail = TestsFailed || _consumableCheckInitVM.TestsFailed;
                View.MiniChildWindow.Show(_diagnosticTestResultDialogViewModel);
            }
            base.ExecutePreviousWindow(arg);
        }

        public override bool CanPreviousWindow(object arg)
        {
            // Moving back is refused while tests are running.
            return base.CanPreviousWindow(arg) && !AreTestsRunning;
        }

        public override ObservableCollection<StepIndicator> GetSteps()
        {
            return _steps;
        }

        /// <summary>
        /// After the base handler runs, each group that advanced past index 0 snaps its index to
        /// its selected count. For example, a group showing 2 of 3 selected tests ends at 3, while
        /// groups that never started stay at 0. The TestsFailed result is then published on
        /// DisplayTestsResultsEvent.
        /// </summary>
        protected override void EndTest()
        {
            base.EndTest();
            if(_overallSystemTests.CurrentTestIndex > 0)
            {
                _overallSystemTests.CurrentTestIndex = _overallSystemTests.SelectedTestCount;
            }
            if(_measurementSystemTests.CurrentTestIndex > 0)
            {
                _measurementSystemTests.CurrentTestIndex = _measurementSystemTests.SelectedTestCount;
            }
            if(_thermalTests.CurrentTestIndex > 0)
            {
                _thermalTests.CurrentTestIndex = _thermalTests.SelectedTestCount;
            }

            EventAggregator.GetEvent<DisplayTestsResultsEvent>().Publish(TestsFailed);
        }

        /// <summary>
        /// Resets all groups, then selects everything during initialization and clears everything
        /// otherwise. ExecuteSelectAll(null) then applies that choice to the headers and tests.
        /// </summary>
        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
        {
            base.SetAssay(assay, backViewModel);
            _overallSystemTests.Reset();
            _measurementSystemTests.Reset();
            _thermalTests.Reset();

            if(IsInitialization)
            {
                SelectAll = true;
            }
            else
            {
                SelectAll = false;
            }

            ExecuteSelectAll(null);
        }

        public override void Initialize()
        {
            // Adds nothing to the base initialization.
            base.Initialize();
        }
        #endregion
    }
}
