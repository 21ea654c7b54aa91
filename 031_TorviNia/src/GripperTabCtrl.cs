using System.Drawing;
using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "Grippers & Strippers": the two gripper sensors, the stripper and whether the grippers are closed; SaveInfo opens
    /// or closes the grippers as the box says.
    /// </summary>
    public partial class GripperTabCtrl : UserControl
    {
        public GripperTabCtrl()
        {
            InitializeComponent();
        }

        public void Fill()
        {
            var monitoring = Program.mf.GetController().ControllerMonitoring;
            Program.mf.PauseMonitoring(true);
            // The 8-well boards have no named gripper sensors (they answer 0): the lights stay grey.
            Program.SetBackcolor(lightSensor1, Equals(monitoring.GetSpecialProperty("GripperSensor1"), true) ? Color.Lime : Color.DarkGray);
            Program.SetBackcolor(lightSensor2, Equals(monitoring.GetSpecialProperty("GripperSensor2"), true) ? Color.Lime : Color.DarkGray);
            Program.SetBackcolor(lightStripper, monitoring.StripperStatus ? Color.Lime : Color.DarkGray);
            checkGrippersClosed.Checked = monitoring.GripperStatus;
            Program.mf.PauseMonitoring(false);
        }

        public void SaveInfo()
        {
            var monitoring = Program.mf.GetController().ControllerMonitoring;
            Program.mf.PauseMonitoring(true);
            if (monitoring.GripperStatus != checkGrippersClosed.Checked)
                monitoring.GripperStatus = checkGrippersClosed.Checked;
            Program.mf.PauseMonitoring(false);
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(checkGrippersClosed, Enable);
        }
    }
}
