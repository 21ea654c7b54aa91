/*
 * Edits four pre-calibration values held by the main form's controller. The constructor fills each
 * box from the controller's current value, and each TextChanged handler runs
 * Program.ValidateInteger on its box while the user types. OK reads all four with
 * Program.GetLongFromTextBox, casts them to int and assigns them to the controller before closing,
 * while Cancel closes without touching the controller, so nothing is written until OK.
 */
using System;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>The controller's pre-calibration: cycles, mix and wait times, and the wait after loading; OK writes them.</summary>
    public partial class PreCalibSettings : Form
    {
        public PreCalibSettings()
        {
            InitializeComponent();
            var controller = Program.mf.GetController();
            textNumCycles.Text = controller.PreCalibrationNumCycles.ToString();
            textMixTime.Text = controller.PreCalibrationMixTime.ToString();
            textWaitTime.Text = controller.PreCalibrationWaitTime.ToString();
            textWaitAfterLoading.Text = controller.PreCalibrationWaitAfterLoading.ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The controller is fetched again rather than kept from the constructor, so the values
            // go to whichever controller the main form returns when OK is pressed.
            var controller = Program.mf.GetController();
            controller.PreCalibrationNumCycles = (int)Program.GetLongFromTextBox(textNumCycles);
            controller.PreCalibrationMixTime = (int)Program.GetLongFromTextBox(textMixTime);
            controller.PreCalibrationWaitTime = (int)Program.GetLongFromTextBox(textWaitTime);
            controller.PreCalibrationWaitAfterLoading = (int)Program.GetLongFromTextBox(textWaitAfterLoading);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textNumCycles_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textNumCycles, false); }
        private void textMixTime_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textMixTime, false); }
        private void textWaitTime_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textWaitTime, false); }
        private void textWaitAfterLoading_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textWaitAfterLoading, false); }
    }
}
