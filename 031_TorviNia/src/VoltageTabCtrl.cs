/*
 * Shows one grid row per supply channel with its description, voltage and under-voltage flag,
 * refreshed every two seconds. Init must run before Fill, SaveInfo or PauseMonitoring, because it
 * builds the columns and creates the timer they use. Fill reads once with the main form's
 * monitoring paused and then starts the timer; SaveInfo stops it.
 */
using System;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "Voltage": each supply channel of the instrument (its description, voltage and whether it is under voltage), read
    /// every two seconds while the tab is shown. The tab edits nothing: leaving it (SaveInfo) ends the reading.
    /// </summary>
    public partial class VoltageTabCtrl : UserControl
    {
        private System.Timers.Timer _readTimer;

        public VoltageTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            gridVoltages.Columns.Clear();
            gridVoltages.Columns.Add("Channel", "Channel");
            gridVoltages.Columns.Add("Description", "Description");
            gridVoltages.Columns.Add("Voltage", "Voltage (mV)");
            gridVoltages.Columns.Add("Under", "Under voltage");
            _readTimer = new System.Timers.Timer(2000);
            _readTimer.Elapsed += (s, e) => ReadVoltages();
        }

        public void Fill()
        {
            Program.mf.PauseMonitoring(true);
            ReadVoltages();
            Program.mf.PauseMonitoring(false);
            _readTimer.Start();
        }

        private void ReadVoltages()
        {
            // Timer ticks arrive off the UI thread, so the read is posted back to the UI thread
            // before the grid is touched.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(ReadVoltages));
                return;
            }
            var monitoring = Program.mf.GetController().ControllerMonitoring;
            // The length of the under-voltage array sets the channel count. The grid is cleared
            // and rebuilt on every read, one row per channel.
            bool[] under = monitoring.CheckUnderVoltageStatus();
            gridVoltages.Rows.Clear();
            for (int ch = 0; ch < under.Length; ch++)
                gridVoltages.Rows.Add(ch, monitoring.GetVoltageDescription(ch), monitoring.GetVoltage(ch).ToString("F2"), under[ch] ? "Yes" : "No");
        }

        public void SaveInfo()
        {
            _readTimer.Stop();
        }

        public void PauseMonitoring(bool Status)
        {
            if (Status)
                _readTimer.Stop();
            else if (Visible)
                _readTimer.Start();
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(gridVoltages, Enable);
        }
    }
}
