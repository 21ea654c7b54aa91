/*
 * View model for the consumable-check tab. It holds one expandable header, and the header's child
 * tests come from MEF exports. The LazyTests import fills the header and TestsOnThisView. Checkbox
 * changes go through ExecuteSelectAll, which passes state between the header and its children and
 * then calls CheckSelectAll to recompute SelectAll and publish RefreshSelectAllEvent. Starting
 * queues the checked children and counts them on the header, and EndTest publishes
 * DisplayTestsResultsEvent with TestsFailed so a subscriber can show the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using TalnoZa.View;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(ConsumableCheckInitViewModel))]
    public class ConsumableCheckInitViewModel : TalnoZaTestBase, IXFpInitializationCheckView
    {
        /// <summary>
        /// While false, CheckSelectAll returns at once. DoSelectAll clears it around a select-all
        /// pass so the recompute happens only after the pass.
        /// </summary>
        private bool _allowCheckSelectAll;
        private bool _isSelectable;
        public bool IsSaved;

        /// <summary>
        /// The single root node. Every imported test is created with it as parent, so the selection
        /// logic treats the header and its Tests as one two-level tree.
        /// </summary>
        private TalnoZaTestHeader _consumableTest;

        [Import]
        private ConsumableTestInstructionViewModel _consumableTestInstructionVM;

        [Import]
        private DiagnosticTestResultDialogViewModel _diagnosticTestResultDialogViewModel;

        private bool _selectAll;


        public ConsumableCheckInitViewModel()
            : base()
        {
            _consumableTest =
                new TalnoZaTestHeader()
                        {
                            TestName = GetUIString("InitialSystemCheckManualTitle"),
                            IsExpanded = true
                        };
            _consumableTest.Tests = new System.Collections.ObjectModel.ObservableCollection<TalnoZaTest>();
            _consumableTest._parent = this;

            ViewInstructionsCommand = new RelayCommand(ExecuteViewInstructions);
            ViewTitle = "Consumables Check";
            // SelectAll starts true, so a DoSelectAll made before any user change checks the
            // header and every test.
            SelectAll = true;
            IsSelectable = true;
            _allowCheckSelectAll = true;
        }


        public bool IsSelectable
        {
            get { return _isSelectable; }
            set
            {
                if (_isSelectable != value)
                {
                    _isSelectable = value;
                    RaisePropertyChanged(() => IsSelectable);
                }
            }
        }

        public TalnoZaTestHeader ConsumableTest
        {
            get { return _consumableTest; }
            set
            {
                _consumableTest = value;
                RaisePropertyChanged(() => ConsumableTest);
            }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public override int CurrentStep
        {
            get { return 2; }
        }

        [ImportMany]
        public IEnumerable<Lazy<ITestInterface, IExportOrderMap>> LazyTests
        {
            set
            {
                // Exports are ordered by ID with the default string comparison, so
                // "ConsumableTest10" sorts before "ConsumableTest2". Only IDs beginning with
                // "ConsumableTest" become tests; any other export is skipped.
                foreach (var v in value.OrderBy(s => s.Metadata.ID))
                {
                    if (v.Metadata.ID.StartsWith("ConsumableTest"))
                    {
                        ConsumableTest.Tests.Add(
                            new TalnoZaTest(_consumableTest)
                            {
                                Test = v.Value
                            });
                    }
                }

                // TestsOnThisView, a base-class list, receives the same TalnoZaTest objects that
                // the header holds, not copies made here.
                TestsOnThisView.AddRange(_consumableTest.Tests);
                RaisePropertyChanged(() => ConsumableTest);
            }
        }

        public override void Activate()
        {
            base.Activate();

            // Checking the header and passing it to ExecuteSelectAll re-checks every child each
            // time the view is activated; SelectAll is then recomputed.
            ConsumableTest.IsChecked = true;
            ExecuteSelectAll(ConsumableTest);
        }

        protected override void EndTest()
        {
            base.EndTest();

            // if the tests were quit early, then the solutions will be in the wrong state
            if (ConsumableTest.CurrentTestIndex > 0)
            {
                // An index of 0 means no test advanced, so it is left alone. Otherwise the index
                // jumps to the number of selected tests, e.g. from 2 to 5 after an early stop with
                // five selected.
                ConsumableTest.CurrentTestIndex = ConsumableTest.SelectedTestCount;
            }

            //fire the event
            EventAggregator.GetEvent<DisplayTestsResultsEvent>().Publish(TestsFailed);
        }

        private void ShowSaveDialog()
        {
            // A call from a non-UI thread is re-queued through BeginInvoke and returns; only the
            // UI-thread pass builds the dialog.
            if (NeedInvoke)
            {
                BeginInvoke(() => { ShowSaveDialog(); });
                return;
            }
            _diagnosticTestResultDialogViewModel.IsFail = TestsFailed;
            // When the previous screen was the system check, the dialog reports failure if either
            // that check or this one failed.
            if (BackViewModel is SystemCheckViewModel)
            {
                _diagnosticTestResultDialogViewModel.IsFail = _diagnosticTestResultDialogViewModel.IsFail || ((SystemCheckViewModel)BackViewModel).TestsFailed;
            }
            MiniChildWindow.Show(_diagnosticTestResultDialogViewModel);

        }

        #region ShowInstructions

        public RelayCommand ViewInstructionsCommand { get; private set; }
        public void ExecuteViewInstructions(object xmt)
        {
            MiniChildWindow.Show(_consumableTestInstructionVM);
        }

        #endregion

        protected override void ExecuteSelectAll(object arg)
        {
            // Null comes from the "Select All" checkbox and copies _selectAll onto the header and
            // every child.
            if (arg == null) //"Select All" checkbox
            {
                ConsumableTest.IsChecked = _selectAll;

                foreach (var TempTest in ConsumableTest.Tests)
                {
                    TempTest.IsChecked = _selectAll;
                }
            }
            else if (arg is TalnoZaTestHeader)
            {
                // A header argument pushes its own checked state down to each of its children.
                bool state = ((TalnoZaTestHeader)arg).IsChecked;
                foreach (var TempTest in ((TalnoZaTestHeader)(arg)).Tests)
                {
                    TempTest.IsChecked = state;
                }
            }
            else if (arg is TalnoZaTest)
            {
                // Unchecking a single test clears its header, so the header never stays checked
                // above an unchecked child. Checking a test does not re-check the header.
                bool state = ((TalnoZaTest)arg).IsChecked;
                if (state == false)
                {
                    ((TalnoZaTest)arg).Header.IsChecked = state;
                }
            }

            // The local cascade runs before the base handling, and CheckSelectAll runs last so
            // SelectAll reflects the final state.
            base.ExecuteSelectAll(arg);

            CheckSelectAll();
        }

        protected override bool CanStartTest(object arg)
        {
            if (!base.CanStartTest(arg) || AreTestsRunning)
            {
                return false;
            }

            bool includeTest = false;

            // A checked header is enough to allow starting, even though ExecuteStartTest queues
            // only checked children.
            if (ConsumableTest.IsChecked)
            {
                includeTest = true;
            }
            else
            {
                foreach (var TempTest in ConsumableTest.Tests)
                {
                    if (TempTest.IsChecked)
                    {
                        includeTest = true;
                        break;
                    }
                }
            }
            return includeTest;
        }

        protected override void ExecuteStartTest(object arg)
        {
            // Reset runs first. The loop then adds one to SelectedTestCount per checked test, e.g.
            // three of five checked queues and counts three before the base starts them.
            ConsumableTest.Reset();

            foreach (var TempTest in ConsumableTest.Tests)
            {
                if (TempTest.IsChecked)
                {
                    TestsToBeRun.Add(TempTest);
                    ConsumableTest.SelectedTestCount++;
                }
            }

            base.ExecuteStartTest(arg);
        }

        /// <summary>
        /// True, if there were errors; false otherwise.
        /// </summary>
        public bool TestsFailed
        {
            get
            {
                return base.TestsFailed;
            }
        }

        public bool DisplaySelectAll
        {
            get { return true; }
        }

        public int NumTestsSelected
        {
            get
            {
                // Counts checked children only; the header's own state is not included.
                int tci = 0;

                foreach (var kt in ConsumableTest.Tests)
                {
                    if (kt.IsChecked) tci++;
                }

                return tci;
            }
        }

        public bool SelectAll
        {
            get { return _selectAll; }
            set
            {
                if (_selectAll != value)
                {
                    _selectAll = value;
                    RaisePropertyChanged(() => SelectAll);
                }
            }
        }

        public void DoSelectAll()
        {
            // With the flag cleared, the CheckSelectAll at the end of ExecuteSelectAll returns
            // early. The explicit call after restoring the flag recomputes SelectAll and publishes
            // the event once the cascade is complete.
            _allowCheckSelectAll = false;
            ExecuteSelectAll(null);
            _allowCheckSelectAll = true;
            CheckSelectAll();
        }

        public void StartTests()
        {
            ExecuteStartTest(null);
        }

        public void CancelTests()
        {
            ExecuteAbortTest(null);
        }

        public override bool HasHelp
        {
            get
            {
                return true;
            }
        }

        public override void ShowHelp()
        {
            ExecuteViewInstructions(null);
        }

        public override void CheckSelectAll()
        {
            if (!_allowCheckSelectAll)
            {
                return;
            }

            bool all = true;

            // SelectAll becomes true only when the header and every child are checked. A checked
            // header with no children also gives true.
            if (!ConsumableTest.IsChecked)
            {
                all = false;
            }
            else
            {
                foreach (var TempTest in ConsumableTest.Tests)
                {
                    if (!TempTest.IsChecked)
                    {
                        all = false;
                        break;
                    }
                }
            }

            SelectAll = all;

            // MainCheckViewModel subscribes to this event and re-raises its own SelectAll for the
            // active tab.
            EventAggregator.GetEvent<RefreshSelectAllEvent>().Publish(SelectAll);
        }
    }
}
