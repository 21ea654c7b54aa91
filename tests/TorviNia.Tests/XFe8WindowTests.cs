/*
 * Tests of the client driving an XFe8 rather than the XFe96 simulator. Each test creates its own
 * App(true) and disposes it at the end of its using block, so no state passes between tests. The
 * tests cover detection of the instrument, the 8-well tab layout and door monitoring, the motor,
 * LED and calibration tabs, a firmware load, and a full O2 calibration run with a cartridge. Each
 * test drives controls through app.Ui, App.Get and handler names passed to Click, and then checks
 * the controller's values or the text from app.Operator.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using XFE.Client.Domain;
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
                // The window title must not carry the simulation marker when a real XFe8 is found.
                Assert.DoesNotContain("SIMULATION", app.Ui(() => app.Window.Text));
                // The XFe8 window must show exactly 15 tabs.
                Assert.Equal(15, app.Ui(() => app.Control<TabControl>("MainTab").TabCount));
                // Every button of each tab shown (hidden ones too, as Abort) lies within its tab page, the 8-well tab
                // area; but the first commit's Measure tab, laid out for the wide window.
                var outside = new List<string>();
                // The page list is built inside app.Ui so the tab collection is read on its UI
                // thread. Each page is then selected in turn so that it is laid out before it is
                // measured.
                foreach (TabPage page in app.Ui(() => app.Control<TabControl>("MainTab").TabPages.Cast<TabPage>().Where(p => p.Name != "MeasureTab").ToArray()))
                {
                    app.SelectTab(page.Name);
                    // Each button's bounds are mapped to screen coordinates and back into the
                    // page's client coordinates. Rectangle.Contains needs the whole button to lie
                    // inside the page, and offenders are collected as "page text: button name" so
                    // a failure lists every one of them.
                    outside.AddRange(app.Ui(() => Buttons(page).Where(b => !page.ClientRectangle.Contains(
                        page.RectangleToClient(b.RectangleToScreen(b.ClientRectangle)))).Select(b => page.Text + ": " + b.Name).ToArray()));
                }
                Assert.Empty(outside);
                app.Operator("door open");
                // After the door-open operator command, the door light must turn red within 10 s.
                Assert.True(App.WaitFor(() => app.Control<Button>("lightDoorStatus").BackColor == Color.Red, 10000));
            }
        }

        /// <summary>
        /// Yields every direct child button, visible or not, but only descends into visible
        /// children. As a result, buttons inside a hidden panel are skipped, while hidden buttons
        /// inside visible containers are still measured.
        /// </summary>
        private static IEnumerable<Button> Buttons(Control parent)
        {
            var children = parent.Controls.Cast<Control>();
            return children.OfType<Button>().Concat(children.Where(c => c.Visible).SelectMany(Buttons));
        }

        [Fact]
        public void The_8_well_motor_led_and_calibration_tabs_reach_the_instrument()
        {
            using (var app = new App(true))
            {
                // Motor Positions: where the tray is, a move to a named position, and the grippers.
                app.SelectTab("MotorPositionsTab");
                var motor = app.Control<MotorTabStressTesterCtrl>("motorTabStressTesterCtrl");
                TextBox x = App.Get<TextBox>(motor, "textXPosition");
                Assert.StartsWith("Home (0)", app.Ui(() => x.Text));
                app.Ui(() => App.Get<ComboBox>(motor, "comboXPositions").SelectedItem = MotorPosition.Load);
                app.Click(motor, "buttonMoveX_Click");
                // The text shows the position name followed by its step count, and the actual text
                // is passed as the failure message.
                Assert.True(App.WaitFor(() => app.Ui(() => x.Text) == "Load (12000)"), app.Ui(() => x.Text));
                // The operator's state report must agree, showing X at 12000.
                Assert.Contains(" X=12000 ", app.Operator("state"));
                // The target is the opposite of the current gripper status, so the click must
                // change the gripper state to pass.
                bool closed = !app.Controller.ControllerMonitoring.GripperStatus;
                app.Ui(() => App.Get<CheckBox>(motor, "checkCloseGrippers").Checked = closed);
                app.Click(motor, "checkCloseGrippers_Click");
                Assert.Equal(closed, app.Controller.ControllerMonitoring.GripperStatus);

                // LED: a well's LED value and state, all off; the analyte's channel read (one on the XFe8: its
                // reference diode at mid-scale, its high-gain diode as the controller reads it).
                app.SelectTab("LEDTab");
                var led = app.Control<LedTabStressTesterCtrl>("ledTabStressTesterCtrl");
                string analyte = app.Ui(() => (string)App.Get<ComboBox>(led, "comboAnalyte").SelectedItem);
                app.Ui(() =>
                {
                    App.Get<TextBox>(led, "textLEDB").Text = "1234";
                    App.Get<CheckBox>(led, "checkLEDB").Checked = true;
                });
                // Runs the Leave handler, which commits the typed LED value to the controller.
                app.Click(led, "textLEDB_Leave");
                Assert.Equal(1234, Board.LedValue(app, analyte, 1, 0));
                Assert.True(Board.LedOn(app, analyte, 1, 0));
                app.Click(led, "buttonAllOff_Click");
                Assert.False(Board.LedOn(app, analyte, 1, 0));
                Assert.False(app.Ui(() => App.Get<CheckBox>(led, "checkLEDB").Checked));
                app.Click(led, "buttonRead_Click");
                // The low-gain reading of channel A must lie between 32700 and 32840.
                Assert.InRange(long.Parse(app.Ui(() => App.Get<TextBox>(led, "textLowA").Text)), 32700, 32840);
                var diodes = app.Controller.ControllerEO;
                long high = diodes.GetHighGainPINDiodeData(diodes.MapBoard(analyte), diodes.MapChannelOnBoard(analyte, 0));
                // Allows a window of 10 counts either side, because the tab and the test read the
                // diode separately.
                Assert.InRange(long.Parse(app.Ui(() => App.Get<TextBox>(led, "textHighA").Text)), high - 10, high + 10);
                // Channel B stays empty because the XFe8 reads only one channel.
                Assert.Equal("", app.Ui(() => App.Get<TextBox>(led, "textHighB").Text));

                // Calibration: the O2 offset shown and set by hand; the parameters dialog.
                app.SelectTab("CalibrationTab");
                var calibration = app.Control<CalibrationTabStressTesterCtrl>("calibrationTabStressTesterCtrl1");
                TextBox offset = App.Get<TextBox>(calibration, "textOffsetO2");
                // The offset box must show the controller's current O2 offset for well 0,
                // formatted with ToString.
                Assert.Equal(app.Controller.GetCurrentCalibrationValue("O2", "Offset", 0).ToString(), app.Ui(() => offset.Text));
                app.Ui(() =>
                {
                    // Auto offset is turned off in the same UI call that types the value, before
                    // the Leave handler runs.
                    App.Get<CheckBox>(calibration, "checkAutoOffset").Checked = false;
                    offset.Text = "1234";
                });
                // Runs the Leave handler with the offset box passed as its sender.
                app.Click(calibration, "textOffsetO2_Leave", offset);
                var eo = app.Controller.ControllerEO;
                Assert.Equal(1234, eo.GetHighGainOffset(eo.MapBoard("O2"), eo.MapChannelOnBoard("O2", 0)));
                // The new offset must reach both the board's high-gain offset and the calibration
                // record.
                Assert.Equal(1234, (int)app.Controller.GetCurrentCalibrationValue("O2", "Offset", 0));
                string target = null;
                // Edit opens the parameters dialog through its handler, and App.Swap returns the
                // old target while typing 16000 in its place.
                app.Edit(calibration, "buttonCalibParameters_Click", f => target = App.Swap(f, "textO2Target", "16000"));
                Assert.Equal("8000", target);
                // The dialog's new target must reach the controller.
                Assert.Equal(16000, app.Controller.GetLEDTarget("O2"));
            }
        }

        [Fact]
        public void A_firmware_load_from_the_loader_tab_leaves_the_instrument_connected()
        {
            using (var app = new App(true))
            {
                // A short EO board file, revision 0.50 (the board has 0.45).
                string file = XfeTests.S19File.Write(Path.Combine(Path.GetTempPath(), "102869-251_H0_S50.s19"));

                app.SelectTab("LoaderTab");
                var loader = app.Control<LoaderTabCtrl>("loaderTabCtrl");
                app.FileName = file;
                app.Click(loader, "buttonBrowse_Click");
                app.Click(loader, "buttonLoad_Click");
                // The status check is off while the load runs; the side panel says why.
                Assert.Equal("Loading firmware on EOBoard1", app.Ui(() => app.Control<TextBox>("textBusyMessage").Text));
                // The load must finish with the label reading "EOBoard1: FirmwareUpdated 0".
                Assert.True(App.WaitFor(() => app.Ui(() => App.Get<Label>(loader, "labelProgress").Text) == "EOBoard1: FirmwareUpdated 0"));
                // The status check, back on, runs every 1.5 s: a few of them after the load.
                Thread.Sleep(6000);
                Assert.False(app.Window.Offline);
                Assert.False(app.Ui(() => app.Control<TextBox>("textMonitoringOFF").Visible));
                // The instrument must still answer a connection check after the load.
                Assert.True(app.Controller.ControllerCommunication.CheckConnection());
            }
        }

        [Fact]
        public void The_8_well_calibration_loads_the_cartridge_and_runs_to_its_end()
        {
            using (var app = new App(true))
            {
                // Tells the instrument a cartridge is in before the calibration starts.
                app.Operator("cartridge in");
                app.SelectTab("CalibrationTab");
                var tab = app.Control<CalibrationTabStressTesterCtrl>("calibrationTabStressTesterCtrl1");
                // Answers No only to the question about taking calibration info from the cartridge
                // barcode, and OK to every other prompt.
                app.Answer = (caption, text) => text.Contains("calibration info from the cartridge barcode") ? "No" : "OK";
                app.Ui(() =>
                {
                    App.Get<ComboBox>(tab, "comboCalibrationSelection").SelectedItem = "O2";
                    App.Get<ComboBox>(tab, "comboThingsSelection").SelectedIndex = 2;
                    App.Get<CheckBox>(tab, "checkDoPreCalib").Checked = false;
                });
                app.Click(tab, "buttonCalibrate_Click_1");
                // Waits up to 300000 ms (five minutes) for the tab's private _calibrating flag to
                // clear.
                Assert.True(App.WaitFor(() => !App.Get<bool>(tab, "_calibrating"), 300000));
                Assert.True(app.Controller.CartridgeDetected);
                // The state report must show the cartridge at the head after loading.
                Assert.Contains("cartridge=head", app.Operator("state"));
                Assert.True((bool)app.Controller.GetCurrentCalibrationValue("O2", "CalibrationDone", 0));
                // Each of the 8 wells must have an O2 LED value from 1 to 10000.
                for (int well = 0; well < 8; well++)
                    Assert.InRange((int)app.Controller.GetCurrentCalibrationValue("O2", "LEDValue", well), 1, 10000);
                // The Calibrate button must be shown again once the run ends.
                Assert.True(app.Ui(() => App.Get<Button>(tab, "buttonCalibrate").Visible));
            }
        }
    }
}
