/*
 * Shows an assay's environment values and O2 calculation method for editing. On OK it writes the
 * edited values straight back into that assay's data set, and Cancel closes without writing, so
 * the assay itself is the only result.
 */
using System;
using System.Windows.Forms;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;

namespace TorviNia
{
    /// <summary>The assay's measurement conditions (temperature and its tolerance, atmospheric pressure) and O2 calculation method.</summary>
    public partial class MeasurementsSettings : Form
    {
        private readonly XfeAssay _assay;

        public MeasurementsSettings(XfeAssay assay)
        {
            InitializeComponent();
            _assay = assay;
            var environment = assay.AssayDataSet.EnvironmentDataModifiers;
            textTemperature.Text = environment.Temperature.ToString();
            textTolerance.Text = environment.TemperatureTolerance.ToString();
            textPressure.Text = environment.AtmosphericPressure.ToString();
            // Every O2CalculationMethod value is listed in Enum.GetValues order, so the
            // SelectedItem assignment below matches one of them by boxed-enum equality.
            foreach (O2CalculationMethod method in Enum.GetValues(typeof(O2CalculationMethod)))
                comboMethod.Items.Add(method);
            comboMethod.SelectedItem = assay.AssayDataSet.O2DataModifiers.O2CalculationMethod;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Fields are written one by one into the live assay, with no copy to roll back from.
            var environment = _assay.AssayDataSet.EnvironmentDataModifiers;
            environment.Temperature = Program.GetDoubleFromTextBox(textTemperature);
            environment.TemperatureTolerance = Program.GetDoubleFromTextBox(textTolerance);
            environment.AtmosphericPressure = Program.GetDoubleFromTextBox(textPressure);
            // The combo box holds only enum values, so the selected item casts back to
            // O2CalculationMethod.
            _assay.AssayDataSet.O2DataModifiers.O2CalculationMethod = (O2CalculationMethod)comboMethod.SelectedItem;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textTemperature_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textTemperature, false); }
        private void textTolerance_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textTolerance, false); }
        private void textPressure_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textPressure, false); }
    }
}
