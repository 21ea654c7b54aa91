/*
 * Runs a data-quality check on the per-tick O2 and pH level readings of an assay and explains its
 * results for each well. MEF exports the class, OnImportsSatisfied sets its identity and registers
 * the Range Test and Spike Test subtests, and InitializeTest turns down some assays and fills
 * eight TestParameters in a fixed order. DoTest walks each eligible well group inside a tick
 * window bounded by rate spans. It flags out-of-range values at the first tick of each span and
 * scores each well's tick-to-tick change against the other wells in its group, storing confidences
 * in Results. The detail and list methods read those confidences back, with 0 as an error and a
 * value between 0 and 1 as a warning, and GetDataFromTest builds plot series per well plus a mean
 * series keyed -1. Every method reads parameter values by position, so the order in which
 * InitializeTest adds them must not change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Helpers;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Diagnostics;
using DataQCTestBase;

namespace LevelQCTest
{
	/// <summary>
	/// MEF exports the class as an IDataQCTestInterface. Because the class implements
	/// IPartImportsSatisfiedNotification, MEF calls OnImportsSatisfied once its imports are set,
	/// and that is where the test's identity and subtests are registered.
	/// </summary>
	[Export(typeof(IDataQCTestInterface))]
	public class LevelQCTest : DataQCTestBase.DataQCTestBaseClass, IDataQCTestInterface, IPartImportsSatisfiedNotification
	{
		//test parameters
		private double _minO2 , _maxO2, _minpH, _maxpH, _pHMaxDiff, _O2MaxDiff, _pHMinDiff, _O2MinDiff;
		/// <summary>
		/// Holds the background well indices from AssayHelper and is refreshed on every accepted
		/// InitializeTest call. DoTest skips background groups through WellGroup.IsBackground, not
		/// through this list.
		/// </summary>
		private List<int> _backgroundWells;

        /// <summary>
        /// Adds nothing to the base reset.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
        }
        /// <summary>
        /// Returns false to turn down the assay when the base initialization fails, when
        /// AssayHelper reports a hypoxia assay, or when AtmosphericPressure is not exactly 760. The
        /// checks run in this order, so background wells are fetched only for an accepted assay.
        /// </summary>
        public override bool InitializeTest(XFE.Infrastructure.Interfaces.IXfeAssay Assay, bool reset = true)
		{
			if (!base.InitializeTest(Assay, reset))
				return false;
			if (AssayHelper.IsHypoxiaAssay(Assay as XfeAssay))
				return false;

            // This is an exact equality on the pressure value, so any other reading, even a close
            // one, means the test does not apply.
            if (Assay.AtmosphericPressure != 760)
				return false;
		
			_backgroundWells = AssayHelper.GetBackgroundWells(Assay as XfeAssay);

			// Thresholds and parameters are built only while Initialized is false, so values
			// edited in TestParameters survive later InitializeTest calls.
			if (!Initialized) //thresholds will be initialized here
			{
				_minO2 = 100;
                _maxO2 = 175;
                _minpH = 6;
                _maxpH = 8;
                _pHMaxDiff = 1000;
                _O2MaxDiff = 1000;
                _pHMinDiff = 800;
                _O2MinDiff = 800;
				
				// Clearing first means a repeated first-time setup cannot leave duplicates. DoTest
				// and the detail methods read the parameters by index 0 to 7, matching the add
				// order below.
				TestParameters.Clear();
               
				// Each parameter gets the field's current value, then the same number again, then
				// a lower and an upper number. O2 levels use 50 to 200 and pH levels use 2 to 10.
				TestParameter param1 = new XFE.Infrastructure.Diagnostics.TestParameter("MinimumO2", _minO2, 100.0, 50.0, 200.0, "", false);
				TestParameter param2 = new XFE.Infrastructure.Diagnostics.TestParameter("MaximumO2", _maxO2, 175.0, 50.0, 200.0, "", false);
				TestParameter param3 = new XFE.Infrastructure.Diagnostics.TestParameter("MinimumpH", _minpH, 6.0, 2.0, 10.0, "", false);
                TestParameter param4 = new XFE.Infrastructure.Diagnostics.TestParameter("MaximumpH", _maxpH, 8.0, 2.0, 10.0, "", false);
				// Spike thresholds are percentages as computed in DoTest. The Min value is where
				// the spike confidence starts to fall below 1, and the Max value is where it
				// reaches 0.
				TestParameter param5 = new XFE.Infrastructure.Diagnostics.TestParameter("MinO2Spike", _O2MinDiff, 800.0, 100.0, 5000.0, "", false);
                TestParameter param6 = new XFE.Infrastructure.Diagnostics.TestParameter("MinpHSpike", _pHMinDiff, 800.0, 100.0, 5000.0, "", false);
				
                TestParameter param7 = new XFE.Infrastructure.Diagnostics.TestParameter("MaxO2Spike", _O2MaxDiff, 1000.0, 100.0, 5000.0, "", false);
                TestParameter param8 = new XFE.Infrastructure.Diagnostics.TestParameter("MaxpHSpike", _pHMaxDiff, 1000.0, 100.0, 5000.0, "", false);

				// Index order: 0 MinimumO2, 1 MaximumO2, 2 MinimumpH, 3 MaximumpH, 4 MinO2Spike, 5
				// MinpHSpike, 6 MaxO2Spike, 7 MaxpHSpike.
				TestParameters.Add(param1);
				TestParameters.Add(param2);
				TestParameters.Add(param3);
				TestParameters.Add(param4);
				TestParameters.Add(param5);
				TestParameters.Add(param6);
				TestParameters.Add(param7);
				TestParameters.Add(param8);
			}
			return true;

		}

        
        /// <summary>
        /// DoTest returns immediately when BeginTest(true) is true. Otherwise it runs the range
        /// check, then the spike check, for each eligible group, and completes with
        /// TestResult.Passed.
        /// </summary>
        public override void DoTest(object Data)
        {
            if (BeginTest(true))
                return;

            // Each Value is unboxed to double, so every parameter must hold a boxed double. The
            // indices follow InitializeTest's add order, which is why MaxO2 comes from index 1
            // even though it is read after MinpH.
            double MinO2 = (double)TestParameters[0].Value;
            double MinpH = (double)TestParameters[2].Value;
            double MaxO2 = (double)TestParameters[1].Value;
            double MaxpH = (double)TestParameters[3].Value;
            
            double minO2Spike = (double)TestParameters[4].Value;
            double minpHSpike = (double)TestParameters[5].Value;
            double maxO2Spike = (double)TestParameters[6].Value;
            double maxpHSpike = (double)TestParameters[7].Value;            

            // The calibrations are looked up by the analyte names O2 and pH. Their LedStatusValues
            // grid, indexed by row and then column, gates every result written below, so only
            // wells with Good calibration quality get a value.
            var o2Cal = Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName["O2"] as AnalyteCalibration;
            var phCal = Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName["pH"] as AnalyteCalibration;

            
            List<WellGroup> orderedGroup = AssayHelper.OrderGroup(TestCalculator.Assay.Groups);

            bool isHypoxia = AssayHelper.IsHypoxiaAssay(Assay);

            // The first span with VisibleRate sets the start and the last span with ValideRate
            // sets the end. For example, spans 0 to 5, all visible and valid, give first 0 and
            // last 5.
            int firstRateIndex = -1, lastRateIndex = -1;
            int idx = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate && firstRateIndex == -1)
                {
                    firstRateIndex = idx;
                }
                if (rate.ValideRate)
                {
                    lastRateIndex = idx;
                }
                idx++;
            }
            // With no visible span or no valid span there is no tick window, so the test passes
            // without looking at any data.
            if (firstRateIndex < 0 || lastRateIndex < 0)
            {
                CompleteTest(TestResult.Passed);
                return;
            }

            // Span 0 is never used as the start. In the example above the window runs from the
            // start of span 1 to the end of span 5. The detail methods and GetDataFromTest do not
            // take this step.
            if (firstRateIndex == 0)
                firstRateIndex++;

            // If moving past span 0 leaves no span to start from, there is nothing to check.
            if (TestCalculator.Assay.AssayDataSet.RateSpans.Count <= firstRateIndex)
            {
                CompleteTest(TestResult.Passed);
                return;
            }


            // The window bounds are tick indices, inclusive at both ends in the filters below. If
            // lastRateIndex is below firstRateIndex, the window is empty and no reading is
            // checked.
            int firstTick = TestCalculator.Assay.AssayDataSet.RateSpans[firstRateIndex].StartTickIndex;

            int lastTick = TestCalculator.Assay.AssayDataSet.RateSpans[lastRateIndex].EndTickIndex;
            
            
            foreach (WellGroup wg in orderedGroup)
            {
				// These hold per-tick lists of reading-to-reading differences across all wells of
				// this group, keyed by tick. Each well appends to them in the order the wells are
				// visited.
				Dictionary<int, List<double>> wellData_pH = new Dictionary<int, List<double>>();
				Dictionary<int, List<double>> wellData_o2 = new Dictionary<int, List<double>>();
				
				//iterate all levels for all the wells for a specific group to check range
				List<Well> wells = AssayHelper.GetWellsForGroup(TestCalculator.Assay, wg.Ordinal);
				// Holds the flat well index (row * ColumnCount + column) of each visited well, in
				// visit order. The spike test pairs position j in a tick's list with
				// wellIndecis[j], which lines up only when every well adds a difference at that
				// tick.
				List<int> wellIndecis = new List<int>();
                // Background groups, hypoxia groups in a hypoxia assay, and groups of three or
                // fewer wells are skipped. The wells list is fetched before these checks but only
                // used after them.
                if (wg.IsBackground)
                    continue;
                if (isHypoxia && string.Equals(wg.GroupName, "Hypoxia"))
                    continue;

                // Groups of three or fewer wells get no range or spike results at all.
                if (wells.Count <= 3)
                    continue;

				foreach (Well well in wells)
				{
					// ps holds the span index of the previous reading, or -1 before the first one.
					// lastph and lasto2 hold this well's previous reading, so a difference is
					// taken only between two readings in the same span.
					int ps = -1;
					Dictionary<int, double> lastph = new Dictionary<int, double>();
					Dictionary<int, double> lasto2 = new Dictionary<int, double>();
					wellIndecis.Add(well.RowIndex * Assay.Plate.ColumnCount + well.ColumnIndex);
					// Readings come from TestCalculator.Leveldata in their stored order, limited
					// to this well and the tick window. Differences are taken between consecutive
					// entries in that order.
					foreach (LevelData ld in TestCalculator.Leveldata.Where(ld => ld.Well == well.RowIndex * Assay.Plate.ColumnCount + well.ColumnIndex && ld.Tick >= firstTick && ld.Tick <= lastTick))
					{
                        
                        if (ld.Well != well.RowIndex * Assay.Plate.ColumnCount + well.ColumnIndex)
                            continue;
                        int currentPertubation;
                        // The returned span index is used directly to index RateSpans, so every
                        // tick in the window must map to a span.
                        Assay.AssayDataSet.GetRateSpanIndexByTickIndex(ld.Tick, out currentPertubation);
                        bool isBegin = false;
                        // isBegin marks a span's first tick. The range check below applies only
                        // there, so each span is range-checked once per well.
                        if (ld.Tick == Assay.AssayDataSet.RateSpans[currentPertubation].StartTickIndex)
                            isBegin = true;

						// A new span restarts the chain: its first reading is stored as a baseline
						// and gives no difference. For example, a span with ticks 10, 11 and 12
						// yields differences at ticks 11 and 12 only.
						if (currentPertubation != ps)
						{
							ps = currentPertubation;
							lastph.Clear();
							lasto2.Clear();

							lastph.Add(ld.Well, ld.Ph);
							lasto2.Add(ld.Well, ld.O2);
						}
						else
						{
							if (!lastph.Keys.Contains(ld.Well))
							{
								lastph.Add(ld.Well, ld.Ph);
								lasto2.Add(ld.Well, ld.O2);
							}
							else
							{
								// The difference from the previous reading in the same span is
								// stored under the current tick. For example, pH 7.20 followed by
								// 7.25 stores 0.05 at the second tick.
								double diff = ld.Ph - lastph[ld.Well];
								if (!wellData_pH.Keys.Contains(ld.Tick))
									wellData_pH.Add(ld.Tick, new List<double>());
								wellData_pH[ld.Tick].Add(diff);

								diff = ld.O2 - lasto2[ld.Well];
								if (!wellData_o2.Keys.Contains(ld.Tick))
									wellData_o2.Add(ld.Tick, new List<double>());
								wellData_o2[ld.Tick].Add(diff);

								// The current reading becomes the baseline for the next tick, so
								// each difference covers exactly one step.
								lastph[ld.Well] = ld.Ph;
								lasto2[ld.Well] = ld.O2;
							}							
						}

						// A value of 1 means in range, and 0 marks a reading outside Min to Max at
						// a span's first tick. For example, O2 at 180 against the default 100 to
						// 175 gives 0 at a first tick, but the same value at a later tick is not
						// flagged.
						double O2fail = 1;
						double pHfail = 1;
                        if ((ld.O2 < MinO2||ld.O2>MaxO2) && isBegin)
                        {
                            O2fail = 0;
                        }
                        if ((ld.Ph < MinpH||ld.Ph>MaxpH) && isBegin)
                        {
                            pHfail = 0;
                        }
                        // A range failure is recorded, with confidence 0, only when the well's
                        // calibration status is Good. Readings in range write nothing to Results
                        // for the range test.
                        if(O2fail==0 && o2Cal.LedStatusValues[AssayHelper.RowIndexFromWellIndex(this.Assay, ld.Well)][AssayHelper.ColumnIndexFromWellIndex(this.Assay, ld.Well)] == CalibrationQuality.Good)

                            Results.SetTestValue("Range Test", "O2", ld.Well, ld.Tick, ld.O2, 0);
                        if (pHfail == 0 && phCal.LedStatusValues[AssayHelper.RowIndexFromWellIndex(this.Assay, ld.Well)][AssayHelper.ColumnIndexFromWellIndex(this.Assay, ld.Well)] == CalibrationQuality.Good)
                            Results.SetTestValue("Range Test", "pH", ld.Well, ld.Tick, ld.Ph, 0);
					}
				}
                
                //spike test
                DateTime start = DateTime.Now;

				// For each tick, the group's differences become a percentage deviation: the
				// distance of a well's difference from averagedata[j], divided by variance[j] but
				// never by less than 0.5, times 100. The elapsed time of this scoring is measured
				// from start.
				foreach (KeyValuePair<int, List<double>> kvp in wellData_pH)
				{
					List<double> rawdata = kvp.Value;
					// GetAverages and GetStdDevs return lists that are read at the same position j
					// as the raw data.
					List<double> averagedata = TestCalculator.GetAverages(kvp.Value);
					List<double> variance = TestCalculator.GetStdDevs(kvp.Value);

					//calculate % standard deviation
					int j = 0;
					foreach (double d in rawdata)
					{
						int wellidx = wellIndecis[j];
						double diff = d - averagedata[j];
						double DataChange;
						// The 0.5 floor limits the result when the spread is small. A deviation of
						// 2 with spread 0.1 gives 2 / 0.5 * 100 = 400, not 2000.
						if (variance[j] < 0.5)
						{
							DataChange = Math.Abs(diff) / 0.5 * 100.0;
						}
						else DataChange = Math.Abs(diff) / Math.Abs(variance[j]) * 100.0;
						if (phCal.LedStatusValues[AssayHelper.RowIndexFromWellIndex(this.Assay, wellidx)][AssayHelper.ColumnIndexFromWellIndex(this.Assay, wellidx)] == CalibrationQuality.Good)
						{
							// Above the Max threshold the confidence is 0 (error). From Min to Max
							// it falls linearly from 1 to 0 (warning), and below Min it is 1. With
							// the defaults 800 and 1000, a value of 900 gives 1 - 100 / 200 = 0.5,
							// and exactly 1000 gives 0.
							if (DataChange > maxpHSpike)
							{
								Results.SetTestValue("Spike Test", "pH", wellidx, kvp.Key, DataChange, 0);
							}
							else if (DataChange >= minpHSpike)
							{
                                 Results.SetTestValue("Spike Test", "pH", wellidx, kvp.Key, DataChange, 1 - (DataChange - minpHSpike) / (maxpHSpike - minpHSpike));
							}
							else if (DataChange < minpHSpike)
							{
								 Results.SetTestValue("Spike Test", "pH", wellidx, kvp.Key, DataChange, 1);
							}
						}
						j++;						
					}				
				}
                
				// O2 is scored the same way as pH; only the thresholds and the calibration used
				// for gating differ.
				foreach (KeyValuePair<int, List<double>> kvp in wellData_o2)
				{
                    List<double> rawdata = kvp.Value;

					int j = 0;
					List<double> averagedata = TestCalculator.GetAverages(kvp.Value);
					List<double> variance = TestCalculator.GetStdDevs(kvp.Value);
					foreach (double d in rawdata)
					{
						double diff = d - averagedata[j];
						int wellidx = wellIndecis[j];
						double DataChange;
						if (variance[j] < 0.5)
						{
							DataChange = Math.Abs(diff) / 0.5 * 100.0;
						}
						else DataChange = Math.Abs(diff) / Math.Abs(variance[j]) * 100.0;
						if (o2Cal.LedStatusValues[AssayHelper.RowIndexFromWellIndex(this.Assay, wellidx)][AssayHelper.ColumnIndexFromWellIndex(this.Assay, wellidx)] == CalibrationQuality.Good)
						{
							if (DataChange > maxO2Spike)
							{
								 Results.SetTestValue("Spike Test", "O2", wellidx, kvp.Key, DataChange, 0);
							}
							else if (DataChange >= minO2Spike)
							{
								 Results.SetTestValue("Spike Test", "O2", wellidx, kvp.Key, DataChange, 1 - (DataChange - minO2Spike) / (maxO2Spike - minO2Spike));
							}
                            else if (DataChange < minO2Spike)
							{
                                 Results.SetTestValue("Spike Test", "O2", wellidx, kvp.Key, DataChange, 1);
							}
						}
						j++;						
					}
				}

				// The elapsed milliseconds of this group's spike scoring go to the trace log as a
				// bare number.
				TimeSpan ts = DateTime.Now - start;

				TraceHelper.WriteInfo(ts.TotalMilliseconds.ToString());
			}

			// Once all groups are processed the overall outcome is Passed. Errors and warnings are
			// carried only by the per-well confidences in Results.
			this.CompleteTest(TestResult.Passed);

		}

        #region Implement IPartImportsSatisfiedNotification Interface
		
        /// <summary>
        /// Sets the test's identity, version and display texts, then registers two subtests, Range
        /// Test and Spike Test. Both cover wells only and both have O2 and pH items, and these
        /// names must match the ones DoTest passes to Results.SetTestValue.
        /// </summary>
        public void OnImportsSatisfied()
        {
            //// The ID should be a pre-assigned UID that is a constant in the code, not generated at run-time
            Id = new Guid("{A1250217-354A-42D9-B32E-E9E3EDA79DB7}");

            //// We should be able to evolve a module over time, thereby impacting the Version number
			Version = 1.1;

            //// This indicates the earliest version of the Assay that the module was known to function with
			TestAssayVersion = 1.0;

            //// This is a short but descriptive string that can be shown to the user in a list or wherever is decided to be the best place for the user to be able to always see it
			Name = "Level";
            
            //// This is a longer description, shown in various places when the user is interested in reading more about the test.
			Description = "This test will make sure the levels are in a valid range";
            var subtests = new List<string>();
            subtests.Add("O2"); subtests.Add("pH");
			AddSubTest("Range Test", SubTestType.OnlyWells, subtests);
            SetSubTestErrorDescription("Range Test", "O2", "O2 : One or more measurement period has a Level outside valid range.");
            SetSubTestErrorDescription("Range Test", "pH", "pH : One or more measurement period has a Level outside valid range.");
            SetSubTestWarningDescription("Range Test", "O2", "O2 : One or more measurement period has a Level inside the warning range.");
            SetSubTestWarningDescription("Range Test", "pH", "pH : One or more measurement period has a Level inside the warning range.");

			AddSubTest("Spike Test", SubTestType.OnlyWells, subtests);
            SetSubTestErrorDescription("Spike Test", "O2", "O2 : The Level difference of two consecutive ticks of one or more measurement period is outside the acceptable range.");
            SetSubTestErrorDescription("Spike Test", "pH", "pH : The Level difference of two consecutive ticks of one or more measurement period is outside the acceptable range.");
            SetSubTestWarningDescription("Spike Test", "O2", "O2 : The Level difference of two consecutive ticks of one or more measurement period is inside the warning range.");
            SetSubTestWarningDescription("Spike Test", "pH", "pH : The Level difference of two consecutive ticks of one or more measurement period is inside the warning range.");

        }

		#endregion

		#region get details
        /// <summary>
        /// Builds error messages for one well from stored results, using testResults when it is
        /// given and this test's own Results otherwise. SubTestName takes the form analyte, colon,
        /// subtest, for example O2:Spike Test. Only entries with confidence 0 produce a message.
        /// </summary>
        public override List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
        {
            List<string> returnList = new List<string>();
            string detail = "";
            double MinO2 = (double)TestParameters[0].Value;
            double MinpH = (double)TestParameters[2].Value;
            double MaxO2 = (double)TestParameters[1].Value;
            double MaxpH = (double)TestParameters[3].Value;

            double minO2Spike = (double)TestParameters[4].Value;
            double minpHSpike = (double)TestParameters[5].Value;
            double maxO2Spike = (double)TestParameters[6].Value;
            double maxpHSpike = (double)TestParameters[7].Value;
            
            List<IQCWellResult> subTestResult;
            if (testResults == null)
                subTestResult = Results.GetWellsResults(SubTestName);
            else subTestResult = testResults.GetWellsResults(SubTestName);
            // The first visible span is used as found, span 0 included, unlike DoTest, which moves
            // the start to span 1 in that case.
            int firstRateIndex = -1;
            int i = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstRateIndex = i;
                    break;
                }
                i++;
            }
            if (firstRateIndex < 0)
                return returnList;
            int firstTick = TestCalculator.Assay.AssayDataSet.RateSpans[firstRateIndex].StartTickIndex;
            // subTestResult is indexed by WellIndex, so the list must hold an entry for every well
            // index that is asked about.
            foreach (KeyValuePair<int, QCResult> kvp in subTestResult[WellIndex].QCResults)
            {
                double value = kvp.Value.TestValue;
                // measurement is a 1-based tick number counted from the first visible span's
                // start. With firstTick 12 and a result at tick 15 it is 4, and the spike message
                // names ticks 4 and 5.
                int measurement = kvp.Value.RateOrTick + 1 - firstTick;
                double Pass = kvp.Value.Confidence;
                // The result's time is given in minutes since the first tick, taken from
                // PlateTickDataSets timestamps and printed with at most two decimals.
                TimeSpan begin = Assay.AssayDataSet.PlateTickDataSets[firstTick].TimeStamp;
                TimeSpan interval = Assay.AssayDataSet.PlateTickDataSets[kvp.Value.RateOrTick].TimeStamp - begin;
                double timeinterval = interval.TotalMinutes;
                
                if (Pass == 0)
                {
                    switch (SubTestName)
                    {
                        case "O2:Range Test":
                            detail = "O2 is " + value.ToString("0.##") + " mmHg at " + timeinterval.ToString("0.##") + " min. Acceptable O2 is between " + MinO2 + " mmHg and " + MaxO2 + " mmHg.";
                            break;
                        case "pH:Range Test":
                            detail = "pH is " + value.ToString("0.##") + " ph at " + timeinterval.ToString("0.##") + " min. Acceptable pH is between " + MinpH + " pH and " + MaxpH + " pH.";
                            break;
                        case "O2:Spike Test":
                            detail = "O2 Difference between Ticks " + (measurement).ToString() + " and + " + (measurement + 1).ToString() + " is " + value.ToString("0.##") + " % of the averaged difference between Ticks. The acceptable difference is ± " + maxO2Spike + " % of the averaged difference between Ticks.";
                            break;
                        case "pH:Spike Test":
                            detail = "pH Difference between Ticks " + (measurement).ToString() + " and + " + (measurement + 1).ToString() + " is " + value.ToString("0.##") + " % of the averaged difference between Ticks. The acceptable difference is ± " + maxpHSpike + " % of the averaged difference between Ticks.";
                            break;
                    }
                    returnList.Add(detail);
                }
            }

            return returnList;
        }
        /// <summary>
        /// Returns the measurement period number of each error entry for the well: the span index
        /// of its tick, minus the first visible span index, plus 1. With first visible span 1 and a
        /// tick in span 3 this gives 3, and several errors in one span add the same number again.
        /// </summary>
        public override List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
		{
			List<int> returnList = new List<int>();
			
            List<IQCWellResult> subTestResult;
            if (testResults == null)
                subTestResult = Results.GetWellsResults(SubTestName);
            else subTestResult = testResults.GetWellsResults(SubTestName);

            int firstRateIndex = -1;
            int i = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstRateIndex = i;
                    break;
                }
                i++;
            }
            if (firstRateIndex < 0)
                return returnList;
            foreach (KeyValuePair<int, QCResult> kvp in subTestResult[WellIndex].QCResults)
			{
				double value = kvp.Value.TestValue;
				int tick = kvp.Value.RateOrTick;
				double Pass = kvp.Value.Confidence;
                int currentpertubation;
                Assay.AssayDataSet.GetRateSpanIndexByTickIndex(tick, out currentpertubation);
                currentpertubation = currentpertubation - firstRateIndex;
                currentpertubation = currentpertubation + 1;
				if (Pass == 0)
					returnList.Add(currentpertubation);

			}
			return returnList;
		}
        /// <summary>
        /// Works like the error details but for confidence strictly between 0 and 1, the band
        /// DoTest gives spike values between the Min and Max thresholds. Range items produce empty
        /// strings here, since DoTest writes range results only with confidence 0.
        /// </summary>
        public override List<string> GetWellSubTestWarningDetails(string SubTestName, int WellIndex,IDataQCTestResult testResults = null)
        {
            List<string> returnList = new List<string>();
            string detail = "";
            double MinO2 = (double)TestParameters[0].Value;
            double MinpH = (double)TestParameters[2].Value;
            double MaxO2 = (double)TestParameters[1].Value;
            double MaxpH = (double)TestParameters[3].Value;

            double minO2Spike = (double)TestParameters[4].Value;
            double minpHSpike = (double)TestParameters[5].Value;
            double maxO2Spike = (double)TestParameters[6].Value;
            double maxpHSpike = (double)TestParameters[7].Value;
            
            List<IQCWellResult> subTestResult;
            if (testResults == null)
                subTestResult = Results.GetWellsResults(SubTestName);
            else subTestResult = testResults.GetWellsResults(SubTestName);

            int firstRateIndex = -1;
            int i = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstRateIndex = i;
                    break;
                }
                i++;
            }
            if (firstRateIndex < 0)
                return returnList;
            int firstTick = TestCalculator.Assay.AssayDataSet.RateSpans[firstRateIndex].StartTickIndex;
            foreach (KeyValuePair<int, QCResult> kvp in subTestResult[WellIndex].QCResults)
            {
                double value = kvp.Value.TestValue;
                int measurement = kvp.Value.RateOrTick + 1 - firstTick;
                double Pass = kvp.Value.Confidence;
                if (Pass >0 && Pass<1)
                {
                    switch (SubTestName)
                    {
                        case "O2:Range Test":
                            detail = "";
                            break;
                        case "pH:Range Test":
                            detail = "";
                            break;
                        case "O2:Spike Test":
                            detail = "O2 Difference between Ticks " + (measurement).ToString() + " and + " + (measurement + 1).ToString() + " is " + value.ToString("0.##") + " % of the averaged difference between Ticks. This is close to the acceptable difference of ± " + maxO2Spike + " % of the averaged difference between Ticks.";
                            break;
                        case "pH:Spike Test":
                            detail = "pH Difference between Ticks " + (measurement).ToString() + " and + " + (measurement + 1).ToString() + " is " + value.ToString("0.##") + " % of the averaged difference between Ticks. This is close to the acceptable difference of ± " + maxpHSpike + " % of the averaged difference between Ticks.";
                            break;
                    }
                    returnList.Add(detail);
                }
            }

            return returnList;
        }
        /// <summary>
        /// The warning counterpart of GetWellSubTestMeasErrorList. It numbers periods the same way
        /// but keeps entries with confidence strictly between 0 and 1.
        /// </summary>
        public override List<int> GetWellSubTestMeasWarningList(string SubTestName, int WellIndex, IDataQCTestResult testResults = null)
		{
			List<int> returnList = new List<int>();

            List<IQCWellResult> subTestResult;
            if (testResults == null)
                subTestResult = Results.GetWellsResults(SubTestName);
            else subTestResult = testResults.GetWellsResults(SubTestName);

            int firstRateIndex = -1;
            int i = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate)
                {
                    firstRateIndex = i;
                    break;
                }
                i++;
            }
            if (firstRateIndex < 0)
                return returnList;
            int firstTick = TestCalculator.Assay.AssayDataSet.RateSpans[firstRateIndex].StartTickIndex;
            foreach (KeyValuePair<int, QCResult> kvp in subTestResult[WellIndex].QCResults)
            {
                double value = kvp.Value.TestValue;
                int tick = kvp.Value.RateOrTick;
                double Pass = kvp.Value.Confidence;
                int currentpertubation;
                Assay.AssayDataSet.GetRateSpanIndexByTickIndex(tick, out currentpertubation);
                currentpertubation = currentpertubation - firstRateIndex;
                currentpertubation = currentpertubation + 1;
                if (Pass > 0 && Pass < 1)
                    returnList.Add(currentpertubation);
            }
			return returnList;
		}
		#endregion

        /// <summary>
        /// Builds chart series for one group: one list of DataPoints per well, keyed by flat well
        /// index, plus a mean series under key -1 taken from the wells other than
        /// SelectedWellIndex.
        /// </summary>
        public override Dictionary<int, List<XFE.Client.Domain.Assay.Data.DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex, string dataType,string subTestName,IDataQCTestResult results = null)
        {
            Dictionary<int, List<XFE.Client.Domain.Assay.Data.DataPoint>> returnData = new Dictionary<int, List<XFE.Client.Domain.Assay.Data.DataPoint>>();
            List<Well> wells = AssayHelper.GetWellsForGroup(Assay, GroupID);
            // Uses the same window as DoTest except that span 0 is not skipped, so the series can
            // start one span before the ticks DoTest checked.
            int firstRateIndex = -1, lastRateIndex=-1;
            int idx = 0;
            foreach (RateSpan rate in TestCalculator.Assay.AssayDataSet.RateSpans)
            {
                if (rate.VisibleRate && firstRateIndex == -1)
                {
                    firstRateIndex = idx;
                }
                if (rate.ValideRate)
                {
                    lastRateIndex = idx;
                }
                idx++;
            }
            if (firstRateIndex < 0 || lastRateIndex < 0)
                return returnData;


            int firstTick = TestCalculator.Assay.AssayDataSet.RateSpans[firstRateIndex].StartTickIndex;

            int lastTick = TestCalculator.Assay.AssayDataSet.RateSpans[lastRateIndex].EndTickIndex;
            // Point times are minutes since the first tick of the window.
            TimeSpan timestamp_begin = Assay.AssayDataSet.PlateTickDataSets[firstTick].TimeStamp;


            int LastWellsMeasurement = 0;
            foreach (Well well in wells)
            {
                List<XFE.Client.Domain.Assay.Data.DataPoint> data = new List<XFE.Client.Domain.Assay.Data.DataPoint>();
                int currentpertubation = -1; int wellIndex = well.ColumnIndex + well.RowIndex * Assay.Plate.ColumnCount;
                foreach (LevelData ld in TestCalculator.Leveldata.Where(ld => ld.Well == wellIndex && ld.Tick >= firstTick && ld.Tick <= lastTick))
                {
                    int index;
                    Assay.AssayDataSet.GetRateSpanIndexByTickIndex(ld.Tick, out index);
                    currentpertubation = index;
                    // Any dataType other than O2 or pH leaves value at 0.
                    double value = 0;
                    switch (dataType)
                    {
                        case "O2":
                            value = ld.O2;
                            break;
                        case "pH":
                            value = ld.Ph;
                            break;
                    }
                    TimeSpan _TimeStamp = ld.TimeStamp - timestamp_begin;
                    // The result key is dataType, colon, subTestName, for example pH:Spike Test,
                    // which is the form the detail methods switch on.
                    string fullname = dataType + ":" + subTestName;
                    double confi = 1;
                    if (results == null)
                        confi = Results.GetWellConfidence(fullname, ld.Well, ld.Tick);
                    else confi = results.GetWellConfidence(fullname, ld.Well, ld.Tick);
                    // Only the selected well keeps its looked-up confidence; every other well gets
                    // 20 instead.
                    if (SelectedWellIndex != wellIndex)
                        confi = 20;
                    XFE.Client.Domain.Assay.Data.DataPoint dp = new XFE.Client.Domain.Assay.Data.DataPoint(ld.Well, currentpertubation, _TimeStamp.TotalMinutes, value, 0, 0, confi);
                    data.Add(dp);
                }
                // The mean series is as long as the selected well's series. If the selected well
                // is not in the group, this count stays 0 and the -1 entry is an empty list.
                if (wellIndex == SelectedWellIndex)
                {
                    LastWellsMeasurement = data.Count;
                }
                returnData.Add(wellIndex, data);
            }
            List<XFE.Client.Domain.Assay.Data.DataPoint> meandata = new List<XFE.Client.Domain.Assay.Data.DataPoint>();
            // Each mean point reads position i in every other well's list, so every other well
            // needs at least as many points as the selected well.
            for (int i = 0; i < LastWellsMeasurement; i++)
            {
                double mean = 0;
                double value = returnData[SelectedWellIndex][i].Data2;
                double time = returnData[SelectedWellIndex][i].Data1;
                double conf = 10;
                int measurement = returnData[SelectedWellIndex][i].MeasurementPeriod;
                double d = 0;
                List<double> meanlist = new List<double>();
                foreach (KeyValuePair<int, List<XFE.Client.Domain.Assay.Data.DataPoint>> kvp in returnData.Where(kvp => kvp.Key != SelectedWellIndex))
                {
                    // Points whose DataConfidence is 0 are left out of the mean.
                    if (kvp.Value[i].DataConfidence != 0)
                    {
                        meanlist.Add(kvp.Value[i].Data2);
                        mean += kvp.Value[i].Data2;
                    }
                }
                // If no other well has a usable point, the mean point copies the selected well's
                // value, with spread 0 and confidence 0.5 instead of 10. Otherwise it carries the
                // average and the standard deviation of the other wells; for example, values 7.1,
                // 7.2 and 7.3 give a mean of 7.2.
                if (meanlist.Count == 0)
                {
                    mean = value;
                    conf = 0.5;
                }
                else
                {
                    mean = meanlist.Average();
                    d = MathExtensions.StandardDeviation(meanlist);
                }
                // Well index -1 marks a mean point, which reuses the selected well's measurement
                // period and time.
                XFE.Client.Domain.Assay.Data.DataPoint meanPoint = new XFE.Client.Domain.Assay.Data.DataPoint(-1, measurement, time, mean, 0, d, conf);
                meandata.Add(meanPoint);
            }
            returnData.Add(-1, meandata);
            return returnData;
        }
    }
}
