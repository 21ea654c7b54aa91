/*
 * Shows the tray and environment temperatures and edits the tray set point and the heaters. Fill
 * loads the settings, then starts a two-second timer that refreshes the readings. Every settings
 * read or write is wrapped in Program.mf.PauseMonitoring(true) and then (false), so the main
 * form's monitoring is paused around it. The environment controls are shown and used only when the
 * controller's NumWellsPerAnalyte is not 8. The timer stops itself once the control is hidden, and
 * PauseMonitoring restarts it only while the control is visible.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "Temperatures": the tray and environment temperatures, read every two seconds while the tab is shown, the tray set
    /// point and the heaters; Set writes the set point and switches the heaters (the environment heater only on the
    /// 96- and 24-well instruments).
    /// </summary>
    public partial class TemperatureTabCtrl : UserControl
    {
        /// <summary>
        /// Elapsed runs on a thread-pool thread, so ShowTemperatures writes the boxes through
        /// Program.SetText.
        /// </summary>
        private readonly System.Timers.Timer _readTimer = new System.Timers.Timer(2000);

        public TemperatureTabCtrl()
        {
            InitializeComponent();
            _readTimer.Elapsed += (s, e) => ShowTemperatures();
        }

        private bool HasEnvironmentHeater
        {
            get { return Program.mf.GetController().ControllerEO.NumWellsPerAnalyte != 8; }
        }

        public void Fill()
        {
            var temperature = Program.mf.GetController().ControllerTemperature;
            Program.mf.PauseMonitoring(true);
            textSetPoint.Text = temperature.TrayHeaterSetTemperature.ToString("F2", CultureInfo.CurrentCulture);
            checkTrayHeater.Checked = temperature.TrayHeaterStatus;
            checkEnvHeater.Visible = labelEnv.Visible = textEnvTemp.Visible = HasEnvironmentHeater;
            if (HasEnvironmentHeater)
                checkEnvHeater.Checked = Equals(temperature.GetSpecialProperty("EnvHeaterStatus"), true);
            Program.mf.PauseMonitoring(false);
            ShowTemperatures();
            _readTimer.Start();
        }

        private void ShowTemperatures()
        {
            // Stopping here ends the reading once the tab is hidden; Fill or
            // PauseMonitoring(false) starts it again.
            if (!Visible)
            {
                _readTimer.Stop();
                return;
            }
            var temperature = Program.mf.GetController().ControllerTemperature;
            Program.SetText(textTrayTemp, temperature.CurrentSampleTrayTemperature.ToString("F2"));
            if (HasEnvironmentHeater)
                Program.SetText(textEnvTemp, temperature.CurrentEnvTemperature.ToString("F2"));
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
            foreach (Control c in new Control[] { textSetPoint, checkTrayHeater, checkEnvHeater, buttonSet })
                Program.SetEnabled(c, Enable);
        }

        private void buttonSet_Click(object sender, EventArgs e)
        {
            var temperature = Program.mf.GetController().ControllerTemperature;
            Program.mf.PauseMonitoring(true);
            // The set point is parsed from the text box by Program.GetDoubleFromTextBox. After the
            // writes, the readings are shown again at once instead of waiting for the next tick.
            temperature.TrayHeaterSetTemperature = Program.GetDoubleFromTextBox(textSetPoint);
            temperature.TrayHeaterStatus = checkTrayHeater.Checked;
            if (HasEnvironmentHeater)
                temperature.SetSpecialProperty("EnvHeaterStatus", checkEnvHeater.Checked);
            Program.mf.PauseMonitoring(false);
            ShowTemperatures();
        }

        private void textSetPoint_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textSetPoint, false);
        }
    }
}
