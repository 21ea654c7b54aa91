using System.Windows.Forms;

namespace TorviNia
{
    /// <summary>
    /// "LCD": the text of the instrument's display (two rows, as last written from this tab; the display cannot be read
    /// back) and whether it shows the temperature. SaveInfo writes them to the display.
    /// </summary>
    public partial class LCDTabCtrl : UserControl
    {
        private string _row1 = "";
        private string _row2 = "";

        public LCDTabCtrl()
        {
            InitializeComponent();
        }

        public void Fill()
        {
            textRow1.Text = _row1;
            textRow2.Text = _row2;
            checkTemperatureDisplay.Checked = Program.mf.GetController().ControllerLCD.LCDTemperatureDisplayStatus;
        }

        public void SaveInfo()
        {
            var lcd = Program.mf.GetController().ControllerLCD;
            Program.mf.PauseMonitoring(true);
            lcd.LCDTemperatureDisplayStatus = checkTemperatureDisplay.Checked;
            if (textRow1.Text != _row1)
                lcd.LCDWrite(0, _row1 = textRow1.Text);
            if (textRow2.Text != _row2)
                lcd.LCDWrite(1, _row2 = textRow2.Text);
            Program.mf.PauseMonitoring(false);
        }

        public void EnableTab(bool Enable)
        {
            Program.SetEnabled(textRow1, Enable);
            Program.SetEnabled(textRow2, Enable);
            Program.SetEnabled(checkTemperatureDisplay, Enable);
        }
    }
}
