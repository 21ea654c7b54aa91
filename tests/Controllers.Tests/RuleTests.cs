/*
 * Checks rules several jobs rest on, each with its own SimulatorHost: the controller name and
 * instrument list the locator gives, the plate layout of a new assay, settings keyed per model,
 * the door and cover interlocks on motor moves, and the result of a cartridge load whose prompt is
 * refused.
 */
using System.Linq;
using ControllerBase;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using Xunit;

namespace Controllers.Tests
{
    /// <summary>The rules the jobs rest on: what the locator finds, the instrument types, the motor interlocks, an aborted prompt.</summary>
    public class RuleTests
    {
        [Fact]
        public void LocatorFindsControllersByAssemblyNameAndTheInstrumentTypes()
        {
            using (var host = new SimulatorHost())
            {
                Assert.Equal("ControllerXFe_96Sim", host.Controller.Name);
                // GetController returns null for a name it doesn't find rather than throwing.
                Assert.Null(host.Locator.GetController("ControllerXFe_96P"));
                // Each instrument prints as Name:Device:NumberOfWells, sorted so the check doesn't
                // rest on the locator's order.
                Assert.Equal(new[] { "XFe24:xfe24:24", "XFe8:xfe8:8", "XFe96:xfe96:96" },
                    host.Locator.Instruments.Select(i => i.Name + ":" + i.Device + ":" + i.NumberOfWells).OrderBy(s => s));

                // A new assay has the model's plate, its wells row by row.
                var assay = (XfeAssay)host.Locator.Instruments.Single(i => i.Device == InstrumentTypeID.xfe24).CreateAssay();
                Assert.Equal(new[] { 4, 6 }, new[] { assay.Plate.RowCount, assay.Plate.ColumnCount });
                // Wells run row by row over 6 columns, so index 8 is row 1, column 2 (8 / 6 = 1, 8
                // % 6 = 2), both counted from zero.
                Assert.Equal(new[] { 1, 2 }, new[] { assay.Plate.Wells[8].RowIndex, assay.Plate.Wells[8].ColumnIndex });
            }
        }

        [Fact]
        public void InstrumentSettingsAreKeptPerModel()
        {
            using (var host = new SimulatorHost())
            {
                // The key's suffix 96 picks the model: the 96-well instrument's ZStrip becomes
                // 4321 while the 24-well model keeps 0.
                host.Settings.Set("ZStrip96", "4321", "");
                Assert.Equal(4321, host.Instrument.ZStrip);
                Assert.Equal(0, host.Locator.Instruments.Single(i => i.Device == InstrumentTypeID.xfe24).ZStrip);
                // The defaults the configuration parts register carry the model's suffix.
                Assert.Equal("3", host.Settings.GetDefault("EquilibrationCount8"));
            }
        }

        [Fact]
        public void OpenDoorStopsProbesAndOpenCoverStopsEveryMove()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                var monitoring = (ControllerMonitoringSimulationBase)host.Controller.ControllerMonitoring;
                var motor = host.Controller.ControllerMotor;

                // With the door open a probe move is refused: Z stays Home and MotionError is set.
                monitoring.DoorStatus = true;
                motor.ZMotorPosition = MotorPosition.Measure;
                Assert.Equal(MotorPosition.Home, motor.ZMotorPosition);
                Assert.True(motor.MotionError);
                // The caller's monitoring then ends its action.
                Assert.True(host.Controller.MonitorInstrument(false));
                // After that monitoring call the tray move goes through and MotionError is clear,
                // so the open door blocks only the probes.
                motor.XMotorPosition = MotorPosition.Load;
                Assert.Equal(MotorPosition.Load, motor.XMotorPosition);
                Assert.False(motor.MotionError);

                monitoring.DoorStatus = false;
                // An open cover blocks X as well: the tray stays at Load and MotionError is set
                // again.
                monitoring.CoverStatus = true;
                motor.XMotorPosition = MotorPosition.Home;
                Assert.Equal(MotorPosition.Load, motor.XMotorPosition);
                Assert.True(motor.MotionError);
            }
        }

        [Fact]
        public void AbortedLoadPromptLoadsNoCartridge()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // Every prompt is answered false, so the load prompt is refused; the load must
                // then leave no cartridge and an empty barcode.
                host.Answer = request => false;
                host.Controller.DoLoadCartridge(true, false, false);
                Assert.NotEqual(XFELoadCartridgeResultType.Success, host.Controller.LastLoadCartridgeResult);
                Assert.False(host.Controller.CartridgeDetected);
                Assert.Equal("", host.Controller.ControllerBarcode.CurrentCartridgeBarcode);
            }
        }
    }
}
