/*
 * Runs a single probe-cleaning test, picked from the MEF-imported tests, and lets the user dismiss
 * the page afterwards. When MEF sets LazyTests, the exported tests are walked in ID order and one
 * whose ID starts with "MaintainanceTest" becomes the page's test. That test is registered in
 * TestsOnThisView so the base class's event handlers update it. Starting puts only that test in
 * TestsToBeRun, marks it current and running, then hands the run to the base class. Dismiss clears
 * those flags and collapses the page.
 */
using System;
using System.Windows;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces;

namespace TalnoZa.ViewModel.Diagnostics
{
    /// <summary>
    /// Cleaning probes
    /// </summary>
    [Export(typeof(ProbesCleaningViewModel))]
    public class ProbesCleaningViewModel : TalnoZaTestBase
    {
        #region private member

        private TalnoZaTest _probeCleaningTest;

        private Visibility _visibility = Visibility.Collapsed;

        #endregion

        #region constructor
        public ProbesCleaningViewModel()
        {
            // Dismiss reuses CanStartTest as its guard, so both commands are enabled or disabled
            // by the same connection and running checks.
            DismissCommand = new RelayCommand(ExecuteDismiss, CanStartTest);
            TestsToBeRun = new List<TalnoZaTest>();
        }

        #endregion

        public TalnoZaTest ProbeCleaningTest { get { return _probeCleaningTest; } }

        [ImportMany]
        public IEnumerable<Lazy<ITestInterface, IExportOrderMap>> LazyTests
        {
            set
            {
                // Tests are walked in ascending ID order and each match overwrites the field, so
                // when several IDs share the prefix the last one in that order is kept.
                foreach (var test in value.OrderBy(s => s.Metadata.ID))
                {
                    if (test.Metadata.ID.StartsWith("MaintainanceTest"))
                    {
                        _probeCleaningTest = new TalnoZaTest(new TalnoZaTestHeader { TestName = test.Value.TestName }) { Test = test.Value };
                    }
                }
                // Registering the test here lets the base handlers find it by Id when status and
                // progress events arrive.
                TestsOnThisView.Add(_probeCleaningTest);
            }
        }

        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                if (_visibility == value)
                    return;

                _visibility = value;
                RaisePropertyChanged(() => Visibility);
            }
        }


        /// <summary>
        /// Next View Model when clicking on Next
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        public RelayCommand DismissCommand { get; private set; }

        private void ExecuteDismiss(object arg)
        {
            _probeCleaningTest.IsCurrent = false;
            AreTestsRunning = false;
            Visibility = Visibility.Collapsed;
        }

        protected override void ExecuteStartTest(object arg)
        {
            // A fresh list holds exactly the cleaning test for this run; the base EndTest swaps in
            // an empty list once the run finishes.
            TestsToBeRun = new List<TalnoZaTest>();
            TestsToBeRun.Add(_probeCleaningTest);
            _probeCleaningTest.IsCurrent = true;
            // The setter calls UpdateCommands, so Start, Dismiss and Abort are re-queried before
            // the base starts the run.
            AreTestsRunning = true;
            base.ExecuteStartTest(arg);
        }

        protected override bool CanStartTest(object arg)
        {
            // Adds a running check to the base connection check, so Start stays disabled while a
            // run is in progress.
            return (!AreTestsRunning && base.CanStartTest(arg));
        }

        public override void UpdateCommands()
        {
            // Dismiss is refreshed here too because its guard reads the same AreTestsRunning flag
            // as Start.
            DismissCommand.OnCanExecuteChanged();
            base.UpdateCommands();
        }

    }
}
