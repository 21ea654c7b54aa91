/*
 * Runs the Calibration tab of the shared simulator program through its private controls and click
 * handlers. One test checks that the instrument's LED targets and dark offset are shown, and that
 * Apply writes a changed target to the controller and the settings, with the tolerance clamped.
 * Another runs a full calibration, saves it in two formats and resets it. Both put back what they
 * changed, since every test class on OnSimulator shares one running program.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The Calibration tab on the XFe96 simulator: its parameters shown and saved, a calibration run, saved and reset.</summary>
    public class CalibrationTabTests : IClassFixture<OnSimulator>
    {
        private readonly App app;
        private readonly CalibrationTabCtrl tab;
        /// <summary>
        /// Each instance gets its own temporary folder for the saved calibration files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "torvinia-calibration-" + Guid.NewGuid().ToString("N"));

        public CalibrationTabTests(OnSimulator program)
        {
            app = program.App;
            // The tab is selected again in every constructor because the shared window may have
            // been left on another tab.
            app.SelectTab("CalibrationTab");
            tab = app.Control<CalibrationTabCtrl>("calibrationTabCtrl");
            Directory.CreateDirectory(dir);
        }

        private T Get<T>(string name)
        {
            return App.Get<T>(tab, name);
        }

        private bool Done(string analyte)
        {
            // Reads the CalibrationDone value at index 0 for the analyte from the controller's
            // current calibration.
            return (bool)app.Controller.GetCurrentCalibrationValue(analyte, "CalibrationDone", 0);
        }

        [Fact]
        public void The_calibration_parameters_are_shown_and_Apply_saves_them()
        {
            // Those of the instrument's settings.
            Assert.Equal("15000", app.Ui(() => Get<TextBox>("textO2Target").Text));
            Assert.Equal("30000", app.Ui(() => Get<TextBox>("textPHTarget").Text));
            Assert.Equal("1000", app.Ui(() => Get<TextBox>("textDarkOffset").Text));

            app.Ui(() => Get<TextBox>("textO2Target").Text = "16000");
            // 250 is out of range, so Apply is expected to clamp it to 100 in both the box and the
            // controller's validity percentage.
            app.Ui(() => Get<TextBox>("textTolerance").Text = "250");
            app.Click(app.Window, "buttonApply_Click");
            Assert.Equal(16000, app.Controller.GetLEDTarget("O2"));
            Assert.Equal(16000, app.Window.ConfigurationService.Get<int>("O2Target96"));
            // The tolerance is kept within 1..100.
            Assert.Equal("100", app.Ui(() => Get<TextBox>("textTolerance").Text));
            Assert.Equal(100.0, app.Controller.CalibrationValidityPercentage);

            // The O2 target is set back to 15000 and the tolerance to a value in range, so later
            // tests see the instrument's usual target.
            app.Ui(() => Get<TextBox>("textO2Target").Text = "15000");
            app.Ui(() => Get<TextBox>("textTolerance").Text = "10");
            app.Click(app.Window, "buttonApply_Click");
            Assert.Equal(15000, app.Controller.GetLEDTarget("O2"));
        }

        [Fact]
        public void A_calibration_runs_to_its_end_is_saved_and_reset()
        {
            // Message boxes are answered by their text: "No" to reading calibration info from the
            // cartridge barcode, "OK" to everything else.
            app.Answer = (caption, text) => text.Contains("calibration info from the cartridge barcode") ? "No" : "OK";
            app.Ui(() => Get<ComboBox>("comboCalibrationSelection").SelectedIndex = 0);
            app.Ui(() => Get<ComboBox>("comboThingsSelection").SelectedIndex = 2);
            app.Ui(() => Get<CheckBox>("checkDoPreCalib").Checked = false);
            app.Click(tab, "buttonCalibrate_Click");
            // Waits up to 600000 ms, ten minutes, for the tab's private _calibrating flag to
            // clear.
            Assert.True(App.WaitFor(() => !App.Get<bool>(tab, "_calibrating"), 600000));
            Assert.True(Done("O2"));
            Assert.True(Done("pH"));
            Assert.True(app.Ui(() => Get<Button>("buttonCalibrate").Visible));

            string saved = Path.Combine(dir, "calibration.asyr");
            // The next save dialog is answered with this path and file type, and each save is
            // checked only by the file appearing.
            app.FileName = saved;
            app.FileType = 1;
            app.Click(tab, "buttonSaveCalib_Click");
            Assert.True(File.Exists(saved));
            string xlsx = Path.Combine(dir, "calibration.xlsx");
            app.FileName = xlsx;
            app.FileType = 2;
            app.Click(tab, "buttonSaveCalib_Click");
            Assert.True(File.Exists(xlsx));

            // Reset must clear the done flag of both analytes that the run set.
            app.Click(tab, "buttonReset_Click");
            Assert.False(Done("O2"));
            Assert.False(Done("pH"));
        }
    }
}
