/*
 * Builds a form that fills its checklist from the test service's tests for one mode and starts the
 * ticked ones as a single multi-test run on the main form's controller. The service is shared
 * through Program.mf, so its RunningTests flag keeps this form from starting a second run while
 * one is going.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// Runs the diagnostic tests of one type (e.g. "EO", "LED") through the test service: the tests the controller
    /// can run are listed, the ticked ones run the given number of loops, Abort stops the run.
    /// </summary>
    public partial class RunTests : Form
    {
        /// <summary>
        /// Kept in the order the names were added to listTests, so a checked index in the list is
        /// also the index of its test here.
        /// </summary>
        private readonly List<ITestInterface> _tests;

        public RunTests(string mode)
        {
            InitializeComponent();
            Text = "Run " + mode + " Tests";
            textLoops.Text = "1";
            _tests = Program.mf.TestServiceProvider.GetAvailableTests(Program.mf.GetController(), false, mode);
            foreach (ITestInterface test in _tests)
                listTests.Items.Add(test.TestName);
            // An empty status means at least one test was found.
            labelStatus.Text = _tests.Count == 0 ? "No " + mode + " test for this instrument." : "";
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            List<ITestInterface> selected = listTests.CheckedIndices.Cast<int>().Select(i => _tests[i]).ToList();
            if (selected.Count == 0 || Program.mf.TestServiceProvider.RunningTests)
                return;
            // Counts below one become one: a loop text of 0 gives Max(1, 0) = 1 loop.
            int loops = (int)Math.Max(1, Program.GetLongFromTextBox(textLoops));
            Program.mf.TestServiceProvider.StartMultipleTest(Program.mf.GetController(), selected, loops);
            labelStatus.Text = "Running " + selected.Count + " test(s)";
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            if (Program.mf.TestServiceProvider.RunningTests)
                Program.mf.TestServiceProvider.AbortMultipleTest();
            labelStatus.Text = "Aborted";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textLoops_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textLoops, false);
        }
    }
}
