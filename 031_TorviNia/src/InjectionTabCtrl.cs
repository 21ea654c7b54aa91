/*
 * Shows and drives the injection controls, with every action going to the controller's injection
 * object. Init must run first, because it creates the one-second timer that Fill, ShowPressure,
 * PauseMonitoring and Cleanup use. Fill copies the target pressure and compressor state into the
 * controls, shows the line pressure once, marks the fill as done and starts the timer. The timer
 * then calls ShowPressure each second. ShowPressure stops the timer while the control is hidden,
 * and only a later Fill or PauseMonitoring(false) starts it again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "Injection": injects the chosen ports of the loaded cartridge, sets the target pressure, switches the compressor
    /// and vents the line; the line pressure is read every second while the tab is shown.
    /// </summary>
    public partial class InjectionTabCtrl : UserControl
    {
        /// <summary>
        /// Created by Init with a 1000 ms interval. Fill and PauseMonitoring(false) start it, and
        /// ShowPressure, PauseMonitoring(true) and Cleanup stop it.
        /// </summary>
        private System.Timers.Timer _pressureTimer;

        /// <summary>
        /// Init clears this flag and Fill sets it. PauseMonitoring(false) restarts the timer only
        /// when it is true, so resuming before the first Fill leaves the timer off.
        /// </summary>
        public bool _FillDone;

        public InjectionTabCtrl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            _pressureTimer = new System.Timers.Timer(1000);
            _pressureTimer.Elapsed += (s, e) => ShowPressure();
            _FillDone = false;
        }

        public void Fill()
        {
            var injection = Program.mf.GetController().ControllerInjection;
            Program.SetText(textTargetPressure, injection.InjectionPressure.ToString(CultureInfo.CurrentCulture));
            try
            {
                // A failure to read the compressor state is only traced, so the pressure display
                // and the timer start below still run.
                checkCompressor.Checked = injection.CompressorStatus;
            }
            catch (Exception ex)
            {
                XFE.Infrastructure.Diagnostics.TraceHelper.WriteWarning("InjectionTabCtrl.Fill; " + ex.Message);
            }
            ShowPressure();
            _FillDone = true;
            _pressureTimer.Start();
        }

        private void ShowPressure()
        {
            // The tab reads while it is shown; on another tab the timer stops until the next Fill.
            if (!Visible)
            {
                _pressureTimer.Stop();
                return;
            }
            string text;
            try
            {
                // "F2" gives two decimals, so a pressure of 1.5 shows as "1.50". Any exception
                // while reading shows "n/a" instead of a stale number.
                text = Program.mf.GetController().ControllerInjection.Pressure.ToString("F2");
            }
            catch (Exception)
            {
                text = "n/a";
            }
            Program.SetText(textPressure, text);
        }

        public void PauseMonitoring(bool Status)
        {
            // Called before Init, the timer is still null and the call does nothing.
            if (_pressureTimer == null)
                return;
            if (Status)
                _pressureTimer.Stop();
            else if (_FillDone)
                _pressureTimer.Start();
        }

        public void EnableTab(bool Enable)
        {
            // The four port boxes and every action control are switched together. The read-only
            // pressure display is not in the list.
            foreach (Control c in new Control[] { checkPortA, checkPortB, checkPortC, checkPortD, buttonInject, textTargetPressure, buttonSetTarget, checkCompressor, buttonVent })
                Program.SetEnabled(c, Enable);
        }

        public void Cleanup()
        {
            if (_pressureTimer != null)
                _pressureTimer.Stop();
        }

        private void buttonInject_Click(object sender, EventArgs e)
        {
            // A check box's index is the port number, so with A and C checked DoInject receives
            // [0, 2]. When no box is checked, nothing is sent.
            var ports = new List<int>();
            CheckBox[] boxes = { checkPortA, checkPortB, checkPortC, checkPortD };
            for (int p = 0; p < boxes.Length; p++)
                if (boxes[p].Checked)
                    ports.Add(p);
            if (ports.Count > 0)
                Program.mf.GetController().DoInject(ports);
        }

        private void buttonSetTarget_Click(object sender, EventArgs e)
        {
            // The text is converted by GetDoubleFromTextBox when the button is clicked. The
            // TextChanged handler below runs ValidateDouble on every edit before that.
            Program.mf.GetController().ControllerInjection.InjectionPressure = Program.GetDoubleFromTextBox(textTargetPressure);
        }

        private void checkCompressor_Click(object sender, EventArgs e)
        {
            try
            {
                // The check box toggles itself before Click is raised, so the new state is
                // written. A failure is shown in a message box, and the box keeps its new state.
                Program.mf.GetController().ControllerInjection.CompressorStatus = checkCompressor.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Injection");
            }
        }

        private void buttonVent_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the vent valve, and a failure is shown in a message box. ShowPressure
                // below refreshes the reading at once in both cases, without waiting for the next
                // tick.
                Program.mf.GetController().ControllerInjection.SetValveStatus(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Injection");
            }
            ShowPressure();
        }

        private void textTargetPressure_TextChanged(object sender, EventArgs e)
        {
            Program.ValidateDouble(textTargetPressure, false);
        }
    }
}
