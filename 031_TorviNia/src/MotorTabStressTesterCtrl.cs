using System;
using System.Drawing;

namespace TorviNia
{
    /// <summary>
    /// "Motor Positions" on the 8-well instruments: the motor tab with the grippers, whose main-window lights the
    /// 8-well layout hides; the box opens or closes them.
    /// </summary>
    public partial class MotorTabStressTesterCtrl : MotorTabCtrl
    {
        public MotorTabStressTesterCtrl()
        {
            InitializeComponent();
        }

        public override void Fill()
        {
            base.Fill();
            bool closed = Program.mf.GetController().ControllerMonitoring.GripperStatus;
            Program.SetBackcolor(lightGrippers, closed ? Color.Lime : Color.DarkGray);
            checkCloseGrippers.Checked = closed;
        }

        public override void EnableTab(bool Enable)
        {
            base.EnableTab(Enable);
            Program.SetEnabled(checkCloseGrippers, Enable);
        }

        private void checkCloseGrippers_Click(object sender, EventArgs e)
        {
            Program.mf.PauseMonitoring(true);
            Program.mf.GetController().ControllerMonitoring.GripperStatus = checkCloseGrippers.Checked;
            Program.SetBackcolor(lightGrippers, Program.mf.GetController().ControllerMonitoring.GripperStatus ? Color.Lime : Color.DarkGray);
            Program.mf.PauseMonitoring(false);
        }
    }
}
