/*
 * Drives the data QC provider through a QCHost and checks what a host sees: the status events, the
 * copied results, the saved configuration and the exported workbook. The constructor subscribes
 * one handler that queues every status change, keeps a copy of each completed result by test name
 * and sets the finished event on AllTestFinished. RunAll resets that event, builds an assay and
 * its calculators, starts the run and blocks until the event is set, so every assertion after it
 * reads a finished run. Each test then inspects the queue, the results dictionary or an exported
 * file. The saved configuration is deleted first, so a parameter written by another test does not
 * carry over.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using DataQCTestBase;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Services;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DataQCTests.Tests
{
    /// <summary>The provider as a host drives it: run all tests on an assay, keep copies of the results, export the report.</summary>
    public class ProviderTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own host, queue,
        /// results and event.
        /// </summary>
        private readonly QCHost host = new QCHost();
        /// <summary>
        /// The handler runs on the publishing thread, so statuses go into a concurrent queue that
        /// the test thread reads afterwards.
        /// </summary>
        private readonly ConcurrentQueue<DataQCTestStatusChange> changes = new ConcurrentQueue<DataQCTestStatusChange>();
        /// <summary>
        /// Keyed by TestName, so a second completion of the same test replaces the first copy.
        /// </summary>
        private readonly Dictionary<string, IDataQCTestResult> results = new Dictionary<string, IDataQCTestResult>();
        /// <summary>
        /// Set by the handler on AllTestFinished and reset at the start of each RunAll; tests wait
        /// on it with a 60 second limit.
        /// </summary>
        private readonly ManualResetEventSlim finished = new ManualResetEventSlim();

        public ProviderTests()
        {
            // File.Delete does nothing when the file is absent, so a first run with no saved
            // configuration passes this line.
            File.Delete(XfeSettings.DataDirectory + "DataQCConfiguration.xml");
            // PublisherThread runs the handler synchronously in the publishing call, and the final
            // true keeps a strong reference, so the lambda stays subscribed for the host's
            // lifetime.
            host.Container.GetExportedValue<IEventAggregator>().GetEvent<DataQCTestStatusChanged>().Subscribe(change =>
            {
                changes.Enqueue(change);
                if (change.Status == DataQCTestStatusChangeEventType.Completed)
                {
                    // The host keeps a copy: the test's own results are cleared when it is initialized again.
                    var copy = new DataQCTestResult();
                    ((DataQCTestResult)change.Results).CopyResults(copy);
                    // The dictionary is written here on the publishing thread and read by the
                    // test, hence the lock.
                    lock (results)
                        results[copy.TestName] = copy;
                }
                if (change.Status == DataQCTestStatusChangeEventType.AllTestFinished)
                    finished.Set();
            }, ThreadOption.PublisherThread, true);
        }

        /// <summary>Runs all tests on the levels and rates of AssayMaker, or on those the calculation service computes from its readings.</summary>
        private XfeAssay RunAll(bool computed = true, Action<XfeAssay> change = null)
        {
            // Without the reset, a second RunAll in the same test would return at once on the
            // event left set by the first run.
            finished.Reset();
            XfeAssay assay = AssayMaker.Make();
            change?.Invoke(assay);
            // When computed is false, the one AssayMaker calculator serves as the normal,
            // normalized and no-correction calculator alike.
            DataQCCalculator calculator = AssayMaker.Calculator(assay), noCorrection = calculator;
            if (computed)
            {
                // Readings derived from the calibrant pO2 give the calculation service raw data to
                // compute levels and rates from.
                AssayMaker.AddReadings(assay, AssayCalculations.CalibrantpO2(assay));
                var service = host.Container.GetExportedValue<IAssayCalculationService>();
                calculator = new DataQCCalculator(service, assay, true, null);
                // Same service and assay as the calculator above; only the boolean differs, and
                // this one goes in the provider's last calculator slot.
                noCorrection = new DataQCCalculator(service, assay, false, null);
            }
            host.Provider.RunAllTest(assay, calculator, calculator, noCorrection, false);
            // Wait returns false on timeout, which fails the test with the message instead of
            // hanging.
            Assert.True(finished.Wait(TimeSpan.FromSeconds(60)), "the run did not finish");
            // Once AllTestFinished has been raised the provider must no longer report a running
            // test.
            Assert.False(host.Provider.RunningTests);
            return assay;
        }

        [Fact]
        public void Runs_the_applicable_tests_one_after_another_whatever_they_find_and_runs_again()
        {
            RunAll();
            List<DataQCTestStatusChangeEventType> statuses = changes.Select(c => c.Status).ToList();
            var oneTest = new[] { DataQCTestStatusChangeEventType.Started, DataQCTestStatusChangeEventType.Completed };
            // The expected list has 12 entries: AllTestStarted, five Started and Completed pairs
            // in strict alternation (so no two tests overlap), then AllTestFinished.
            Assert.Equal(new[] { DataQCTestStatusChangeEventType.AllTestStarted }
                .Concat(Enumerable.Repeat(oneTest, 5).SelectMany(s => s))
                .Concat(new[] { DataQCTestStatusChangeEventType.AllTestFinished }), statuses);
            // Keys are sorted because a Dictionary does not promise an order.
            Assert.Equal(new[] { "Calibration", "Injection", "Level", "Rate", "Temperature" }, results.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 13, 14 }, results["Calibration"].ErrorWellsList.OrderBy(w => w));
            Assert.Equal(new[] { 5, 12 }, results["Level"].ErrorWellsList.OrderBy(w => w));
            // The temperature failure is plate-wide, so every well counts as bad.
            Assert.Equal(AssayMaker.Wells, results["Temperature"].NumBadWells);

            // The run has ended and unsubscribed once AllTestFinished is out; a host starts the next run after that.
            Thread.Sleep(500);
            // Drain the queue and clear the copies so the second run is compared on its own.
            while (changes.TryDequeue(out _)) { }
            results.Clear();
            RunAll();
            // The second run, through the same subscription, must yield exactly the status
            // sequence of the first.
            Assert.Equal(statuses, changes.Select(c => c.Status));
            Assert.Equal(new[] { 5, 12 }, results["Level"].ErrorWellsList.OrderBy(w => w));
        }

        [Fact]
        public void Finishes_the_run_when_the_assay_has_no_measurement_to_check()
        {
            // Uses AssayMaker's calculator and hides every rate span before the run.
            RunAll(false, assay => assay.AssayDataSet.RateSpans.ForEach(span => span.VisibleRate = false));
            // All five tests still report Completed even with nothing visible to check.
            Assert.Equal(5, changes.Count(c => c.Status == DataQCTestStatusChangeEventType.Completed));
            Assert.Equal(0, results["Level"].NumBadWells + results["Temperature"].NumBadWells);
        }

        /// <summary>A run's assay has no version stamp until XfeFileManager saves it; the tests below 5.0 run on it.</summary>
        [Fact]
        public void Runs_on_an_assay_saved_as_a_run_saves_it()
        {
            XfeAssay run = AssayMaker.Make("");
            AssayMaker.AddReadings(run, AssayCalculations.CalibrantpO2(run));
            var files = new XfeFileManager();
            // The runtime file is saved first; the conversion then writes an analysis file whose
            // path is returned and read back below.
            files.SaveRuntimeFile(run);
            string file = files.ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(run);
            XfeAssay assay = XfeAssaySerializer.Read(file);
            // The assay is already in memory, so the converted file is deleted before the run.
            File.Delete(file);
            var calculator = new DataQCCalculator(host.Container.GetExportedValue<IAssayCalculationService>(), assay, true, null);
            // The one calculator fills all three slots; finished needs no reset because this
            // instance has not run before.
            host.Provider.RunAllTest(assay, calculator, calculator, calculator, false);
            Assert.True(finished.Wait(TimeSpan.FromSeconds(60)), "the run did not finish");
            // Temperature is missing from the applicable tests for this read-back assay.
            Assert.Equal(new[] { "Calibration", "Injection", "Level", "Rate" }, results.Keys.OrderBy(k => k));
            Assert.Equal(new[] { 5, 12 }, results["Level"].ErrorWellsList.OrderBy(w => w));
        }

        [Fact]
        public void Offers_no_test_for_an_assay_without_data()
        {
            XfeAssay assay = AssayMaker.Make();
            // With the plate tick data removed, no test reports itself available.
            assay.AssayDataSet.PlateTickDataSets.Clear();
            Assert.Empty(host.Provider.GetAvailableTests(assay));
        }

        [Fact]
        public void Loads_the_parameters_from_the_configuration_file_and_saves_them_back()
        {
            var file = new XmlDocument();
            // Starts from the configuration shipped in the plug-in folder so every other parameter
            // keeps its shipped value.
            file.Load(Path.Combine(QCHost.PluginFolder, "DataQCConfiguration.xml"));
            // The warning threshold of the O2 spike test raised above the near-spike (900 %) of well 6.
            file.SelectSingleNode("/Tests/Level/Parameter[@Name='MinO2Spike']").InnerText = "950";
            // Written to the data directory, the file the constructor otherwise deletes and the
            // provider reads.
            file.Save(XfeSettings.DataDirectory + "DataQCConfiguration.xml");

            RunAll();
            // The Level test's parameter now holds the edited 950 rather than its default.
            Assert.Equal(950.0, host.Test("Level").GetParameter("MinO2Spike").Value);
            // With the threshold raised, well 6 no longer earns a warning.
            Assert.Empty(results["Level"].WarningWellsList);
            var saved = new XmlDocument();
            saved.Load(XfeSettings.DataDirectory + "DataQCConfiguration.xml");
            XmlNode parameter = saved.SelectSingleNode("/Tests/Level/Parameter[@Name='MinO2Spike']");
            // After the run the provider has written the configuration back, keeping the edited
            // value as text.
            Assert.Equal("950", parameter.InnerText);
            // The default stays recorded beside the value, here 800.
            Assert.Equal("800", parameter.Attributes["Default"].Value);
            // Parameters of other tests are saved too, not only the edited one.
            Assert.NotNull(saved.SelectSingleNode("/Tests/Temperature/Parameter[@Name='HighTempLimit']"));
        }

        [Fact]
        public void Exports_the_QC_report_to_xlsx()
        {
            XfeAssay assay = RunAll(false);
            // A Guid in "N" format (32 hex digits, no hyphens) gives each run its own temporary
            // file name.
            string file = Path.Combine(Path.GetTempPath(), "dataqc-" + Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                // The results passed are the copies the handler made during the run.
                host.Provider.ExportDataQC(file, assay, results, true);
                using (SpreadsheetDocument document = SpreadsheetDocument.Open(file, false))
                {
                    WorkbookPart workbook = document.WorkbookPart;
                    Sheet sheet = workbook.Workbook.Sheets.Elements<Sheet>().First();
                    // Maps each cell reference to its text, taken from the CellValue or else from
                    // an inline string; ToDictionary would throw on a repeated reference.
                    var cells = ((WorksheetPart)workbook.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>()
                        .ToDictionary(c => c.CellReference.Value, c => c.CellValue?.Text ?? c.InlineString?.InnerText);
                    // B3 holds the assay's file name.
                    Assert.Equal("qc-test.asyr", cells["B3"]);
                    // Wells with an error or warning, the plate-wide temperature not counted: 3, 5, 6, 12, 13, 14, 15.
                    Assert.Equal("7", cells["B5"]);
                    Assert.Equal("Using Normalization", cells["A7"]);
                    Assert.Equal("BACKGROUND", cells["B10"]);
                    // The plate grid: well 5 (A06, cell G10) in the error style, well 6 (B01, cell B11) in the warning style, well
                    // 14 (C03, cell D12) in the calibration style.
                    var styles = ((WorksheetPart)workbook.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>().ToDictionary(c => c.CellReference.Value, c => c.StyleIndex?.Value);
                    Assert.Equal(StyleOf(workbook, "ERROR_GRID_CELL"), styles["G10"]);
                    Assert.Equal(StyleOf(workbook, "WARNING_GRID_CELL"), styles["B11"]);
                    Assert.Equal(StyleOf(workbook, "CALIBRATION_GRID_CELL"), styles["D12"]);
                    // One row per message from row 21: first the temperature, then well by well.
                    List<string> rows = cells.Where(c => c.Key.StartsWith("A") && int.Parse(c.Key.Substring(1)) >= 21).OrderBy(c => int.Parse(c.Key.Substring(1))).Select(c => c.Value).ToList();
                    // The first message row belongs to the temperature test, which names no well.
                    Assert.Equal("N/A", rows[0]);
                    Assert.Contains("A06", rows);
                    Assert.Contains(cells, c => c.Value == "O2 Calibration Target Emission was not reached for this well.");
                    // Finds the O2 spike message and checks, on the same row, its well in column A
                    // and its severity in column E.
                    string spikeCell = cells.First(c => c.Value != null && c.Value.StartsWith("O2 Difference between Ticks")).Key;
                    Assert.Equal("A06", cells["A" + spikeCell.Substring(1)]);
                    Assert.Equal("Error", cells["E" + spikeCell.Substring(1)]);
                }
            }
            finally
            {
                // The finally block removes the file even when an assertion above fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void Exports_a_temperature_failure_alone_in_place_of_all_tests_passed()
        {
            XfeAssay assay = RunAll(false);
            string file = Path.Combine(Path.GetTempPath(), "dataqc-" + Guid.NewGuid().ToString("N") + ".xlsx");
            // Only the Temperature result is exported, with the last flag false.
            host.Provider.ExportDataQC(file, assay, new Dictionary<string, IDataQCTestResult> { { "Temperature", results["Temperature"] } }, false);
            using (SpreadsheetDocument document = SpreadsheetDocument.Open(file, false))
            {
                List<string> texts = document.WorkbookPart.WorksheetParts.SelectMany(w => w.Worksheet.Descendants<Cell>()).Select(c => c.CellValue?.Text ?? c.InlineString?.InnerText).ToList();
                Assert.DoesNotContain("ALL TESTS PASSED", texts);
                // The double space before 38C is part of the expected text.
                Assert.Contains(texts, t => t != null && t.EndsWith("is above the acceptable temperature of  38C."));
            }
            File.Delete(file);
        }

        /// <summary>The style of the template cell that carries the style's name.</summary>
        private static uint? StyleOf(WorkbookPart workbook, string styleName)
        {
            // The defined name's text is a sheet-qualified reference; for "Styles!$B$2" everything
            // after '!' with the dollars removed gives "B2".
            string place = workbook.Workbook.DefinedNames.Elements<DefinedName>().Single(d => d.Name == styleName).Text;
            // Single throws if the workbook has no sheet named Styles, or more than one.
            Sheet sheet = workbook.Workbook.Sheets.Elements<Sheet>().Single(s => s.Name == "Styles");
            // The cell at that reference carries the named style, and its StyleIndex is what grid
            // cells of that style share.
            return ((WorksheetPart)workbook.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>()
                .Single(c => c.CellReference.Value == place.Substring(place.IndexOf('!') + 1).Replace("$", "")).StyleIndex?.Value;
        }
    }
}
