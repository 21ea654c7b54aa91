/*
 * Edits one measurement instruction in a dialog. The constructor shows the given values, and the
 * properties keep them until OK parses the text boxes back into them. Cancel leaves the properties
 * as they were passed in, so the caller reads the properties after the dialog closes.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>A measurement instruction: its name, cycles, and mix, wait and measure times (shown in minutes).</summary>
    public partial class MeasureInstructionWnd : Form
    {
        /// <summary>The instruction's name (not the form's).</summary>
        public new string Name { get; private set; }

        public int LoopCounter { get; private set; }

        public TimeSpan MixTime { get; private set; }

        public TimeSpan WaitTime { get; private set; }

        public TimeSpan MeasTime { get; private set; }

        public MeasureInstructionWnd(string name, int loopCounter, TimeSpan mixTime, TimeSpan waitTime, TimeSpan measTime)
        {
            InitializeComponent();
            // Within this class, this.Name binds to the new property, so the designer's assignment
            // lands here and is replaced by this one.
            textName.Text = Name = name;
            LoopCounter = loopCounter;
            MixTime = mixTime;
            WaitTime = waitTime;
            MeasTime = measTime;
            textLoops.Text = loopCounter.ToString();
            // Times are shown in minutes in the current culture: a 90-second mix shows as 1.5, or
            // as 1,5 where the decimal separator is a comma.
            textMix.Text = mixTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
            textWait.Text = waitTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
            textMeasure.Text = measTime.TotalMinutes.ToString(CultureInfo.CurrentCulture);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Name = textName.Text;
            // The parsed long is narrowed to int.
            LoopCounter = (int)Program.GetLongFromTextBox(textLoops);
            // This reverses the constructor: 1.5 minutes becomes a TimeSpan of 90 seconds.
            MixTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textMix));
            WaitTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textWait));
            MeasTime = TimeSpan.FromMinutes(Program.GetDoubleFromTextBox(textMeasure));
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textLoops_TextChanged(object sender, EventArgs e) { Program.ValidateInteger(textLoops, false); }
        private void textMix_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textMix, false); }
        private void textWait_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textWait, false); }
        private void textMeasure_TextChanged(object sender, EventArgs e) { Program.ValidateDouble(textMeasure, false); }
    }
}
