/*
 * Runs the Measure tab's dialogs, sharing the tab, the app and the helpers Rows and Insert with
 * the rest of MeasureTabTests. Each dialog must first show the current value and then write the
 * new one: assay modifiers, background wells, loop and cycle counts, instruction settings and
 * custom-cycle commands. Checks are made on the assay, the window, the settings or the controller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The dialogs of the Measure tab: each shows what it edits and writes it where the tab and the controller read it.</summary>
    public partial class MeasureTabTests
    {
        /// <summary>
        /// Sets the checkbox and returns what it showed before, so one call both edits a value and
        /// captures the old one.
        /// </summary>
        private static bool Check(Form form, string box, bool value)
        {
            CheckBox check = App.Get<CheckBox>(form, box);
            bool shown = check.Checked;
            check.Checked = value;
            return shown;
        }

        [Fact]
        public void The_assay_settings_dialogs_write_the_measure_assay()
        {
            XfeAssay assay = tab.myMeasureAssay;
            // The values are captured as strings because Swap hands back the old box text, which
            // must match them.
            var before = new[] { assay.AssayDataSet.EnvironmentDataModifiers.Temperature, assay.AssayDataSet.O2DataModifiers.Ksv,
                assay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection }.Select(v => v.ToString()).ToArray();
            string[] shown = new string[4];
            app.Edit(tab, "buttonSettings_Click", f => shown[0] = App.Swap(f, "textTemperature", "36.5"));
            app.Edit(tab, "buttonO2Settings_Click", f => shown[1] = App.Swap(f, "textKsv", "0.25"));
            app.Edit(tab, "buttonPHSettings_Click", f => shown[2] = App.Swap(f, "textTemperatureGainCorrection", "1.5"));
            Assert.Equal(before, shown.Take(3));
            Assert.Equal(36.5, assay.AssayDataSet.EnvironmentDataModifiers.Temperature);
            Assert.Equal(0.25, assay.AssayDataSet.O2DataModifiers.Ksv);
            Assert.Equal(1.5, assay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection);

            // Background wells by name, and the correction the exports apply; then none again.
            app.Edit(tab, "buttonBackground_Click", f => { App.Swap(f, "textWells", "A1, H12"); Check(f, "checkDoCorrection", true); });
            // On a 96-well plate of 8 rows by 12 columns, A1 is index 0 and H12 is 7 × 12 + 11 =
            // 95.
            Assert.Equal(new[] { 0, 95 }, AssayHelper.GetBackgroundWells(assay).OrderBy(w => w));
            Assert.True(app.Window.doBackgroundCorrection);
            // An empty list and an unchecked correction must both be undone; the box must also
            // show the wells entered before.
            app.Edit(tab, "buttonBackground_Click", f => { shown[3] = App.Swap(f, "textWells", ""); Check(f, "checkDoCorrection", false); });
            Assert.Equal("A1, H12", shown[3]);
            Assert.Empty(AssayHelper.GetBackgroundWells(assay));
            Assert.False(app.Window.doBackgroundCorrection);
        }

        [Fact]
        public void The_equilibration_and_pre_calibration_dialogs_write_the_settings_and_the_controller()
        {
            var settings = app.Window.ConfigurationService;
            // Adding one guarantees the value written differs from the one shown, so both the read
            // and the write are proven.
            int loops = settings.Get<int>(ConfigurationSetting.EquilibrateLoopCount) + 1;
            string shown = null;
            app.Edit(tab, "EquilibrationSettings_Click", f => shown = App.Swap(f, "textLoopCount", loops.ToString()));
            Assert.Equal((loops - 1).ToString(), shown);
            Assert.Equal(loops, settings.Get<int>(ConfigurationSetting.EquilibrateLoopCount));

            int cycles = app.Controller.PreCalibrationNumCycles + 1;
            app.Edit(tab, "PreCalibrationSettings_Click", f => shown = App.Swap(f, "textNumCycles", cycles.ToString()));
            Assert.Equal((cycles - 1).ToString(), shown);
            Assert.Equal(cycles, app.Controller.PreCalibrationNumCycles);
        }

        private void Modify(string row, Action<Form> user, string press = "buttonOK")
        {
            // Selects the first row that starts with the prefix. If no row matches, FindIndex
            // gives -1, which clears the selection.
            app.Ui(() => Get<ListBox>("listBoxCommands").SelectedIndex = Array.FindIndex(Rows(), r => r.StartsWith(row)));
            app.Edit(tab, "buttonModify_Click", user, press);
        }

        [Fact]
        public void The_instruction_windows_edit_the_calibration_injection_and_custom_cycle()
        {
            app.Click(tab, "buttonClearP_Click");
            // Type 0 gives Calibrate, and types 2 and 3 give the Inject and Custom rows checked
            // below; the name given to type 0 is empty.
            Insert(0, "");
            Insert(2, "Oligo");
            Insert(3, "Mine");
            bool equilibrate = true, measure = false;
            Modify("Calibrate", f => equilibrate = Check(f, "checkEquilibrate", true));
            string name = null;
            Modify("Inject", f =>
            {
                name = App.Swap(f, "textName", "Oligomycin");
                // The injection starts with Measure on and port A used; it ends on port C alone.
                measure = Check(f, "checkMeasure", false);
                Check(f, "checkPortA", false);
                Check(f, "checkPortC", true);
            });
            Assert.False(equilibrate);
            Assert.Equal("Oligo", name);
            Assert.True(measure);
            // The custom cycle's Measure replaced by a 2-minute Wait.
            Modify("Custom", f =>
            {
                // Command index 1 is a Wait of 2 minutes. After it is added, the cycle's first
                // command, the original Measure, is removed.
                App.Get<ComboBox>(f, "comboCommand").SelectedIndex = 1;
                App.Swap(f, "textDuration", "2");
                App.Get<Button>(f, "buttonAdd").PerformClick();
                App.Get<ListBox>(f, "listCommands").SelectedIndex = 0;
                App.Get<Button>(f, "buttonRemove").PerformClick();
            }, "buttonClose");
            Assert.Equal(new[] { "Calibrate", "    Equilibrate", "Inject Oligomycin Ports:  C", "Custom Mine", "    Commands: ", "       Wait 2 min", "End" }, Rows());
            // The assay's single injection instruction must now hold only port C.
            Assert.Equal("C", string.Join(" ", tab.myMeasureAssay.Protocol.Instructions.OfType<InjectionInstruction>().Single().AssociatedPorts));

            // A custom cycle left without commands is removed.
            Modify("Custom", f =>
            {
                App.Get<ListBox>(f, "listCommands").SelectedIndex = 0;
                App.Get<Button>(f, "buttonRemove").PerformClick();
            }, "buttonClose");
            Assert.Equal(new[] { "Calibrate", "    Equilibrate", "Inject Oligomycin Ports:  C", "End" }, Rows());
        }
    }
}
