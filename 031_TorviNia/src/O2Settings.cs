/*
 * Edits the O2 data modifiers of the assay it is given. The constructor copies the current values
 * into the controls, OK writes all five back and closes, and Cancel closes without writing
 * anything. Each text box is validated on every edit.
 */
using System;
using System.Windows.Forms;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;

namespace TorviNia
{
    /// <summary>The assay's O2 data modifiers: Ksv, plate and K volumes, the calculation method and the Ksv temperature correction.</summary>
    public partial class O2Settings : Form
    {
        /// <summary>
        /// The assay whose AssayDataSet.O2DataModifiers are read when the form opens and written on
        /// OK.
        /// </summary>
        private readonly XfeAssay _assay;

        public O2Settings(XfeAssay assay)
        {
            InitializeComponent();
            _assay = assay;
            var o2 = assay.AssayDataSet.O2DataModifiers;
            textKsv.Text = o2.Ksv.ToString();
            textPlateVolume.Text = o2.PlateVolume.ToString();
            textKVolume.Text = o2.KVolume.ToString();
            // Every value of the enum is listed, so the assay's current method can always be
            // selected.
            foreach (O2CalculationMethod method in Enum.GetValues(typeof(O2CalculationMethod)))
                comboMethod.Items.Add(method);
            comboMethod.SelectedItem = o2.O2CalculationMethod;
            checkKsvTempCorrection.Checked = o2.DoKsvTempCorrection;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var o2 = _assay.AssayDataSet.O2DataModifiers;
            // Values are written one at a time onto the modifiers object itself; until OK is
            // pressed, nothing is written.
            o2.Ksv = Program.GetDoubleFromTextBox(textKsv);
            o2.PlateVolume = Program.GetDoubleFromTextBox(textPlateVolume);
            o2.KVolume = Program.GetDoubleFromTextBox(textKVolume);
            o2.O2CalculationMethod = (O2CalculationMethod)comboMethod.SelectedItem;
            o2.DoKsvTempCorrection = checkKsvTempCorrection.Checked;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textKsv_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textKsv, false); }
        private void textPlateVolume_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textPlateVolume, false); }
        private void textKVolume_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textKVolume, false); }
    }
}
