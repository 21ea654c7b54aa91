/*
 * A dialog that edits one injection instruction. The constructor copies the arguments into the
 * public properties and into the controls. OK reads the controls back into the properties, so
 * after Cancel the properties still hold the constructor's values. The four port check boxes map
 * to ports by their offset from PortLocations.A, and ports in excludedPorts get disabled boxes.
 * Times are TimeSpans that are shown and edited as fractional minutes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using XFE.Client.Domain.Assay.Protocol;

namespace TorviNia
{
    /// <summary>
    /// An injection instruction: its name, ports (those of the other injections cannot be chosen), and whether and how
    /// it measures afterwards (cycles, mix, wait and measure minutes).
    /// </summary>
    public partial class InjectionCommandWndcs : Form
    {
        /// <summary>The instruction's name (not the form's).</summary>
        public new string Name { get; private set; }

        public bool DoMeasure { get; private set; }

        public int LoopCounter { get; private set; }

        public TimeSpan MixTime { get; private set; }

        public TimeSpan WaitTime { get; private set; }

        public TimeSpan MeasTime { get; private set; }

        /// <summary>
        /// This is a new list copied from the argument, so editing here never alters the caller's
        /// list.
        /// </summary>
        public List<PortLocations> Ports { get; private set; }

        /// <summary>
        /// Index p stands for PortLocations.A + p, which relies on the four ports being consecutive
        /// enum values.
        /// </summary>
        private readonly CheckBox[] _portBoxes;

        public InjectionCommandWndcs(string name, bool doMeasure, int loopCounter, TimeSpan mixTime, TimeSpan waitTime, TimeSpan measTime,
            List<PortLocations> ports, List<PortLocations> excludedPorts)
        {
            InitializeComponent();
            _portBoxes = new[] { checkPortA, checkPortB, checkPortC, checkPortD };
            // The new Name property hides Form.Name, so the form's own designer name stays
            // unchanged.
            textName.Text = Name = name;
            DoMeasure = checkMeasure.Checked = doMeasure;
            LoopCounter = loopCounter;
            MixTime = mixTime;
            WaitTime = waitTime;
            MeasTime = measTime;
            Ports = new List<PortLocations>(ports);
            textLoops.Text = loopCounter.ToString();
            // The box shows fractional minutes: 90 seconds appears as 1.5, or as "1,5" in cultures
            // that use a decimal comma.
            textMix.Text = mixTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
            textWait.Text = waitTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
            textMeasure.Text = measTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
            for (int p = 0; p < _portBoxes.Length; p++)
            {
                // Checked and Enabled are set independently. A port that is both selected and
                // excluded shows as checked but locked, and OK still keeps it.
                _portBoxes[p].Checked = ports.Contains(PortLocations.A + p);
                _portBoxes[p].Enabled = !excludedPorts.Contains(PortLocations.A + p);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Name = textName.Text;
            DoMeasure = checkMeasure.Checked;
            LoopCounter = (int)Program.GetLongFromTextBox(textLoops);
            // The minutes are parsed as a double, so 2.5 becomes 2 minutes 30 seconds.
            MixTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textMix));
            WaitTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textWait));
            MeasTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textMeasure));
            // The list is rebuilt in A to D order whatever the input order was. Disabled boxes
            // still count if they are checked.
            Ports = new List<PortLocations>();
            for (int p = 0; p < _portBoxes.Length; p++)
                if (_portBoxes[p].Checked)
                    Ports.Add(PortLocations.A + p);
            // The properties are updated before Close.
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The properties keep the values passed to the constructor.
            Close();
        }

        private void textLoops_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textLoops, false); }
        /// <summary>
        /// Time boxes are validated as doubles, while the cycle count is validated as an integer.
        /// </summary>
        private void textMix_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textMix, false); }
        private void textWait_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textWait, false); }
        private void textMeasure_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textMeasure, false); }
    }
}
