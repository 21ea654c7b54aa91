/*
 * Edits the controller's calibration parameters in a fixed dialog. The constructor reads the
 * current values from the controller; the dark offset box shows the O2 analyte's target. OK reads
 * the boxes back, writes them to the controller and saves them in two calls, while Cancel only
 * closes.
 */
using System;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// The controller's calibration parameters: tolerance, maximum LED, the O2 and pH LED targets and the dark offset
    /// target. OK writes them to the controller and saves them to the configuration.
    /// </summary>
    public partial class CalibrationSettings : Form
    {
        public CalibrationSettings()
        {
            InitializeComponent();
            var controller = Program.mf.GetController();
            textTolerance.Text = controller.CalibrationValidityPercentage.ToString("F2");
            textMaxLED.Text = controller.CalibrationMaximumLED.ToString();
            textO2Target.Text = controller.GetLEDTarget("O2").ToString();
            textPHTarget.Text = controller.GetLEDTarget("pH").ToString();
            textDarkOffset.Text = controller.GetDarkOffsetTarget("O2").ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var controller = Program.mf.GetController();
            // The tolerance is clamped to 1–100: 250 is stored as 100 and 0.5 as 1.
            controller.CalibrationValidityPercentage = Math.Max(1.0, Math.Min(100.0, Program.GetDoubleFromTextBox(textTolerance)));
            // The text is read as a long and cast to int.
            controller.CalibrationMaximumLED = (int)Program.GetLongFromTextBox(textMaxLED);
            // The validity percentage and maximum LED are saved with SaveLEDSettingsToService
            // before the targets are set. The two targets and the dark offset are then saved with
            // SaveCalibrationSettingsToService.
            controller.SaveLEDSettingsToService();
            controller.SetLEDTarget("O2", Program.GetLongFromTextBox(textO2Target));
            controller.SetLEDTarget("pH", Program.GetLongFromTextBox(textPHTarget));
            controller.SetDarkOffsetTarget(Program.GetLongFromTextBox(textDarkOffset));
            controller.SaveCalibrationSettingsToService();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each box is checked as it is typed in: the tolerance as a double, the other boxes as
        /// integers.
        /// </summary>
        private void textTolerance_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textTolerance, false); }
        private void textMaxLED_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textMaxLED, false); }
        private void textO2Target_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textO2Target, false); }
        private void textPHTarget_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textPHTarget, false); }
        private void textDarkOffset_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textDarkOffset, false); }
    }
}
