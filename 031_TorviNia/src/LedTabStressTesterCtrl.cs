/*
 * Shows and sets the LED value and on/off state of each well of the analyte chosen in the combo
 * box, and reads the low- and high-gain values of its channels. The eight boxes of each kind are
 * gathered into arrays indexed A to H, so one well index drives every read and write. Each
 * instrument access is wrapped in the main window's PauseMonitoring(true)/(false) pair so it does
 * not overlap the main monitoring. Continuous reading uses a one-second timer that is stopped
 * while monitoring is paused, and restarted afterwards only if the continuous box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces;

namespace TorviNia
{
    /// <summary>
    /// "LED & Data Capture" on the 8-well instruments: per analyte, the LED value and state of each of the eight wells
    /// (a value is written when its box is left, a state when ticked), all LEDs off, and the low- and high-gain readings
    /// of the channels, once or every second.
    /// </summary>
    public partial class LedTabStressTesterCtrl : UserControl
    {
        /// <summary>
        /// AutoReset defaults to true, so Elapsed repeats every 1000 ms until stopped, and it is
        /// raised on a thread-pool thread rather than the UI thread.
        /// </summary>
        private readonly System.Timers.Timer _readTimer = new System.Timers.Timer(1000);
        private TextBox[] _values, _low, _high;
        private CheckBox[] _states;

        public LedTabStressTesterCtrl()
        {
            InitializeComponent();
            // Array order A..H makes index 0..7 the well row used by FillLEDs, SetLED and the
            // event handlers below.
            _values = new[] { textLEDA, textLEDB, textLEDC, textLEDD, textLEDE, textLEDF, textLEDG, textLEDH };
            _states = new[] { checkLEDA, checkLEDB, checkLEDC, checkLEDD, checkLEDE, checkLEDF, checkLEDG, checkLEDH };
            _low = new[] { textLowA, textLowB, textLowC, textLowD, textLowE, textLowF, textLowG, textLowH };
            _high = new[] { textHighA, textHighB, textHighC, textHighD, textHighE, textHighF, textHighG, textHighH };
            _readTimer.Elapsed += (s, e) => ReadChannels();
        }

        /// <summary>
        /// This is null while nothing is selected; every instrument call on this tab is keyed by
        /// it.
        /// </summary>
        private string Analyte
        {
            get { return comboAnalyte.SelectedItem as string; }
        }

        public void Fill()
        {
            // On the first call, setting SelectedIndex to 0 raises SelectedIndexChanged, which
            // already runs FillLEDs. Later calls skip reloading the analyte list and only refresh
            // the LEDs.
            if (comboAnalyte.Items.Count == 0)
            {
                foreach (string analyte in Program.mf.GetController().ControllerEO.GetAvailableAnalytes())
                    comboAnalyte.Items.Add(analyte);
                comboAnalyte.SelectedIndex = 0;
            }
            else
            {
                FillLEDs();
            }
        }

        private void FillLEDs()
        {
            var eo = Program.mf.GetController().ControllerEO;
            Program.mf.PauseMonitoring(true);
            BoardAddress board = eo.MapBoard(Analyte);
            for (int row = 0; row < _values.Length; row++)
            {
                // Wells at or past NumRowsPerAnalyte are disabled and keep their old text. For
                // example, with 4 rows per analyte, wells E to H are greyed out.
                bool exists = row < eo.NumRowsPerAnalyte;
                _values[row].Enabled = _states[row].Enabled = exists;
                if (!exists)
                    continue;
                // Column 0 of the analyte's row is mapped to a board row and column, and that
                // position addresses both the value and the status.
                IXfePoint2D p = eo.MapAnalyteOnBoard(Analyte, row, 0);
                _values[row].Text = eo.GetLEDValue(board, p.Row, p.Column).ToString();
                _states[row].Checked = eo.GetLEDStatus(board, p.Row, p.Column);
            }
            Program.mf.PauseMonitoring(false);
        }

        public void EnableTab(bool Enable)
        {
            foreach (Control c in new Control[] { comboAnalyte, buttonAllOff, buttonRead, checkContinuous })
                Program.SetEnabled(c, Enable);
            for (int row = 0; row < _values.Length; row++)
            {
                Program.SetEnabled(_values[row], Enable);
                Program.SetEnabled(_states[row], Enable);
            }
        }

        /// <summary>Stops or restarts the continuous reading while the main window pauses the instrument traffic.</summary>
        public void PauseMonitoring(bool Status)
        {
            // When continuous reading is off, the timer is neither stopped nor started, so
            // resuming monitoring cannot start reading by itself.
            if (!checkContinuous.Checked)
                return;
            if (Status)
                _readTimer.Stop();
            else
                _readTimer.Start();
        }

        private void ReadChannels()
        {
            // Hiding the tab stops the timer for good. Reading resumes only after the continuous
            // box is clicked again or PauseMonitoring(false) runs while it is ticked.
            if (!Visible)
            {
                _readTimer.Stop();
                return;
            }
            var eo = Program.mf.GetController().ControllerEO;
            List<long> low = eo.ReadLowGains(Analyte);
            List<long> high = eo.ReadHighGains(Analyte);
            for (int ch = 0; ch < _low.Length; ch++)
            {
                // Channels missing from a shorter list are blanked. For example, 3 low gains fill
                // A to C and clear D to H.
                Program.SetText(_low[ch], ch < low.Count ? low[ch].ToString() : "");
                Program.SetText(_high[ch], ch < high.Count ? high[ch].ToString() : "");
            }
        }

        private void SetLED(int row)
        {
            var eo = Program.mf.GetController().ControllerEO;
            BoardAddress board = eo.MapBoard(Analyte);
            IXfePoint2D p = eo.MapAnalyteOnBoard(Analyte, row, 0);
            Program.mf.PauseMonitoring(true);
            // The value and the state are both written on either event, so leaving a value box
            // also re-sends the tick state, and a click also re-sends the box value.
            eo.SetLEDValue(board, p.Row, p.Column, Program.GetLongFromTextBox(_values[row]));
            eo.SetLEDStatus(board, p.Row, p.Column, _states[row].Checked);
            Program.mf.PauseMonitoring(false);
        }

        private void comboAnalyte_SelectedIndexChanged(object sender, EventArgs e) { FillLEDs(); }

        private void buttonAllOff_Click(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            Program.mf.GetController().ControllerEO.AllLEDOff(Analyte);
            Program.mf.PauseMonitoring(false);
            // Reloads the boxes so they show the values the instrument now holds after the
            // switch-off.
            FillLEDs();
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            ReadChannels();
            Program.mf.PauseMonitoring(false);
        }

        private void checkContinuous_Click(object sender, EventArgs e)
        {
            // Checked already holds the new state when Click fires, because the check box toggles
            // itself before raising Click.
            if (checkContinuous.Checked)
                _readTimer.Start();
            else
                _readTimer.Stop();
        }

        /// <summary>
        /// The letter in each handler name maps to the same array index: A is 0 and H is 7.
        /// </summary>
        private void textLEDA_Leave(object sender, EventArgs e) { SetLED(0); }
        private void textLEDB_Leave(object sender, EventArgs e) { SetLED(1); }
        private void textLEDC_Leave(object sender, EventArgs e) { SetLED(2); }
        private void textLEDD_Leave(object sender, EventArgs e) { SetLED(3); }
        private void textLEDE_Leave(object sender, EventArgs e) { SetLED(4); }
        private void textLEDF_Leave(object sender, EventArgs e) { SetLED(5); }
        private void textLEDG_Leave(object sender, EventArgs e) { SetLED(6); }
        private void textLEDH_Leave(object sender, EventArgs e) { SetLED(7); }
        private void checkLEDA_Click(object sender, EventArgs e) { SetLED(0); }
        private void checkLEDB_Click(object sender, EventArgs e) { SetLED(1); }
        private void checkLEDC_Click(object sender, EventArgs e) { SetLED(2); }
        private void checkLEDD_Click(object sender, EventArgs e) { SetLED(3); }
        private void checkLEDE_Click(object sender, EventArgs e) { SetLED(4); }
        private void checkLEDF_Click(object sender, EventArgs e) { SetLED(5); }
        private void checkLEDG_Click(object sender, EventArgs e) { SetLED(6); }
        private void checkLEDH_Click(object sender, EventArgs e) { SetLED(7); }
    }
}
