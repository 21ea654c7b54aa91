/*
 * Each rule test composes the QC plug-ins, picks one test by name and runs it on AssayMaker's
 * 24-well assay. It then reads the per-well confidences: 1 is a pass, 0 an error, anything between
 * a warning, and -1 a key the results do not hold. Run follows the provider's order:
 * InitializeTest must accept the assay before the calculators are set and DoTest runs. The last
 * three tests work on DataQCTestResult directly, covering how it folds confidences into error and
 * warning lists and how it treats a list it is given.
 */
using System.Linq;
using DataQCTestBase;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DataQCTests.Tests
{
    /// <summary>Each QC test on the assay of AssayMaker, run as the provider runs it (initialize, calculators, DoTest).</summary>
    public class QCTestRuleTests
    {
        /// <summary>
        /// A new QCHost per call composes new test instances, so no results carry over between
        /// facts.
        /// </summary>
        private static DataQCTestBaseClass Run(string name, System.Action<XfeAssay> change = null)
        {
            DataQCTestBaseClass test = new QCHost().Test(name);
            XfeAssay assay = AssayMaker.Make();
            // The change is applied before the calculator is built and before InitializeTest, so
            // both see the changed assay.
            change?.Invoke(assay);
            DataQCCalculator calculator = AssayMaker.Calculator(assay);
            Assert.True(test.InitializeTest(assay, true));
            // One calculator serves all three roles; the stub ignores background wells and
            // normalization, so it returns the same levels and rates for each.
            test.Calculator = calculator;
            test.CalculatorNorm = calculator;
            test.CalculatorNoCorr = calculator;
            test.DoTest(null);
            return test;
        }

        [Fact]
        public void Calibration_flags_the_wells_whose_LED_calibration_is_not_good_except_background()
        {
            DataQCTestBaseClass test = Run("Calibration");
            // Well 13's O2 is Bad and well 14's pH is Saturated. Well 0's Bad pH is ignored
            // because well 0 is a background well.
            Assert.Equal(new[] { 13, 14 }, test.Results.ErrorWellsList.OrderBy(w => w));
            Assert.Equal(0, test.Results.GetWellConfidence("O2:Calibration", 13));
            // Only well 13's O2 calibration is bad; its pH calibration stays Good, so confidence
            // 1.
            Assert.Equal(1, test.Results.GetWellConfidence("pH:Calibration", 13));
            Assert.Equal(0, test.Results.GetWellConfidence("pH:Calibration", 14));
            Assert.Equal(new[] { "O2 Calibration Target Emission was not reached for this well." }, test.GetWellSubTestErrorDetails("Calibration", "O2", 13));
        }

        [Fact]
        public void Level_range_errors_only_on_good_calibration_and_spikes_by_their_distance_from_the_group()
        {
            DataQCTestBaseClass test = Run("Level");
            IDataQCTestResult results = test.Results;
            // Range: O2 90 mmHg on the first tick of each of the 6 periods; well 13 reads the same but is badly calibrated.
            Assert.Equal(6, results.GetWellsResults("O2:Range Test")[12].QCResults.Count(r => r.Value.Confidence == 0));
            // Well 13 gets no range results at all, so a bad calibration skips the range check.
            Assert.Empty(results.GetWellsResults("O2:Range Test")[13].QCResults);
            // Tick 1 has a timestamp of 2 minutes but is reported as 0 min, counted from the first
            // measured tick.
            Assert.StartsWith("O2 is 90 mmHg at 0 min.", test.GetWellSubTestErrorDetails("Range Test", "O2", 12).First());
            // Spike: +15 against the others' -5 is 4000 % of the floor deviation 0.5: an error; 4.5 off is 900 %: a warning at 0.5.
            Assert.Equal(0, results.GetWellConfidence("O2:Spike Test", 5, 8));
            // At tick 9 well 5 reads 170 after 175 and the others read 150 after 155: the same −5
            // step, so it passes.
            Assert.Equal(1, results.GetWellConfidence("O2:Spike Test", 5, 9));
            // At tick 11 well 6 reads 159.5 after 160, a −0.5 step against the others' −5.
            Assert.Equal(0.5, results.GetWellConfidence("O2:Spike Test", 6, 11), 6);
            // Without a tick, the call gives the well's worst confidence over all ticks; well 7
            // has no fault, so 1.
            Assert.Equal(1, results.GetWellConfidence("O2:Spike Test", 7));
            // Well 13 is missing because its range results are skipped.
            Assert.Equal(new[] { 5, 12 }, results.ErrorWellsList.OrderBy(w => w));
            Assert.Equal(new[] { 6 }, results.WarningWellsList);
        }

        [Fact]
        public void Injection_fails_a_well_that_does_not_respond_and_finds_a_leak_before_the_injection()
        {
            DataQCTestBaseClass test = Run("Injection");
            IDataQCTestResult results = test.Results;
            // Well 15 never responds: its OCR stays at 100 ± 1 against 50 and its ECAR at 30
            // against 45 in periods 4 to 6.
            foreach (string rate in new[] { "OCR", "ECAR" })
                foreach (int period in new[] { 4, 5, 6 })
                    Assert.Equal(0, results.GetWellConfidence(rate + ":Injection Failure", 15, period));
            // Well 3 is odd, so its noise is −1: OCR reads 59 in periods 2 and 3 after 99 in
            // period 1.
            Assert.Equal(0, results.GetWellConfidence("OCR:Injection Leak", 3, 2));
            Assert.Equal(0, results.GetWellConfidence("OCR:Injection Leak", 3, 3));
            Assert.Equal(1, results.GetWellConfidence("OCR:Injection Leak", 3, 1));
            // Its fall after the injection, from 60 to 50, is a third of the group's half: between 0.2 and 0.4.
            Assert.InRange(results.GetWellConfidence("OCR:Injection Failure", 3, 4), 0.01, 0.99);
            Assert.Equal("OCR at Measurement period 4 shows signs of a possible failed injection.", test.GetWellSubTestWarningDetails("Injection Failure", "OCR", 3).First());
            Assert.Equal(new[] { 4, 5, 6 }, test.GetWellSubTestMeasWarningList("Injection Failure", "OCR", 3));
            // Well 16 has no fault, so its overall result is a pass.
            Assert.Equal(1, results.GetWellConfidence("GlobalResults", 16));
            Assert.Equal(new[] { 3, 15 }, results.ErrorWellsList.OrderBy(w => w));
            Assert.Contains("OCR at Measurement period 4 shows signs of a failed injection.", test.GetWellSubTestErrorDetails("Injection Failure", "OCR", 15));
        }

        [Fact]
        public void Temperature_outside_set_point_and_tolerance_flags_every_well_at_that_tick()
        {
            DataQCTestBaseClass test = Run("Temperature");
            IDataQCTestResult results = test.Results;
            // A tray temperature fault applies to all 24 wells.
            Assert.Equal(AssayMaker.Wells, results.NumBadWells);
            // Tick 8 reads 39.5, above 37 + 1 = 38; tick 14 reads 35, below 36.
            Assert.Equal(0, results.GetWellConfidence("High Temp.:Temperature Failure", 9, 8));
            Assert.Equal(0, results.GetWellConfidence("Low Temp.:Temperature Failure", 9, 14));
            // Tick 7 is at 37, inside the tolerance.
            Assert.Equal(1, results.GetWellConfidence("GlobalResults", 9, 7));
            Assert.EndsWith("is above the acceptable temperature of  38C.", test.GetWellSubTestErrorDetails("Temperature Failure", "High Temp.", 0).Single());
            // The chart counts minutes from the first measured tick (tick 1): tick 8 is 14 minutes on.
            var chart = test.GetDataFromTest(0, 0, "", "");
            Assert.Equal(0, chart[0][0].Data1);
            // Tick 8 is stamped 16 minutes and tick 1 2 minutes, so 16 − 2 = 14.
            Assert.Equal(14, chart[0].Single(p => p.Data2 == 39.5).Data1);
            Assert.Equal(0, chart[0].Single(p => p.Data2 == 39.5).DataConfidence);
        }

        [Fact]
        public void Tests_complete_and_chart_nothing_when_no_measurement_was_finished()
        {
            foreach (string name in new[] { "Injection", "Level", "Rate", "Temperature" })
                Assert.Empty(Run(name, assay => assay.AssayDataSet.RateSpans.ForEach(span => span.ValideRate = false)).GetDataFromTest(1, 1, "OCR", "Range Test"));
        }

        [Fact]
        public void Tests_apply_only_to_assays_they_can_check()
        {
            var host = new QCHost();
            XfeAssay assay = AssayMaker.Make();
            // At 760 mmHg, all five tests accept the unchanged assay.
            Assert.Equal(new[] { "Calibration", "Injection", "Level", "Rate", "Temperature" },
                host.Tests.DataQCTests.Where(t => t.InitializeTest(assay, true)).Select(t => t.TestName).OrderBy(n => n));
            // Room pressure only (Calibration, Level, Rate), and no hypoxia assay but for the temperature.
            assay.AtmosphericPressure = 700;
            Assert.Equal(new[] { "Injection", "Temperature" }, host.Tests.DataQCTests.Where(t => t.InitializeTest(assay, true)).Select(t => t.TestName).OrderBy(n => n));
            // Pressure is restored first, so only the added cycle instruction changes the result.
            assay.AtmosphericPressure = 760;
            var cycle = new CustomCycleInstruction();
            cycle.InstrumentCommands.Add(new CalculationCommand { Data = "1;5" });
            assay.Protocol.Instructions.Add(cycle);
            Assert.Equal(new[] { "Temperature" }, host.Tests.DataQCTests.Where(t => t.InitializeTest(assay, true)).Select(t => t.TestName));
            // The temperature test needs an assay written by version 5.0 or later; no test takes an assay without a version.
            Assert.DoesNotContain("Temperature", host.Tests.DataQCTests.Where(t => t.InitializeTest(AssayMaker.Make("4.2.7"), true)).Select(t => t.TestName));
            // With an empty version stamp, no test accepts the assay.
            Assert.Empty(host.Tests.DataQCTests.Where(t => t.InitializeTest(AssayMaker.Make(""), true)));
        }

        [Fact]
        public void Rate_test_has_no_rule_of_its_own_and_completes_with_every_well_passed()
        {
            DataQCTestBaseClass test = Run("Rate");
            // The sum is zero only if the test flagged no bad and no warning wells.
            Assert.Equal(0, test.Results.NumBadWells + test.Results.NumWarningWells);
        }

        [Fact]
        public void A_result_is_a_pass_at_confidence_1_an_error_at_0_and_a_warning_between_and_a_well_shows_its_worst()
        {
            var results = new DataQCTestResult();
            results.InitResults(AssayMaker.Make(), "T", new System.Collections.Generic.List<string> { "GlobalResults", "K:T" });
            results.SetTestValue("T", "K", 1, 10, 5, 1);
            results.SetTestValue("T", "K", 2, 10, 5, 0.4);
            results.SetTestValue("T", "K", 2, 11, 5, 0);
            results.SetTestValue("T", "K", 3, 10, 5, 0.9);
            // Well 2 reads 0.4 at tick 10 and 0 at tick 11, so it counts as an error. Well 3's 0.9
            // and well 2's 0.4 make both of them warning wells.
            Assert.Equal(new[] { 2 }, results.ErrorWellsList);
            Assert.Equal(new[] { 2, 3 }, results.WarningWellsList.OrderBy(w => w));
            Assert.Equal(1, results.GetWellConfidence("K:T", 1));
            // Without a tick, well 2 shows its worst value, 0.
            Assert.Equal(0, results.GetWellConfidence("K:T", 2));
            Assert.Equal(0.4, results.GetWellConfidence("K:T", 2, 10));
            // Well 4 has no entries and passes with 1.
            Assert.Equal(1, results.GetWellConfidence("K:T", 4));
            Assert.Equal(-1, results.GetWellConfidence("other", 2));
            // The GlobalResults tick of well 2 is 11, the tick of its worst value.
            Assert.Equal(11, results.GetWellRateOrTick("GlobalResults", 2));
        }

        [Fact]
        public void A_list_given_to_a_result_keeps_its_wells_once_the_result_is_collected()
        {
            var wells = new System.Collections.Generic.List<IQCWellResult> { new QCWellResult("A01", 0, 0) };
            // The result is unreachable once the thread ends. Collecting and waiting for pending
            // finalizers lets any finalizer run before the caller's list is checked.
            var thread = new System.Threading.Thread(() => new DataQCTestResult().AddEntry("T", wells));
            thread.Start();
            thread.Join();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            Assert.Single(wells);
        }
    }
}
