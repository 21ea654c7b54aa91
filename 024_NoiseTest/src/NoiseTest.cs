/*
 * Runs a noise measurement on an instrument's photodiode channels, then judges and reports it.
 * OnImportsSatisfied sets the test's identity and allocates its collections, and InitializeTest
 * builds the three parameters (sample count, interval in ms, noise limit) and a duration estimate.
 * DoTest calibrates and then fills _testData with raw high-gain readings, one sample-major table
 * per analyte. AnalyzeTestResults turns each channel's samples into a standard deviation in
 * _StdDev and fails the run if any exceeds the limit. DoReport reads both dictionaries, so it
 * needs AnalyzeTestResults to have run first.
 */
using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;

using Test.TestBase;

using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;

namespace NoiseTest
{
    /// <summary>
    /// Exported through MEF as an ITestInterface, so the host finds it by composition and then
    /// calls OnImportsSatisfied.
    /// </summary>
    [Export(typeof(ITestInterface))]
    [ExportOrderMap("MeasurementSystemTestF")]
    public class NoiseTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Workbook name that GetExportTemplate prefixes with the namespace.
        /// </summary>
        static readonly string ASSAY_TEMPLATE_FILE = "NoiseTestTemplateRedux.xlsx";

        /// <summary>
        /// Manual-reset handle used only as a timed pause between readings in DoTest.
        /// </summary>
        private EventWaitHandle _waitHandle;
        private int _numSamples, _interval;
        /// <summary>
        /// Per analyte, a table indexed [sample][channel] of raw readings, filled in DoTest and
        /// read by AnalyzeTestResults and DoReport.
        /// </summary>
        private Dictionary<string, List<List<int>>> _testData;
        /// <summary>
        /// Per analyte, one standard deviation per channel, in channel order, written by
        /// AnalyzeTestResults.
        /// </summary>
        private Dictionary<string, List<double>> _StdDev;
        /// <summary>
        /// _position counts readings taken so far, and _range is the total expected, for the
        /// progress display.
        /// </summary>
        private int _position;
        private int _range;
        /// <summary>
        /// Seed value for the MaximumNoise parameter: 25 normally, 5 when run from the utility.
        /// </summary>
        private double _maxNoise;
        /// <summary>
        /// Estimated time for switching all LEDs off, added to Duration in InitializeTest.
        /// </summary>
        private TimeSpan _allLEDOFFTime;

        /// <summary>
        /// Called by MEF once composition is done, so the collections exist before any Reset,
        /// Initialize or DoTest call uses them.
        /// </summary>
        public void OnImportsSatisfied()
        {
            Id = new Guid("{6D8EC58B-7252-4D31-A616-E57AAA79B488}");
            Version = 1.3;
            Name = "Noise Test";
            Description = "This test will analyze the amplitude of the noise level on each channels.";
            MandatorySuccess = false;
            Priority = 24;
            Type = "EO";
            NeedUser = false;
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            MinimumConnectionTime = TimeSpan.FromMinutes(5);

            Released = false;
            // Starts unsignalled so each WaitOne in DoTest runs for its full timeout unless
            // something signals it.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _testData = new Dictionary<string, List<List<int>>>();
            _StdDev = new Dictionary<string, List<double>>();


            //adding duration for light spot stabilization
            Duration = TimeSpan.FromSeconds(12);
        }

        /// <summary>
        /// Clears the previous run's data and progress so DoTest can add analyte keys again without
        /// duplicate-key errors.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
            _testData.Clear();
            _StdDev.Clear();
            _position = 0;

            // The guard skips the estimate before InitializeTest has created the parameters.
            // Example: 4 analytes × 8 channels × 100 samples × (40 + 16) ms = 179,200 ms.
            if (TestParameters.Count > 0)
                Duration = TimeSpan.FromMilliseconds(Controller.ControllerEO.GetAvailableAnalytes().Count *
                                            Controller.ControllerEO.NumChannelsPerAnalyte * (int)TestParameters[0].Value * ((int)TestParameters[1].Value + 16)); //For every analyte, for every channel, for every sample, set LEDs and wait for the reading

        }


        /// <summary>
        /// Runs only once per instance, because Initialized gates it. It builds the parameter list
        /// in the fixed order [0] NumSamples, [1] TimeInterval, [2] MaximumNoise, which every other
        /// method indexes into.
        /// </summary>
        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            if (!Initialized)
            {
                base.InitializeTest(Controller, FromUtility);
                _numSamples = 100;
                _interval = 40;
                _maxNoise = 25;
                // Running from the utility tightens the seeded noise limit from 25 to 5.
                if (FromUtility)
                    _maxNoise = 5;

                TestParameters.Clear();

                // The values are read back elsewhere by casting to int, int and double, matching
                // the field types used here.
                var p0 = new TestParameter("NumSamples", _numSamples, 100, 50, 500, "", false);
                var p1 = new TestParameter("TimeInterval", _interval, 40, 30, 1000, "ms", false);
                var p2 = new TestParameter("MaximumNoise", _maxNoise, 5, 1, 50, "", false);

                TestParameters.Add(p0);
                TestParameters.Add(p1);
                TestParameters.Add(p2);

                // 16 ms per well across all analytes, for example 16 × 8 wells × 4 analytes = 512
                // ms.
                _allLEDOFFTime = TimeSpan.FromMilliseconds(16 * Controller.ControllerEO.NumWellsPerAnalyte * Controller.ControllerEO.GetAvailableAnalytes().Count);
                Duration = _allLEDOFFTime;

                var numAnalytes = Controller.ControllerEO.GetAvailableAnalytes().Count;
                var numWellsPerAnalyte = Controller.ControllerEO.NumWellsPerAnalyte;
                var numChannelsPerAnalyte = Controller.ControllerEO.NumChannelsPerAnalyte;

                // Adds the sampling time, using the same formula as ResetTest, on top of the
                // LED-off time.
                Duration = Duration + TimeSpan.FromMilliseconds(Controller.ControllerEO.GetAvailableAnalytes().Count *
                                            Controller.ControllerEO.NumChannelsPerAnalyte * (int)TestParameters[0].Value * ((int)TestParameters[1].Value + 16)); //For every analyte, for every channel, for every sample, set LEDs and wait for the reading
            }
        }

        public override void LoadStyles()
        {
            StyleMap = new Dictionary<string, UInt32Value>();
            // Every name here is resolved through GetStyleRef. DoReport uses BOLD, NORMAL,
            // GRID_TITLE, CENTER_GRID, GRID_GOOD, GRID_ERROR and GRID_ABORT.
            string[] keysArr = { "BOLD_STYLE", "ITALIC_STYLE", "UNDERLINE_STYLE", "GRID_STYLE", "GAGNAM_STYLE", "GRID_TITLE_STYLE",
                                    "ERROR_STYLE","LOW_KEY_ERROR_STYLE", "GRID_ERROR_STYLE", "GRID_GOOD_STYLE",
                                    "BLUE_FILL_STYLE", "RED_FILL_STYLE", "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE","TAN_FILL_STYLE",
                                    "BLUE_FILL_GRID_STYLE", "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE","TAN_FILL_GRID_STYLE",
                                    "NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE","RIGHT_JUSTIFY_BOLD_STYLE", "CENTER_BOLD_STYLE","RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE",
                                    "NUMBER_STYLE",  "NERD_STYLE" ,"GRID_ABORT_STYLE","REVISION_STYLE" };
            // Dictionary.Add throws on a repeated key, so each name in the array must appear once.
            foreach (string key in keysArr)
                StyleMap.Add(key, this.GetStyleRef(key));
        }

        public override string GetExportTemplate()
        {
            // Gives "NoiseTest.NoiseTestTemplateRedux.xlsx".
            return "NoiseTest." + ASSAY_TEMPLATE_FILE;
        }

        /// <summary>
        /// Sequence: reset, begin, LEDs off, move X then Z to the measure position, calibrate, then
        /// sample every analyte's channels. Each early return leaves _testData partly filled or
        /// empty.
        /// </summary>
        public override void DoTest(object Data)
        {
            ResetTest();

            // A true result from BeginTest means the test must not go on.
            if (BeginTest(true))
            {
                return;
            }

            // Total readings, analytes × channels × samples, used as the progress denominator with
            // _position.
            _range = base.Controller.ControllerEO.GetAvailableAnalytes().Count * base.Controller.ControllerEO.NumChannelsPerAnalyte * (int)TestParameters[0].Value;
            // LEDs are switched off so the readings capture the channel's background noise, not
            // lit signal.
            base.Controller.ControllerEO.AllLEDOff("", false);

            if (GoTo(MotorAxis.X, MotorPosition.Measure, _position, _range, true))
            {
                return;
            }
            if (GoTo(MotorAxis.Z, MotorPosition.Measure, _position, _range, true))
            {
                return;
            }

            try
            {
                // A true return is treated as a calibration failure and aborts the test; a thrown
                // exception is also caught and turned into an abort.
                if (base.Controller.DoCalibration(base.Controller.ControllerEO.GetAvailableAnalytes(),
                    true, false, false, false, false, false, false, false, false, false))
                {
                    CompleteTest(TestResult.Aborted, "The calibration was not successful.");
                    return;
                }
            }
            catch (Exception)
            {
                CompleteTest(TestResult.Aborted, "Exception was thrown during calibration");
                return;
            }

            foreach (var Analyte in base.Controller.ControllerEO.GetAvailableAnalytes())
            {
                TraceHelper.WriteInfo("-----------------------Analyzing {0}", new object[] { Analyte });

                TraceHelper.WriteInfo("-----------------------Parameters {0} {1}", new object[] { base.Controller.ControllerEO.NumChannelsPerAnalyte, (int)TestParameters[0].Value });

               

                // Rows are samples and columns are channels, because the loop runs channel-outer
                // but appends into the row for sample i.
                List<List<int>> chanDataSet = new List<List<int>>();
                for (int channel = 0; channel < base.Controller.ControllerEO.NumChannelsPerAnalyte; channel++)
                {
                    for (int i = 0; i < (int)TestParameters[0].Value; i++)
                    {
                        var lastTime = DateTime.Now;
                        List<int> chanData;
                        // Only channel 0 creates the rows. Later channels append to rows
                        // 0..NumSamples-1, so with 2 channels and 3 samples each row ends as [ch0,
                        // ch1].
                        if (channel == 0)
                        {
                            chanData = new List<int>();
                            chanDataSet.Add(chanData);
                        }

                        int chanOnBoard = base.Controller.ControllerEO.MapChannelOnBoard(Analyte, channel);

                        // The logical channel is mapped to its board channel and board address
                        // before the high-gain reading is taken and cast to int.
                        int data = (int)base.Controller.ControllerEO.GetHighGainPINDiodeData(base.Controller.ControllerEO.MapBoard(Analyte),chanOnBoard);
                        chanDataSet[i].Add(data);

                        TraceHelper.WriteInfo((DateTime.Now - lastTime).TotalMilliseconds.ToString());

                        // Resetting before each wait means a signal left over from before cannot
                        // cut the TimeInterval pause short.
                        _waitHandle.Reset();
                        _waitHandle.WaitOne((int)TestParameters[1].Value);
                        if (CheckAbort())
                        {
                            return;
                        }
                        // Progress is reported before _position is incremented, so it shows the
                        // readings completed before this one.
                        SetTestProgress(Analyte + " CH " + channel.ToString(), _position, _range, false);
                        _position++;
                    }
                }

                TraceHelper.WriteInfo("-----------------------adding to _testData {0}", new object[] { Analyte });
                // ResetTest cleared the dictionary, so each analyte is added once per run.
                _testData.Add(Analyte, chanDataSet);
            }

            TraceHelper.WriteInfo("-----------------------testdata count {0}", new object[] { _testData.Count });

            base.CompleteTest();
        }

        /// <summary>
        /// Writes the overall verdict and parameter values, then for each analyte a block of raw
        /// samples followed by SD, board channel, board address and per-channel Pass/Fail rows. It
        /// indexes _StdDev, so AnalyzeTestResults must already have run.
        /// </summary>
        public override void DoReport()
        {
            var FINAL_RESULT = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            if (Result == TestResult.Passed)
            {
                Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, FINAL_RESULT.StartColumn, UInt32.Parse(FINAL_RESULT.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else if (Result == TestResult.Failed)
            {
                Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, FINAL_RESULT.StartColumn, UInt32.Parse(FINAL_RESULT.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }
            else if (Result == TestResult.Aborted)
            {
                Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, FINAL_RESULT.StartColumn, UInt32.Parse(FINAL_RESULT.StartRow.ToString()), "ABORTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            else if (Result == TestResult.NotStarted)
            {
                Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, FINAL_RESULT.StartColumn, UInt32.Parse(FINAL_RESULT.StartRow.ToString()), "NOT STARTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            // Parameters go to the named ranges P_1..P_3 whatever the result.
            Xlsxwrapper.SetValueForNamedRange("P_1", (int)TestParameters[0].Value, null);
            Xlsxwrapper.SetValueForNamedRange("P_2", (int)TestParameters[1].Value, null);
            Xlsxwrapper.SetValueForNamedRange("P_3", (double)TestParameters[2].Value, null);

            // Aborted and NotStarted runs stop after the header, since they may have no complete
            // data.
            if (Result == TestResult.Aborted || Result == TestResult.NotStarted)
            {
                return;
            }

            var OUTPUT_Place = Xlsxwrapper.GetDefinedNameByKey("OUTPUTPLACE");
            var sname = OUTPUT_Place.SheetName;
            // oline is the current output row; it only moves down as each block is written.
            uint oline = uint.Parse(OUTPUT_Place.StartRow);

            foreach (var Analyte in base.Controller.ControllerEO.GetAvailableAnalytes())
            {
                Xlsxwrapper.SetValue(sname, OUTPUT_Place.StartColumn, oline, "Analyte:", StyleMap["BOLD_STYLE"]);
                Xlsxwrapper.SetValue(sname, OpenXMLUtil.ColumnNumberToLabel(2), oline, Analyte, StyleMap["NORMAL_STYLE"]);
                oline++;

                for (int j = 0; j < base.Controller.ControllerEO.NumChannelsPerAnalyte; j++)
                {
                    Xlsxwrapper.SetValue(sname, OpenXMLUtil.ColumnNumberToLabel(2 + j), oline, "Ch " + (j + 1).ToString(), StyleMap["GRID_TITLE_STYLE"]);
                }
                oline++;

                // An analyte missing from _testData gets its title and channel headings but no
                // data rows.
                if (_testData.ContainsKey(Analyte))
                {
                    var dataSet = _testData[Analyte];

                    for (int i = 0; i < (int)TestParameters[0].Value; i++)
                    {
                        for (int j = 0; j < base.Controller.ControllerEO.NumChannelsPerAnalyte; j++)
                        {

                            // Columns start at 2, with one column per channel, matching the "Ch n"
                            // headings written above.
                            Xlsxwrapper.SetValue(sname, OpenXMLUtil.ColumnNumberToLabel(2 + j), oline, dataSet[i][j], StyleMap["CENTER_GRID_STYLE"]);

                        }
                        oline++;
                    }
                    oline++;
                    Xlsxwrapper.SetValue(sname, OUTPUT_Place.StartColumn, oline, "SD", StyleMap["BOLD_STYLE"]);
                    for (int i = 0; i < base.Controller.ControllerEO.NumChannelsPerAnalyte; i++)
                    {
                        Xlsxwrapper.SetValue(sname, OpenXMLUtil.ColumnNumberToLabel(2 + i), oline, _StdDev[Analyte][i], StyleMap["CENTER_GRID_STYLE"]);
                    }
                    oline++;
                    Xlsxwrapper.SetValue(sname, OUTPUT_Place.StartColumn, oline, "Board Channel", StyleMap["BOLD_STYLE"]);
                    for (int i = 0; i < base.Controller.ControllerEO.NumChannelsPerAnalyte; i++)
                    {
                        Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, OpenXMLUtil.ColumnNumberToLabel(2 + i), oline, base.Controller.ControllerEO.MapChannelOnBoard(Analyte, i),
                                                StyleMap["CENTER_GRID_STYLE"]);
                    }
                    oline++;
                    Xlsxwrapper.SetValue(sname, OUTPUT_Place.StartColumn, oline, "Board Address", StyleMap["BOLD_STYLE"]);
                    for (int i = 0; i < base.Controller.ControllerEO.NumChannelsPerAnalyte; i++)
                    {
                        Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, OpenXMLUtil.ColumnNumberToLabel(2 + i), oline, base.Controller.ControllerEO.MapBoard(Analyte).ToString(),
                                                StyleMap["CENTER_GRID_STYLE"]);
                    }
                    oline++;
                    Xlsxwrapper.SetValue(sname, OUTPUT_Place.StartColumn, oline, "Result", StyleMap["BOLD_STYLE"]);
                    for (int i = 0; i < base.Controller.ControllerEO.NumChannelsPerAnalyte; i++)
                    {
                        // Uses the same rule as AnalyzeTestResults, so each cell agrees with the
                        // overall verdict.
                        if (Math.Abs(_StdDev[Analyte][i]) > (double)TestParameters[2].Value)//Make the fail color
                        {
                            Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, OpenXMLUtil.ColumnNumberToLabel(2 + i), oline, "Fail", StyleMap["GRID_ERROR_STYLE"]);
                        }
                        else
                        {
                            Xlsxwrapper.SetValue(FINAL_RESULT.SheetName, OpenXMLUtil.ColumnNumberToLabel(2 + i), oline, "Pass", StyleMap["GRID_GOOD_STYLE"]);
                        }
                    }
                    // Leaves one blank row before the next analyte's block.
                    oline = oline + 2;
                }
            }
        }

        /// <summary>
        /// Builds _StdDev from scratch. Because Dictionary.Add is used, it must run once per run,
        /// after ResetTest and a completed DoTest.
        /// </summary>
        public override TestResult AnalyzeTestResults()
        {
            //filter through _testData to find out if any of the tests will be classified as failure
            //Any failure will make the result FAILED but does not stop iteration

            TestResult tr = TestResult.Passed;
            foreach (var Analyte in base.Controller.ControllerEO.GetAvailableAnalytes())
            {
                List<double> chanStdDev = new List<double>();
                // Each analyte must have a table with NumSamples rows, each holding every channel.
                var dataSet = _testData[Analyte];
                for (int chan = 0; chan < base.Controller.ControllerEO.NumChannelsPerAnalyte; chan++)
                {
                    double sum = 0, sumSqr = 0, N = 0, var = 0, stdDev = 0;

                    for (int i = 0; i < (int)TestParameters[0].Value; i++)
                    {
                        sum += dataSet[i][chan];
                        sumSqr += (double)dataSet[i][chan] * dataSet[i][chan];
                        N++;
                    }
                    if (N > 1)
                    {
                        // This is the unbiased sample variance. Example: readings 10, 12, 14 give
                        // sum 36 and sumSqr 440, so (3·440 − 36²) / (3·2) = 24 / 6 = 4, and the SD
                        // is 2.
                        var = (N * sumSqr - sum * sum) / (N * (N - 1));
                    }
                    // With N ≤ 1 the variance stays 0. A value pushed slightly negative by
                    // floating-point rounding is also forced to an SD of 0 rather than taking the
                    // square root of a negative number.
                    if (var > 0)
                    {
                        stdDev = Math.Sqrt(var);
                    }
                    else
                    {
                        stdDev = 0;
                    }

                    chanStdDev.Add(stdDev);

                    // A single channel above MaximumNoise fails the whole test, but the loop
                    // continues so every channel's SD is still stored.
                    if (Math.Abs(stdDev) > (double)(TestParameters[2].Value))
                    {
                        tr = TestResult.Failed;
                    }
                }
                // Channel order in this list matches the report columns.
                _StdDev.Add(Analyte, chanStdDev);
            }

            return tr; ;
        }
    }
}
