using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// "Tests": the diagnostic tests the controller can run, in run order; the ticked ones run the given number of loops
    /// through the test service, Abort stops them. The choice is kept while the user is on other tabs.
    /// </summary>
    public partial class TestTabCtrl : UserControl
    {
        private List<ITestInterface> _tests = new List<ITestInterface>();
        private List<string> _selected = new List<string>();
        private int _loops = 1;

        public TestTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            Program.mf.TestServiceProvider.InitializeTests(Program.mf.GetController());
        }

        public void Fill()
        {
            _tests = Program.mf.TestServiceProvider.GetAvailableTests(Program.mf.GetController());
            listTests.Items.Clear();
            foreach (ITestInterface test in _tests)
                listTests.Items.Add(test.TestName, _selected.Contains(test.TestName));
            textLoops.Text = _loops.ToString();
            labelStatus.Text = Program.mf.TestServiceProvider.RunningTests ? "Tests running" : _tests.Count + " test(s)";
        }

        /// <summary>Keeps the ticked tests and the loop count for the next Fill.</summary>
        public void SaveInfo()
        {
            _selected = listTests.CheckedItems.Cast<string>().ToList();
            _loops = (int)Math.Max(1, Program.GetLongFromTextBox(textLoops));
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(listTests, Enable);
            Program.SetEnabled(textLoops, Enable);
            Program.SetEnabled(buttonRun, Enable);
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            SaveInfo();
            List<ITestInterface> tests = _tests.Where(t => _selected.Contains(t.TestName)).ToList();
            if (tests.Count == 0 || Program.mf.TestServiceProvider.RunningTests)
                return;
            Program.mf.TestServiceProvider.StartMultipleTest(Program.mf.GetController(), tests, _loops);
            labelStatus.Text = "Running " + tests.Count + " test(s)";
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            if (Program.mf.TestServiceProvider.RunningTests)
                Program.mf.TestServiceProvider.AbortMultipleTest();
            labelStatus.Text = "Aborted";
        }

        private void textLoops_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textLoops, false);
        }
    }
}
