/*
 * Moves the simulated instrument's tray and probes through the controller. It checks both the
 * controller's recorded motor positions and the simulator's own state text, read through
 * Operator("state"). The DoMove calls return false on success.
 */
using XFE.Client.Domain;
using XFE.Infrastructure.Instrument.Controller;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class MotionTests
    {
        [Fact]
        public void TrayAndProbesGoToTheirPositions()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                Assert.False(controller.DoMoveTray(new MoveInfo(MotorAxis.X, MotorPosition.Load), false));
                Assert.Equal(MotorPosition.Load, controller.ControllerMotor.XMotorPosition);
                // The simulator's state text confirms each move independently of the controller's
                // own position bookkeeping.
                Assert.Contains("X=12000 Z=0", device.Instrument.Operator("state"));
                Assert.False(controller.DoMoveProbes(new MoveInfo(MotorAxis.Z, MotorPosition.Measure), false));
                Assert.Equal(MotorPosition.Measure, controller.ControllerMotor.ZMotorPosition);
                // After the probes reach Measure the simulator also reports the tray at X=6000,
                // not the 12000 of Load.
                Assert.Contains("X=6000 Z=13000", device.Instrument.Operator("state"));
            }
        }

        /// <summary>The probes do not go down while the door is open: the controller refuses the move.</summary>
        [Fact]
        public void ProbesStayUpWhileTheDoorIsOpen()
        {
            using (var device = new DeviceHost())
            {
                var controller = device.Controller;
                Assert.True(controller.Connect(device.Type));
                device.Instrument.Operator("door open");
                // The return value is not checked here. The refusal shows instead in the simulator
                // keeping Z at 0 and the controller still recording Home.
                controller.DoMoveProbes(new MoveInfo(MotorAxis.Z, MotorPosition.Measure), false);
                Assert.Contains("Z=0 door=open", device.Instrument.Operator("state"));
                Assert.Equal(MotorPosition.Home, controller.ControllerMotor.ZMotorPosition);
            }
        }
    }
}
