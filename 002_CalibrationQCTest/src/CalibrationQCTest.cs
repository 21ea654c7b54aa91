/*
 * Flags wells whose O2 or pH calibration LED status is anything other than the default quality
 * value, as a QC test that MEF discovers and composes. InitializeTest declines hypoxia assays and
 * assays not at exactly 760.0 pressure. DoTest walks the plate and records a result per failing
 * analyte under the single "Calibration" sub-test. The detail and measurement-list methods read
 * those results back by "Analyte:SubTest" name and flat well index, from a supplied result set or
 * this test's own Results. GetDataFromTest builds per-well O2 or pH time series for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using DataQCTestBase;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace CalibrationQCTest
{
    /// <summary>
    /// MEF exports this class as an IDataQCTestInterface, and IPartImportsSatisfiedNotification
    /// makes it call OnImportsSatisfied once its imports are set.
    /// </summary>
    [Export(typeof (IDataQCTestInterface))]
    public class CalibrationQCTest : DataQCTestBaseClass , IDataQCTestInterface, IPartImportsSatisfiedNotification
    {
        public override void ResetTest()
        {
            base.ResetTest();
        }

        public override bool InitializeTest(IXfeAssay Assay, bool reset = true)
        {
            if (!base.InitializeTest(Assay, reset))
                return false;

            // no hypoxia
            if (AssayHelper.IsHypoxiaAssay(Assay as XfeAssay))
                return false;

            // The comparison is exact, so a pressure of 759.9 makes the test not apply to the
            // assay.
            if (Assay.AtmosphericPressure != 760.0)
                return false;

            return true;
        }

        public override void DoTest(object Data)
        {
            // When BeginTest(true) returns true, DoTest returns at once, recording nothing and
            // never calling CompleteTest.
            if (BeginTest(true))
                return;

            // Both calibrations are looked up once, before the well loop, by analyte name.
            AnalyteCalibration o2Calibration = Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName["O2"],
                               phCalibration = Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName["pH"];

            // Background wells and wells with no parent group are skipped, so they never receive a
            // calibration result.
            foreach (Well well in Assay.Plate.Wells)
                if (!well.IsBackground && well.ParentGroup != null)
                {
                    // Any LED status other than default(CalibrationQuality) counts as a failure,
                    // and the status grid is indexed by row first, then column.
                    bool o2Failure = (o2Calibration.LedStatusValues[well.RowIndex][well.ColumnIndex] !=
                                      default(CalibrationQuality)),
                         phFailure = (phCalibration.LedStatusValues[well.RowIndex][well.ColumnIndex] !=
                                      default(CalibrationQuality));
                    // The well index is flat and row-major: on a 12-column plate, row 1 column 3
                    // gives 1*12+3 = 15.
                    var wellIndex = well.RowIndex*TestCalculator.Assay.Plate.ColumnCount + well.ColumnIndex;
                    // Only failing wells get an entry, and the same well can get both an O2 and a
                    // pH entry.
                    if (o2Failure)
                        Results.SetTestValue("Calibration", "O2",
                                             wellIndex, 0, 0, 0, "");
                    if (phFailure)
                        Results.SetTestValue("Calibration", "pH",
                                             wellIndex, 0, 0, 0, "");
                }
            // The overall result is Passed no matter how many wells failed, so per-well failures
            // exist only in Results.
            CompleteTest(TestResult.Passed, "");
        }

        /// <summary>
        /// Adds one message for each QC result in the well whose Confidence is exactly 0.
        /// </summary>
        public override List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex,
                                                                IDataQCTestResult testResults = null)
        {
            var details = new List<string>();
            string info = "";

            // A supplied result set takes precedence, and this test's own Results are used when it
            // is null.
            var wellResults = testResults == null
                ? Results.GetWellsResults(SubTestName)
                : testResults.GetWellsResults(SubTestName);

            foreach (var value in wellResults[WellIndex].QCResults)
            {
                if (value.Value.Confidence == 0)
                {
                    // For any name other than these two, info stays an empty string, and that
                    // empty message is still added.
                    switch (SubTestName)
                    {
                        case "O2:Calibration":
                            info = "O2 Calibration Target Emission was not reached for this well.";
                            break;
                        case "pH:Calibration":
                            info = "pH Calibration Target Emission was not reached for this well.";
                            break;
                    }
                    details.Add(info);
                }
            }
            return details;
        }

        /// <summary>
        /// Adds -1 for each zero-confidence result, giving one entry per error rather than a
        /// specific measurement index.
        /// </summary>
        public override List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex,
                                                              IDataQCTestResult testResults = null)
        {
            var measInList = new List<int>();

            var wellResults = testResults == null ? Results.GetWellsResults(SubTestName) : testResults.GetWellsResults(SubTestName);

            foreach (var value in wellResults[WellIndex].QCResults)
            {
                if (value.Value.Confidence == 0)
                {
                    measInList.Add(-1);
                }
            }
            return measInList;
        }

        /// <summary>
        /// A warning is a confidence strictly between 0 and 1, so 0.5 counts while 0 and 1 do not.
        /// </summary>
        public override List<string> GetWellSubTestWarningDetails(string SubTestName, int WellIndex,
                                                                  IDataQCTestResult testResults = null)
        {
            var details = new List<string>();
            string info = "";

            var wellResults = testResults == null
                ? Results.GetWellsResults(SubTestName)
                : testResults.GetWellsResults(SubTestName);

            foreach (var value in wellResults[WellIndex].QCResults)
            {
                var wellConfidence = value.Value.Confidence;
                if (wellConfidence > 0.0 && wellConfidence < 1.0)
                {
                    // Both known names map to an empty string, so every warning found adds "".
                    switch (SubTestName)
                    {
                        case "O2:Calibration":
                            info = "";
                            break;
                        case "pH:Calibration":
                            info = "";
                            break;
                    }
                    details.Add(info);
                }
            }
            return details;
        }

        /// <summary>
        /// Uses the same open-interval confidence rule as the warning details and adds -1 per
        /// warning.
        /// </summary>
        public override List<int> GetWellSubTestMeasWarningList(string SubTestName, int WellIndex,
                                                                IDataQCTestResult testResults = null)
        {
            var measInList = new List<int>();

            var wellResults = testResults == null ? Results.GetWellsResults(SubTestName) : testResults.GetWellsResults(SubTestName);

            foreach (var value in wellResults[WellIndex].QCResults)
            {
                var wellConfidence = value.Value.Confidence;
                if (wellConfidence > 0.0 && wellConfidence < 1.0)
                {
                    measInList.Add(-1);
                }
            }
            return measInList;
        }

        /// <summary>
        /// Returns one list of DataPoints per well in the group, keyed by flat well index and built
        /// from TestCalculator level data for that well.
        /// </summary>
        public override Dictionary<int, List<DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex,
                                                                         string dataType, string subTestName,
                                                                         IDataQCTestResult results = null)
        {
            var dataByTime = new Dictionary<int, List<DataPoint>>();

            // The first plate tick is the time origin: a level timestamp of 00:15:00 against a
            // plate time of 00:03:00 plots at 12.0 minutes.
            TimeSpan plateTime = Assay.AssayDataSet.PlateTickDataSets[0].TimeStamp;
            var sampleWells = AssayHelper.GetWellsForGroup(Assay, GroupID);
            foreach (var well in sampleWells)
            {
                var dataSet = new List<DataPoint>();

                int subTestIndex = -1;
                var wellIndex = well.ColumnIndex + well.RowIndex*Assay.Plate.ColumnCount;
                foreach (var levelData in TestCalculator.Leveldata.Where(ld => ld.Well == wellIndex))
                {
                    int rateSpanIndex;
                    // The rate-span index found for the level data's tick becomes the DataPoint's
                    // sub-test index.
                    Assay.AssayDataSet.GetRateSpanIndexByTickIndex(levelData.Tick, out rateSpanIndex);

                    subTestIndex = rateSpanIndex;

                    double value = 0;

                    // Any dataType other than "O2" or "pH" leaves the value at 0.
                    switch (dataType)
                    {
                        case "O2":
                            value = levelData.O2;
                            break;
                        case "pH":
                            value = levelData.Ph;
                            break;
                    }

                    var tickTime = levelData.TimeStamp - plateTime;
                    var testName = dataType + ":" + subTestName;
                    double wellConfidence = 1.0;
                    // Confidence is looked up under the combined name, for example
                    // "pH:Calibration", in the supplied results or in this test's own Results.
                    if (results == null) wellConfidence = Results.GetWellConfidence(testName,levelData.Well);else wellConfidence = results.GetWellConfidence(testName, levelData.Well);
                    var dp = new DataPoint(levelData.Well, subTestIndex, tickTime.TotalMinutes, value, 0, 0,wellConfidence);
                    dataSet.Add(dp);
                }

                // If the same well index appears twice among the group's wells, Dictionary.Add
                // throws.
                dataByTime.Add(wellIndex, dataSet);
            }
            return dataByTime;
        }

        /// <summary>
        /// The fixed Guid keeps the test's identity the same across runs.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // basic data setup for test
            this.Id = new Guid("{FB0CDADB-5BB0-45D0-97BD-A96E597CE390}"); // static GUID for this test
            Version = 1.0;
            TestAssayVersion = 1.0;
            Name = "Calibration";
            Description = "This test will make sure all wells have a valid calibration for O2 and pH";

            // what controls/results does this test have
            SubTestsNames.Add("O2Calibration");
            SubTestsNames.Add("pHCalibration");

            var analytes = new List<string>();
            analytes.Add("O2");
            analytes.Add("pH");
            // One sub-test, "Calibration", covers both analytes, and its error and warning
            // descriptions are keyed by sub-test name plus analyte.
            AddSubTest("Calibration", SubTestType.SingleValue, analytes);
            SetSubTestErrorDescription("Calibration", "O2", "O2 : Calibration Failed for this well.");
            SetSubTestErrorDescription("Calibration", "pH", "pH : Calibration Failed for this well.");
            SetSubTestWarningDescription("Calibration", "O2", "O2 : -");
            SetSubTestWarningDescription("Calibration", "pH", "pH : -");
        }
    }
}
