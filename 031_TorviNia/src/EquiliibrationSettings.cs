/*
 * A dialog that loads three integer equilibration settings from the configuration service into
 * text boxes and writes them back when OK is pressed. The constructor reads each value with
 * Get<int> and shows it as text. OK parses each box as a long and stores it as invariant-culture
 * text, then closes. Cancel closes without writing anything. Every edit to a box is checked at
 * once by Program.ValidateInteger.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using XFE.Infrastructure.Interfaces.Services;

namespace TorviNia
{
    /// <summary>
    /// The equilibration after calibration as the controller reads it from the configuration: cycles, mix and wait
    /// minutes. OK stores them.
    /// </summary>
    public partial class EquiliibrationSettings : Form
    {
        /// <summary>
        /// Kept so that OK writes to the same store the constructor read from.
        /// </summary>
        private readonly IConfigurationService _configurationService;

        public EquiliibrationSettings(IConfigurationService configurationService)
        {
            InitializeComponent();
            _configurationService = configurationService;
            textLoopCount.Text = configurationService.Get<int>(ConfigurationSetting.EquilibrateLoopCount).ToString();
            textMixTime.Text = configurationService.Get<int>(ConfigurationSetting.EquilibrateMixTimeMinutes).ToString();
            textWaitTime.Text = configurationService.Get<int>(ConfigurationSetting.EquilibrateWaitTimeMinutes).ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Formatting with the invariant culture keeps the stored text independent of the
            // user's locale. The three Set calls run in order, so a failure in a later call leaves
            // the earlier settings already saved.
            _configurationService.Set(ConfigurationSetting.EquilibrateLoopCount, Program.GetLongFromTextBox(textLoopCount).ToString(CultureInfo.InvariantCulture), "");
            _configurationService.Set(ConfigurationSetting.EquilibrateMixTimeMinutes, Program.GetLongFromTextBox(textMixTime).ToString(CultureInfo.InvariantCulture), "");
            _configurationService.Set(ConfigurationSetting.EquilibrateWaitTimeMinutes, Program.GetLongFromTextBox(textWaitTime).ToString(CultureInfo.InvariantCulture), "");
            // Closes only after all three settings have been written.
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching the configuration, so any edits in the boxes are discarded.
            Close();
        }

        /// <summary>
        /// Each box is validated on every change, so bad input is flagged while typing rather than
        /// on OK.
        /// </summary>
        private void textLoopCount_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textLoopCount, false); }
        private void textMixTime_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textMixTime, false); }
        private void textWaitTime_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textWaitTime, false); }
    }
}
