using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// "Tests": the diagnostic tests the controller can run, in run order; the ticked ones run the given number of loops
    /// through the test service, Abort stops them; each test's result is added to the status text. The choice is kept
    /// while the user is on other tabs. A running test's prompts (its own, and the controller's, which MainWindow leaves
    /// to the test tabs while tests run) are shown here for this tab's and the Maintenance tab's tests.
    /// </summary>
    public partial class TestTabCtrl : UserControl
    {
        private List<ITestInterface> _tests = new List<ITestInterface>();
        private List<string> _selected = new List<string>();
        private int _loops = 1;
        private string _status = "";

        public TestTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            Program.mf.TestServiceProvider.InitializeTests(Program.mf.GetController());
            Program.mf.EventAggregator.GetEvent<TestStatusChangedEventBackground>().Subscribe(OnTestStatusChange, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<TestNeedUserActionEvent>().Subscribe(OnTestNeedUserAction, ThreadOption.BackgroundThread);
            Program.mf.EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequested, ThreadOption.BackgroundThread);
        }

        public void Fill()
        {
            _tests = Program.mf.TestServiceProvider.GetAvailableTests(Program.mf.GetController(), false);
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

        private void OnTestStatusChange(TestStatusChange change)
        {
            ITestInterface test = Program.mf.AppAndInstrumentLocator.GetTest(change.Id);
            if (change.Status == TestStatusChangeEventType.TestListStarted)
                _status = "Running " + change.Value + " test(s)";
            else if (change.Status == TestStatusChangeEventType.TestStatusCompleted || change.Status == TestStatusChangeEventType.TestStatusAborted
                || change.Status == TestStatusChangeEventType.TestStatusStopped)
                _status += ", " + test.TestName + " " + test.CurrentTestResult;
            else
                return;
            Program.SetText(labelStatus, _status);
        }

        /// <summary>The test's message with its buttons; the button pressed answers the test.</summary>
        private void OnTestNeedUserAction(TestNeedUserAction action)
        {
            ITestInterface test = Program.mf.AppAndInstrumentLocator.GetTest(action.Id);
            // The answer types other than Information, and the answers, are named as the message box's buttons and results.
            MessageBoxButtons buttons = action.Type == TestAnswerType.Information ? MessageBoxButtons.OK
                : (MessageBoxButtons)Enum.Parse(typeof(MessageBoxButtons), action.Type.ToString(), true);
            DialogResult answer = Program.ShowOnUiThread(() => MessageBox.Show(action.Message, test.TestName, buttons));
            test.ContinueTest((TestAnswer)Enum.Parse(typeof(TestAnswer), answer.ToString(), true));
        }

        /// <summary>The controller's prompt to a running test (load a plate, ...): OK goes on, Cancel ends the action.</summary>
        private void OnClientAttentionRequested(ClientAttentionRequestedEventArgs e)
        {
            if (!e.IsTestMessage || e.MessageText.Trim().Length == 0)
                return;
            DialogResult answer = Program.ShowOnUiThread(() => MessageBox.Show(e.MessageText.Trim(), "Tests",
                e.ShowCancel ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK));
            Program.mf.GetController().ContinueAction(answer == DialogResult.Cancel);
        }

        private void textLoops_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textLoops, false);
        }
    }
}
