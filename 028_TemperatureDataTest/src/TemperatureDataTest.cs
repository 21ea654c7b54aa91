/*
 * Runs a temperature quality check over an assay's recorded plate temperature and reports readings
 * that fall outside a band around the set temperature. InitializeTest reads the set temperature
 * and tolerance from the assay data set into two fields and publishes the band as two test
 * parameters. DoTest, the error-detail methods and GetDataFromTest all derive the same low and
 * high limits from those fields, so InitializeTest must run before them. DoTest scans temperature
 * log readings between the start of the first visible rate span and the end of the last valid one,
 * and records every out-of-band reading against every plate well. The detail methods turn the
 * recorded results back into per-period messages and period numbers, and GetDataFromTest builds
 * measured-versus-set plot series over the same tick window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain.Assay.Data;
using DataQCTestBase;

namespace TemperatureDataTest
{
    /// <summary>
    /// The MEF export lets a composition container discover this class as an IDataQCTestInterface;
    /// the container calls OnImportsSatisfied once the part's imports are in place.
    /// </summary>
    [Export(typeof(IDataQCTestInterface))]
    public class TemperatureDataTest : DataQCTestBaseClass, IDataQCTestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Half-width of the accepted band, taken from the assay in InitializeTest; the limits are
        /// the set temperature minus and plus this value.
        /// </summary>
        private double _temperatureTolerance;
        /// <summary>
        /// Set temperature read from the assay; GetDataFromTest also plots it as the expected
        /// series.
        /// </summary>
        private double _setTemperature;

        public override void ResetTest()
        {
            base.ResetTest();
        }

        /// <summary>
        /// Returns false, with the parameters untouched, when the base initialization fails or the
        /// assay version stamp is below 5.0.
        /// </summary>
        public override bool InitializeTest(IXfeAssay Assay, bool reset = true)
        {
            if (!base.InitializeTest(Assay, reset)) return false;

            if(this.GetAssayVersionStamp() < 5.0) return false;

            if (!this.Initialized)
            {
                this.TestParameters.Clear(); // CodeReviewed: Parameter List Counts are fixed on creation no need to lock.
                this._temperatureTolerance = 1.0;
            }

            // Get values from assay's last collection
            XfeAssay assay = Assay as XfeAssay;
            // Both values come from the data set's environment modifiers and replace any earlier
            // tolerance; for example, a set point of 37.0 with tolerance 1.0 gives limits of 36.0
            // and 38.0.
            _setTemperature = assay.AssayDataSet.EnvironmentDataModifiers.Temperature;
            _temperatureTolerance = assay.AssayDataSet.EnvironmentDataModifiers.TemperatureTolerance;

            double lowTempLimit = _setTemperature - _temperatureTolerance;
            double highTempLimit = _setTemperature + _temperatureTolerance;

            // The list is cleared again so it holds exactly the two limit parameters after every
            // call, including repeated initializations.
            this.TestParameters.Clear();
            TestParameter lowT = new TestParameter("LowTempLimit", lowTempLimit, lowTempLimit, 0.0, 40.0, "", false);
            TestParameter highT = new TestParameter("HighTempLimit", highTempLimit, highTempLimit, 0.0, 40.0, "", false);

            this.TestParameters.Add(lowT);
            this.TestParameters.Add(highT);

            return true;
        }

        public override void DoTest(Object Data)
        {
            // Returns early when BeginTest reports true; nothing is recorded in that case.
            if (BeginTest(true)) return;


            // The limits are recomputed from the fields rather than read back from TestParameters.
            double _toleranceC = this._temperatureTolerance;
            double lowTempLimit = _setTemperature - _toleranceC;
            double highTempLimit = _setTemperature + _toleranceC;

            XfeAssay assay = base.Assay;

            int firstRateWithData = -1;
            int lastRateWithData = -1;

            int index = 0;
            // The window starts at the first visible span and ends at the last valid span, and
            // these are separate flags; with spans [hidden-valid, visible-valid, visible-invalid],
            // both indices are 1.
            foreach (RateSpan rateSpan in this.TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rateSpan.VisibleRate && firstRateWithData == -1)
                {
                    firstRateWithData = index;
                }
                if (rateSpan.ValideRate)
                {
                    lastRateWithData = index;
                }
                index++;
            }

            // If no span is visible or none is valid, there is nothing to check.
            if(firstRateWithData < 0 || lastRateWithData < 0) // no rate spans have data? should not happen but make sure we test this
            {
                // An empty window is reported as a pass with no recorded values.
                CompleteTest(TestResult.Passed, "");
                return;
            }

            // Both indices are known to be set here, so the lookups below are in range.
            int firstTick = this.TestCalculator.Assay.AssayDataSet.RateSpans[firstRateWithData].StartTickIndex;
            int lastTick = this.TestCalculator.Assay.AssayDataSet.RateSpans[lastRateWithData].EndTickIndex;


            // Readings are checked only when WellData is present; otherwise the test completes as
            // passed with nothing recorded.
            if (this.TestCalculator.WellData != null)
            {
                // Only temperature log entries inside the window, inclusive at both ends, are
                // checked.
                var leveldata1 = from ld in this.TestCalculator.Leveldata
                                 where ld.Well == ((int)AssayLogWell.WellTemperature) && ld.Tick >= firstTick && ld.Tick <= lastTick
                                 select ld;

                foreach (LevelData dataPoint in leveldata1)
                {
                    int rateSpanIndex;
                    base.Assay.AssayDataSet.GetRateSpanIndexByTickIndex(dataPoint.Tick, out rateSpanIndex);

                    // The comparisons are strict, so a reading equal to a limit passes; with
                    // limits 36.0 and 38.0, a reading of 35.9 is low, 38.0 passes and 38.1 is
                    // high.
                    if (dataPoint.WellTemperature < lowTempLimit)
                    {
                        // run failure for LOW temp
                        foreach (Well well in assay.Plate.Wells)
                        {
                            // Each out-of-band reading is recorded for every well, keyed by
                            // row-major index, together with its tick and temperature; row 2,
                            // column 3 on a 12-column plate gives 2*12+3 = 27.
                            int rowMajWell = (well.RowIndex * TestCalculator.Assay.Plate.ColumnCount) + well.ColumnIndex;
                            Results.SetTestValue("Temperature Failure", "Low Temp.", rowMajWell, dataPoint.Tick, dataPoint.WellTemperature, 0.0, "");
                        }
                    }
                    else if (dataPoint.WellTemperature > highTempLimit)
                    {
                        // run failure for HIGH temp
                        foreach (Well well in assay.Plate.Wells)
                        {
                            int rowMajWell = (well.RowIndex * TestCalculator.Assay.Plate.ColumnCount) + well.ColumnIndex;
                            Results.SetTestValue("Temperature Failure", "High Temp.", rowMajWell, dataPoint.Tick, dataPoint.WellTemperature, 0.0, "");
                        }
                    }
                }
            }

            // The completion call itself is always marked passed; failures are carried by the
            // values recorded in Results.
            CompleteTest(TestResult.Passed, "");
        }

        /// <summary>
        /// The predicate ignores wellIndex and checks only for a "Temperature" key in the ignore
        /// flags, so the result is either the full error-well count or zero.
        /// </summary>
        public override int NumErrorWellsNotIgnored => Results.ErrorWellsList.Count(wellIndex => !Assay.AssayDataSet.DataQCIgnoreWellFlags.ContainsKey("Temperature"));

        public void OnImportsSatisfied()
        {
            // Fixed identity and metadata for the test; the sub-test and error names registered
            // below are the strings the other methods use when recording and reading results.
            Id = new Guid("{1B7D9469-2A80-4317-BC4C-7D2C922AB18B}");
            Version = 1.1;
            TestAssayVersion = 1.0;
            Name = "Temperature";
            Description = "This test will check if the temperature during the assay is within an acceptable range.";

            List<string> subTestErrors = new List<string>();
            subTestErrors.Add("Low Temp.");
            subTestErrors.Add("High Temp.");

            AddSubTest("Temperature Failure", SubTestType.Error, subTestErrors);
            this.SetSubTestErrorDescription("Temperature Failure", "Low Temp.", "Low Temp. : The recorded temperature of one or more measurement period is below " +
                    "the minimum acceptable temperature.");
            this.SetSubTestErrorDescription("Temperature Failure", "High Temp.", "High Temp. : The recorded temperature of one or more measurement period is above " +
                    "the maximum acceptable temperature.");
        }

        /// <summary>
        /// Builds display messages for one well from the supplied results, or from this test's own
        /// when none are given; a well with nonzero confidence gets an empty list.
        /// </summary>
        public override List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<string> errorDetails = new List<string>();
            string errorDetail = "";

            double WellConfidence;
            List<IQCWellResult> wellQCResults;

            if (testResults == null)
            {
                wellQCResults = this.Results.GetWellsResults(SubTestName);
                WellConfidence = this.Results.GetWellConfidence(SubTestName, WellIndex);
            }
            else
            {
                wellQCResults = testResults.GetWellsResults(SubTestName);
                WellConfidence = testResults.GetWellConfidence(SubTestName, WellIndex);
            }

            if (WellConfidence != 0.0)
            {
                return errorDetails;
            }

            double _toleranceC = this._temperatureTolerance;
            double lowTempLimit = _setTemperature - _toleranceC;
            double highTempLimit = _setTemperature + _toleranceC;
            int last_above_rate_with_errors = -1;
            int last_below_rate_with_errors = -1;

            // wellQCResults is indexed directly by WellIndex, so the index must fall within the
            // list.
            foreach (KeyValuePair<int, QCResult> kpResult in wellQCResults[WellIndex].QCResults)
            {
                errorDetail = "";
                int Interval = kpResult.Value.RateOrTick;
                double Confidence = kpResult.Value.Confidence;

                int rateSpanIndex;
                this.Assay.AssayDataSet.GetRateSpanIndexByTickIndex(Interval, out rateSpanIndex);

                // Only zero-confidence entries produce messages; the switch expects the combined
                // "error:sub-test" name, and any other name yields no messages.
                if (Confidence == 0.0)
                {
                    switch (SubTestName)
                    {
                        case "Low Temp.:Temperature Failure":
                            // A message is added only when the span differs from the previous
                            // failing span of the same kind, so entries in spans 0, 0 and 1 give
                            // messages for periods 1 and 2; a span that recurs after another span
                            // gets a second message.
                            if (last_below_rate_with_errors != rateSpanIndex)
                            {
                                errorDetail = "The temperature during measurement period " + (rateSpanIndex + 1).ToString()
                                     + " is below the acceptable temperature of  " + lowTempLimit.ToString() + "C.";
                                last_below_rate_with_errors = rateSpanIndex;
                            }
                            break;
                        case "High Temp.:Temperature Failure":
                            if (last_above_rate_with_errors != rateSpanIndex)
                            {
                                errorDetail = "The temperature during measurement period " + (rateSpanIndex + 1).ToString()
                                     + " is above the acceptable temperature of  " + highTempLimit.ToString() + "C.";
                                last_above_rate_with_errors = rateSpanIndex;
                            }
                            break;
                    }

                    if (errorDetail.Length > 0)
                    {
                        errorDetails.Add(errorDetail);
                    }
                }
            }
            return errorDetails;
        }

        /// <summary>
        /// Uses the same result source and confidence rules as the detail method, but returns the
        /// one-based period of every zero-confidence entry without removing repeats, so three
        /// failing ticks in one span add that period three times.
        /// </summary>
        public override List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<int> errorMeasList = new List<int>();

            double WellConfidence;
            List<IQCWellResult> wellQCResults;

            if (testResults == null)
            {
                wellQCResults = this.Results.GetWellsResults(SubTestName);
                WellConfidence = this.Results.GetWellConfidence(SubTestName, WellIndex);
            }
            else
            {
                wellQCResults = testResults.GetWellsResults(SubTestName);
                WellConfidence = testResults.GetWellConfidence(SubTestName, WellIndex);
            }

            if (WellConfidence != 0.0)
            {
                return errorMeasList;
            }


            foreach (KeyValuePair<int, QCResult> kpResult in wellQCResults[WellIndex].QCResults)
            {
                // RateOrTick holds a tick; its rate span index is offset by one to give a one-based period number for display.
                int rateSpanIndex;
                this.Assay.AssayDataSet.GetRateSpanIndexByTickIndex(kpResult.Value.RateOrTick, out rateSpanIndex);
                int MeasPeriod = rateSpanIndex + 1;
                double Confidence = kpResult.Value.Confidence;

                if (Confidence == 0.0)
                {
                    errorMeasList.Add(MeasPeriod);
                }
            }
            return errorMeasList;
        }

        /// <summary>
        /// Returns two series, keyed 0 for measured temperature and -1 for the set temperature, or
        /// an empty dictionary when no window exists.
        /// </summary>
        public override Dictionary<int, List<DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex, string dataType, string subTestName, IDataQCTestResult results = null)
        {
            Dictionary<int, List<DataPoint>> resultDict = new Dictionary<int, List<DataPoint>>();

            int rateSpanIndex = -1;
            List<DataPoint> wellPoints = new List<DataPoint>();

            int firstRateWithData = -1;
            int lastRateWithData = -1;

            int index = 0;
            foreach (RateSpan rateSpan in this.TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rateSpan.VisibleRate && firstRateWithData == -1)
                {
                    firstRateWithData = index;
                }
                if (rateSpan.ValideRate)
                {
                    lastRateWithData = index;
                }
                index++;
            }

            if (firstRateWithData < 0 || lastRateWithData < 0) // no rate spans have data? should not happen but make sure we test this
            {
                return resultDict; // nothing to plot, return empty dictionary
            }

            int firstTick = this.TestCalculator.Assay.AssayDataSet.RateSpans[firstRateWithData].StartTickIndex;
            int lastTick = this.TestCalculator.Assay.AssayDataSet.RateSpans[lastRateWithData].EndTickIndex;


            // Times are measured from the timestamp of the window's first tick, so the earliest
            // reading in the window plots near zero minutes.
            TimeSpan startTime = base.Assay.AssayDataSet.PlateTickDataSets[firstTick].TimeStamp;
            int wellPointsCount = 0;

            // Data for measured temperature (the 'actual' temperature of the plate, rather than set temperature)

            var leveldata1 = from ld in this.TestCalculator.Leveldata
                             where ld.Well == ((int)AssayLogWell.WellTemperature) && ld.Tick >= firstTick && ld.Tick <= lastTick
                             select ld;

            foreach (LevelData dataPoint in leveldata1)
            {
                int rateSpanIndexTemp;
                base.Assay.AssayDataSet.GetRateSpanIndexByTickIndex(dataPoint.Tick, out rateSpanIndexTemp);

                rateSpanIndex = rateSpanIndexTemp;

                TimeSpan dataTimeDifference = dataPoint.TimeStamp - startTime;

                double dataConfidence = 1.0;
                if (results == null)
                {
                    // Each point's confidence is the "GlobalResults" confidence for well 0 at that
                    // tick, taken from the supplied results when given.
                    dataConfidence = this.Results.GetWellConfidence("GlobalResults", 0, dataPoint.Tick);
                }
                else
                {
                    dataConfidence = results.GetWellConfidence("GlobalResults", 0, dataPoint.Tick);
                }

                // Each point carries the series key 0, a one-based period, the elapsed minutes and
                // the measured temperature.
                DataPoint dp = new DataPoint(0, rateSpanIndex + 1, dataTimeDifference.TotalMinutes, dataPoint.WellTemperature, 0.0, 0.0, dataConfidence);
                wellPoints.Add(dp);
            }

            wellPointsCount = wellPoints.Count;
            resultDict.Add(0, wellPoints);

            var expectedWayDataPoints = new List<DataPoint>();

            // The expected series mirrors the measured one point for point, reusing its times and
            // periods with the set temperature as the value, so both series have the same length.
            for (int measurementPoint = 0; measurementPoint < wellPointsCount; ++measurementPoint)
            {
                // Add a data point for the expected value, Data1 is the time x axis
                double timeDifference = wellPoints[measurementPoint].Data1;
                double expectedTemperature = this._setTemperature;
                double dataConfidence = 10.0;
                int rateSpanIndex2 = wellPoints[measurementPoint].MeasurementPeriod;
                DataPoint expectedDataPoint = new DataPoint(-1, rateSpanIndex2, timeDifference, expectedTemperature, 0.0, 0.0, dataConfidence);

                expectedWayDataPoints.Add(expectedDataPoint);
            }

            resultDict.Add(-1, expectedWayDataPoints);

            return resultDict;
        }
    }
}
