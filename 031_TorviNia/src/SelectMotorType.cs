/*
 * Offers every MotorType except none in a drop-down list and records the choice in Type. Type
 * starts as none and Cancel resets it to none, so a caller reading Type after the dialog closes
 * gets none unless OK was pressed.
 */
using System;
using System.Windows.Forms;
using XFE.Client.Domain;

namespace TorviNia
{
    /// <summary>The probe motor type the user chooses when the controller asks; none when cancelled.</summary>
    public partial class SelectMotorType : Form
    {
        public MotorType Type { get; private set; }

        public SelectMotorType()
        {
            InitializeComponent();
            Type = MotorType.none;
            foreach (MotorType type in Enum.GetValues(typeof(MotorType)))
                if (type != MotorType.none)
                    comboMotorType.Items.Add(type);
            comboMotorType.SelectedIndex = 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Type = (MotorType)comboMotorType.SelectedItem;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Type = MotorType.none;
            Close();
        }
    }
}
