/*
 * Checks the main window against the shared XFe96 simulator. At start-up the simulated controller
 * is chosen with all 16 tabs shown, and the status lights follow the simulated door and tray
 * temperature. A controller prompt must wait for OK before the cartridge load completes. Apply
 * saves the tab shown and leaving a tab saves it. Cancelling Exit keeps the status monitoring
 * running.
 */
using System.Drawing;
using System.Windows.Forms;
using ControllerBase;
using XFE.Infrastructure.Events;
using Xunit;

namespace TorviNia.Tests
{
    /// <summary>The main window on the XFe96 simulator: start-up, status monitoring, controller prompts, Apply and tab changes.</summary>
    public partial class MainWindowTests : IClassFixture<OnSimulator>
    {
        private readonly App app;

        public MainWindowTests(OnSimulator program)
        {
            app = program.App;
        }

        [Fact]
        public void Without_an_instrument_the_chosen_simulator_is_connected_and_the_tabs_open()
        {
            Assert.Equal("ControllerXFe_96Sim", app.Controller.Name);
            Assert.Contains("SIMULATION", app.Ui(() => app.Window.Text));
            Assert.Equal(16, app.Ui(() => app.Control<TabControl>("MainTab").TabCount));
            // Lime on the instrument light means the controller is connected.
            Assert.Equal(Color.Lime, app.Control<Button>("lightInstrumentStatus").BackColor);
        }

        [Fact]
        public void Status_monitoring_shows_the_door_and_the_tray_temperature()
        {
            // The cast reaches the simulated monitoring, whose door state the test can set
            // directly.
            var monitoring = (ControllerMonitoringSimulationBase)app.Controller.ControllerMonitoring;
            monitoring.DoorStatus = true;
            // Lights are updated by status monitoring, not at once, so each change is waited for
            // up to ten seconds.
            Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.Red, 10000));
            monitoring.DoorStatus = false;
            Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.DarkGray, 10000));
            double temperature;
            Assert.True(double.TryParse(app.Ui(() => app.Control<TextBox>("textTrayTemp").Text), out temperature));
        }

        [Fact]
        public void A_controller_prompt_is_shown_and_OK_answers_the_controller()
        {
            ActionMessage message = app.Window._MessageWindow;
            // With Prompt cleared, the load's prompt is left showing until the test presses OK
            // itself. Prompt is then set back to "OK" so the load's later prompts are answered.
            app.Prompt = null;
            app.Controller.DoLoadCartridge(false, false);
            Assert.True(App.WaitFor(() => message.Visible, 20000));
            // The click runs through Invoke because the message window belongs to the UI thread.
            message.Invoke(new System.Action(() => App.Get<Button>(message, "buttonOK").PerformClick()));
            app.Prompt = "OK";
            Assert.True(App.WaitFor(() => app.Controller.CartridgeDetected, 60000));
            Assert.True(App.WaitFor(() => app.Control<Button>("LightCartridge").BackColor == Color.Lime, 10000));
        }

        [Fact]
        public void Apply_saves_the_tab_shown_and_a_tab_change_saves_the_tab_left()
        {
            app.SelectTab("LCDTab");
            var lcd = app.Control<LCDTabCtrl>("lcdTabCtrl");
            app.Ui(() => App.Get<TextBox>(lcd, "textRow1").Text = "TorviNia");
            app.Click(app.Window, "buttonApply_Click");
            Assert.Equal("TorviNia", ((ControllerLCDSimulationBase)app.Controller.ControllerLCD).Row1Text);

            app.SelectTab("GripperTab");
            // The gripper is set to the opposite of its current state, so the value read back can
            // only come from the save made on leaving the tab.
            bool closed = !app.Controller.ControllerMonitoring.GripperStatus;
            app.Ui(() => App.Get<CheckBox>(app.Control<GripperTabCtrl>("gripperTabCtrl"), "checkGrippersClosed").Checked = closed);
            app.SelectTab("GeneralInfoTab");
            Assert.Equal(closed, app.Controller.ControllerMonitoring.GripperStatus);
        }

        [Fact]
        public void Exit_answered_Cancel_keeps_the_status_monitoring()
        {
            // Only the "Are you sure" question gets Cancel. The answer goes back to OK at once so
            // the shared program is not left refusing prompts.
            app.Answer = (caption, text) => text.StartsWith("Are you sure") ? "Cancel" : "OK";
            app.Click(app.Window, "buttonExit_Click");
            app.Answer = (caption, text) => "OK";
            var monitoring = (ControllerMonitoringSimulationBase)app.Controller.ControllerMonitoring;
            // Door changes still reaching the light prove monitoring survived the cancelled exit.
            monitoring.DoorStatus = true;
            Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.Red, 10000));
            monitoring.DoorStatus = false;
            Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.DarkGray, 10000));
        }
    }
}
