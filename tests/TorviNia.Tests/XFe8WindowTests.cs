using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>Beside the instrument stand-in: the XFe8 is found on its port and the window is laid out for 8 wells.</summary>
    public class XFe8WindowTests
    {
        [Fact]
        public void The_XFe8_is_found_without_the_LCD_tab_and_its_door_is_monitored()
        {
            using (var app = new App(true))
            {
                Assert.Equal("ControllerXFe_8", app.Controller.Name);
                Assert.DoesNotContain("SIMULATION", app.Ui(() => app.Window.Text));
                Assert.Equal(15, app.Ui(() => app.Control<TabControl>("MainTab").TabCount));
                app.Operator("door open");
                Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.Red, 10000));
            }
        }
    }
}
