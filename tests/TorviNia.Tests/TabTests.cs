/*
 * Tests of the main window's tabs on the simulated XFe96 controller. Each test opens a tab through
 * Shown, drives its controls on the UI thread with app.Ui and App.Get, and then checks either the
 * text the tab shows or the value the controller now holds. All the tests share the app instance
 * held by this partial class, so settings such as Prompt, Answer and FileName carry over from one
 * test to the next. That is why each test puts them back in a finally block.
 */
using System.Linq;
using System.Windows.Forms;
using XFE.Client.Domain;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The tabs MainWindow fills when they are shown and saves when they are left, on the XFe96 simulator.</summary>
    public partial class MainWindowTests
    {
        /// <summary>
        /// Selects the page before fetching the control, so the tab has filled itself before the
        /// test reads it. The page and control names must match the window's own control names.
        /// </summary>
        private T Shown<T>(string page, string tab)
        {
            app.SelectTab(page);
            return app.Control<T>(tab);
        }

        /// <summary>
        /// Reads the child control named box inside tab through app.Ui, so the control is only
        /// touched on its UI thread.
        /// </summary>
        private string Text(object tab, string box)
        {
            return app.Ui(() => App.Get<Control>(tab, box).Text);
        }

        [Fact]
        public void The_information_tabs_show_the_instrument_its_voltages_firmware_tests_and_usage()
        {
            var info = Shown<GeneralInfoTabCtrl>("GeneralInfoTab", "generalInfoTabCtrl");
            Assert.Contains("Controller: ControllerXFe_96Sim (simulation)", Text(info, "textInfo"));
            var voltages = Shown<VoltageTabCtrl>("VoltageTab", "voltageTabCtrl");
            // The voltage grid must show at least two rows, not merely one.
            Assert.True(app.Ui(() => App.Get<DataGridView>(voltages, "gridVoltages").Rows.Count) > 1);
            var loader = Shown<LoaderTabCtrl>("LoaderTab", "loaderTabCtrl");
            Assert.Contains("EO board 1: ", Text(loader, "textFirmware"));
            var usage = Shown<PlateCartridgeUsageCtrl>("PlateCartridgeUsageTab", "plateCartridgeUsageCtrl1");
            Assert.Contains("Cartridge lots seen:", Text(usage, "textUsage"));

            // The tests the provider has for the instrument; the ticked ones are kept while the user is on other tabs.
            var tests = Shown<TestTabCtrl>("TestTab", "testTabCtrl1");
            CheckedListBox list = App.Get<CheckedListBox>(tests, "listTests");
            // The list must hold exactly as many entries as the provider returns for this
            // controller when called with false.
            Assert.Equal(app.Window.TestServiceProvider.GetAvailableTests(app.Controller, false).Count, app.Ui(() => list.Items.Count));
            app.Ui(() => list.SetItemChecked(0, true));
            // Leaving the tab runs its save and returning runs its fill, so the check below proves
            // the tick survives both.
            app.SelectTab("GeneralInfoTab");
            app.SelectTab("TestTab");
            Assert.True(app.Ui(() => list.GetItemChecked(0)));
            var maintenance = Shown<AuditLogTabCtrl>("AuditLogTab", "auditLogTabCtrl");
            // The audit log tab has its own list named listTests, filled with maintenance items
            // rather than provider tests.
            Assert.Contains("Probe Cleaner", app.Ui(() => App.Get<CheckedListBox>(maintenance, "listTests").Items.Cast<string>().ToArray()));
            app.Ui(() => App.Get<TextBox>(maintenance, "textDetails").Text = "filter changed");
            // Click is given the handler's name, not the button's.
            app.Click(maintenance, "buttonAddEntry_Click");
            // The new entry is expected at index 0, so the log lists its newest entry first.
            Assert.Contains("filter changed", app.Ui(() => App.Get<ListBox>(maintenance, "listLog").Items[0].ToString()));
        }

        [Fact]
        public void A_load_cancelled_at_the_not_newer_question_turns_monitoring_back_on()
        {
            // An EO board file of the revision the simulated board has (0.71): the controller asks whether to load it.
            string file = XfeTests.S19File.Write(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "101567-251_H0_S71.s19"));
            var loader = Shown<LoaderTabCtrl>("LoaderTab", "loaderTabCtrl");
            // With Prompt set to Cancel, the controller's question about the not-newer file is
            // answered Cancel.
            app.Prompt = "Cancel";
            try
            {
                app.FileName = file;
                app.Click(loader, "buttonBrowse_Click");
                app.Click(loader, "buttonLoad_Click");
                Assert.True(App.WaitFor(() => Text(loader, "labelProgress") == "EOBoard1: FwLoadCancelled 1"));
                // After the cancel, the monitoring-off indicator must be hidden again within 5000
                // ms.
                Assert.True(App.WaitFor(() => !app.Ui(() => app.Control<TextBox>("textMonitoringOFF").Visible), 5000));
            }
            finally
            {
                // Restores the default answer so that later tests sharing app are not cancelled.
                app.Prompt = "OK";
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void The_tests_tab_runs_a_test_shows_its_prompts_and_its_result()
        {
            var tests = Shown<TestTabCtrl>("TestTab", "testTabCtrl1");
            CheckedListBox list = App.Get<CheckedListBox>(tests, "listTests");
            // If the named test is absent, IndexOf returns -1 and SetItemChecked throws.
            app.Ui(() => list.SetItemChecked(list.Items.IndexOf("Motor Stall Test"), true));
            // A concurrent dictionary is used because the answers may be recorded from a thread
            // other than the test's own.
            var prompts = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();
            // The test's own questions (Yes goes on) and the controller's prompts to it (OK goes on).
            app.Answer = (caption, text) => prompts[text] = text.StartsWith("Block door") || text.StartsWith("Stop blocking") ? "Yes" : "OK";
            try
            {
                app.Click(tests, "buttonRun_Click");
                // No stall on the simulator: the test fails by its own rule.
                Assert.True(App.WaitFor(() => Text(tests, "labelStatus").EndsWith("Motor Stall Test Failed"), 120000), Text(tests, "labelStatus"));
            }
            finally
            {
                app.Answer = (caption, text) => "OK";
                // Unticks the test so that later tests see nothing selected on this tab.
                app.Ui(() => list.SetItemChecked(list.Items.IndexOf("Motor Stall Test"), false));
            }
            Assert.Contains("Block door. Press OK to Continue.", prompts.Keys);
            Assert.Contains("Stop blocking door. Press OK to Continue.", prompts.Keys);
            // Waits for the provider to report that no tests are running, so the next test does
            // not start while this one is still winding down.
            Assert.True(App.WaitFor(() => !app.Window.TestServiceProvider.RunningTests, 10000));
        }

        [Fact]
        public void The_motor_temperature_injection_barcode_and_gain_tabs_reach_the_controller()
        {
            var motor = Shown<MotorTabCtrl>("MotorPositionsTab", "motorTabCtrl");
            app.Ui(() => App.Get<ComboBox>(motor, "comboXPositions").SelectedItem = MotorPosition.Barcode);
            app.Click(motor, "buttonMoveX_Click");
            // Allows 30 s for the controller to reach the position, then 10 s for the tab's text
            // to follow.
            Assert.True(App.WaitFor(() => app.Controller.ControllerMotor.XMotorPosition == MotorPosition.Barcode, 30000));
            Assert.True(App.WaitFor(() => Text(motor, "textXPosition").StartsWith("Barcode"), 10000));

            var temperature = Shown<TemperatureTabCtrl>("TemperatureTab", "temperatureTabCtrl");
            app.Ui(() => App.Get<TextBox>(temperature, "textSetPoint").Text = "33.5");
            app.Click(temperature, "buttonSet_Click");
            // Checked without waiting, so the Set handler must write the setpoint before it
            // returns.
            Assert.Equal(33.5, app.Controller.ControllerTemperature.TrayHeaterSetTemperature);

            var injection = Shown<InjectionTabCtrl>("InjectionTab", "injectionTabCtrl");
            app.Ui(() => App.Get<TextBox>(injection, "textTargetPressure").Text = "12.5");
            app.Click(injection, "buttonSetTarget_Click");
            Assert.Equal(12.5, app.Controller.ControllerInjection.InjectionPressure);

            var barcode = Shown<BarcodeTabCtrl>("BarcodeTab", "barcodeTabCtrl");
            app.Ui(() => App.Get<TextBox>(barcode, "textPlate").Text = "P1234");
            // Apply is handled by the window itself, not by the barcode tab.
            app.Click(app.Window, "buttonApply_Click");
            Assert.Equal("P1234", app.Controller.ControllerBarcode.CurrentPlateBarcode);

            var gain = Shown<PHGainTestTabCtrl>("PHGainTab", "phGainTestTabCtrl");
            DataGridView gains = App.Get<DataGridView>(gain, "gridGains");
            int now = app.Ui(() => int.Parse(gains.Rows[0].Cells[1].Value.ToString()));
            // Picks a gain that differs from the current one: 8 becomes 16, and any other value
            // becomes 8, so the write is always a visible change.
            int other = now == 8 ? 16 : 8;
            app.Ui(() => gains.Rows[0].Cells[1].Value = other.ToString());
            // Leaving the tab is what saves the edited grid to the controller.
            app.SelectTab("GeneralInfoTab");
            var eo = app.Controller.ControllerEO;
            // MapBoard and MapChannelOnBoard turn the analyte name and channel index into the
            // board and channel the gain is read from.
            Assert.Equal(other, eo.GetReferenceGain(eo.MapBoard("pH"), eo.MapChannelOnBoard("pH", 0)));
        }
    }
}
