/*
 * Runs one diagnostic test at a time through a Host and checks its result, its result description,
 * the prompts it raised and the FINAL_RESULT cell of its spreadsheet report. Faults are injected
 * by replacing the controller's motor or injection part with small nested subclasses before the
 * run: a tray that cannot reach Measure, probes that stick once, and a line that leaks. The Answer
 * delegate decides how each prompt is answered, so tests can cancel or deny a step. Some tests are
 * shortened first by zeroing MinimumConnectionTime or by changing parameters after InitializeTest.
 * One fact checks the LED drift arithmetic on hand-built data without an instrument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LEDDriftTest;
using Test.TestBase;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DiagnosticTests.Tests
{
    /// <summary>Each diagnostic test run on the XFe96 simulator to its pass or fail, by its own rule.</summary>
    public class TestPartTests
    {
        /// <summary>The text of a named cell of a report.</summary>
        private static string Cell(string report, string name)
        {
            // The using blocks dispose the reader and the stream before the method returns, so the
            // report file is not held open afterwards.
            using (var stream = new FileStream(report, FileMode.Open, FileAccess.ReadWrite))
            using (var xlsx = new OpenXMLUtil(stream))
            {
                var cell = xlsx.GetCell(name, false);
                // A missing cell gives null; a cell's inline string wins over its cell value, and
                // a cell with neither also gives null.
                return cell == null ? null : cell.InlineString != null ? cell.InlineString.InnerText : cell.CellValue?.Text;
            }
        }

        [Fact]
        public void VoltageTestPassesWithTheRailsInRangeAndReportsIt()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("VoltageTest");
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                string report = host.ReportOf(test);
                Assert.Equal("PASSED", Cell(report, "FINAL_RESULT"));
                // A passed run also appends a tab-separated name and result line to TestLog.txt in
                // the data directory.
                Assert.Contains("Voltage Test\tPassed", File.ReadAllText(Path.Combine(XfeSettings.DataDirectory, "TestLog.txt")));
            }
        }

        [Fact]
        public void MotorTestPassesWhenEveryMoveArrives()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("MotorTest");
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                Assert.Equal("PASSED", Cell(host.ReportOf(test), "FINAL_RESULT"));
            }
        }

        [Fact]
        public void MotorTestFailsTheZLoadStepWhenTheTrayDoesNotReachMeasure()
        {
            using (var host = new Host())
            {
                // The motor part is replaced before the test is looked up and run, so every move
                // the test makes goes through the stuck tray.
                host.Controller.ControllerMotor = new TrayStuckBeforeMeasure(host.Controller, host.Container.GetExportedValue<IConfigurationService>());
                ITestInterface test = host.Test("MotorTest");
                host.Run(test);
                Assert.Equal(TestResult.Failed, test.CurrentTestResult);
                // The description names the step that failed.
                Assert.Contains("send Z to Load", test.TestResultDescription);
            }
        }

        [Fact]
        public void LowCurrentStallTestPassesWithoutAStallAndRestoresTheCurrents()
        {
            using (var host = new Host())
            {
                // Both DAC counts are saved before the run so the assertions can show that the
                // test put back the currents it lowered.
                int stall = host.Controller.ControllerMotor.ZStallDACCount, operation = host.Controller.ControllerMotor.ZOperationDACCount;
                ITestInterface test = host.Test("LowCurrentStallTest");
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                Assert.Equal(stall, host.Controller.ControllerMotor.ZStallDACCount);
                Assert.Equal(operation, host.Controller.ControllerMotor.ZOperationDACCount);
            }
        }

        [Fact]
        public void MotorStallTestAsksTheUserAndFailsWhenNoAxisStalls()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("MotorStallTest");
                host.Run(test);
                // Prompts are recorded in the order they were raised; with the default answers the
                // test gets through both door prompts and then fails.
                Assert.Equal(new[] { TestMessageID.BLOCK_DOOR, TestMessageID.UNLOCK_DOOR }, host.Prompts.Select(p => p.MessageId).ToArray());
                Assert.Equal(TestResult.Failed, test.CurrentTestResult);
                Assert.Equal("X and Z Stall sensors failed", test.TestResultDescription);
            }
        }

        [Fact]
        public void MotorStallTestAbortsWhenTheUserCancels()
        {
            using (var host = new Host())
            {
                // The Answer delegate chooses the reply to each prompt; Cancel at the first prompt
                // aborts the test.
                host.Answer = p => TestAnswer.Cancel;
                ITestInterface test = host.Test("MotorStallTest");
                host.Run(test);
                // The abort task then asks for the lid to be removed.
                Assert.Equal(new[] { TestMessageID.BLOCK_DOOR, TestMessageID.ABORT_REMOVE_LID }, host.Prompts.Select(p => p.MessageId).ToArray());
                Assert.Equal(TestResult.Aborted, test.CurrentTestResult);
            }
        }

        [Fact]
        public void HoldingPressureTestPassesOnATightLineAndFailsOnALeak()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("HoldingPressureTest");
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                // After a passing run the line's pressure reads 0.
                Assert.Equal(0.0, host.Controller.ControllerInjection.Pressure);

                // With InjectionPressure 6, WaitForInjectionPressure sets the line to 6 PSI, and
                // each reading after the compressor stops falls by 0.1 (6, 5.9, 5.8 ...), which
                // gives the pressure loss the failure reports.
                host.Controller.ControllerInjection = new LeakingLine(host.Controller) { InjectionPressure = 6 };
                host.Run(test);
                Assert.Equal(TestResult.Failed, test.CurrentTestResult);
                Assert.StartsWith("The test failed. The pressure loss was", test.TestResultDescription);
            }
        }

        [Fact]
        public void TestsThatDidNotStartAreDescribedSo()
        {
            using (var host = new Host())
                foreach (string name in new[] { "HoldingPressureTest", "MotorTest", "GainTest", "LowCurrentStallTest", "MotorStallTest", "ProbesCleaner" })
                {
                    var test = (XFETestBase)host.Test(name);
                    // Forcing NotStarted shows that each of these tests gives the same description
                    // for that result.
                    test.Result = TestResult.NotStarted;
                    Assert.Equal("Test Not Started.", test.GetResultDescription());
                }
        }

        [Fact]
        public void InjectionTestPassesOnlyWhenEveryPortIsConfirmed()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("InjectionTest");
                host.Run(test);
                // Each port from A to D has its own confirmation prompt, asked in that order.
                Assert.Equal(new[] { TestMessageID.PortASuccess, TestMessageID.PortBSuccess, TestMessageID.PortCSuccess, TestMessageID.PortDSuccess },
                    host.Prompts.Select(p => p.MessageId).ToArray());
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);

                // Answering No only for port C is enough to fail the whole test.
                host.Answer = p => p.MessageId == TestMessageID.PortCSuccess ? TestAnswer.No : TestAnswer.Yes;
                host.Run(test);
                Assert.Equal(TestResult.Failed, test.CurrentTestResult);
            }
        }

        [Fact]
        public void ProbesCleanerRefusesACellPlateAndStopsWhenAborted()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("ProbesCleaner");
                host.Provider.StartMultipleTest(host.Controller, new List<ITestInterface> { test });
                // The simulated reader decodes only a cell plate (type V), which the cleaner refuses; it keeps asking
                // for a cleaning plate until aborted.
                DateTime end = DateTime.Now.AddSeconds(60);
                // Polls every 50 ms for up to 60 s until the refusal has been seen at least once.
                while (!host.Seen(ClientAttentionRequest.PlateNotSupported) && DateTime.Now < end)
                    System.Threading.Thread.Sleep(50);
                // Even with false, the running cleaner ends as Aborted and the list ends with a
                // count of 1.
                host.Provider.AbortMultipleTest(false);
                Assert.Equal(1, host.WaitForList());
                Assert.True(host.Seen(ClientAttentionRequest.PlateNotSupported));
                Assert.Equal(TestResult.Aborted, test.CurrentTestResult);
            }
        }

        [Fact]
        public void BarcodeTestPassesWhenEveryReadDecodes()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("BarcodeTest");
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                Assert.Equal("No failure detected.", test.TestResultDescription);
            }
        }

        [Fact]
        public void NoiseTestPassesWhenNoDarkChannelIsNoisierThanItsLimit()
        {
            using (var host = new Host())
            {
                var test = host.Test("NoiseTest");
                ((XFETestBase)test).MinimumConnectionTime = TimeSpan.Zero;
                test.InitializeTest(host.Controller, false);
                // Parameters are changed after InitializeTest; ModifyParameter returns true only
                // when the change is accepted, so both must hold.
                Assert.True(test.ModifyParameter("NumSamples", 50) && test.ModifyParameter("TimeInterval", 30));
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                Assert.Equal("PASSED", Cell(host.ReportOf(test), "FINAL_RESULT"));
            }
        }

        [Fact]
        public void LightLeakTestPassesWhenEveryWellReadsNearTheAverage()
        {
            using (var host = new Host())
            {
                var test = host.Test("LightLeakTest");
                ((XFETestBase)test).MinimumConnectionTime = TimeSpan.Zero;
                test.InitializeTest(host.Controller, false);
                // A single point keeps the run short.
                Assert.True(test.ModifyParameter("NumPoints", 1));
                host.Run(test);
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                Assert.Equal("PASSED", Cell(host.ReportOf(test), "FINAL_RESULT"));
            }
        }

        [Fact]
        public void LightLeakTestRestoresCartridgeDetectionWhenTheUnspottedCartridgeFailsToLoad()
        {
            using (var host = new Host())
            {
                var test = host.Test("LightLeakTest");
                ((XFETestBase)test).MinimumConnectionTime = TimeSpan.Zero;
                // The probes stick once, on the first rise from the cartridge while detection is
                // off.
                host.Controller.ControllerMotor = new ProbesStuckOnceWithoutDetection(host.Controller, host.Container.GetExportedValue<IConfigurationService>());
                host.Run(test);
                Assert.Equal(TestResult.Aborted, test.CurrentTestResult);
                // Although the test aborts, cartridge detection is switched back on afterwards.
                Assert.True(host.Controller.UseCartridgeDetection);
            }
        }

        [Fact]
        public void LightLeakTestReportsAFailureWithoutPlateTicks()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("LightLeakTest");
                test.InitializeTest(host.Controller, false);
                ((XFETestBase)test).Result = ((XFETestBase)test).AnalyzeTestResults();
                Assert.True(test.CreateReport());
                Assert.Equal("FAILED", Cell(host.ReportOf(test), "FINAL_RESULT"));
            }
        }

        [Fact]
        public void GainTestAbortsWhenAnAssayLacksItsSixLevels()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("GainTest");
                test.InitializeTest(host.Controller, false);
                // No calibration target: the protocol runs (mix, wait, injection of A and B) but measures no level.
                foreach (string target in new[] { "CalibrationTarget1", "CalibrationTarget2", "CalibrationTarget3" })
                    Assert.True(test.ModifyParameter(target, 0));
                // Zero mix times shorten the protocol without removing any of its steps.
                Assert.True(test.ModifyParameter("Mix1Time", 0.0) && test.ModifyParameter("Mix2Time", 0.0));
                host.Run(test);
                // The assay itself ends with success, yet the test aborts because no level was
                // measured.
                Assert.True(host.Seen(ClientAttentionRequest.AssayEndedWithSuccess));
                Assert.Equal(TestResult.Aborted, test.CurrentTestResult);
                // The report is still written, and it names the analyte.
                Assert.Equal("pH", Cell(host.ReportOf(test), "ANALYTE"));
            }
        }

        [Fact]
        public void LedDriftIsTheNegatedSlopeOfTheBurstAverages()
        {
            // Three bursts one second apart, each with two readings of a single channel.
            var row = new RowData(1);
            for (int burst = 0; burst < 3; burst++)
            {
                var data = new RowDataBurst();
                // Two cycles a burst; the channel falls by 10 counts a second.
                data.Data.Add(new List<long> { 1000 - 10 * burst });
                data.Data.Add(new List<long> { 1001 - 10 * burst });
                data.Time.Add(TimeSpan.FromSeconds(burst));
                row.Data.Add(data);
            }
            row.DoStatistics();
            // The first burst averages 1000 and 1001 to 1000, so the half count is not kept; the
            // averages fall 1000, 990, 980.
            Assert.Equal(1000, row.Data[0].Average[0]);
            // The averages drop by 10 per second, a slope of -10, which is stored negated as 10.
            Assert.Equal(10.0, row.Slope[0], 6);
        }

        /// <summary>The simulated motors with a tray that cannot reach Measure (6000 steps): that move is refused.</summary>
        private class TrayStuckBeforeMeasure : ControllerBase.ControllerMotorSimulationBase
        {
            public TrayStuckBeforeMeasure(IInstrumentController controller, IConfigurationService settings) : base(controller.ControllerMonitoring, settings)
            {
                // Measure is set at 6000 here, the position that PreMoveAction refuses.
                InitXDefaultPositions(0, 12000, 6000, 6000, 3000);
            }
            /// <summary>
            /// The base check is not called: an X move to 6000 is refused, and every other move is
            /// let through.
            /// </summary>
            public override bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo) => Axis == MotorAxis.X && PositionToGo == 6000;
        }

        /// <summary>The simulated motors with probes that fail once to rise from the cartridge while its detection is off (the load of the unspotted cartridge).</summary>
        private class ProbesStuckOnceWithoutDetection : ControllerBase.ControllerMotorSimulationBase
        {
            private readonly IInstrumentController controller;
            /// <summary>
            /// Set at the first stuck rise so that later rises are let through.
            /// </summary>
            private bool stuck;
            public ProbesStuckOnceWithoutDetection(IInstrumentController controller, IConfigurationService settings) : base(controller.ControllerMonitoring, settings) => this.controller = controller;
            /// <summary>
            /// When every other condition holds, !stuck &amp;&amp; (stuck = true) is true only
            /// once: the assignment gives true and sets stuck, so the second such rise gives false
            /// and the probes move.
            /// </summary>
            public override bool PreMoveAction(MotorAxis Axis, MotorPosition Position, long PositionToGo) => base.PreMoveAction(Axis, Position, PositionToGo)
                || (Axis == MotorAxis.Z && Position == MotorPosition.Home && ZMotorPosition == MotorPosition.Cartridge && !controller.UseCartridgeDetection && !stuck && (stuck = true));
        }

        /// <summary>The simulated injection line with a leak: it loses 0.1 PSI at each reading once the compressor is off.</summary>
        private class LeakingLine : ControllerBase.ControllerInjectionSimulationBase, IControllerInjection
        {
            private double pressure;
            public LeakingLine(IInstrumentController controller) : base(controller.ControllerMonitoring, null) { }
            /// <summary>
            /// Each read keeps the pressure while the compressor runs; otherwise it lowers it by
            /// 0.1 and stops at 0.
            /// </summary>
            public new double Pressure => pressure = CompressorStatus ? pressure : Math.Max(0, pressure - 0.1);
            /// <summary>
            /// Opening the valve vents the line to 0; closing it leaves the pressure as it is.
            /// </summary>
            public new void SetValveStatus(bool open = false) { if (open) pressure = 0; }
            public new void WaitForInjectionPressure() { pressure = InjectionPressure; }
        }
    }
}
