/*
 * CalibratedSimulator builds one simulated instrument, connects it, loads a cartridge, makes a new
 * assay the controller's current one and calibrates it, recording every calibration-completed
 * event. Through IClassFixture, xUnit creates that fixture once and hands the same instance to
 * every OpticsTests test, so the calibration and measure tests share one assay. Tests that need
 * another state, such as no cartridge or an opened door, build and dispose their own
 * SimulatorHost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Events;
using Xunit;

namespace Controllers.Tests
{
    /// <summary>The simulator with a loaded cartridge whose barcode set the LED targets, calibrated into a new assay.</summary>
    public sealed class CalibratedSimulator : IDisposable
    {
        /// <summary>
        /// The door test reuses this list, so both calibrate the same two analytes.
        /// </summary>
        public static readonly List<string> Analytes = new List<string> { "O2", "pH" };
        public readonly SimulatorHost Host = new SimulatorHost();
        public readonly XfeAssay Assay;
        /// <summary>
        /// Filled by the completion-event subscription below. PublisherThread runs the handler on
        /// the publishing thread instead of queuing it to a background thread.
        /// </summary>
        public readonly List<CalibrationCompletedEventData> Completed = new List<CalibrationCompletedEventData>();

        public CalibratedSimulator()
        {
            // Order matters: connect, load the cartridge, then create the assay and make it
            // current, because calibration writes its results into CurrentAssay.
            Host.Controller.Connect(Host.Instrument);
            Host.Controller.DoLoadCartridge(true, false, false);
            Assay = (XfeAssay)Host.Instrument.CreateAssay();
            Host.Controller.CurrentAssay = Assay;
            // The subscription has to exist before DoCalibration, or its completion event would go
            // unrecorded.
            Host.Events.GetEvent<ControllerCalibrationCompletedEvent_BG>().Subscribe(Completed.Add, ThreadOption.PublisherThread);
            Host.Controller.DoCalibration(Analytes, true, true, false, false, false, false, false, true, false, false);
        }

        /// <summary>
        /// xUnit disposes the fixture after the last test of the class, which closes the controller
        /// and the container.
        /// </summary>
        public void Dispose() => Host.Dispose();
    }

    /// <summary>Cartridge detection, calibration (autozero and LED search) into the assay, and measuring.</summary>
    public class OpticsTests : IClassFixture<CalibratedSimulator>
    {
        private readonly CalibratedSimulator sim;

        public OpticsTests(CalibratedSimulator sim)
        {
            this.sim = sim;
        }

        [Fact]
        public void CartridgeIsDetectedWhileLoaded()
        {
            // A fresh host is needed because the shared fixture already has a cartridge loaded.
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // DetectCartridge is called on the concrete controller type.
                var controller = (ControllerBase.XFeControllerBase)host.Controller;
                Assert.False(controller.DetectCartridge());
                host.Controller.DoLoadCartridge(false, false, false);
                Assert.True(controller.DetectCartridge());
                host.Controller.DoStripCartridge(false);
                Assert.False(controller.DetectCartridge());
            }
        }

        [Fact]
        public void CalibrationPutsOffsetsAndLedValuesInTheAssay()
        {
            // Single also checks that calibration completed exactly once.
            Assert.True(sim.Completed.Single().Success);
            // The cartridge barcode's targets: O2 15000, pH 30000.
            foreach (var target in new Dictionary<string, int> { { "O2", 15000 }, { "pH", 30000 } })
            {
                var calibration = sim.Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName[target.Key];
                Assert.Equal(target.Value, calibration.TargetEmissionValue);
                Assert.Equal(Enumerable.Repeat(45000, 12), calibration.OffsetValues);
                // Flattens the per-row lists and pairs each well's LED status with its calibration
                // emission in the same order.
                var wells = calibration.LedStatusValues.SelectMany(r => r).Zip(calibration.CalibrationEmissionValues.SelectMany(r => r), (s, e) => new { s, e }).ToList();
                Assert.Equal(96, wells.Count);
                // A few wells may end uncalibrated: up to 5 of the 96.
                Assert.True(wells.Count(w => w.s == CalibrationQuality.Calibrated) > 90);
                // Only calibrated wells must reach the barcode target exactly.
                Assert.All(wells.Where(w => w.s == CalibrationQuality.Calibrated), w => Assert.Equal(target.Value, w.e));
                // The upper bound matches the MaximumLED=4000 setting the host writes.
                Assert.All(calibration.LedValues.SelectMany(r => r), led => Assert.InRange(led, 1, 4000));
            }
        }

        [Fact]
        public void DoorOpenedForTheFineStepFailsTheCalibration()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                host.Controller.DoLoadCartridge(true, false, false);
                host.Controller.CurrentAssay = (XfeAssay)host.Instrument.CreateAssay();
                var completed = new List<CalibrationCompletedEventData>();
                host.Events.GetEvent<ControllerCalibrationCompletedEvent_BG>().Subscribe(completed.Add, ThreadOption.PublisherThread);
                // The door opens as the fine step starts, so its measure cannot move the probes.
                var monitoring = (ControllerBase.ControllerMonitoringSimulationBase)host.Controller.ControllerMonitoring;
                // The third argument keeps a strong reference to the lambda, so it is not
                // collected mid-calibration. Because of |=, the door stays open once the fine step
                // is reached.
                host.Events.GetEvent<ProtocolItemChangeEvent_BG>().Subscribe(item => monitoring.DoorStatus |= item.ProtocolIndex == ProtocolSubInstruction.FineCalibrate,
                    ThreadOption.PublisherThread, true);
                // Calibration throws, yet the completion event is still published, with Success
                // false.
                Assert.Throws<Xfe.Instrument.Controller.Exceptions.XFEApplicationException>(() =>
                    host.Controller.DoCalibration(CalibratedSimulator.Analytes, true, true, false, false, false, false, false, true, false, false));
                Assert.False(completed.Single().Success);
            }
        }

        [Fact]
        public void MeasureAddsTicksToTheAssayAndPublishesThem()
        {
            // The fixture's assay is shared, so only ticks added after this count are examined.
            int before = sim.Assay.AssayDataSet.PlateTickDataSets.Count;
            // Drops tick events published before this measure, so the two lists can be compared.
            sim.Host.Ticks.Clear();
            sim.Host.Controller.DoMeasure(CalibratedSimulator.Analytes, 2);

            var ticks = sim.Assay.AssayDataSet.PlateTickDataSets.Skip(before).ToList();
            Assert.Equal(2, ticks.Count);
            Assert.Equal(ticks.Count, sim.Host.Ticks.Count);
            // The first tick of the measure is marked FirstTick.
            Assert.True(sim.Host.Ticks[0].FirstTick);
            // The simulated emission is the cartridge target over the dark reading; from the second tick of a rate on,
            // O2 drifts up and pH down by 100 a tick and 1 a well.
            Assert.Equal(Enumerable.Repeat(15000.0, 96), ticks[0].AnalyteDataSetsByAnalyteName["O2"].CorrectedEmissionValues);
            // Tick 1 gives well 0 an O2 reading of 15000 + 100 + 0 = 15100 and well 95 a reading
            // of 15195.
            Assert.Equal(Enumerable.Range(0, 96).Select(w => 15100.0 + w), ticks[1].AnalyteDataSetsByAnalyteName["O2"].CorrectedEmissionValues);
            // For pH, well 0 reads 30000 − 100 − 0 = 29900 and well 95 reads 29805.
            Assert.Equal(Enumerable.Range(0, 96).Select(w => 29900.0 - w), ticks[1].AnalyteDataSetsByAnalyteName["pH"].CorrectedEmissionValues);
            // The dark reading of 1000 matches the host's DarkTarget=1000 setting.
            Assert.Equal(Enumerable.Repeat(1000, 96), ticks[1].AnalyteDataSetsByAnalyteName["pH"].EmissionOffValues);
        }
    }
}
