/*
 * Runs the Measure tab on the shared simulator, building protocols through the same dialogs a user
 * would and answering them with App.Dialog. CalibrationAndShortMeasurement loads a cartridge if
 * none is present, then builds a protocol of an optional calibration and one short measurement.
 * Tests run it to its end and check saved, imported and viewed results, or abort it part way. The
 * constructor also sets the message-box answers every test here relies on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The Measure tab on the XFe96 simulator: the protocol edited, run, saved, imported and viewed.</summary>
    public partial class MeasureTabTests : IClassFixture<OnSimulator>
    {
        private readonly App app;
        private readonly MeasureTabCtrl tab;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "torvinia-measure-" + Guid.NewGuid().ToString("N"));

        public MeasureTabTests(OnSimulator program)
        {
            app = program.App;
            app.SelectTab("MeasureTab");
            tab = app.Control<MeasureTabCtrl>("measureTabCtrl");
            Directory.CreateDirectory(dir);
            // Background wells are not needed for these runs.
            app.Answer = (caption, text) => text.Contains("background wells") || text.Contains("cartridge currently installed") ? "Yes" : "OK";
        }

        private T Get<T>(string name)
        {
            return App.Get<T>(tab, name);
        }

        private string[] Rows()
        {
            // Items are read on the UI thread and turned into the text the list box shows.
            return app.Ui(() => Get<ListBox>("listBoxCommands").Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }

        /// <summary>Inserts an instruction (0 calibrate, 1 measurement) before End, as the user does.</summary>
        private void Insert(int type, string name)
        {
            // Another row first, so that the selection of End is seen even when End was selected before.
            app.Ui(() => Get<ListBox>("listBoxCommands").SelectedIndex = 0);
            // Selecting the last row, End, makes the new instruction go before it.
            app.Ui(() => Get<ListBox>("listBoxCommands").SelectedIndex = Get<ListBox>("listBoxCommands").Items.Count - 1);
            app.Dialog = form =>
            {
                App.Get<ComboBox>(form, "comboType").SelectedIndex = type;
                App.Get<TextBox>(form, "textName").Text = name;
                App.Get<Button>(form, "buttonOK").PerformClick();
            };
            app.Click(tab, "buttonAdd_Click");
            // Cleared so later dialogs are not filled by this handler.
            app.Dialog = null;
        }

        /// <summary>
        /// A calibration and one measurement of two 3-second cycles, on a loaded cartridge (the prompts answered OK,
        /// the cartridge in place used).
        /// </summary>
        private void CalibrationAndShortMeasurement(int cycles = 2, bool calibrate = true)
        {
            // The cartridge is loaded only when missing, since the shared program may already hold
            // one.
            if (!app.Controller.CartridgeDetected)
            {
                app.Controller.DoLoadCartridge(false, false);
                Assert.True(App.WaitFor(() => app.Controller.CartridgeDetected, 60000));
                // The load's end reaches the tabs a moment later; a run starts once the instrument is idle.
                Assert.True(App.WaitFor(() => !app.Controller.ControllerMonitoring.Busy, 60000));
                System.Threading.Thread.Sleep(2000);
            }
            app.Click(tab, "buttonClearP_Click");
            if (calibrate)
                Insert(0, "");
            Insert(1, "Basal");
            // With a calibration, the measurement is row 1; without one, it is row 0.
            app.Ui(() => Get<ListBox>("listBoxCommands").SelectedIndex = calibrate ? 1 : 0);
            app.Dialog = form =>
            {
                // Mix and wait of 0 and a measure of 0.05 min give 0.05 × 60 = 3 seconds per
                // cycle.
                App.Get<TextBox>(form, "textLoops").Text = cycles.ToString();
                App.Get<TextBox>(form, "textMix").Text = "0";
                App.Get<TextBox>(form, "textWait").Text = "0";
                App.Get<TextBox>(form, "textMeasure").Text = "0.05";
                App.Get<Button>(form, "buttonOK").PerformClick();
            };
            app.Click(tab, "buttonModify_Click");
            app.Dialog = null;
        }

        [Fact]
        public void The_protocol_is_shown_and_edited()
        {
            CalibrationAndShortMeasurement();
            Assert.Equal(new[] { "Calibrate", "Measurement Basal", "    Num Cycles: 2", "       Meas 0.05 min", "End" }, Rows());

            app.Ui(() => Get<ListBox>("listBoxCommands").SelectedIndex = 1);
            // Deleting the measurement row also removes its cycle and measure lines.
            app.Click(tab, "buttonDelete_Click");
            Assert.Equal(new[] { "Calibrate", "End" }, Rows());

            app.Click(tab, "buttonClear_Click");
            Assert.Equal(new[] { "End" }, Rows());
            // Clear must leave the window and the controller holding the same assay object.
            Assert.Same(app.Window.myCurrentAssay, app.Controller.CurrentAssay);
        }

        [Fact]
        public void A_run_is_followed_to_its_end_and_its_results_are_saved_imported_and_viewed()
        {
            CalibrationAndShortMeasurement();
            app.Click(tab, "buttonStart_Click");
            Assert.True(tab._running);
            // Waits up to ten minutes for the run's _running flag to clear.
            Assert.True(App.WaitFor(() => !tab._running, 600000));
            // Both cycles measured (the simulator takes a few ticks in each measure period), and the counts shown.
            Assert.Equal(2, tab.myMeasureAssay.AssayDataSet.CommandHistory.Count(c => c.CommandName == "Measure" && c.InstructionName == "Basal"));
            // Each tick must be counted in textNumTicks.
            int ticks = tab.myMeasureAssay.AssayDataSet.PlateTickDataSets.Count;
            Assert.True(ticks >= 2);
            Assert.Equal(ticks.ToString(), app.Ui(() => Get<TextBox>("textNumTicks").Text));

            string saved = Path.Combine(dir, "run.asyr");
            app.FileName = saved;
            app.FileType = 1;
            app.Click(tab, "buttonExport_Click");
            // Either a .asyr file or one with its extension changed to .xflr is accepted.
            Assert.True(File.Exists(saved) || File.Exists(Path.ChangeExtension(saved, ".xflr")));
            string xlsx = Path.Combine(dir, "run.xlsx");
            app.FileName = xlsx;
            app.FileType = 2;
            app.Click(tab, "buttonExport_Click");
            Assert.True(File.Exists(xlsx));

            // The import reads whichever saved file exists; the reloaded data must keep the same
            // tick count.
            app.FileName = File.Exists(saved) ? saved : Path.ChangeExtension(saved, ".xflr");
            app.FileType = 0;
            app.Click(tab, "buttonImport_Click");
            Assert.Equal(ticks, tab.myMeasureAssay.AssayDataSet.PlateTickDataSets.Count);

            app.Click(tab, "buttonViewData_Click");
            Form view = app.Ui(() => Application.OpenForms.OfType<ViewData>().Single());
            DataGridView grid = App.Get<DataGridView>(view, "dataGridView");
            app.Ui(() => App.Get<TabControl>(view, "tabControl1").SelectedIndex = 3);
            // Each tick gives one row per well, so 2 ticks mean 192 rows; the grid's placeholder
            // new row is not counted.
            Assert.Equal(ticks * 96, app.Ui(() => grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow)));
            app.Ui(() => App.Get<TabControl>(view, "tabControl1").SelectedIndex = 1);
            Assert.Equal(ticks * 96, app.Ui(() => grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow)));
            app.Ui(view.Close);
        }

        [Fact]
        public void Abort_ends_a_run()
        {
            // Measurements only (the calibration takes minutes on the simulator).
            CalibrationAndShortMeasurement(20, false);
            app.Click(tab, "buttonStart_Click");
            Assert.True(tab._running);
            System.Threading.Thread.Sleep(10000);
            app.Click(tab, "buttonAbort_Click");
            Assert.True(App.WaitFor(() => !tab._running, 60000));
            Assert.True(tab.myMeasureAssay.AssayDataSet.CommandHistory.Count(c => c.CommandName == "Measure") < 20);
        }
    }
}
