/*
 * Runs whole protocols through DoProtocol on the simulator and checks what they leave behind: the
 * command history in the assay, its ticks and rate spans, published ticks, injection events and
 * the order of prompts raised to the host. Each protocol is a list of instruction objects numbered
 * by Position, calibration first with LoadPlateAfterCalibration set. DoProtocol returns only after
 * the run, so the asserts read finished results. The injection test outside a protocol sets
 * RunningProtocol itself, so the injection is recorded in CurrentData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Events;
using Xunit;

namespace Controllers.Tests
{
    /// <summary>A short assay protocol run on the simulator: calibration, mix/wait/measure loops, an injection.</summary>
    public class ProtocolTests
    {
        [Fact]
        public void ShortProtocolFillsTheAssayWithTicks()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                var assay = (XfeAssay)host.Instrument.CreateAssay();
                host.Controller.CurrentAssay = assay;
                var injected = new List<int>();
                ((ControllerBase.ControllerInjectionSimulationBase)host.Controller.ControllerInjection).ControllerNewInjectionEvent += (s, e) => injected.Add(e.Port);
                var protocol = new List<object>
                {
                    new CalibrationInstruction { Position = 1, InstructionName = "Calibrate", SkipPrecalibration = true, LoadPlateAfterCalibration = true },
                    new MeasurementInstruction { Position = 2, InstructionName = "Basal", LoopCount = 2, MixTime = TimeSpan.FromSeconds(1), MeasureTime = TimeSpan.FromSeconds(1) },
                    new InjectionInstruction { Position = 3, InstructionName = "Inject A", AssociatedPorts = { PortLocations.A }, MeasureAfterInjection = true,
                        LoopCount = 1, MixTime = TimeSpan.FromSeconds(1), MeasureTime = TimeSpan.FromSeconds(1) },
                };
                host.Controller.DoProtocol(protocol, true, null, false);

                Assert.True(host.Asked(ClientAttentionRequest.AssayComplete));
                Assert.Equal(new[] { 0 }, injected);
                // Two Basal loops and one Inject A loop give five entries: the gain calibration,
                // two Basal measures, then the Inject A injection and its one measurement.
                Assert.Equal(new[] { "Calibrate", "Basal", "Basal", "Inject A", "Inject A" },
                    assay.AssayDataSet.CommandHistory.Where(c => c.CommandName == "Measure" || c.CommandName == "Inject" || c.CommandName == "GainCalibrate")
                        .Select(c => c.CommandName == "GainCalibrate" ? "Calibrate" : c.InstructionName));
                // One tick per cycle (a 1 s measurement), each the start of a rate, each published.
                Assert.Equal(3, assay.AssayDataSet.PlateTickDataSets.Count);
                // Each of the three ticks starts its own rate span, at tick indexes 0, 1 and 2.
                Assert.Equal(new[] { 0, 1, 2 }, assay.AssayDataSet.RateSpans.Select(r => r.StartTickIndex));
                Assert.Equal(3, host.Ticks.Count);
                // None is a calibration tick, though the run began with calibration.
                Assert.All(host.Ticks, t => Assert.True(t.FirstTick && !t.CalibrationTick));
                Assert.Equal(96, assay.AssayDataSet.PlateTickDataSets[2].AnalyteDataSetsByAnalyteName["O2"].CorrectedEmissionValues.Count);
            }
        }

        [Fact]
        public void AnInjectionDuringARunIsRecordedOnce()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                // Set by hand so DoInject runs as it would inside a run; injecting one port must
                // leave exactly one injection entry.
                host.Controller.RunningProtocol = true;
                host.Controller.DoInject(new List<int> { 0 }, false);
                Assert.Single(((ControllerBase.XFeControllerBase)host.Controller).CurrentData.Injections);
            }
        }

        [Fact]
        public void InterruptInACustomCycleSwapsThePlateAndResumes()
        {
            using (var host = new SimulatorHost())
            {
                host.Controller.Connect(host.Instrument);
                host.Controller.CurrentAssay = host.Instrument.CreateAssay();
                var pause = new CustomCycleInstruction { Position = 2 };
                // A custom cycle holding only an InterruptCommand pauses the run between
                // calibration and the Basal cycle.
                pause.InstrumentCommands.Add(new InterruptCommand());
                var protocol = new List<object>
                {
                    new CalibrationInstruction { Position = 1, InstructionName = "Calibrate", SkipPrecalibration = true, LoadPlateAfterCalibration = true },
                    pause,
                    new MeasurementInstruction { Position = 3, InstructionName = "Basal", LoopCount = 1, MixTime = TimeSpan.FromSeconds(1), MeasureTime = TimeSpan.FromSeconds(1) },
                };
                host.Controller.DoProtocol(protocol, true, null, false);

                Assert.True(host.Asked(ClientAttentionRequest.AssayComplete));
                // Requests is read under its lock; SkipWhile finds the first WaitForPlateRemoval,
                // and the four prompts from there must be removal, hydration plate, resume and
                // plate load, in that order.
                lock (host.Requests)
                    Assert.Equal(new[] { ClientAttentionRequest.WaitForPlateRemoval, ClientAttentionRequest.HydrationPlateRequest,
                        ClientAttentionRequest.AssayResumeRequest, ClientAttentionRequest.PlateLoadRequest },
                        host.Requests.SkipWhile(r => r != ClientAttentionRequest.WaitForPlateRemoval).Take(4).ToArray());
            }
        }
    }
}
