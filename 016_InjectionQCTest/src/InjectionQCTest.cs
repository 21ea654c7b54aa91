/*
 * Registers and runs an exported data QC test with an "Injection Leak" and an "Injection Failure"
 * sub test on OCR and ECAR rates, and serves per-well results and chart data from it.
 * OnImportsSatisfied sets the test identity and sub tests, and InitializeTest decides whether the
 * assay qualifies and seeds four threshold parameters. DoTest runs the two checks, which share the
 * pre-injection rate dictionary, and then completes the test. The detail and list methods read the
 * recorded per-well confidences: 0 counts as an error and values strictly between 0 and 1 count as
 * a warning. GetDataFromTest builds one chart series per well plus a combined series keyed -1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using DataQCTestBase;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace InjectionQCTest
{
    /// <summary>
    /// Data QC test that checks whether injections were successful.
    /// </summary>
    /// <seealso cref="DataQCTestBase.DataQCTestBaseClass" />
    /// <seealso cref="XFE.Infrastructure.Interfaces.Services.IDataQCTestInterface" />
    [Export(typeof (IDataQCTestInterface))]
    public partial class InjectionQCTest : DataQCTestBaseClass, IDataQCTestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// The low pre injection value
        /// </summary>
        private double _lowPreInjection = 0;

        /// <summary>
        /// The high pre injection value
        /// </summary>
        private double _highPreInjection = 0;

        /// <summary>
        /// The low post injection value
        /// </summary>
        private double _lowPostInjection = 0;

        /// <summary>
        /// The high post injection value
        /// </summary>
        private double _highPostInjection = 0;

        /// <summary>
        /// The background wells
        /// </summary>
        private List<int> _backgroundWells;

        /// <summary>
        /// Resets the test.
        /// </summary>
        public override void ResetTest()
        {
            // Only the base reset runs; the threshold fields, TestParameters and background wells
            // are left as they are.
            base.ResetTest();
        }

        /// <summary>
        /// Initializes the test.
        /// </summary>
        /// <param name="Assay">Assay</param>
        /// <param name="reset">Reset</param>
        public override bool InitializeTest(IXfeAssay Assay, bool reset = true)
        {
            // Any of three conditions makes the test not applicable: base initialization failing,
            // a hypoxia assay, or a protocol without an injection instruction. Each returns false
            // before _backgroundWells or the parameters change.
            if (!base.InitializeTest(Assay, reset))
            {
                return false;
            }

            if (AssayHelper.IsHypoxiaAssay(Assay as XfeAssay))
            {
                return false;
            }

            bool hasInjectionInstruction = false;
            // Scans the protocol instructions only until the first InjectionInstruction, since one
            // is enough to qualify.
            foreach (InstructionBase instructionBase in (Assay as XfeAssay).Protocol.Instructions)
            {
                if (instructionBase is InjectionInstruction)
                {
                    hasInjectionInstruction = true;
                    break;
                }
            }

            if (!hasInjectionInstruction)
            {
                return false;
            }

            // Background wells are refreshed on every successful initialization, even when the
            // parameter block below is skipped.
            _backgroundWells = AssayHelper.GetBackgroundWells(Assay as XfeAssay, null);

            // Parameters are rebuilt only while Initialized is false. Initializing an already
            // initialized test keeps the existing TestParameters entries and whatever values the
            // four threshold fields already hold.
            if (!Initialized)
            {
                TestParameters.Clear();

                // Defaults form two pairs with low below high: pre-injection 1.5 to 2,
                // post-injection 0.2 to 0.4.
                _highPreInjection = 2;
                _lowPreInjection = 1.5;
                _highPostInjection = 0.4;
                _lowPostInjection = 0.2;

                // Each parameter is built from the field value just set, followed by that same
                // default again. The pre-injection pair shares the trailing numbers 0.1 and 10,
                // and the post-injection pair shares 0.01 and 0.8.
                TestParameter newParameter = new TestParameter("LowPreInjection", _lowPreInjection, 1.5, 0.1, 10, "", false);
                TestParameter newParameter1 = new TestParameter("HighPreInjection", _highPreInjection, 2, 0.1, 10, "", false);
                TestParameter newParameter2 = new TestParameter("LowPostInjection", _lowPostInjection, 0.2, 0.01, 0.8, "", false);
                TestParameter newParameter3 = new TestParameter("HighPostInjection", _highPostInjection, 0.4, 0.01, 0.8,
                    "", false);

                TestParameters.Add(newParameter);
                TestParameters.Add(newParameter1);
                TestParameters.Add(newParameter2);
                TestParameters.Add(newParameter3);
            }

            return true;
        }

        /// <summary>
        /// Runs the test.
        /// </summary>
        /// <param name="Data"></param>
        public override void DoTest(object Data)
        {
            // When BeginTest returns true the method leaves at once, so neither check runs and
            // CompleteTest is not called here.
            if (BeginTest(true))
            {
                return;
            }

            // The three dictionaries are created fresh on each run, so nothing from an earlier run
            // carries into the checks.
            var preInjectionRates = new Dictionary<int, List<int>>();
            var earlyInjectionRates = new Dictionary<int, List<int>>();
            var postInjectionRates = new Dictionary<int, List<int>>();

            // The failure check runs first and fills the pre-injection rates that the leak check
            // then reads.
            DoPostInjectionTest4(preInjectionRates, earlyInjectionRates, postInjectionRates);
            DoEarlyInjectionTest2(preInjectionRates);

            // Once both checks return, this call itself reports Passed with an empty message
            // unconditionally.
            CompleteTest(TestResult.Passed, "");
        }

        /// <summary>
        /// Gets the combined z scores.
        /// </summary>
        /// <param name="WellList">The well list.</param>
        /// <param name="StartRate">The start rate.</param>
        /// <param name="EndRate">The end rate.</param>
        /// <param name="IsECAR">if set to true [is ecar].</param>
        /// <returns></returns>
        private List<double> GetCombinedZScores(List<int> WellList, int StartRate, int EndRate, bool IsECAR)
        {
            // The result has one entry per well in WellList, in that order. An empty WellList
            // returns an empty list without reading any data.
            var valueList = new List<double>();

            if (WellList.Count == 0)
            {
                return valueList;
            }

            // WellData is grouped by MeasurementPeriod, so each group holds one rate's values. The
            // query is deferred, so it is grouped again each time the loop below filters it by
            // rate.
            var measurementchunks = from wells in NormalizedTestCalculator.WellData
                group wells by wells.MeasurementPeriod
                into ratebuckets
                select ratebuckets;

            var thisrateZScores = new List<double>();
            foreach (int well in WellList)
            {
                valueList.Add(0.0);
            }

            // EndRate is exclusive: StartRate 2 and EndRate 5 sum the scores of rates 2, 3 and 4.
            for (int rate = StartRate; rate < EndRate; rate++)
            {
                thisrateZScores.Clear();
                // Only the group whose key equals the current rate contributes. A rate with no
                // group leaves thisrateZScores empty for that pass.
                foreach (IList<WellData> enumerable in measurementchunks.Where(measurechunk => measurechunk.Key == rate))
                {
                    foreach (int well in WellList)
                    {
                        if (IsECAR)
                        {
                            // enumerable[well] takes the element at that position in the group, so
                            // well numbers must match positions within each rate's group.
                            thisrateZScores.Add(enumerable[well].ECAR);
                        }
                        else
                        {
                            thisrateZScores.Add(enumerable[well].OCR);
                        }
                    }
                }

                //normalize
                List<double> lZScores = TestCalculator.GetAbsoluteZScores2(thisrateZScores);
                // Scores are added by position, so valueList[i] accumulates entry i of every
                // rate's score list. For WellList {3, 7} over rates 1 and 2, valueList[0] is
                // score[0] of rate 1 plus score[0] of rate 2, and index 0 came from well 3's value
                // each time.
                for (int i = 0; i < lZScores.Count; i++)
                {
                    valueList[i] += lZScores[i];
                }
            }

            return valueList;
        }

        /// <summary>
        /// Sets the test information and its sub tests once the imports are satisfied.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // Test Info
            Id = new Guid("{A1ABD925-A4CE-4B1C-8D1F-79CF032457A3}");
            Version = 1;
            TestAssayVersion = 1;
            Name = "Injection";
            Description = "This test will check if injections where successful";

            // The lookups further down key results as measure:sub test, such as "OCR:Injection
            // Leak", combining these names with the OCR and ECAR measures.
            SubTestsNames.Add("Injection Leak");
            SubTestsNames.Add("Injection Failure");

            // The same measure list instance is passed to both AddSubTest calls.
            var lMeasure = new List<string>();
            lMeasure.Add("OCR");
            lMeasure.Add("ECAR");

            AddSubTest("Injection Leak", SubTestType.Implicit, lMeasure);
            // Each sub test gets an error text and a warning text per measure, so four
            // descriptions per sub test.
            SetSubTestErrorDescription("Injection Leak", "OCR",
                "OCR : One or more measurement period show signs of an injection leak.");
            SetSubTestErrorDescription("Injection Leak", "ECAR",
                "ECAR : One or more measurement period show signs of an injection leak.");
            SetSubTestWarningDescription("Injection Leak", "OCR",
                "OCR : One or more measurement period show signs of a possible injection leak.");
            SetSubTestWarningDescription("Injection Leak", "ECAR",
                "ECAR : One or more measurement period show signs of a possible injection leak.");

            AddSubTest("Injection Failure", SubTestType.Implicit, lMeasure);
            SetSubTestErrorDescription("Injection Failure", "OCR",
                "OCR : The difference between the Rate of one or more measurement period show signs of an injection failure.");
            SetSubTestErrorDescription("Injection Failure", "ECAR",
                "ECAR : The difference between the Rate of one or more measurement period show signs of an injection failure.");
            SetSubTestWarningDescription("Injection Failure", "OCR",
                "OCR : The difference between the Rate of one or more measurement period show signs of a possible injection failure.");
            SetSubTestWarningDescription("Injection Failure", "ECAR",
                "ECAR : The difference between the Rate of one or more measurement period show signs of a possible injection failure.");
        }

        /// <summary>
        /// Gets the well sub test error details.
        /// </summary>
        /// <param name="SubTestName">Name of the sub test.</param>
        /// <param name="WellIndex">Index of the well.</param>
        /// <returns></returns>
        public override List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex,
            IDataQCTestResult testResults = null)
        {
            var lSubTestErrorDetails = new List<string>();
            string lErrorDetails = "";
            List<IQCWellResult> lWellsResults;

            // Results passed by the caller take precedence; without them the test's own Results
            // are read.
            if (testResults is null)
            {
                lWellsResults = Results.GetWellsResults(SubTestName);
            }
            else
            {
                lWellsResults = testResults.GetWellsResults(SubTestName);
            }

            // WellIndex indexes the well results list directly and must lie within it. Only
            // entries whose Confidence is exactly 0 produce an error text.
            foreach (KeyValuePair<int, QCResult> eachResult in lWellsResults[WellIndex].QCResults)
            {
                var lQCResult = eachResult.Value;
                int lrate = eachResult.Value.RateOrTick;
                if (eachResult.Value.Confidence == 0)
                {
                    // The switch expects the combined measure:sub test name. A name matching no
                    // case leaves lErrorDetails empty, so an empty string is still added for each
                    // error period.
                    switch (SubTestName)
                    {
                        case "OCR:Injection Leak":
                            lErrorDetails = "OCR at Measurement period " + lrate + " shows signs of an injection leak.";
                            break;
                        case "ECAR:Injection Leak":
                            lErrorDetails = "ECAR at Measurement period " + lrate + " shows signs of an injection leak.";
                            break;
                        case "OCR:Injection Failure":
                            lErrorDetails = "OCR at Measurement period " + lrate + " shows signs of a failed injection.";
                            break;
                        case "ECAR:Injection Failure":
                            lErrorDetails = "ECAR at Measurement period " + lrate + " shows signs of a failed injection.";
                            break;
                    }

                    lSubTestErrorDetails.Add(lErrorDetails);
                }
            }

            return lSubTestErrorDetails;
        }

        /// <summary>
        /// Gets the well sub test meas error list.
        /// </summary>
        /// <param name="SubTestName">Name of the sub test.</param>
        /// <param name="WellIndex">Index of the well.</param>
        /// <returns></returns>
        public override List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex,
            IDataQCTestResult testResults = null)
        {
            var lisTmeasErrorList = new List<int>();

            List<IQCWellResult> lWellsResults;

            if (testResults is null)
            {
                lWellsResults = Results.GetWellsResults(SubTestName);
            }
            else
            {
                lWellsResults = testResults.GetWellsResults(SubTestName);
            }

            // Uses the same result selection as the error details but returns only RateOrTick. For
            // confidences 0, 0.5 and 1 at rates 3, 4 and 5 this yields [3].
            foreach (KeyValuePair<int, QCResult> eachResult in lWellsResults[WellIndex].QCResults)
            {
                var lQCResult = eachResult.Value;
                int lrate = eachResult.Value.RateOrTick;
                if (eachResult.Value.Confidence == 0)
                {
                    lisTmeasErrorList.Add(lrate);
                }
            }

            return lisTmeasErrorList;
        }

        /// <summary>
        /// Gets the well sub test warning details.
        /// </summary>
        /// <param name="SubTestName">Name of the sub test.</param>
        /// <param name="WellIndex">Index of the well.</param>
        /// <returns></returns>
        public override List<string> GetWellSubTestWarningDetails(string SubTestName, int WellIndex,
            IDataQCTestResult testResults = null)
        {
            var lSubTestWarningDetails = new List<string>();
            string lWarningDetails = "";
            List<IQCWellResult> lWellsResults;

            if (testResults is null)
            {
                lWellsResults = Results.GetWellsResults(SubTestName);
            }
            else
            {
                lWellsResults = testResults.GetWellsResults(SubTestName);
            }

            foreach (KeyValuePair<int, QCResult> eachResult in lWellsResults[WellIndex].QCResults)
            {
                var lQCResult = eachResult.Value;
                int lrate = eachResult.Value.RateOrTick;
                double lConfidenceLevel = eachResult.Value.Confidence;
                // Warnings are confidences strictly between 0 and 1, so 0 and anything of 1 or
                // above are excluded. With confidences 0, 0.5 and 1 at rates 3, 4 and 5, only rate
                // 4 is reported.
                if (lConfidenceLevel > 0 && lConfidenceLevel < 1)
                {
                    // As in the error details, a sub test name matching no case adds an empty
                    // string per warning period.
                    switch (SubTestName)
                    {
                        case "OCR:Injection Leak":
                            lWarningDetails = "OCR at Measurement period " + lrate +
                                              " shows signs of a possible injection leak.";
                            break;
                        case "ECAR:Injection Leak":
                            lWarningDetails = "ECAR at Measurement period " + lrate +
                                              " shows signs of a possible injection leak.";
                            break;
                        case "OCR:Injection Failure":
                            lWarningDetails = "OCR at Measurement period " + lrate +
                                              " shows signs of a possible failed injection.";
                            break;
                        case "ECAR:Injection Failure":
                            lWarningDetails = "ECAR at Measurement period " + lrate +
                                              " shows signs of a possible failed injection.";
                            break;
                    }

                    lSubTestWarningDetails.Add(lWarningDetails);
                }
            }

            return lSubTestWarningDetails;
        }

        /// <summary>
        /// Gets the well sub test meas warning list.
        /// </summary>
        /// <param name="SubTestName">Name of the sub test.</param>
        /// <param name="WellIndex">Index of the well.</param>
        /// <returns></returns>
        public override List<int> GetWellSubTestMeasWarningList(string SubTestName, int WellIndex,
            IDataQCTestResult testResults = null)
        {
            var lisTmeasWarningList = new List<int>();

            List<IQCWellResult> lWellsResults;

            if (testResults is null)
            {
                lWellsResults = Results.GetWellsResults(SubTestName);
            }
            else
            {
                lWellsResults = testResults.GetWellsResults(SubTestName);
            }

            foreach (KeyValuePair<int, QCResult> eachResult in lWellsResults[WellIndex].QCResults)
            {
                var lQCResult = eachResult.Value;
                int lrate = eachResult.Value.RateOrTick;
                double lConfidenceLevel = eachResult.Value.Confidence;
                // Uses the same range as the warning details, returning period numbers instead of
                // texts. For the 0, 0.5, 1 example this gives [4].
                if (lConfidenceLevel > 0 && lConfidenceLevel < 1)
                {
                    lisTmeasWarningList.Add(lrate);
                }
            }

            return lisTmeasWarningList;
        }

        /// <summary>
        /// Gets the data from test.
        /// </summary>
        /// <param name="GroupID">The group identifier.</param>
        /// <param name="SelectedWellIndex">Index of the selected well.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="subTestName">Name of the sub test.</param>
        /// <returns></returns>
        public override Dictionary<int, List<DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex,
            string dataType, string subTestName, IDataQCTestResult results = null)
        {
            var lwellData = new Dictionary<int, List<DataPoint>>();

            DataQCCalculator lcalculator = TestCalculator;
            // When UseNormalization is set, the normalized calculator supplies the plotted values.
            // The span scan below still reads TestCalculator's assay.
            if (UseNormalization) lcalculator = NormalizedTestCalculator;

            var measurementchunks = from wells in lcalculator.WellData
                                    group wells by wells.MeasurementPeriod
                                    into ratebuckets
                                    select ratebuckets;

            List<Well> lfilteredWells =
                AssayHelper.GetWellsForGroup(Assay, GroupID);

            int lpreInjectionrateIndex = -1;
            int lpostInjectionrateIndex = -1;
            int lindex = 0;

            // Finds the first visible rate span and the last valid one. Take three spans flagged
            // visible/valid as (false, true), (true, true) and (true, false): span 0 sets the post
            // index to 0, and span 1 sets the pre index to 1 and the post index to 1.
            foreach (RateSpan rSpan in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rSpan.VisibleRate && lpreInjectionrateIndex == -1)
                {
                    lpreInjectionrateIndex = lindex;
                }
                if (rSpan.ValideRate)
                {
                    lpostInjectionrateIndex = lindex;
                }

                lindex++;
            }

            // No visible or no valid rate span means there is nothing to chart, so an empty
            // dictionary is returned.
            if (lpreInjectionrateIndex < 0 || lpostInjectionrateIndex < 0)
            {
                return lwellData;
            }

            // Minutes on the x axis are measured from the timestamp of the first tick of the first
            // visible span.
            int ltickStart = lcalculator.Assay.AssayDataSet.RateSpans[lpreInjectionrateIndex].StartTickIndex;
            int ltickEnd = TestCalculator.Assay.AssayDataSet.RateSpans[lpostInjectionrateIndex].EndTickIndex;

            TimeSpan ltimeBase =
                Assay.AssayDataSet.PlateTickDataSets[ltickStart].TimeStamp;

            double r = 0;
            foreach (Well filteredWell in lfilteredWells)
            {
                var datapointList = new List<DataPoint>();

                // Well ids are row-major: with 12 columns, row 1 and column 2 give 1 * 12 + 2 =
                // 14. That id indexes each measurement group and keys the result.
                int wellid = filteredWell.RowIndex * lcalculator.Assay.Plate.ColumnCount + filteredWell.ColumnIndex;

                foreach (IList<WellData> measurechunk in measurementchunks)
                {
                    double xData = 0;

                    // MeasurementPeriod minus 1 is compared with the span indices. Only periods
                    // falling between the first visible and last valid span, inclusive, are
                    // plotted.
                    if ((measurechunk[wellid].MeasurementPeriod - 1) >= lpreInjectionrateIndex &&
                        (measurechunk[wellid].MeasurementPeriod - 1) <= lpostInjectionrateIndex)
                    {
                        int ltestrateIndex = measurechunk[wellid].MeasurementPeriod - 1 + lpreInjectionrateIndex;
                        int lrateStart =
                            Assay.AssayDataSet.RateSpans[ltestrateIndex].StartTickIndex;
                        int lrateEnd =
                            Assay.AssayDataSet.RateSpans[ltestrateIndex].EndTickIndex;

                        // The x position is the midpoint tick of the span, using integer division:
                        // start 10 and end 13 give tick 11.
                        TimeSpan ltimeBase2 =
                            Assay.AssayDataSet.PlateTickDataSets[(lrateStart + lrateEnd) / 2]
                                .TimeStamp;

                        // A dataType other than OCR or ECAR leaves the plotted value at 0.
                        switch (dataType)
                        {
                            case "OCR":
                                xData = measurechunk[wellid].OCR;
                                break;
                            case "ECAR":
                                xData = measurechunk[wellid].ECAR;
                                break;
                        }

                        string lmeasure = dataType + ":" + subTestName;
                        double lconfd = 1;

                        if (results is null)
                        {
                            lconfd = Results.GetWellConfidence(lmeasure,
                                wellid, measurechunk[wellid].MeasurementPeriod);
                        }
                        else
                        {
                            lconfd = results.GetWellConfidence(lmeasure,
                                wellid, measurechunk[wellid].MeasurementPeriod);
                        }

                        // Non-selected wells get confidence 20 whatever their recorded result is.
                        // The combined average below drops only points with confidence 0, so every
                        // other well stays in it.
                        if (SelectedWellIndex != wellid)
                        {
                            lconfd = 20;
                        }


                        DataPoint deviation3 = new DataPoint(wellid, measurechunk[wellid].MeasurementPeriod,
                            (ltimeBase2 - ltimeBase).TotalMinutes, xData, 0, 0, lconfd);

                        datapointList.Add(deviation3);
                    }
                }

                // r holds the selected well's point count and bounds the combined series. If the
                // selected well is not in the group, r stays 0 and the combined list is empty.
                if (wellid == SelectedWellIndex)
                {
                    r = datapointList.Count;
                }

                // Dictionary.Add throws on a repeated key, so each well may appear only once in
                // the group.
                lwellData.Add(wellid, datapointList);
            }

            var lcombinedDataList = new List<DataPoint>();

            for (int i = 0; i < (int)r; i++)
            {
                double ldata = 0;
                // Points are matched across wells by position i, so every other well needs at
                // least r points.
                double SelectedlData = lwellData[SelectedWellIndex][i].Data2;
                double ldatax = lwellData[SelectedWellIndex][i].Data1;
                double ldatafonfid = 10;
                int ldatarate = lwellData[SelectedWellIndex][i].MeasurementPeriod;
                double ldatastddv = 0;

                var vals = new List<double>();

                foreach (KeyValuePair<int, List<DataPoint>> kvp in lwellData.Where(kvp => kvp.Key != SelectedWellIndex))
                {
                    if (kvp.Value[i].DataConfidence != 0)
                    {
                        vals.Add(kvp.Value[i].Data2);
                        ldata += kvp.Value[i].Data2;
                    }
                }

                // With no other wells, the combined point copies the selected value and takes
                // confidence 0.5. Otherwise it is the mean of the other wells, with their standard
                // deviation in the slot that per-well points fill with 0, and confidence 10. For
                // other-well values 2, 4 and 6 the mean is 4.
                if (vals.Count == 0)
                {
                    ldata = SelectedlData;

                    ldatafonfid = 0.5;
                }
                else
                {
                    //All non-Selected average
                    ldata = vals.Average();
                    ldatastddv = vals.StandardDeviation();
                }

                var combineddata = new DataPoint(-1, ldatarate, ldatax, ldata, 0, ldatastddv, ldatafonfid);

                lcombinedDataList.Add(combineddata);
            }

            // Key -1 cannot collide with a well id, which is never negative when row and column
            // indices are nonnegative.
            lwellData.Add(-1, lcombinedDataList);

            return lwellData;
        }
    }
}
