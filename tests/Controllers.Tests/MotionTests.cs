/*
 * Drives a simulated instrument and checks the results. Each test creates a SimulatorHost,
 * connects its controller to the host's instrument and runs a tray or probe move, a cartridge or
 * plate operation, or a temperature update. The asserts read motor positions, the controller's
 * last-result properties and the attention requests the host recorded. One test builds the
 * controller manager from the host's container and a locator that always returns the host's
 * controller. That test polls for the result, since the manager moves on another thread. Disposing
 * the host ends each test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace Controllers.Tests
{
    /// <summary>Moving the tray and the probes, loading and stripping a cartridge, loading and ejecting a plate.</summary>
    public class MotionTests
    {
        [Fact]
        public void TrayAndProbesMove()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // Moving the tray to Load leaves the probes at Home.
                host.Controller.DoMoveTray(new MoveInfo(MotorAxis.X, MotorPosition.Load), false);
                Assert.Equal(MotorPosition.Load, host.Controller.ControllerMotor.XMotorPosition);
                Assert.Equal(MotorPosition.Home, host.Controller.ControllerMotor.ZMotorPosition);

                // The probes go to Measure with the tray at Cartridge, so this move also moves the
                // tray.
                host.Controller.DoMoveProbes(new MoveInfo(MotorAxis.Z, MotorPosition.Measure), false);
                Assert.Equal(MotorPosition.Measure, host.Controller.ControllerMotor.ZMotorPosition);
                Assert.Equal(MotorPosition.Cartridge, host.Controller.ControllerMotor.XMotorPosition);
                Assert.Equal(XFEMoveResultType.Success, host.Controller.LastMoveResult);
            }
        }

        /// <summary>The host's instruments, with its controller under any name.</summary>
        private class HostLocator : IAppAndInstrumentLocator
        {
            /// <summary>
            /// Each member passes through to the host's locator except GetController.
            /// </summary>
            private readonly SimulatorHost host;
            public HostLocator(SimulatorHost host) { this.host = host; }
            public IEnumerable<IInstrumentType> Instruments => host.Locator.Instruments;
            public IInstrumentType GetInstrument(Guid instrumentId) => host.Locator.GetInstrument(instrumentId);
            /// <summary>
            /// The name is ignored, so the manager gets the host's controller whatever name it asks
            /// for.
            /// </summary>
            public IInstrumentController GetController(string controllerName) => host.Controller;
            public IEnumerable<ITestInterface> Tests => host.Locator.Tests;
            public ITestInterface GetTest(Guid testId) => host.Locator.GetTest(testId);
            public IEnumerable<IDataQCTestInterface> DataQCTests => host.Locator.DataQCTests;
            public IDataQCTestInterface GetDataQCTest(Guid testId) => host.Locator.GetDataQCTest(testId);
        }

        [Fact]
        public void ManagerMovesTheProbesDown()
        {
            using (var host = new SimulatorHost())
            {
                var parts = host.Container;
                // The parts come from the host's container and the settings from the host; the two
                // arguments given as null aren't needed for this move.
                var manager = new ControllerBase.Services.XfeNewControllerManager(host.Events, null, parts.GetExportedValue<IXfeFileManager>(),
                    parts.GetExportedValue<IAuditLogFileManager>(), parts.GetExportedValue<ICalibrationDataFileManager>(), parts.GetExportedValue<IXfeCartridgeService>(),
                    parts.GetExportedValue<IXfePlateService>(), host.Settings, parts.GetExportedValue<ICartridgeBarcodeCacheProvider>(),
                    parts.GetExportedValue<IPlateBarcodeCacheProvider>(), new HostLocator(host), parts.GetExportedValue<ITestServiceProvider>(), null);
                // The controller is connected before the manager asks for the move.
                host.Controller.Connect(host.Instrument);
                manager.MoveProbes(false);
                // The move runs on its own thread.
                for (int i = 0; i < 100 && host.Controller.ControllerMotor.ZMotorPosition != MotorPosition.Down; i++)
                    Thread.Sleep(50);
                // The loop gives up after 100 waits of 50 ms, about 5 seconds, and the assert then
                // fails with the last position.
                Assert.Equal(MotorPosition.Down, host.Controller.ControllerMotor.ZMotorPosition);
            }
        }

        [Fact]
        public void CartridgeLoadsWithItsBarcodeAndStrips()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                host.Controller.DoLoadCartridge(true, false, false);
                // The host must have been asked about an expired cartridge, yet the load below
                // still reports Success.
                Assert.True(host.Asked(ClientAttentionRequest.CartridgeIsExpired));
                Assert.Equal(XFELoadCartridgeResultType.Success, host.Controller.LastLoadCartridgeResult);
                Assert.True(host.Controller.CartridgeDetected);
                Assert.StartsWith("W80189", host.Controller.ControllerBarcode.CurrentCartridgeBarcode);

                // Stripping clears CartridgeDetected.
                host.Controller.DoStripCartridge(false);
                Assert.Equal(XFEStripCartridgeResultType.Success, host.Controller.LastStripCartridgeResult);
                Assert.False(host.Controller.CartridgeDetected);
            }
        }

        [Fact]
        public void PlateLoadsAndEjects()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // The attention request passed in is the one the host records.
                host.Controller.DoLoadPlate(false, "Load the plate", ClientAttentionRequest.LoadSupportPlate);
                Assert.True(host.Asked(ClientAttentionRequest.LoadSupportPlate));
                Assert.Equal(XFELoadPlateResultType.Success, host.Controller.LastLoadPlateResult);
                // A loaded plate leaves the tray at Cartridge, and ejecting brings it back to
                // Home.
                Assert.Equal(MotorPosition.Cartridge, host.Controller.ControllerMotor.XMotorPosition);

                host.Controller.DoEjectPlate(false, "Remove the plate", ClientAttentionRequest.RemovePlate);
                Assert.True(host.Asked(ClientAttentionRequest.RemovePlate));
                Assert.Equal(MotorPosition.Home, host.Controller.ControllerMotor.XMotorPosition);
            }
        }

        [Fact]
        public void PlateLoadEntryReturnsOnceLoaded()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // The load runs as a task, so a hang shows as a failed Wait instead of blocking
                // the test run.
                var load = Task.Run(() => ((ControllerBase.XFeControllerBase)host.Controller).PerformLoadPlate(new LoadPlateInfo("", ClientAttentionRequest.LoadSupportPlate)));
                // Wait returns false if the load hasn't finished within one minute.
                Assert.True(load.Wait(TimeSpan.FromMinutes(1)));
                Assert.Equal(XFELoadPlateResultType.Success, host.Controller.LastLoadPlateResult);
            }
        }

        [Fact]
        public void TrayTemperatureIsSetAndRead()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // As the host's monitor loop does: the monitoring info carries heater state and set point, and
                // MonitorTemperature reads the tray (still at ambient: 21 to 22) before it passes them on.
                host.Controller.SetTemperatureMonitoringInfo(true, false, 1.0, 30);
                Assert.InRange(host.Controller.MonitorTemperature(), 21, 22);
                // The target of 30 and the heater state come from the monitoring info set above.
                Assert.Equal(30, host.Controller.ControllerTemperature.CurrentTrayTargetTemperature);
                Assert.True(host.Controller.ControllerTemperature.TrayHeaterStatus);
                // The simulated readings are the set point plus up to 0.99 while heating.
                Assert.InRange(host.Controller.ControllerTemperature.CurrentEnvTemperature, 30, 31);
            }
        }
    }
}
