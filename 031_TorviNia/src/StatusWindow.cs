/*
 * Shows the status of two motor axes, X and Z, as disabled buttons that act as lights, red for a
 * set flag and dark gray for a clear one. Each axis keeps its flags in a public bool array:
 * CheckMotorStatus fills most entries from the controller returned by Program.mf.GetController()
 * and then repaints the lights from the array. The moving and agitating entries are only read
 * here, so they must be written from outside. The Set methods repaint lights directly and leave
 * the arrays untouched. All members touch controls, so they must run on the thread that owns the
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XFE.Client.Domain;

namespace TorviNia
{
    public partial class StatusWindow : Form
    {
        /// <summary>
        /// X flags by index: 0 moving, 1 stopped, 2 home, 3 busy, 4 valid position, 5 error, 6
        /// stalled, 7 interlock. Index 0 is never assigned in this class, so callers must set it
        /// before CheckMotorStatus repaints.
        /// </summary>
        public bool[] _XMotorStatus;
        /// <summary>
        /// Z flags use the same indices 0 to 7 as X, plus index 8 for agitating. Entries 0 and 8
        /// are never assigned in this class.
        /// </summary>
        public bool[] _ZMotorStatus;

        public StatusWindow()
        {
            InitializeComponent();
            // The sizes fix the index layout, 8 for X and 9 for Z, so a new flag needs a larger
            // array here as well as a new light.
            _XMotorStatus = new bool[8];
            _ZMotorStatus = new bool[9];
        }

        #region Methods

        /// <summary>
        /// Lights only the X moving indicator and darkens every other X light, including encoder
        /// and reposition. The array is not changed, so a later CheckMotorStatus call repaints from
        /// whatever the array and controller hold.
        /// </summary>
        public void SetMovingX()
        {
            this.lightXMoving.BackColor = Color.Red;
            this.lightXStopped.BackColor = Color.DarkGray;
            this.lightXHome.BackColor = Color.DarkGray;
            this.lightXBusy.BackColor = Color.DarkGray;
            this.lightXVPos.BackColor = Color.DarkGray;
            this.lightXError.BackColor = Color.DarkGray;
            this.lightXStalled.BackColor = Color.DarkGray;
            this.lightXInterlock.BackColor = Color.DarkGray;
            this.lightXEncoder.BackColor = Color.DarkGray;
            this.lightXReposition.BackColor = Color.DarkGray;
        }

        /// <summary>
        /// Same as SetMovingX for Z, and it also darkens the agitating light, which has no X
        /// counterpart.
        /// </summary>
        public void SetMovingZ()
        {
            this.lightZMoving.BackColor = Color.Red;
            this.lightZStopped.BackColor = Color.DarkGray;
            this.lightZHome.BackColor = Color.DarkGray;
            this.lightZBusy.BackColor = Color.DarkGray;
            this.lightZVPos.BackColor = Color.DarkGray;
            this.lightZError.BackColor = Color.DarkGray;
            this.lightZStalled.BackColor = Color.DarkGray;
            this.lightZInterlock.BackColor = Color.DarkGray;
            this.lightZAgitating.BackColor = Color.DarkGray;
            this.lightZEncoder.BackColor = Color.DarkGray;
            this.lightZReposition.BackColor = Color.DarkGray;
        }

        /// <summary>
        /// Differs from SetMovingZ only in lighting agitating as well as moving, so both lights end
        /// up red together.
        /// </summary>
        public void SetAgitatingZ()
        {
            this.lightZMoving.BackColor = Color.Red;
            this.lightZStopped.BackColor = Color.DarkGray;
            this.lightZHome.BackColor = Color.DarkGray;
            this.lightZBusy.BackColor = Color.DarkGray;
            this.lightZVPos.BackColor = Color.DarkGray;
            this.lightZError.BackColor = Color.DarkGray;
            this.lightZStalled.BackColor = Color.DarkGray;
            this.lightZInterlock.BackColor = Color.DarkGray;
            this.lightZAgitating.BackColor = Color.Red;
            this.lightZEncoder.BackColor = Color.DarkGray;
            this.lightZReposition.BackColor = Color.DarkGray;
        }

        /// <summary>
        /// Repaints one axis, or both when Axis is null, which is the default. With checkStatus
        /// true, entries 1 to 7 are refreshed from the controller first. With false, the cached
        /// entries are drawn as they stand. The encoder and reposition lights are queried every
        /// time in both cases.
        /// </summary>
        public void CheckMotorStatus(MotorAxis? Axis = null, bool checkStatus = true)
        {
            if ((Axis == MotorAxis.X) || (Axis == null))
            {
                // Moving is painted from the array before any controller read, because this method
                // never updates index 0.
                if (_XMotorStatus[0] == true) // moving
                    this.lightXMoving.BackColor = Color.Red;
                else
                    this.lightXMoving.BackColor = Color.DarkGray;
                // With checkStatus false, this block is skipped, and the stopped through interlock
                // lights show the values from the last refresh, or false after construction.
                if (checkStatus == true)
                {
                    // A single status byte feeds seven flags. Bit positions 0, 2, 3, 4, 5, 6 and 7
                    // go to indices 1 to 7, and position 1 is never read. For example, bit 2 lands
                    // in index 2 and bit 0 in index 1.
                    byte status = Program.mf.GetController().ControllerMotor.GetMotorStatusByte(MotorAxis.X);
                    this._XMotorStatus[1] = Program.mf.GetController().ControllerMonitoring.BitStatus(0, status); //stopped
                    this._XMotorStatus[2] = Program.mf.GetController().ControllerMonitoring.BitStatus(2, status); //home
                    this._XMotorStatus[3] = Program.mf.GetController().ControllerMonitoring.BitStatus(3, status); //busy
                    this._XMotorStatus[4] = Program.mf.GetController().ControllerMonitoring.BitStatus(4, status); //valid position
                    this._XMotorStatus[5] = Program.mf.GetController().ControllerMonitoring.BitStatus(5, status); //error
                    this._XMotorStatus[6] = Program.mf.GetController().ControllerMonitoring.BitStatus(6, status); // stalled
                    this._XMotorStatus[7] = Program.mf.GetController().ControllerMonitoring.BitStatus(7, status); // interlock
                }
                if (_XMotorStatus[1] == true) // stopped
                    this.lightXStopped.BackColor = Color.Red;
                else
                    this.lightXStopped.BackColor = Color.DarkGray;
                if (_XMotorStatus[2] == true) // home
                    this.lightXHome.BackColor = Color.Red;
                else
                    this.lightXHome.BackColor = Color.DarkGray;
                if (_XMotorStatus[3] == true) // busy
                    this.lightXBusy.BackColor = Color.Red;
                else
                    this.lightXBusy.BackColor = Color.DarkGray;
                if (_XMotorStatus[4] == true) // valid position
                    this.lightXVPos.BackColor = Color.Red;
                else
                    this.lightXVPos.BackColor = Color.DarkGray;
                if (_XMotorStatus[5] == true) // error
                    this.lightXError.BackColor = Color.Red;
                else
                    this.lightXError.BackColor = Color.DarkGray;
                if (_XMotorStatus[6] == true) // stalled
                    this.lightXStalled.BackColor = Color.Red;
                else
                    this.lightXStalled.BackColor = Color.DarkGray;
                if (_XMotorStatus[7] == true) // interlock
                    this.lightXInterlock.BackColor = Color.Red;
                else
                    this.lightXInterlock.BackColor = Color.DarkGray;
                // GetSpecialProperty returns an object that is unboxed to bool, so it must return
                // a boxed bool for these keys. Anything else, null included, throws before the
                // light is painted.
                if (((bool)Program.mf.GetController().ControllerMotor.GetSpecialProperty("EncoderError", MotorAxis.X)) == true) // encoder error
                    this.lightXEncoder.BackColor = Color.Red;
                else
                    this.lightXEncoder.BackColor = Color.DarkGray;
                if (((bool)Program.mf.GetController().ControllerMotor.GetSpecialProperty("RepositionError", MotorAxis.X)) == true) // repositioning error
                    this.lightXReposition.BackColor = Color.Red;
                else
                    this.lightXReposition.BackColor = Color.DarkGray;
            }
            // This check is separate from the X check rather than an else, so a null Axis runs
            // both blocks in turn, X first.
            if ((Axis == MotorAxis.Z) || (Axis == null))
            {
                // Agitating comes only from index 8, which this method never writes. It keeps the
                // caller's value whatever checkStatus is.
                if (_ZMotorStatus[8] == true) // agitating
                    this.lightZAgitating.BackColor = Color.Red;
                else
                    this.lightZAgitating.BackColor = Color.DarkGray;
                if (_ZMotorStatus[0] == true) // moving
                    this.lightZMoving.BackColor = Color.Red;
                else
                    this.lightZMoving.BackColor = Color.DarkGray;
                if (checkStatus == true)
                {
                    // Uses the same bit-to-index mapping as the X block, read from the Z axis
                    // status byte.
                    byte status = Program.mf.GetController().ControllerMotor.GetMotorStatusByte(MotorAxis.Z);
                    this._ZMotorStatus[1] = Program.mf.GetController().ControllerMonitoring.BitStatus(0, status); //stopped
                    this._ZMotorStatus[2] = Program.mf.GetController().ControllerMonitoring.BitStatus(2, status); // home
                    this._ZMotorStatus[3] = Program.mf.GetController().ControllerMonitoring.BitStatus(3, status); // busy
                    this._ZMotorStatus[4] = Program.mf.GetController().ControllerMonitoring.BitStatus(4, status); // valid position
                    this._ZMotorStatus[5] = Program.mf.GetController().ControllerMonitoring.BitStatus(5, status); // error
                    this._ZMotorStatus[6] = Program.mf.GetController().ControllerMonitoring.BitStatus(6, status); // stalled
                    this._ZMotorStatus[7] = Program.mf.GetController().ControllerMonitoring.BitStatus(7, status); // interlock
                }
                if (_ZMotorStatus[1] == true) // stopped
                    this.lightZStopped.BackColor = Color.Red;
                else
                    this.lightZStopped.BackColor = Color.DarkGray;
                if (_ZMotorStatus[2] == true) // home
                    this.lightZHome.BackColor = Color.Red;
                else
                    this.lightZHome.BackColor = Color.DarkGray;
                if (_ZMotorStatus[3] == true) // busy
                    this.lightZBusy.BackColor = Color.Red;
                else
                    this.lightZBusy.BackColor = Color.DarkGray;
                if (_ZMotorStatus[4] == true) // valid position
                    this.lightZVPos.BackColor = Color.Red;
                else
                    this.lightZVPos.BackColor = Color.DarkGray;
                if (_ZMotorStatus[5] == true) // error
                    this.lightZError.BackColor = Color.Red;
                else
                    this.lightZError.BackColor = Color.DarkGray;
                if (_ZMotorStatus[6] == true) // stalled
                    this.lightZStalled.BackColor = Color.Red;
                else
                    this.lightZStalled.BackColor = Color.DarkGray;
                if (_ZMotorStatus[7] == true) // interlock
                    this.lightZInterlock.BackColor = Color.Red;
                else
                    this.lightZInterlock.BackColor = Color.DarkGray;
                if (((bool)Program.mf.GetController().ControllerMotor.GetSpecialProperty("EncoderError", MotorAxis.Z)) == true) // encoder error
                    this.lightZEncoder.BackColor = Color.Red;
                else
                    this.lightZEncoder.BackColor = Color.DarkGray;
                if (((bool)Program.mf.GetController().ControllerMotor.GetSpecialProperty("RepositionError", MotorAxis.Z)) == true) // repositioning error
                    this.lightZReposition.BackColor = Color.Red;
                else
                    this.lightZReposition.BackColor = Color.DarkGray;
            }

        }

        #endregion

        #region Events

        /// <summary>
        /// The form has no control box, so this button is the only way to dismiss it from its own
        /// window.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Hide keeps the form and its status arrays alive, so the same instance can be shown
            // again without rebuilding its state.
            this.Hide();
        }

        #endregion
    }
}
