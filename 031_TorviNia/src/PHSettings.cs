/*
 * Edits the assay's pH data modifiers in a dialog. The constructor copies the correction flag and
 * the gain value from the assay into the controls. OK converts the text with
 * Program.GetDoubleFromTextBox, writes both values back before closing, and Cancel closes without
 * writing anything.
 */
using System;
using System.Windows.Forms;
using XFE.Client.Domain.Assay;

namespace TorviNia
{
    /// <summary>The assay's pH data modifiers: the temperature gain correction and whether it applies.</summary>
    public partial class PHSettings : Form
    {
        /// <summary>
        /// Kept from the constructor so that OK writes into the same assay whose values the dialog
        /// showed.
        /// </summary>
        private readonly XfeAssay _assay;

        public PHSettings(XfeAssay assay)
        {
            InitializeComponent();
            _assay = assay;
            checkTemperatureGainCorrection.Checked = assay.AssayDataSet.pHDataModifiers.DoTemperatureGainCorrection;
            textTemperatureGainCorrection.Text = assay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection.ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            _assay.AssayDataSet.pHDataModifiers.DoTemperatureGainCorrection = checkTemperatureGainCorrection.Checked;
            _assay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection = Program.GetDoubleFromTextBox(textTemperatureGainCorrection);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textTemperatureGainCorrection_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textTemperatureGainCorrection, false);
        }
    }
}
