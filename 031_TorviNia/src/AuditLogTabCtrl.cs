/*
 * Lets a user run the maintenance tests and add audit log entries. Fill loads the tests from the
 * test service, and its list order is what maps checked rows back to tests, so Fill must run
 * before Run. Init fills the entry types and must run before an entry is added. _AbortVisible
 * records whether this tab started tests that have not been aborted, and Cleanup aborts running
 * tests only when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// "Maintenance": runs the maintenance tests (test type MAINTENANCE) through the test service, with Abort, and writes
    /// entries to the instrument's audit log; the entries written here are listed.
    /// </summary>
    public partial class AuditLogTabCtrl : UserControl
    {
        /// <summary>
        /// Index i holds the test shown in row i of listTests; Fill rebuilds both together.
        /// </summary>
        private List<ITestInterface> _tests = new List<ITestInterface>();

        public bool _AbortVisible;

        public AuditLogTabCtrl()
        {
            InitializeComponent();
            buttonAbort.Visible = false;
        }

        public void Init()
        {
            comboEntryType.Items.Clear();
            foreach (AuditLogEntryType type in Enum.GetValues(typeof(AuditLogEntryType)))
                comboEntryType.Items.Add(type);
            comboEntryType.SelectedItem = AuditLogEntryType.Information;
        }

        public void Fill()
        {
            _tests = Program.mf.TestServiceProvider.GetAvailableTests(Program.mf.GetController(), false, "MAINTENANCE");
            listTests.Items.Clear();
            foreach (ITestInterface test in _tests)
                listTests.Items.Add(test.TestName);
            // Keeps Abort shown only if tests are still running and this tab had shown it.
            // Otherwise the flag is cleared as well.
            ShowAbort(Program.mf.TestServiceProvider.RunningTests && _AbortVisible);
        }

        public void EnableTab(bool Enable)
        {
            foreach (Control c in new Control[] { listTests, buttonRun, comboEntryType, textDetails, buttonAddEntry })
                Program.SetEnabled(c, Enable);
        }

        public void Cleanup()
        {
            if (_AbortVisible && Program.mf.TestServiceProvider.RunningTests)
                Program.mf.TestServiceProvider.AbortMultipleTest();
        }

        public void HideAbort(bool Hide)
        {
            // Changes visibility only. _AbortVisible is left as it is, so Fill and Cleanup still
            // treat running tests as started here.
            Program.SetVisible(buttonAbort, !Hide);
        }

        private void ShowAbort(bool show)
        {
            _AbortVisible = show;
            Program.SetVisible(buttonAbort, show);
        }

        private void AddEntry(AuditLogEntryType type, string details)
        {
            Program.mf.GetController().ControllerCommunication.AddEntryToAuditLog(type, details);
            // Only entries added through this tab are listed; existing log entries are not read
            // back.
            listLog.Items.Add(DateTime.Now + "  " + type + "  " + details);
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            // Checked row numbers index _tests directly, relying on Fill having added the rows in
            // list order.
            List<ITestInterface> tests = listTests.CheckedIndices.Cast<int>().Select(i => _tests[i]).ToList();
            // Does nothing when no row is checked or tests are already running. The audit entry is
            // written before the tests start.
            if (tests.Count == 0 || Program.mf.TestServiceProvider.RunningTests)
                return;
            AddEntry(AuditLogEntryType.ClientAction, "Maintenance: " + string.Join(", ", tests.Select(t => t.TestName)));
            Program.mf.TestServiceProvider.StartMultipleTest(Program.mf.GetController(), tests);
            ShowAbort(true);
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // The abort entry is logged and the button hidden even when no tests were running.
            if (Program.mf.TestServiceProvider.RunningTests)
                Program.mf.TestServiceProvider.AbortMultipleTest();
            AddEntry(AuditLogEntryType.ClientAction, "Maintenance aborted");
            ShowAbort(false);
        }

        private void buttonAddEntry_Click(object sender, EventArgs e)
        {
            // Empty details are ignored, and the text box is cleared only after the entry is
            // written.
            if (textDetails.Text.Length == 0)
                return;
            AddEntry((AuditLogEntryType)comboEntryType.SelectedItem, textDetails.Text);
            textDetails.Text = "";
        }
    }
}
