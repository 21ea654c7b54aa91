/*
 * Shows where the X and Z motors stand and sends them to positions picked from two fixed lists. It
 * also homes either axis and starts cartridge load and strip through the controller. Init fills
 * the position lists and must run before a move button is used, because each click unboxes the
 * combo's selected item. Moves and homes run one at a time on a background thread through Move,
 * which disables the tab's inputs until the motor call returns and the positions are shown again.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using XFE.Client.Domain;

namespace TorviNia
{
    /// <summary>
    /// "Motor Positions": where the tray (X) and the probes (Z) are, moves to their named positions, homing, loading and
    /// stripping the cartridge, and Stop while a motor moves. A move runs on a thread of its own.
    /// </summary>
    public partial class MotorTabCtrl : UserControl
    {
        /// <summary>
        /// The array order is the combo order; Init selects index 0, so Home is the default for
        /// both axes.
        /// </summary>
        private static readonly MotorPosition[] XPositions =
            { MotorPosition.Home, MotorPosition.Load, MotorPosition.Calibrate, MotorPosition.Measure, MotorPosition.Barcode };

        private static readonly MotorPosition[] ZPositions =
        {
            MotorPosition.Home, MotorPosition.Load, MotorPosition.Measure, MotorPosition.Calibrate, MotorPosition.Barcode, MotorPosition.Strip,
            MotorPosition.Inject, MotorPosition.Wait, MotorPosition.TopMix, MotorPosition.BottomMix, MotorPosition.Calibrate2
        };

        /// <summary>
        /// Holds the last move thread: while it is alive, Move ignores new requests, and Cleanup
        /// stops the motors and waits for it.
        /// </summary>
        private Thread _moveThread;

        /// <summary>
        /// False after Init, and true once Fill has shown the positions.
        /// </summary>
        public bool _FillDone;

        /// <summary>
        /// Set only by ShowStopButton; HideStop changes the button without updating this field.
        /// </summary>
        public bool _StopIsVisible;

        public MotorTabCtrl()
        {
            InitializeComponent();
            buttonStop.Visible = false;
        }

        public void Init()
        {
            comboXPositions.Items.Clear();
            comboZPositions.Items.Clear();
            foreach (MotorPosition p in XPositions)
                comboXPositions.Items.Add(p);
            foreach (MotorPosition p in ZPositions)
                comboZPositions.Items.Add(p);
            comboXPositions.SelectedIndex = 0;
            comboZPositions.SelectedIndex = 0;
            _FillDone = false;
        }

        public virtual void Fill()
        {
            Program.mf.PauseMonitoring(true);
            ShowPositions();
            // There is no try/finally here, so if ShowPositions throws, monitoring stays paused
            // and _FillDone stays false.
            _FillDone = true;
            Program.mf.PauseMonitoring(false);
        }

        protected void ShowPositions()
        {
            var motor = Program.mf.GetController().ControllerMotor;
            // Shows the position name followed by its raw value: with XMotorPosition Load and
            // XMotorPositionValue 1234, the text is "Load (1234)".
            Program.SetText(textXPosition, motor.XMotorPosition + " (" + motor.XMotorPositionValue + ")");
            Program.SetText(textZPosition, motor.ZMotorPosition + " (" + motor.ZMotorPositionValue + ")");
        }

        public virtual void EnableTab(bool Enable)
        {
            // buttonStop is not in this list, so Stop stays usable while a move has the tab
            // disabled.
            foreach (Control c in new Control[] { comboXPositions, comboZPositions, buttonMoveX, buttonMoveZ, buttonHomeX, buttonHomeZ,
                checkReadBarcode, buttonLoadCartridge, buttonStripCartridge })
                Program.SetEnabled(c, Enable);
        }

        /// <summary>Stops a move the tab started and waits for its thread.</summary>
        public void Cleanup()
        {
            // StopMotors comes first so the move call can return; Join then waits at most 5
            // seconds, and Cleanup returns even if the thread is still alive.
            if (_moveThread != null && _moveThread.IsAlive)
            {
                Program.mf.GetController().ControllerMotor.StopMotors();
                _moveThread.Join(5000);
            }
        }

        /// <summary>Show is true while a motor moves; stopX when only the tray can be stopped (probes home, stripper set).</summary>
        public void ShowStopButton(bool Show, bool stopX)
        {
            _StopIsVisible = Show;
            // Only the caption depends on stopX; the click handler calls StopMotors either way.
            Program.SetText(buttonStop, stopX ? "Stop X" : "Stop");
            Program.SetVisible(buttonStop, Show);
        }

        public void HideStop(bool Hide)
        {
            Program.SetVisible(buttonStop, !Hide);
        }

        public void StartLoadCartridge(bool ReadBarcode)
        {
            Program.mf.GetController().DoLoadCartridge(ReadBarcode, false);
        }

        private void Move(Action move)
        {
            // A click while a move is running is dropped, not queued.
            if (_moveThread != null && _moveThread.IsAlive)
                return;
            EnableTab(false);
            _moveThread = new Thread(() =>
            {
                // A failed motor call is only traced with its message, so the positions are still
                // refreshed and the tab re-enabled.
                try
                {
                    move();
                }
                catch (Exception ex)
                {
                    XFE.Infrastructure.Diagnostics.TraceHelper.WriteError("MotorTabCtrl.Move; " + ex.Message);
                }
                ShowPositions();
                EnableTab(true);
            }) { Name = "MotorTabMove", IsBackground = true };
            _moveThread.Start();
        }

        private void buttonMoveX_Click(object sender, EventArgs e)
        {
            // The position is read on the UI thread at click time, so the thread moves to this
            // value even if the selection changes before it runs.
            var position = (MotorPosition)comboXPositions.SelectedItem;
            Move(() => Program.mf.GetController().ControllerMotor.XMotorPosition = position);
        }

        private void buttonMoveZ_Click(object sender, EventArgs e)
        {
            var position = (MotorPosition)comboZPositions.SelectedItem;
            Move(() => Program.mf.GetController().ControllerMotor.ZMotorPosition = position);
        }

        private void buttonHomeX_Click(object sender, EventArgs e)
        {
            Move(() => Program.mf.GetController().ControllerMotor.HomeAxis(MotorAxis.X));
        }

        private void buttonHomeZ_Click(object sender, EventArgs e)
        {
            Move(() => Program.mf.GetController().ControllerMotor.HomeAxis(MotorAxis.Z));
        }

        private void buttonLoadCartridge_Click(object sender, EventArgs e)
        {
            // Load and strip call the controller directly, not through Move: a running move does
            // not block them, they do not disable the tab, and Cleanup does not wait for them.
            StartLoadCartridge(checkReadBarcode.Checked);
        }

        private void buttonStripCartridge_Click(object sender, EventArgs e)
        {
            Program.mf.GetController().DoStripCartridge();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            Program.mf.GetController().ControllerMotor.StopMotors();
        }
    }
}
