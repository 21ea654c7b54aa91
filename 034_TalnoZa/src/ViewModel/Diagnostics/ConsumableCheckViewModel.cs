/*
 * View model for a consumable check laid out as a flat list of tests with no header. It is
 * exported under its own type and as IXFpInitializationCheckView. Tests are checked one by one;
 * starting resets every test and queues the checked ones. Both navigation directions stay disabled
 * while tests run. Select-all is not offered: DisplaySelectAll is false, NumTestsSelected reports
 * 0 and DoSelectAll returns without changes. Instruction dialogs are chosen per test from the
 * test's name.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using TalnoZa.View;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Diagnostics
{
    [Export(typeof(IXFpInitializationCheckView))]
    [Export(typeof(ConsumableCheckViewModel))]
    public class ConsumableCheckViewModel : TalnoZaTestBase, IXFpInitializationCheckView
    {
        [Import]
        private HomeViewModel _homeViewModel;

        [Import]
        private BarcodeInstructionsViewModel _barcodeInstVM;
        [Import]
        private CalibrationInstructionViewModel _calibInstVM;
        [Import]
        private InjectionInstructionViewModel _injectionInstVM;

        private bool _selectAll;
        private bool _isSelectable;

        /// <summary>
        /// The list that CanStartTest and ExecuteStartTest walk. It starts empty and changes only
        /// when ConsumableTests is assigned.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<TalnoZaTest> _consumableTests;

        public ConsumableCheckViewModel()
            : base()
        {
            _consumableTests = new System.Collections.ObjectModel.ObservableCollection<TalnoZaTest>();

            ViewInstructionsCommand = new RelayCommand(ExecuteViewInstructions);
            ViewTitle = "Consumables Check";
            IsSelectable = true;
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public override int CurrentStep
        {
            get { return 2; }
        }

        #region IXFpInitializationCheckView Members

        public int NumTestsSelected
        {
            get { return 0; }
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
            get { return false; }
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

        public void DoSelectAll()
        {
            return;
        }

        public System.Collections.ObjectModel.ObservableCollection<TalnoZaTest> ConsumableTests
        {
            get { return _consumableTests; }
            set
            {
                _consumableTests = value;
                RaisePropertyChanged(() => ConsumableTests);
            }
        }

        #region ShowInstructions

        public RelayCommand ViewInstructionsCommand { get; private set; }
        /// <summary>
        /// The dialog is picked by the prefix of the test's TestName: Barcode, Injection or
        /// Calibration, checked in that order. Any other name, or an argument that is not a
        /// TalnoZaTest, shows nothing.
        /// </summary>
        public void ExecuteViewInstructions(object xmt)
        {
            if (xmt is TalnoZaTest)
            {
                var xt = xmt as TalnoZaTest;
                if (xt.Test.TestName.StartsWith("Barcode"))
                {
                    MiniChildWindow.Show(_barcodeInstVM);
                }
                else if (xt.Test.TestName.StartsWith("Injection"))
                {
                    MiniChildWindow.Show(_injectionInstVM);
                }
                else if (xt.Test.TestName.StartsWith("Calibration"))
                {
                    MiniChildWindow.Show(_calibInstVM);
                }
            }
        }
        
        #endregion

        protected override bool CanStartTest(object arg)
        {
            if (!base.CanStartTest(arg) || AreTestsRunning)
            {
                return false;
            }

            bool includeTest = false;

            // Starting needs base approval, no running tests and at least one checked test; an
            // empty list returns false.
            foreach (var t in _consumableTests)
            {
                if (t.IsChecked)
                {
                    includeTest = true;
                    break;
                }
            }

            return includeTest;
        }

        protected override void ExecuteStartTest(object arg)
        {
            // Every test is reset, unchecked ones included, so earlier results are cleared before
            // the checked tests are queued for the base run.
            foreach (var TempTest in _consumableTests)
            {
                TempTest.Reset();
                if (TempTest.IsChecked)
                {
                    TestsToBeRun.Add(TempTest);
                }
            }

            base.ExecuteStartTest(arg);
        }

        public void StartTests()
        {
            ExecuteStartTest(null);
        }

        public void CancelTests()
        {
            ExecuteAbortTest(null);
        }

        public override bool CanNextWindow(object arg)
        {
            // Next and Previous both stay blocked while tests are running.
            return base.CanNextWindow(arg) && !AreTestsRunning;
        }

        public override bool CanPreviousWindow(object arg)
        {
            return base.CanPreviousWindow(arg) && !AreTestsRunning;
        }

        public override void ExecuteNextWindow(object arg)
        {
            // The next view is marked not ready and handed the current Assay and the home view
            // model before it becomes the current view.
            NextViewModel.IsReady = false;
            NextViewModel.SetAssay(Assay, _homeViewModel);
            SetCurrentView(NextViewModel, false);
        }

        #endregion
    }
}
