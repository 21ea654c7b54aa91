/*
 * Drives the test service provider through a Host that supplies it, a controller, test lookup by
 * class name and records of status and progress events. Each fact starts a list, either with Run,
 * which returns the number of tests that did not pass, or with StartMultipleTest followed by
 * WaitForList, whose result the asserts read as the same count. It then checks the recorded status
 * events by test id. Clearing a test's InstrumentList makes it incompatible, and lists can also be
 * read from text files of test ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Test.TestBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DiagnosticTests.Tests
{
    /// <summary>The test service provider's jobs on the XFe96 simulator, and the rules they rest on.</summary>
    public class ProviderTests
    {
        [Fact]
        public void InitializesFiltersAndOrdersTheTestsForTheInstrument()
        {
            using (var host = new Host())
            {
                // InitializeTests runs before any query, so GetAvailableTests has tests to filter
                // and order for this controller.
                host.Provider.InitializeTests(host.Controller);
                // Released tests only, by priority: Barcode (11), Gain (19).
                Assert.Equal(new[] { "Barcode Test", "Gain Test" },
                    host.Provider.GetAvailableTests(host.Controller).Select(t => t.TestName));
                // Every compatible motor test, released or not, by priority: 3, 4, 14.
                Assert.Equal(new[] { "Motor Test", "Low Current Stall Test", "Motor Stall Test" },
                    host.Provider.GetAvailableTests(host.Controller, false, "motor").Select(t => t.TestName));
                // No type, like an empty one, gives every type.
                Assert.Equal(host.Provider.GetAvailableTests(host.Controller), host.Provider.GetAvailableTests(host.Controller, true, null));
            }
        }

        [Fact]
        public void RunsSeveralTestsOneAfterAnotherInPriorityOrder()
        {
            using (var host = new Host())
            {
                ITestInterface motor = host.Test("MotorTest"), voltage = host.Test("VoltageTest"), stall = host.Test("LowCurrentStallTest");
                // The tests are given out of order (stall, motor, voltage); the returned 0 means
                // all three passed.
                Assert.Equal(0, host.Run(stall, motor, voltage));

                // The query is lazy, so it reads Status only when Assert.Equal enumerates it,
                // after Run has returned.
                var ends = host.Status.Where(s => s.Status == TestStatusChangeEventType.TestStatusCompleted).Select(s => s.Id);
                // Completion follows priority, not the order the list was given in: voltage, then
                // motor (3), then low current stall (4).
                Assert.Equal(new[] { voltage.TestId, motor.TestId, stall.TestId }, ends);
                Assert.All(new[] { motor, voltage, stall }, t => Assert.Equal(TestResult.Passed, t.CurrentTestResult));
                // Progress reports carry the running test's id, so at least one belongs to the
                // motor test.
                Assert.True(host.Progress.Any(p => p.TestId == motor.TestId));
                // RunningTests drops back to false once the list has completed.
                Assert.False(host.Provider.RunningTests);
            }
        }

        [Fact]
        public void TheListEndsWithTheNumberOfTestsThatDidNotPass()
        {
            using (var host = new Host())
            {
                // No stall on the simulator: the stall test fails; the voltage test passes.
                Assert.Equal(1, host.Run(host.Test("MotorStallTest"), host.Test("VoltageTest")));
            }
        }

        [Fact]
        public void RunsTheListAgainForEachLoop()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("MotorTest");
                // The third argument is the loop count: the same one-test list runs twice.
                host.Provider.StartMultipleTest(host.Controller, new List<ITestInterface> { test }, 2);
                Assert.Equal(0, host.WaitForList(240));
                // One TestStatusCompleted event for each loop gives two for the same test id.
                Assert.Equal(2, host.Status.Count(s => s.Id == test.TestId && s.Status == TestStatusChangeEventType.TestStatusCompleted));
                Assert.True(host.Has(test, TestStatusChangeEventType.TestStatusNewLoop));
            }
        }

        [Fact]
        public void AbortingAllStopsTheRunningTestAndMarksTheRestInconclusive()
        {
            using (var host = new Host())
            {
                ITestInterface noise = host.Test("NoiseTest");
                ITestInterface[] rest = { host.Test("MotorTest"), host.Test("LowCurrentStallTest"), host.Test("MotorStallTest") };
                // The noise test comes first so that the abort lands while it waits and before any
                // of the rest has started.
                host.Provider.StartMultipleTest(host.Controller, new[] { noise }.Concat(rest).ToList(), 1, 0, false);
                // The noise test first waits out five minutes of connection; it is aborted while it waits.
                host.WaitFor(noise, TestStatusChangeEventType.TestStatusWaiting);
                host.Provider.AbortMultipleTest(true);

                // All four count as not passed: the aborted noise test and the three that never
                // ran.
                Assert.Equal(4, host.WaitForList());
                // The list ends once, and none of the rest starts after it.
                Thread.Sleep(10000);
                // ToArray takes a fixed copy of the recorded events before they are counted.
                Assert.Single(host.Status.ToArray(), s => s.Status == TestStatusChangeEventType.TestListCompleted);
                Assert.Equal(TestResult.Aborted, noise.CurrentTestResult);
                Assert.All(rest, t => Assert.Equal(TestResult.Inconclusive, t.CurrentTestResult));
                Assert.All(rest, t => Assert.False(host.Has(t, TestStatusChangeEventType.TestStatusRunning)));
                Assert.False(host.Provider.RunningTests);
            }
        }

        [Fact]
        public void EndsTheListAtOnceWhenNoGivenTestIsCompatible()
        {
            using (var host = new Host())
            {
                ITestInterface motor = host.Test("MotorTest");
                ((XFETestBase)motor).InstrumentList.Clear();
                host.Provider.StartMultipleTest(host.Controller, new List<ITestInterface> { motor });
                // The list still ends, with nothing counted as not passed, and the test never
                // reaches Running.
                Assert.Equal(0, host.WaitForList(30));
                Assert.False(host.Has(motor, TestStatusChangeEventType.TestStatusRunning));
                Assert.False(host.Provider.RunningTests);
            }
        }

        [Fact]
        public void StartsTheNextLoopWhenNoLaterTestIsCompatible()
        {
            using (var host = new Host())
            {
                ITestInterface voltage = host.Test("VoltageTest"), motor = host.Test("MotorTest");
                host.Provider.StartMultipleTest(host.Controller, new List<ITestInterface> { voltage, motor }, 2, 0, false);
                // The motor test stops being compatible while the voltage test runs.
                ((XFETestBase)motor).InstrumentList.Clear();
                // The list still ends after both loops, with a count of 2, even though the motor
                // test never runs.
                Assert.Equal(2, host.WaitForList(120));
                Assert.Equal(2, host.Status.Count(s => s.Id == voltage.TestId && s.Status == TestStatusChangeEventType.TestStatusCompleted));
                Assert.False(host.Has(motor, TestStatusChangeEventType.TestStatusRunning));
            }
        }

        [Fact]
        public void AbortingAllEndsTheListWhenNoLaterTestIsCompatible()
        {
            using (var host = new Host())
            {
                ITestInterface noise = host.Test("NoiseTest"), motor = host.Test("MotorTest");
                host.Provider.StartMultipleTest(host.Controller, new List<ITestInterface> { noise, motor }, 1, 0, false);
                host.WaitFor(noise, TestStatusChangeEventType.TestStatusWaiting);
                ((XFETestBase)motor).InstrumentList.Clear();
                host.Provider.AbortMultipleTest(true);
                // The list still ends and returns 2.
                Assert.Equal(2, host.WaitForList(60));
                Assert.Equal(TestResult.Aborted, noise.CurrentTestResult);
                Assert.False(host.Provider.RunningTests);
            }
        }

        [Fact]
        public void ReadsTheTestsAndTheirParametersFromAFile()
        {
            using (var host = new Host())
            {
                ITestInterface barcode = host.Test("BarcodeTest"), motor = host.Test("MotorTest");
                string file = Path.Combine(host.Reports, "tests.txt");
                // A line of an id in braces starts a test, and the "Name;value" lines after it set
                // that test's parameters; the unknown parameter name is passed over.
                File.WriteAllLines(file, new[] { "{" + barcode.TestId + "}", "NumberOfCycles;2", "DoPlate;False", "Unknown;1", "{" + motor.TestId + "}" });

                // The false argument lets the unreleased motor test through, so both tests come
                // back in file order.
                List<ITestInterface> tests = host.Provider.GetTestsFromFile(host.Controller, file, false);
                Assert.Equal(new[] { barcode, motor }, tests);
                // The text "2" arrives as the integer 2, and "False" as the boolean false.
                Assert.Equal(2, barcode.GetParameter("NumberOfCycles").Value);
                Assert.Equal(false, barcode.GetParameter("DoPlate").Value);
                // A file that does not exist gives null rather than an empty list.
                Assert.Null(host.Provider.GetTestsFromFile(host.Controller, Path.Combine(host.Reports, "none.txt")));

                // A file of test ids starts them as a list.
                File.WriteAllLines(file, new[] { motor.TestId.ToString(), "not an id" });
                // In this form each line is a bare id; the line that is not an id adds no test, so
                // only the motor test runs and the list ends with 0.
                host.Provider.StartMultipleTest(host.Controller, file);
                Assert.Equal(0, host.WaitForList());
                Assert.True(host.Has(motor, TestStatusChangeEventType.TestStatusCompleted));
            }
        }

        [Fact]
        public void ReadsOnlyTheReleasedCompatibleTestsFromAFileWhenAsked()
        {
            using (var host = new Host())
            {
                ITestInterface barcode = host.Test("BarcodeTest"), motor = host.Test("MotorTest"), gain = host.Test("GainTest");
                // Barcode and gain are released, motor is not; gain is made incompatible.
                ((XFETestBase)gain).InstrumentList.Clear();
                string file = Path.Combine(host.Reports, "tests.txt");
                File.WriteAllLines(file, new[] { "{" + barcode.TestId + "}", "{" + motor.TestId + "}", "{" + gain.TestId + "}" });
                // With the default arguments only released, compatible tests are kept, so motor
                // (unreleased) and gain (incompatible) drop out.
                Assert.Equal(new[] { barcode }, host.Provider.GetTestsFromFile(host.Controller, file));
            }
        }
    }
}
