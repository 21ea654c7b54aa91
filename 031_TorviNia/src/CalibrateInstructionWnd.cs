/*
 * Holds a calibration instruction's two options for its caller. The constructor fills both
 * properties and boxes from the given values. OK copies the boxes into the properties, while
 * Cancel closes and leaves the constructor's values.
 */
using System;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>A calibration instruction's options: equilibrate and load the plate afterwards.</summary>
    public partial class CalibrateInstructionWnd : Form
    {
        public bool DoEquilibrate { get; private set; }

        public bool DoLoadPlate { get; private set; }

        public CalibrateInstructionWnd(bool doEquilibrate, bool doLoadPlate)
        {
            InitializeComponent();
            DoEquilibrate = checkEquilibrate.Checked = doEquilibrate;
            DoLoadPlate = checkLoadPlate.Checked = doLoadPlate;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DoEquilibrate = checkEquilibrate.Checked;
            DoLoadPlate = checkLoadPlate.Checked;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
