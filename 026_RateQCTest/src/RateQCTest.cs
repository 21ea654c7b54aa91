/*
 * Provides a rate quality-control test that MEF exports as IDataQCTestInterface.
 * OnImportsSatisfied sets the test's identity and registers a Range Test and a Baseline Test, each
 * over OCR and ECAR. InitializeTest rejects hypoxia assays and any assay whose pressure is not
 * 760, and fills six parameters while Initialized is false. The reporting methods read per-well
 * results under keys such as "OCR:Range Test", from either a supplied result set or the test's own
 * Results. They treat confidence 0 as an error and confidence strictly between 0 and 1 as a
 * warning. GetDataFromTest builds chart points for each well of a group, plus a group-average
 * series under key -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;

using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Diagnostics;

using DataQCTestBase;

namespace RateQCTest
{
    //https://mefcontrib.codeplex.com/releases/view/97762#download
    //https://www.codeproject.com/Articles/499494/The-Managed-Extensibility-Framework-in-End-to-End
    // For description in quick terms, look at the first answer here : https://stackoverflow.com/questions/1689508/applying-the-factory-pattern-to-mef, or here : https://stackoverflow.com/questions/23665170/using-export-when-the-container-is-within-the-imported-part
    [Export(typeof(IDataQCTestInterface))]
    public class RateQCTest : DataQCTestBaseClass, IDataQCTestInterface, IPartImportsSatisfiedNotification
    {
        // Default Values
        private double _minOCR;
        /// <summary>
        /// These fields, with _minOCR, hold the defaults that InitializeTest copies into
        /// TestParameters. The reporting methods never read them back; they read TestParameters by
        /// position instead.
        /// </summary>
        private double _minECAR;
        private double _OCRBaselinePrctMin;
        private double _ECARBaselinePrctMin;
        private double _OCRBaselinePrctMax;
        private double _ECARBaselinePrctMax;

        /// <summary>
        /// Adds nothing to the base reset, so parameter values and sub-test registrations stay as
        /// they are.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
        }

        /// <summary>
        /// Returning false marks the test as not applicable: when the base initialization fails,
        /// for a hypoxia assay, or when AtmosphericPressure is anything but exactly 760. Parameters
        /// are built only while Initialized is false, so re-initializing an initialized test keeps
        /// the current parameter list.
        /// </summary>
        public override bool InitializeTest(IXfeAssay Assay, bool reset = true)
        {
            // Initialize
            if (!base.InitializeTest(Assay, reset))
                return false;

            // This will Exculude the Hypoxia Assay from this test
            if (AssayHelper.IsHypoxiaAssay(Assay as XfeAssay) == true)
                return false;

            // Not Testing for any assay except Room temp
            if (Assay.AtmosphericPressure != 760)
                return false;

            // Values are reset here, before each TestParameter is built, so every parameter starts
            // from the same numbers its constructor repeats as its first literal.
            if (!this.Initialized)
            {
                _minOCR = 15;
                _minECAR = 10;
                _OCRBaselinePrctMax = 30;
                _ECARBaselinePrctMax = 30;
                _OCRBaselinePrctMin = 20;
                _ECARBaselinePrctMin = 20;

                // Define Test Parameters - This will initiate the list and popuulate it with the values below, one by one.
                TestParameters.Clear();
                // Each parameter takes a name, the current value, then three numbers. Here the
                // first number repeats the default, and the next two are 5 with 100 for the
                // absolute rate minimums, or 5 with 50 for the percentage limits.
                var MinimumOCR = new TestParameter("MinimumOCR", _minOCR, 15d, 5d, 100d, "", false);
                var MinimumECAR = new TestParameter("MinimumECAR", _minECAR, 10d, 5d, 100d, "", false);
                var OCRBaselinePrctMin = new TestParameter("OCRBaselinePrctMin", _OCRBaselinePrctMin, 20d, 5d, 50d, "", false);
                var ECARBaselinePrctMin = new TestParameter("ECARBaselinePrctMin", _ECARBaselinePrctMin, 20d, 5d, 50d, "", false);
                var OCRBaselinePrctMax = new TestParameter("OCRBaselinePrctMax", _OCRBaselinePrctMax, 30d, 5d, 50d, "", false);
                var ECARBaselinePrctMax = new TestParameter("ECARBaselinePrctMax", _ECARBaselinePrctMax, 30d, 5d, 50d, "", false);

                // The order of these Add calls fixes the indices used elsewhere: 0 is MinimumOCR,
                // 1 is MinimumECAR, 2 is OCRBaselinePrctMin and 3 is ECARBaselinePrctMin.
                // Reordering them would make the message builders quote the wrong limit.
                TestParameters.Add(MinimumOCR);
                TestParameters.Add(MinimumECAR);
                TestParameters.Add(OCRBaselinePrctMin);
                TestParameters.Add(ECARBaselinePrctMin);
                TestParameters.Add(OCRBaselinePrctMax);
                TestParameters.Add(ECARBaselinePrctMax);
            }
            return true;
        }

        /// <summary>
        /// MEF calls this once the part's imports are satisfied. It fixes the test's Id, version
        /// and name, and it registers the sub-tests before any result is reported.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // This is Guid is shared !
            Id = new Guid("{DF9063CF-25B0-490C-AD51-527945E0F7E2}");
            Version = 1.1;
            TestAssayVersion = 1;
            Name = "Rate";
            Description = "This test will make sure the rates are in a valid range";

            // These four names differ from the "Range Test" and "Baseline Test" sub-tests
            // registered below. Result lookups elsewhere use the registered names joined to a data
            // type, as in "OCR:Range Test".
            SubTestsNames.Add("OCRTest");
            SubTestsNames.Add("ECARTest");
            SubTestsNames.Add("OCRBaseline");
            SubTestsNames.Add("ECARBaseline");


            List<string> datatypes = new List<string>();
            datatypes.Add("OCR"); datatypes.Add("ECAR");
            // A DataTypeSubtest is registered once for both data types, and each data type then
            // gets its own error and warning description text.
            AddSubTest("Range Test", SubTestType.DataTypeSubtest, datatypes);
            SetSubTestErrorDescription("Range Test", "OCR", "OCR : One or more measurement period has a Rate outside valid range.");
            SetSubTestErrorDescription("Range Test", "ECAR", "ECAR : One or more measurement period has a Rate outside valid range.");
            SetSubTestWarningDescription("Range Test", "OCR", "OCR : One or more measurement period has a Rate inside the warning range.");
            SetSubTestWarningDescription("Range Test", "ECAR", "ECAR : One or more measurement period has a Rate inside the warning range.");

            // The baseline sub-test reuses the same datatypes list instance as the range sub-test.
            AddSubTest("Baseline Test", SubTestType.DataTypeSubtest, datatypes);
            SetSubTestErrorDescription("Baseline Test", "OCR", "OCR : The difference between the Rate of one or more measurement period and the median of the rest of the group is outside the acceptable range.");
            SetSubTestErrorDescription("Baseline Test", "ECAR", "ECAR : The difference between the Rate of one or more measurement period and the median of the rest of the group is outside the acceptable range.");
            SetSubTestWarningDescription("Baseline Test", "OCR", "OCR : The difference between the Rate of one or more measurement period and the median of the rest of the group is inside the warning range.");
            SetSubTestWarningDescription("Baseline Test", "ECAR", "ECAR : The difference between the Rate of one or more measurement period and the median of the rest of the group is inside the warning range.");

        }

        // Provide Error messages for the summary page
        public override List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            // MsgText lives outside the loop, so a SubTestName matching none of the four cases
            // adds the text left from the previous error result, or an empty string on the first
            // one.
            List<string> ErrorDescriptions = new List<string>();
            string MsgText = "";

            // The values are cast straight to double, so each TestParameter value must hold a
            // boxed double. Indices 0 to 3 follow the Add order in InitializeTest.
            double reqOCR = (double)TestParameters[0].Value;
            double reqECAR = (double)TestParameters[1].Value;
            double reqOCRPrctMin = (double)TestParameters[2].Value;
            double reqECARPrctMin = (double)TestParameters[3].Value;

            // Pick up the correct Test Result data objects, either QCResult (Normalized), or TestResult (Raw)
            List<IQCWellResult> results;
            // A null testResults falls back to this test's own Results, which lets one method
            // serve both the test's own data and an externally supplied result set.
            if (testResults == null)
                results = Results.GetWellsResults(SubTestName);
            else
                results = testResults.GetWellsResults(SubTestName);

            // Get the first visible (non calibration) MP (index)
            int firstMP = -1;
            int i = 0;
            // Scans the rate spans in order and keeps the index of the first visible one. If no
            // span is visible, firstMP stays at -1.
            foreach (var rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstMP = i;
                    break;
                }
                i++;
            }

            // With no visible span, no error text is produced, even when the results hold
            // zero-confidence entries.
            if (firstMP < 0)
                return ErrorDescriptions;

            int firstTickIndex = TestCalculator.Assay.AssayDataSet.RateSpans[firstMP].StartTickIndex;

            // WellIndex indexes the results list directly, so it must be a valid position within
            // the list returned for SubTestName.
            foreach (var testResult in results[WellIndex].QCResults)
            {
                double testValue = testResult.Value.TestValue;
                int measurementPeriod = testResult.Value.RateOrTick;

                // Only confidence exactly 0 counts as an error here. Values strictly between 0 and
                // 1 are handled by the warning methods.
                if (testResult.Value.Confidence == 0)
                {
                    // The "0.##" format prints at most two decimals, so 7.256 shows as "7.26" and
                    // 7.0 as "7". The baseline messages quote the Min percentage parameters as the
                    // acceptable limit.
                    switch (SubTestName)
                    {
                        case "OCR:Range Test":
                            MsgText = "OCR is " + testValue.ToString("0.##") + " pmol/min at Measurement period " + measurementPeriod.ToString() + ". This is below the minimum acceptable OCR of " + reqOCR.ToString() + " pmol/min.";
                            break;
                        case "ECAR:Range Test":
                            MsgText = "ECAR is " + testValue.ToString("0.##") + " mpH/min at Measurement period " + measurementPeriod.ToString() + ". This is below the minimum acceptable ECAR of " + reqECAR.ToString() + " mpH/min.";
                            break;
                        case "OCR:Baseline Test":
                            MsgText = "OCR is " + testValue.ToString("0.##") + " % away from the Median at measurement " + measurementPeriod.ToString() + ". This is above the acceptable % of " + reqOCRPrctMin.ToString() + " %.";
                            break;
                        case "ECAR:Baseline Test":
                            MsgText = "ECAR is " + testValue.ToString("0.##") + " % away from the Median at measurement  " + measurementPeriod.ToString() + ". This is above the acceptable % of " + reqECARPrctMin.ToString() + " %.";
                            break;
                    }
                    ErrorDescriptions.Add(MsgText);
                }
            }
            return ErrorDescriptions;

        }

        /// <summary>
        /// Mirrors GetWellSubTestErrorDetails and returns the RateOrTick of each zero-confidence
        /// result in result order. Both methods use the same visible-span guard, so an assay with
        /// no visible span yields an empty list here too.
        /// </summary>
        public override List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<int> errorTicks = new List<int>();
            
            double reqOCR = (double)TestParameters[0].Value;
            double reqECAR = (double)TestParameters[1].Value;
            double reqOCRPrctMin = (double)TestParameters[2].Value;
            double reqECARPrctMin = (double)TestParameters[3].Value;

            // Pick up the correct Test Result data objects, either QCResult (Normalized), or TestResult (Raw)
            List<IQCWellResult> results;
            if (testResults == null)
                results = Results.GetWellsResults(SubTestName);
            else
                results = testResults.GetWellsResults(SubTestName);

            // Get the first visible (non calibration) MP (index)
            int firstMP = -1;
            int i = 0;
            foreach (var rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstMP = i;
                    break;
                }
                i++;
            }

            if (firstMP < 0)
                return errorTicks;

            int firstTickIndex = TestCalculator.Assay.AssayDataSet.RateSpans[firstMP].StartTickIndex;

            // One entry is added per failing result, so a period appearing in two failing results
            // appears twice in the list.
            foreach (var testResult in results[WellIndex].QCResults)
            {
                int measurementPeriod = testResult.Value.RateOrTick;

                if (testResult.Value.Confidence == 0)
                {
                    errorTicks.Add(measurementPeriod);
                }
            }
            return errorTicks;
        }

        /// <summary>
        /// Unlike the error methods, this one has no visible-span check. Every warning result in
        /// the well adds one entry.
        /// </summary>
        public override List<string> GetWellSubTestWarningDetails(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<string> WarningDescriptions = new List<string>();
            string MsgText = "";

            double reqOCR = (double)TestParameters[0].Value;
            double reqECAR = (double)TestParameters[1].Value;
            double reqOCRPrctMin = (double)TestParameters[2].Value;
            double reqECARPrctMin = (double)TestParameters[3].Value;

            // Pick up the correct Test Result data objects, either QCResult (Normalized), or TestResult (Raw)
            List<IQCWellResult> results;
            if (testResults == null)
                results = Results.GetWellsResults(SubTestName);
            else
                results = testResults.GetWellsResults(SubTestName);


            // Each result with confidence strictly between 0 and 1 adds an empty string in all
            // four named cases. The list length therefore equals the number of warning results,
            // but the entries carry no text.
            foreach (var testResult in results[WellIndex].QCResults)
            {
                double confidence = testResult.Value.Confidence;

                if (confidence > 0 && confidence < 1)
                {
                    switch (SubTestName)
                    {
                        case "OCR:Range Test":
                            MsgText = "";
                            break;
                        case "ECAR:Range Test":
                            MsgText = "";
                            break;
                        case "OCR:Baseline Test":
                            MsgText = "";
                            break;
                        case "ECAR:Baseline Test":
                            MsgText = "";
                            break;
                    }
                    WarningDescriptions.Add(MsgText);
                }
            }
            return WarningDescriptions;
        }

        /// <summary>
        /// Returns the RateOrTick of each warning-level result, with the same 0 &lt; confidence
        /// &lt; 1 rule and source selection as GetWellSubTestWarningDetails.
        /// </summary>
        public override List<int> GetWellSubTestMeasWarningList(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<int> warningTicks = new List<int>();
            
            double reqOCR = (double)TestParameters[0].Value;
            double reqECAR = (double)TestParameters[1].Value;
            double reqOCRPrctMin = (double)TestParameters[2].Value;
            double reqECARPrctMin = (double)TestParameters[3].Value;

            // Pick up the correct Test Result data objects, either QCResult (Normalized), or TestResult (Raw)
            List<IQCWellResult> results;
            if (testResults == null)
                results = Results.GetWellsResults(SubTestName);
            else
                results = testResults.GetWellsResults(SubTestName);


            foreach (var testResult in results[WellIndex].QCResults)
            {
                int measurementPeriod = testResult.Value.RateOrTick;
                double confidence = testResult.Value.Confidence;

                if (confidence > 0 && confidence < 1)
                {
                    warningTicks.Add(measurementPeriod);
                }
            }
            return warningTicks;
        }

        /// <summary>
        /// Returns a map from well index to chart points for every well in the group, plus key -1
        /// for the group average. When no visible or no valid rate span exists, it returns an empty
        /// map.
        /// </summary>
        public override Dictionary<int, List<DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex, string dataType, string subTestName, IDataQCTestResult results = null)
        {
            DataQCCalculator testCalc;
            testCalc = TestCalculator;
            // Only the Baseline Test switches to the normalized calculator when UseNormalization
            // is set. The Range Test always charts the raw calculator's data.
            if (UseNormalization && subTestName == "Baseline Test")
                testCalc = NormalizedTestCalculator;

            Dictionary<int, List<DataPoint>> allData = new Dictionary<int, List<DataPoint>>();

            // Groups the calculator's well data by measurement period, which gives one bucket per
            // period. The query is deferred, so it is enumerated again for every well in the loop
            // below.
            var ratebuckets = from mrate in testCalc.WellData
                              group mrate by mrate.MeasurementPeriod into ratebucketgroup
                              select ratebucketgroup;

            // Get the wells for the group
            List<Well> wells = AssayHelper.GetWellsForGroup(Assay, GroupID);

            // Get only the data for the visible (non calibration) Rates
            int firstRate = -1;
            int lastRate = -1;
            // Find the first MP that has VisibleRate = true
            int i = 0;
            // firstRate ends at the first visible span, while lastRate ends at the last valid
            // span. The two indices can therefore come from different flags.
            foreach (var rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate && firstRate == -1)
                {
                    firstRate = i;
                }
                if (rate.ValideRate)
                {
                    lastRate = i;
                }
                i++;
            }
            // With no visible or no valid span there is nothing to chart, so an empty dictionary
            // comes back without the group average entry.
            if (firstRate < 0 || lastRate < 0)
                return allData;

            // Not sure if this is needed, but just in case, should be the same as firstRate requires VisibleRate = true
            int firstTickIndex = testCalc.Assay.AssayDataSet.RateSpans[firstRate].StartTickIndex;
            // tickTime0 becomes the time origin, so every point's time is given in minutes from
            // the start tick of the first visible span.
            int lastTickIndex = TestCalculator.Assay.AssayDataSet.RateSpans[lastRate].EndTickIndex;

            // Take the timestamp as the first tick inthe data file
            TimeSpan tickTime0 = Assay.AssayDataSet.PlateTickDataSets[firstTickIndex].TimeStamp;

            // Records how many points the selected well got. It stays 0 if the selected well is
            // not in this group, and the group-average series is then empty.
            int selectedDataCount = 0;
            // Set the data for each well

            foreach (var well in wells)
            {
                // Setup data for a well
                List<DataPoint> wellData = new List<DataPoint>();
                // Converts row and column to a row-major plate index. For example, on a 12-column
                // plate, row 1, column 3 gives 15. Indexing each bucket with this value assumes
                // the bucket holds one entry per well in that same order.
                int wellIndex = well.RowIndex * testCalc.Assay.Plate.ColumnCount + well.ColumnIndex;

                // Get data for the well, one point per MP in the bucket
                foreach (IList<WellData> ratebucket in ratebuckets)
                {
                    double testVal = 0;
                    // Every entry in a bucket shares the same measurement period, so this filter
                    // admits the same buckets for every well. That keeps each well's point list
                    // the same length, which the group average loop relies on when it indexes by
                    // ii. For example, with firstRate 2 and lastRate 9, periods 3 to 10 pass.
                    if (ratebucket[wellIndex].MeasurementPeriod - 1 >= firstRate && ratebucket[wellIndex].MeasurementPeriod - 1 <= lastRate)
                    {
                        // Treats the period as 1-based and offsets it by firstRate to pick a span.
                        // With firstRate 2, period 4 maps to span 3 + 2 = 5.
                        int tickIndex = ratebucket[wellIndex].MeasurementPeriod - 1 + firstRate;

                        int tickMPstartindex = Assay.AssayDataSet.RateSpans[tickIndex].StartTickIndex;
                        int tickMPendindex = Assay.AssayDataSet.RateSpans[tickIndex].EndTickIndex;

                        // Uses the tick midway through the span, with integer division. A span
                        // from tick 10 to tick 13 uses tick 11.
                        TimeSpan deltaTime = Assay.AssayDataSet.PlateTickDataSets[(tickMPstartindex + tickMPendindex) / 2].TimeStamp - tickTime0;

                        // Any data type other than "OCR" or "ECAR" leaves testVal at 0.
                        switch (dataType)
                        {
                            case "OCR":
                                testVal = ratebucket[wellIndex].OCR;
                                break;
                            case "ECAR":
                                testVal = ratebucket[wellIndex].ECAR;
                                break;
                        }


                        // Builds the same "DataType:SubTest" key that the reporting methods
                        // receive as SubTestName.
                        string curSubTest = dataType + ":" + subTestName;

                        double confidence = 1;
                        if (results == null)
                            confidence = Results.GetWellConfidence(curSubTest, wellIndex, ratebucket[wellIndex].MeasurementPeriod);
                        else
                            confidence = results.GetWellConfidence(curSubTest, wellIndex, ratebucket[wellIndex].MeasurementPeriod);

                        // Only the selected well keeps its real confidence. Every other well in
                        // the group is charted with the fixed value 20.
                        if (SelectedWellIndex != wellIndex)
                        {
                            // Set the confidence to 20 (no reason to 20, just some number > 2)
                            confidence = 20;
                        }

                        DataPoint dp = new DataPoint(wellIndex, ratebucket[wellIndex].MeasurementPeriod, deltaTime.TotalMinutes, testVal, 0, 0, confidence);
                        wellData.Add(dp);
                    }
                }
                // Every well, including the selected one, is stored under its own plate index, so
                // key -1 stays free for the group average.
                if (wellIndex == SelectedWellIndex)
                {
                    // Save
                    selectedDataCount = wellData.Count;
                }
                allData.Add(wellIndex, wellData);
            }
            // Now for the last one, Group Average
            List<DataPoint> groupAverageData = new List<DataPoint>();
            // For each point position of the selected well, this averages the Data2 values that
            // the other wells hold at the same position. It reuses the selected well's period and
            // its Data1 for the group point.
            for (int ii = 0; ii < selectedDataCount; ii++)
            {
                double avgVal = 0;
                double avgdev = 0;
                double confidence = 1;
                double deltaTime = allData[SelectedWellIndex][ii].Data2;
                double deltaTick = allData[SelectedWellIndex][ii].Data1;
                double markerSize = 10;
                int measurementPeriod = allData[SelectedWellIndex][ii].MeasurementPeriod;

                List<double> validWellData = new List<double>();
                // Skips points whose DataConfidence is 0, so they do not pull the average.
                foreach (var wellData in allData.Where(kvp => kvp.Key != SelectedWellIndex))
                {
                    if (wellData.Value[ii].DataConfidence != 0)
                    {
                        validWellData.Add(wellData.Value[ii].Data2);
                        avgVal += wellData.Value[ii].Data2;
                    }
                }

                // When no other well contributes, the selected well's own value stands in as the
                // average, with zero deviation and a 0.5 marker size instead of 10.
                if (validWellData.Count == 0)
                {
                    avgVal = avgVal = allData[SelectedWellIndex][ii].Data2;
                    markerSize = 0.5;
                }
                else
                {
                    // Average and the helper extension StandardDeviation run only on a non-empty
                    // list. For example, other wells at 10, 12 and 14 give an average of 12.
                    avgVal = validWellData.Average();
                    avgdev = validWellData.StandardDeviation();
                }


                // The group point takes -1 in its first argument, the same value used as its
                // dictionary key, and carries the deviation and marker size in place of a
                // confidence.
                DataPoint dp = new DataPoint(-1, measurementPeriod, deltaTick, avgVal, 0, avgdev, markerSize);
                groupAverageData.Add(dp);

            }
            // The group average is added last, after all the real wells, even when its list is
            // empty.
            allData.Add(-1, groupAverageData);



            return allData;
        }
    }
}
