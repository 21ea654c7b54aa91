/*
 * Shows, for each pH channel, the board's reference gain and the channel's high-gain reading, and
 * lets the user edit the gains. SaveInfo writes back only the gains that changed. Adjust Gains
 * runs the controller's high-gain adjustment toward a typed target on a background thread, then
 * refills the grid through Fill, which moves itself onto the UI thread. Init must run first,
 * because Fill and SaveInfo rely on its column order: channel, gain, reading. Fill and SaveInfo do
 * nothing when the controller does not list pH as available.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using XFE.Client.Domain;

namespace TorviNia
{
    /// <summary>
    /// "Gain Test": the pH channels' reference gains and high-gain readings; Adjust Gains lets the controller search the
    /// gains that bring the pH high-gain readings to the target (on a thread of its own); the gains may also be typed,
    /// and SaveInfo writes those that changed.
    /// </summary>
    public partial class PHGainTestTabCtrl : UserControl
    {
        private const string Analyte = "pH";
        private Thread _adjustThread;

        public PHGainTestTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            gridGains.Columns.Clear();
            gridGains.Columns.Add("Channel", "Channel");
            gridGains.Columns.Add("Gain", "Reference gain");
            gridGains.Columns.Add("HighGain", "High-gain reading");
            // Only the gain column is editable; SaveInfo reads columns 0 and 1 by index.
            gridGains.Columns[0].ReadOnly = true;
            gridGains.Columns[2].ReadOnly = true;
            textTarget.Text = "0";
        }

        public void Fill()
        {
            // The adjust thread calls Fill; Invoke runs it on the UI thread and blocks the caller
            // until the grid is rebuilt.
            if (InvokeRequired)
            {
                Invoke(new Action(Fill));
                return;
            }
            var eo = Program.mf.GetController().ControllerEO;
            if (!eo.GetAvailableAnalytes().Contains(Analyte))
                return;
            Program.mf.PauseMonitoring(true);
            BoardAddress board = eo.MapBoard(Analyte);
            var readings = eo.ReadHighGains(Analyte);
            gridGains.Rows.Clear();
            for (int ch = 0; ch < eo.NumChannelsPerAnalyte; ch++)
                gridGains.Rows.Add(ch + 1, eo.GetReferenceGain(board, eo.MapChannelOnBoard(Analyte, ch)), ch < readings.Count ? readings[ch] : 0);
            Program.mf.PauseMonitoring(false);
        }

        public void SaveInfo()
        {
            var eo = Program.mf.GetController().ControllerEO;
            if (!eo.GetAvailableAnalytes().Contains(Analyte))
                return;
            BoardAddress board = eo.MapBoard(Analyte);
            Program.mf.PauseMonitoring(true);
            foreach (DataGridViewRow row in gridGains.Rows)
            {
                // Turns the 1-based number shown in the row back into the channel on the board.
                int channel = eo.MapChannelOnBoard(Analyte, (int)row.Cells[0].Value - 1);
                int gain;
                // A gain is written only if it parses as an integer and differs from the board's
                // value: typing 12 over 10 writes 12, while "abc" or an unchanged 10 is skipped.
                if (int.TryParse(Convert.ToString(row.Cells[1].Value), out gain) && gain != eo.GetReferenceGain(board, channel))
                    eo.SetReferenceGain(board, channel, gain);
            }
            Program.mf.PauseMonitoring(false);
        }

        public void EnableTab(bool Enable)
        {
            foreach (Control c in new Control[] { textTarget, buttonAdjust, gridGains })
                Program.SetEnabled(c, Enable);
        }

        public void Cleanup()
        {
            // Waits up to 30 seconds; nothing here stops the adjustment.
            if (_adjustThread != null && _adjustThread.IsAlive)
                _adjustThread.Join(30000);
        }

        private void buttonAdjust_Click(object sender, EventArgs e)
        {
            if (_adjustThread != null && _adjustThread.IsAlive)
                return;
            long target = Program.GetLongFromTextBox(textTarget);
            EnableTab(false);
            Program.SetText(labelStatus, "Adjusting...");
            _adjustThread = new Thread(() =>
            {
                Program.mf.PauseMonitoring(true);
                try
                {
                    Program.mf.GetController().ControllerEO.AdjustHighGain(Analyte, target);
                    Program.SetText(labelStatus, "Done");
                }
                catch (Exception ex)
                {
                    Program.SetText(labelStatus, ex.Message);
                }
                // Monitoring resumes before Fill, which pauses and resumes it again itself; the
                // status shows the error message if the adjustment threw, and the grid is refilled
                // either way.
                Program.mf.PauseMonitoring(false);
                Fill();
                EnableTab(true);
            }) { Name = "GainAdjust", IsBackground = true };
            _adjustThread.Start();
        }

        private void textTarget_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateInteger(textTarget, false);
        }
    }
}
