/*
 * Tests the "LED & Data Capture" tab by driving the running program as a user would: each step
 * sets a box, check box or combo box on the UI thread, then runs the handler that a click or
 * leaving the box would run. Each result is read back from the simulated EO board through Board.
 * One program is shared by all tests of the class through the OnSimulator fixture, so the selected
 * analyte, the LED values and the tab's settings carry over from test to test. A file dialog is
 * answered with app.FileName, which Click clears, so the name is set again before every click that
 * opens one.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The "LED & Data Capture" tab on the XFe96 simulator.</summary>
    public class LedTabTests : IClassFixture<OnSimulator>
    {
        private readonly App app;
        private readonly LEDTabCtrl tab;
        /// <summary>
        /// xUnit builds the class again for each test, so each test writes its files into a folder
        /// of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "torvinia-led-" + Guid.NewGuid().ToString("N"));

        public LedTabTests(OnSimulator program)
        {
            app = program.App;
            app.SelectTab("LEDTab");
            tab = app.Control<LEDTabCtrl>("ledTabCtrl");
            Directory.CreateDirectory(dir);
        }

        private T Get<T>(string name)
        {
            return App.Get<T>(tab, name);
        }

        /// <summary>
        /// Setting Text from code does not raise Leave, so the handler is run explicitly; that is
        /// the step the asserts depend on to reach the board.
        /// </summary>
        private void Set(string box, string text, string handler)
        {
            app.Ui(() => Get<TextBox>(box).Text = text);
            app.Click(tab, handler);
        }

        /// <summary>
        /// Row and column are counted per analyte from 0, so textB3 is row 1, column 2; Board maps
        /// them to the board's own positions.
        /// </summary>
        private bool LedOn(string analyte, int row, int column)
        {
            return Board.LedOn(app, analyte, row, column);
        }

        private long LedValue(string analyte, int row, int column)
        {
            return Board.LedValue(app, analyte, row, column);
        }

        [Fact]
        public void The_chosen_analyte_gets_its_leds_values_offsets_gains_and_simulation_aids()
        {
            // Setting Checked from code does not run the _Click handler that switches the analyte,
            // so it is called after the change.
            app.Ui(() => Get<RadioButton>("PHAnalyte").Checked = true);
            app.Click(tab, "PHAnalyte_Click");

            app.Ui(() => Get<CheckBox>("checkLEDA1").Checked = true);
            app.Click(tab, "checkLEDA1_Click");
            Assert.True(LedOn("pH", 0, 0));
            Assert.False(LedOn("O2", 0, 0));
            // Row B is row index 1, and the assertion expects all of its 12 columns lit.
            app.Click(tab, "buttonLEDRowB_Click");
            Assert.True(Enumerable.Range(0, 12).All(c => LedOn("pH", 1, c)));
            app.Click(tab, "buttonAllLEDOff_Click");
            Assert.False(LedOn("pH", 0, 0) || LedOn("pH", 1, 5));

            Set("textA2", "1234", "textA2_Leave");
            Assert.Equal(1234, LedValue("pH", 0, 1));
            // (The simulated board keeps no offsets: the offset boxes are checked on the XFe8.)
            var EO = app.Controller.ControllerEO;
            // Changing SelectedIndex raises the combo box's own change event, so no handler call
            // is needed; the assertion takes index 5 to be reference gain 16 on pH channel 0.
            app.Ui(() => Get<ComboBox>("comboBoxGain1").SelectedIndex = 5);
            Assert.Equal(16, EO.GetReferenceGain(EO.MapBoard("pH"), EO.MapChannelOnBoard("pH", 0)));

            Set("textArtificialGain", "1.5", "textArtificialGain_Leave");
            Assert.Equal(1.5, EO.ArtificialGain);
            Set("textDriftSimulator", "-3", "textDriftSimulator_Leave");
            Assert.Equal(-3, EO.SimulationDriftIncrement);
        }

        [Fact]
        public void Led_values_saved_to_a_file_load_back()
        {
            string file = Path.Combine(dir, "leds.csv");
            Set("textB3", "2500", "textB3_Leave");
            // The answerer types this name into the save dialog; Click then sets FileName back to
            // null.
            app.FileName = file;
            app.Click(tab, "buttonSaveLED_Click");
            Assert.StartsWith("LED Values", File.ReadAllLines(file)[0]);

            Set("textB3", "100", "textB3_Leave");
            app.FileName = file;
            app.Click(tab, "buttonLoadLED_Click");
            // The analyte the values were saved under depends on which radio button an earlier
            // test left checked.
            Assert.Equal(2500, LedValue(app.Ui(() => Get<RadioButton>("PHAnalyte").Checked) ? "pH" : "O2", 1, 2));
        }

        [Fact]
        public void A_file_that_holds_no_led_values_is_refused_and_monitoring_goes_on()
        {
            string file = Path.Combine(dir, "other.csv");
            File.WriteAllText(file, "something else\n");
            app.FileName = file;
            app.Click(tab, "buttonLoadLED_Click");
            // An enabled status timer shows that monitoring was resumed after the load was
            // refused.
            Assert.True(App.Get<System.Timers.Timer>(app.Window, "statusTimer").Enabled);
        }

        [Fact]
        public void A_row_of_too_few_values_stops_the_load_and_the_rows_before_it_are_shown()
        {
            // The file names the tab's current analyte, so the loaded row lands where LedValue
            // reads.
            string analyte = App.Get<string>(tab, "_CurrentAnalyteName");
            string row = string.Join(",", Enumerable.Repeat("1717", app.Controller.ControllerEO.NumColumnsPerAnalyte));
            string file = Path.Combine(dir, "short.csv");
            // The file has a header, the analyte and one full row of 1717s, then a row of only
            // three values; the full row before it should still be applied and shown.
            File.WriteAllText(file, "LED Values\n\n" + analyte + "\n\n" + row + "\n1,2,3\n\n");
            app.FileName = file;
            app.Click(tab, "buttonLoadLED_Click");
            Assert.Equal(1717, LedValue(analyte, 0, 0));
            Assert.Equal("1717", app.Ui(() => Get<TextBox>("textA1").Text));
            Assert.True(App.Get<System.Timers.Timer>(app.Window, "statusTimer").Enabled);
        }

        [Fact]
        public void A_row_that_ends_in_a_comma_is_refused_and_monitoring_goes_on()
        {
            string analyte = App.Get<string>(tab, "_CurrentAnalyteName");
            long before = LedValue(analyte, 0, 0);
            // Each value is one more than the current one, so a row that was wrongly applied would
            // change what is read back.
            string row = string.Join(",", Enumerable.Repeat(before + 1, app.Controller.ControllerEO.NumColumnsPerAnalyte));
            string file = Path.Combine(dir, "comma.csv");
            File.WriteAllText(file, "LED Values\n\n" + analyte + "\n\n" + row + ",\n\n");
            app.FileName = file;
            app.Click(tab, "buttonLoadLED_Click");
            Assert.Equal(before, LedValue(analyte, 0, 0));
            Assert.True(App.Get<System.Timers.Timer>(app.Window, "statusTimer").Enabled);
        }

        [Fact]
        public void Channels_are_read_once_and_continuously_into_a_file()
        {
            app.Click(tab, "buttonReadData_Click");
            long low;
            Assert.True(long.TryParse(app.Ui(() => Get<TextBox>("textLowData1").Text), out low));

            string file = Path.Combine(dir, "channels.csv");
            app.Ui(() =>
            {
                Get<CheckBox>("checkContinuousRead").Checked = true;
                Get<CheckBox>("checkSaveDataToFile").Checked = true;
                Get<TextBox>("textReadInterval").Text = "500";
            });
            app.FileName = file;
            app.Click(tab, "buttonReadData_Click");
            // At a 500 ms interval, 2.5 s gives room for several reads; the file must then hold at
            // least seven lines including its header.
            System.Threading.Thread.Sleep(2500);
            app.Click(tab, "buttonStopDataRead_Click");
            // Unchecked so that later tests read the channels only once.
            app.Ui(() => Get<CheckBox>("checkContinuousRead").Checked = false);
            string[] lines = File.ReadAllLines(file);
            Assert.StartsWith("Channel Monitoring,", lines[0]);
            Assert.True(lines.Length >= 7, string.Join("\n", lines));
        }

        [Fact]
        public void The_EO_tests_dialog_runs_the_providers_EO_tests_and_Abort_stops_them()
        {
            // The provider's EO tests are the list the dialog is expected to show, in the same
            // order.
            var provider = app.Window.TestServiceProvider;
            var eo = provider.GetAvailableTests(app.Controller, false, "EO");
            string[] listed = null;
            bool ran = false;
            // Run, and Abort once the test has begun (BeginTest clears an earlier abort).
            app.Edit(tab, "buttonRunTests_Click", f =>
            {
                CheckedListBox list = App.Get<CheckedListBox>(f, "listTests");
                listed = list.Items.Cast<string>().ToArray();
                list.SetItemChecked(0, true);
                App.Get<Button>(f, "buttonRun").PerformClick();
                ran = provider.RunningTests;
                // This runs on the dialog's thread, so messages are pumped for about 3 s rather
                // than the thread blocked; in that time the checked test begins before Abort is
                // pressed.
                for (int i = 0; i < 30; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                App.Get<Button>(f, "buttonAbort").PerformClick();
            }, "buttonClose");
            Assert.NotEmpty(eo);
            Assert.Equal(eo.Select(t => t.TestName), listed);
            Assert.True(ran);
            Assert.True(App.WaitFor(() => !provider.RunningTests, 60000));
            // Only the first item was checked, so eo[0] is the test that should end as Aborted.
            Assert.Equal(TestResult.Aborted, eo[0].CurrentTestResult);
        }
    }

    /// <summary>What the simulated EO board holds (the program's types stay out of the test classes' signatures, which
    /// the test discovery reads before out/ is reachable).</summary>
    internal static class Board
    {
        /// <summary>
        /// The analyte's board is chosen with MapBoard, and its row and column are turned into
        /// board coordinates with MapAnalyteOnBoard.
        /// </summary>
        public static bool LedOn(App app, string analyte, int row, int column)
        {
            IControllerEO eo = app.Controller.ControllerEO;
            var p = eo.MapAnalyteOnBoard(analyte, row, column);
            return eo.GetLEDStatus(eo.MapBoard(analyte), p.Row, p.Column);
        }

        public static long LedValue(App app, string analyte, int row, int column)
        {
            IControllerEO eo = app.Controller.ControllerEO;
            var p = eo.MapAnalyteOnBoard(analyte, row, column);
            return eo.GetLEDValue(eo.MapBoard(analyte), p.Row, p.Column);
        }
    }
}
