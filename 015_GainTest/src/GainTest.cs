/*
 * Runs a multi-stage instrument test and writes its results into an Excel template. The protocol
 * calibrates the chosen analyte at up to three intensity targets, then mixes, waits and measures.
 * It can interrupt for a plate change, then injects through selected ports, mixes, waits and
 * measures again. InitializeTest defines the parameters and subscribes two event handlers.
 * ResetTest creates one assay per calibration slot and clears bookkeeping, and DoTest calls
 * BuildProtocol and hands the instructions to Controller.DoProtocol. While _running is set, the
 * handlers switch Controller.CurrentAssay between the slot assays and advance progress, using the
 * flags, positions and thresholds BuildProtocol stored; AnalyzeTestResults and DoReport later read
 * those same assays and flags, with parameters addressed by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using System.Resources;
using DocumentFormat.OpenXml;
using Test.TestBase;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

namespace GainTest
{
    /// <summary>
    /// Exported as ITestInterface so a MEF container can discover it; the lists below are only
    /// created in OnImportsSatisfied, so nothing may touch them before composition completes.
    /// </summary>
    [Export(typeof(ITestInterface))]
    public class GainTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        #region Declarations

        /// <summary>
        /// Bare template file name; GetExportTemplate prefixes it with "GainTest." to form the
        /// returned name.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "GainTestTemplateRedux.xlsx";

        /// <summary>
        /// Current progress step, used as an index into _actionDescription; ResetTest sets it to 1.
        /// </summary>
        private int _position;
        /// <summary>
        /// Total number of progress steps given to SetTestProgress; ResetTest sets it to 12.
        /// </summary>
        private int _range;
        /// <summary>
        /// Instructions built by BuildProtocol in run order; each one's Position is the 1-based
        /// index it occupies.
        /// </summary>
        private List<InstructionBase> _TestProtocol;
        /// <summary>
        /// One flag per calibration slot, true when that slot's target parameter is above 0; filled
        /// by BuildProtocol.
        /// </summary>
        private List<bool> _CalibrationToDo;
        /// <summary>
        /// One assay per calibration slot, created in ResetTest; Controller.CurrentAssay is
        /// switched among them during a run.
        /// </summary>
        private List<XfeAssay> myAssays;
        /// <summary>
        /// Per slot, the 1-based positions of the wait instruction that opens each of that slot's
        /// measurements.
        /// </summary>
        private List<List<int>> _LoadCal; 
        /// <summary>
        /// Progress thresholds: entry n is the instruction position at which progress may advance
        /// to step n + 1.
        /// </summary>
        private List<int> _StatusCommandsList;
        /// <summary>
        /// Progress labels, indexed by _position.
        /// </summary>
        private List<string> _actionDescription;

        /// <summary>
        /// Set only while DoTest runs the protocol; both event handlers do nothing when it is
        /// false.
        /// </summary>
        private bool _running;
        /// <summary>
        /// Number of calibration-completed events handled during the current run; reset by
        /// ResetTest.
        /// </summary>
        private int _currentCalibration;
        /// <summary>
        /// Slot index last chosen by OnProtocolItemChangeEvent.
        /// </summary>
        private int _currentAssayIndex;

        #endregion Declarations

        #region BackgroundCompositionMethods

        /// <summary>
        /// Called by MEF after composition. It sets the test's identity and metadata, lists the
        /// supported instrument types and allocates every collection used later. _LoadCal gets
        /// exactly three inner lists, because BuildProtocol, ResetTest and the event handler index
        /// it 0 to 2.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // The TestId has to be the same on all test versions.
            Id = new Guid("{F43F7D78-C182-42DF-BC91-73BCB237FC50}");
            Version = 1.3;
            Name = "Gain Test";
            Description = "This test will do the gain test.";
            MandatorySuccess = false;
            Priority = 19;
            Type = "Special Test";
            // Seven instrument descriptors are added, naming the instrument types this test
            // declares support for.
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);

            // Mark this test as released or not.
            Released = true;

            NeedUser = true;
            _TestProtocol = new List<InstructionBase>();
            _CalibrationToDo = new List<bool>();
            myAssays = new List<XfeAssay>();
            _LoadCal = new List<List<int>>();
            for (var i = 0; i < 3; i++)
                _LoadCal.Add(new List<int>());

            _StatusCommandsList = new List<int>();

            // Labels in step order: 0 loading, 1 to 3 the calibration slots, 4 to 6 the first mix,
            // wait and measure, 7 plate change, 8 injection, 9 to 11 the second mix, wait and
            // measure, 12 unloading. This order must match the thresholds BuildProtocol appends to
            // _StatusCommandsList.
            _actionDescription = new List<string>();
            _actionDescription.Add("Loading Cartridge");
            _actionDescription.Add("Calibration 1");
            _actionDescription.Add("Calibration 2");
            _actionDescription.Add("Calibration 3");
            _actionDescription.Add("Mixing");
            _actionDescription.Add("Waiting");
            _actionDescription.Add("Measuring");
            _actionDescription.Add("Changing Plate");
            _actionDescription.Add("Injecting");
            _actionDescription.Add("Mixing");
            _actionDescription.Add("Waiting");
            _actionDescription.Add("Measuring");
            _actionDescription.Add("Unloading Cartridge");
        }

        /// <summary>
        /// Base cleanup runs first, then both handlers subscribed in InitializeTest are removed, so
        /// a disposed test no longer reacts to controller events.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>().Unsubscribe(OnProtocolItemChangeEvent);
            EventAggregator.GetEvent<ControllerCalibrationCompletedEvent_BG>().Unsubscribe(OnControllerCalibrationCompletedEvent);
        }

        #endregion BackgroundCompositionMethods

        /// <summary>
        /// Builds StyleMap by resolving each named workbook style through GetStyleRef.
        /// Dictionary.Add throws on a repeated key, so each name may appear only once in the array;
        /// DoReport looks up CENTER_GRID_STYLE here.
        /// </summary>
        public override void LoadStyles()
        {
            StyleMap = new Dictionary<string, UInt32Value>();
            var styleNames = new[] {
                "BOLD_STYLE", "ITALIC_STYLE", "UNDERLINE_STYLE", "GRID_STYLE", "GAGNAM_STYLE", "GRID_TITLE_STYLE",
                "ERROR_STYLE", "LOW_KEY_ERROR_STYLE", "GRID_ERROR_STYLE", "GRID_GOOD_STYLE", "BLUE_FILL_STYLE",
                "RED_FILL_STYLE", "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE", "TAN_FILL_STYLE", "BLUE_FILL_GRID_STYLE", 
                "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE", "TAN_FILL_GRID_STYLE",
                "NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE", "RIGHT_JUSTIFY_BOLD_STYLE", "CENTER_BOLD_STYLE",
                "RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE", "NUMBER_STYLE", "NERD_STYLE", "GRID_ABORT_STYLE", 
                "REVISION_STYLE", "GRID_CENTER_TITLE", "SLOPEDATA"
            };
            foreach (var style in styleNames)
                StyleMap.Add(style, GetStyleRef(style));
        }

        /// <summary>
        /// Yields "GainTest.GainTestTemplateRedux.xlsx".
        /// </summary>
        public override string GetExportTemplate()
        {
            return "GainTest." + ASSAY_TEMPLATE_FILE;
        }

        /// <summary>
        /// Defines the thirteen parameters and subscribes to controller events, guarded by
        /// Initialized so that repeat calls add neither twice. Parameters are read back by
        /// position, not by name: 0 Analyte, 1 to 3 calibration targets, 4 ChangePlate, 5 to 8
        /// InjectA to InjectD, 9 Mix1Time, 10 Wait1Time, 11 Mix2Time, 12 Wait2Time. Inserting or
        /// reordering one shifts every index used by BuildProtocol and DoReport.
        /// </summary>
        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            if (!Initialized)
            {
                base.InitializeTest(Controller, FromUtility);

                // Choices offered for the Analyte parameter; the default chosen below is pH.
                List<object> analytes = new List<object>();
                analytes.Add("O2");
                analytes.Add("pH");

                List<object> boolItems = new List<object>();
                boolItems.Add(true);
                boolItems.Add(false);

                String analyte = "pH";

                var calTarget1 = 10000;
                var calTarget2 = 20000;
                var calTarget3 = 30000;

                // Controllers with 96 or 24 wells per analyte get default targets of 35000, 45000
                // and 55000 instead of 10000, 20000 and 30000; both sets lie inside the 0 to 60000
                // range the parameters allow.
                if (Controller.ControllerEO.NumWellsPerAnalyte == 96 || Controller.ControllerEO.NumWellsPerAnalyte == 24)
                {
                    calTarget1 = 35000; //crosstalk instrument cal target
                    calTarget2 = 45000;
                    calTarget3 = 55000;
                }

                // Default mix and wait durations in minutes; BuildProtocol converts each to whole
                // seconds.
                var mix1Time = 2.0d;
                var wait1Time = 0.0d;
                var mix2Time = 2.0d;
                var wait2Time = 0.0d;

                // Cleared first so that Analyte lands at position 0 and the fixed indices hold.
                TestParameters.Clear();

                var analytePar = new TestParameter("Analyte", "pH", analyte, analytes, false);
                TestParameters.Add(analytePar);

                // A target of 0 is allowed and turns the slot off, because BuildProtocol queues a
                // calibration only for a target above 0.
                var calibrationTarget1 = new TestParameter("CalibrationTarget1", calTarget1, calTarget1, 0, 60000, "", false);
                TestParameters.Add(calibrationTarget1);

                var calibrationTarget2 = new TestParameter("CalibrationTarget2", calTarget2, calTarget2, 0, 60000, "", false);
                TestParameters.Add(calibrationTarget2);

                var calibrationTarget3 = new TestParameter("CalibrationTarget3", calTarget3, calTarget3, 0, 60000, "", false);
                TestParameters.Add(calibrationTarget3);

                var changePlatePar = new TestParameter("ChangePlate", false, false, boolItems, false);
                TestParameters.Add(changePlatePar);

                // InjectA and InjectB default to true, so by default the injection uses ports A
                // and B.
                var injectAPar = new TestParameter("InjectA", true, true, boolItems, false);
                TestParameters.Add(injectAPar);

                var injectBPar = new TestParameter("InjectB", true, true, boolItems, false);
                TestParameters.Add(injectBPar);

                var injectCPar = new TestParameter("InjectC", false, false, boolItems, false);
                TestParameters.Add(injectCPar);

                var injectDPar = new TestParameter("InjectD", false, false, boolItems, false);
                TestParameters.Add(injectDPar);

                var mix1TimePar = new TestParameter("Mix1Time", mix1Time, mix1Time, 0.0, 20.0, "min", false);
                TestParameters.Add(mix1TimePar);

                var wait1TimePar = new TestParameter("Wait1Time", wait1Time, wait1Time, 0.0, 20.0, "min", false);
                TestParameters.Add(wait1TimePar);

                var mix2TimePar = new TestParameter("Mix2Time", mix2Time, mix2Time, 0.0, 20.0, "min", false);
                TestParameters.Add(mix2TimePar);

                var wait2TimePar = new TestParameter("Wait2Time", wait2Time, wait2Time, 0.0, 20.0, "min", false);
                TestParameters.Add(wait2TimePar);

                Duration = TimeSpan.FromMinutes(40);

                // The handlers stay attached between runs and filter on _running; Dispose detaches
                // them.
                EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>().Subscribe(OnProtocolItemChangeEvent);
                EventAggregator.GetEvent<ControllerCalibrationCompletedEvent_BG>().Subscribe(OnControllerCalibrationCompletedEvent);
            }
        }

        /// <summary>
        /// Fills the report template. PARAM_n does not follow parameter order: PARAM_5 and PARAM_6
        /// are the first mix and wait times, PARAM_7 to PARAM_11 the change-plate and four inject
        /// flags, PARAM_12 and PARAM_13 the second mix and wait times. The unboxing casts throw
        /// InvalidCastException unless each parameter still holds the type given in InitializeTest.
        /// </summary>
        public override void DoReport()
        {
            Xlsxwrapper.SetValueForNamedRange("PARAM_1", (string)TestParameters[0].Value);
            Xlsxwrapper.SetValueForNamedRange("PARAM_2", (int)TestParameters[1].Value);
            Xlsxwrapper.SetValueForNamedRange("PARAM_3", (int)TestParameters[2].Value);
            Xlsxwrapper.SetValueForNamedRange("PARAM_4", (int)TestParameters[3].Value);

            Xlsxwrapper.SetValueForNamedRange("PARAM_5", (double)TestParameters[9].Value);
            Xlsxwrapper.SetValueForNamedRange("PARAM_6", (double)TestParameters[10].Value);

            Xlsxwrapper.SetValueForNamedRange("PARAM_7", ((bool)TestParameters[4].Value).ToString());
            Xlsxwrapper.SetValueForNamedRange("PARAM_8", ((bool)TestParameters[5].Value).ToString());
            Xlsxwrapper.SetValueForNamedRange("PARAM_9", ((bool)TestParameters[6].Value).ToString());
            Xlsxwrapper.SetValueForNamedRange("PARAM_10", ((bool)TestParameters[7].Value).ToString());
            Xlsxwrapper.SetValueForNamedRange("PARAM_11", ((bool)TestParameters[8].Value).ToString());
            Xlsxwrapper.SetValueForNamedRange("PARAM_12", (double)TestParameters[11].Value);
            Xlsxwrapper.SetValueForNamedRange("PARAM_13", (double)TestParameters[12].Value);

            Xlsxwrapper.SetValueForNamedRange("ANALYTE", (string)TestParameters[0].Value);
            Xlsxwrapper.SetValueForNamedRange("ANALYTE2", (string)TestParameters[0].Value);

            // On Aborted or Failed, only the parameter cells are written. The blocks below need
            // _CalibrationToDo as set by BuildProtocol, and they read six plate ticks from each
            // enabled slot's assay, the count AnalyzeTestResults checks.
            if (Result == TestResult.Aborted || Result == TestResult.Failed)
                return;

            // First block, starting at the start row of the RESULTPOSITION name, writes one row
            // per well. Column 1 holds the well label; columns 2 to 4 hold each slot's LED value
            // for the analyte, or "--" where that slot did not run.
            var result = Xlsxwrapper.GetDefinedNameByKey("RESULTPOSITION");
            var sheetName = result.SheetName;
            var rowindex = uint.Parse(result.StartRow);

            // Well labels start at ASCII 65, 'A'. Row index 1 with column index 2 gives "B3".
            // Wells are walked row by row, so a 4 by 6 layout runs A1 to A6, then B1, on to D6.
            var rowlabelascii = 65;
            for (int row = 0; row < Controller.ControllerEO.NumRowsPerAnalyte; row++)
            {
                for (int col = 0; col < Controller.ControllerEO.NumColumnsPerAnalyte; col++)
                {
                    var rowcol = ((char) (rowlabelascii + row)).ToString() + (col + 1).ToString();

                    Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), rowindex, rowcol,
                        StyleMap["CENTER_GRID_STYLE"]);

                    // Columns 2, 3 and 4 belong to slots 0, 1 and 2; a slot that did not run still
                    // fills its cell, so every well row has the same width.
                    for (int calibration = 0; calibration < 3; calibration++)
                    {
                        if (_CalibrationToDo[calibration])
                        {
                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2 + calibration), rowindex,
                                myAssays[calibration].AssayDataSet.AnalyteCalibrationsByAnalyteName[(string)TestParameters[0].Value].LedValues[row][col],
                                StyleMap["CENTER_GRID_STYLE"]);
                        }
                        else
                        {
                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2 + calibration), rowindex, "--",
                                StyleMap["CENTER_GRID_STYLE"]);
                        }
                    }
                    rowindex++;
                }
            }

            // Second block, at LEVELPOSITION: for each of six levels, one row per well with the
            // level number 1 to 6, the well label and each slot's corrected emission in columns 3
            // to 5, or "---" for a slot that did not run. Level L is read from
            // PlateTickDataSets[L].
            var data = Xlsxwrapper.GetDefinedNameByKey("LEVELPOSITION");
            sheetName = data.SheetName;
            rowindex = uint.Parse(data.StartRow);

            for (int level = 0; level < 6; level++)
            {
                // index restarts at 0 for each level and follows the same row-major walk as the
                // labels. CorrectedEmissionValues is therefore read as a flat array, with the well
                // at row r and column c at r times the column count plus c; in a 6-column layout,
                // B3 is index 8.
                int index = 0;
                for (int row = 0; row < Controller.ControllerEO.NumRowsPerAnalyte; row++)
                {
                    for (int col = 0; col < Controller.ControllerEO.NumColumnsPerAnalyte; col++)
                    {
                        var rowcol = ((char)(rowlabelascii + row)).ToString() + (col + 1).ToString();

                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), rowindex, level + 1,
                            StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), rowindex, rowcol,
                            StyleMap["CENTER_GRID_STYLE"]);

                        for (int calibration = 0; calibration < 3; calibration++)
                        {
                            if (_CalibrationToDo[calibration])
                            {
                                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3 + calibration), rowindex,
                                    myAssays[calibration].AssayDataSet.PlateTickDataSets[level].AnalyteDataSetsByAnalyteName[(string)TestParameters[0].Value].CorrectedEmissionValues[index],
                                    StyleMap["CENTER_GRID_STYLE"]);
                            }
                            else
                            {
                                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3 + calibration), rowindex, "---",
                                    StyleMap["CENTER_GRID_STYLE"]);
                            }
                        }
                        rowindex++;
                        index++;
                    }
                }
            }

            // Third block, at RESUMEOUTPUT, is a long listing with one row per enabled slot and
            // well. Each row holds the text "Calibration", the well label, the LED value, that
            // slot's target and the analyte; slots that did not run add no rows.
            data = Xlsxwrapper.GetDefinedNameByKey("RESUMEOUTPUT");
            sheetName = data.SheetName;
            rowindex = uint.Parse(data.StartRow);

            for (int calibration = 0; calibration < 3; calibration++)
            {
                if (_CalibrationToDo[calibration])
                {
                    for (int row = 0; row < Controller.ControllerEO.NumRowsPerAnalyte; row++)
                    {
                        for (int col = 0; col < Controller.ControllerEO.NumColumnsPerAnalyte; col++)
                        {
                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), rowindex, "Calibration",
                                StyleMap["CENTER_GRID_STYLE"]);
                            var rowcol = ((char) (rowlabelascii + row)).ToString() + (col + 1).ToString();
                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), rowindex, rowcol,
                                StyleMap["CENTER_GRID_STYLE"]);

                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), rowindex,
                                myAssays[calibration].AssayDataSet.AnalyteCalibrationsByAnalyteName[(string)TestParameters[0].Value].LedValues[row][col],
                                StyleMap["CENTER_GRID_STYLE"]);

                            // The target comes from parameter 1 + slot, so slot 0 reads
                            // CalibrationTarget1 and slot 2 reads CalibrationTarget3.
                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(4), rowindex,
                                (int)TestParameters[1 + calibration].Value, StyleMap["CENTER_GRID_STYLE"]);

                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(5), rowindex,
                                (String) TestParameters[0].Value, StyleMap["CENTER_GRID_STYLE"]);

                            rowindex++;
                        }
                    }
                }
            }

            // Fourth block continues on the third block's sheet and row counter, without looking
            // up a new start. For each enabled slot it writes six levels of per-well rows: level
            // number, label, corrected emission, target and analyte. With two enabled slots and 24
            // wells, the third block writes 48 rows and this one 288 more.
            for (int calibration = 0; calibration < 3; calibration++)
            {
                if (_CalibrationToDo[calibration])
                {
                    for (int level = 0; level < 6; level++)
                    {
                        int index = 0;
                        for (int row = 0; row < Controller.ControllerEO.NumRowsPerAnalyte; row++)
                        {
                            for (int col = 0; col < Controller.ControllerEO.NumColumnsPerAnalyte; col++)
                            {
                                var rowcol = ((char)(rowlabelascii + row)).ToString() + (col + 1).ToString();
                                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), rowindex, level + 1,
                                    StyleMap["CENTER_GRID_STYLE"]);
                                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), rowindex, rowcol,
                                    StyleMap["CENTER_GRID_STYLE"]);

                                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), rowindex,
                                                myAssays[calibration].AssayDataSet.PlateTickDataSets[level].AnalyteDataSetsByAnalyteName[(string)TestParameters[0].Value].CorrectedEmissionValues[index],
                                                StyleMap["CENTER_GRID_STYLE"]);

                                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(4), rowindex,
                                                (int)TestParameters[1 + calibration].Value,
                                                StyleMap["CENTER_GRID_STYLE"]);

                                            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(5), rowindex,
                                                (String)TestParameters[0].Value, StyleMap["CENTER_GRID_STYLE"]);

                                            rowindex++;
                                index++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the test: builds the protocol, points the controller at the first enabled slot's
        /// assay, passes the instructions to Controller.DoProtocol and completes the test after
        /// that call returns. _running is true only around this run, which is what lets the two
        /// event handlers act.
        /// </summary>
        public override void DoTest(object Data)
        {
            // Returns without running anything when BeginTest reports true.
            if (BeginTest(true))
            {
                return;
            }

            _running = true;

            // Create the protocol to execute test logic.
            BuildProtocol();
            // Calibrations run in slot order, so the controller starts on the first enabled slot's
            // assay. IndexOf gives -1 when every target is 0, and Math.Max turns that into slot 0.
            Controller.CurrentAssay = myAssays[Math.Max(0, _CalibrationToDo.IndexOf(true))];

            // List<T> is invariant, so the instructions are copied one by one into the
            // List<object> handed to DoProtocol.
            var testProtocol = new List<object>();
            foreach (var x in _TestProtocol)
            {
                testProtocol.Add(x);
            }

            // The analyte name is the single addendum entry passed to DoProtocol.
            var addendumList = new List<string> {(string) TestParameters[0].Value};

            // Progress starts at step 0, Loading Cartridge, out of _range steps (12 after
            // ResetTest).
            SetTestProgress(_actionDescription[0], 0, _range);

            // PreCalibrationWaitAfterLoading is read before the run and written back after it, so
            // any value it holds when DoProtocol returns is replaced by the value from before.
            var saveResultsWait = Controller.PreCalibrationWaitAfterLoading;
            Controller.DoProtocol(testProtocol, true, addendumList, false, false);

            CompleteTest();
            _running = false;
            Controller.PreCalibrationWaitAfterLoading = saveResultsWait;
        }

        /// <summary>
        /// Abort and completion defer wholly to the base class; _running is cleared only at the end
        /// of DoTest and in ResetTest.
        /// </summary>
        public override void TestAbortTask()
        {
            base.TestAbortTask();
        }

        public override void CompleteTest(TestResult TResult, string RDescription)
        {
            base.CompleteTest(TResult, RDescription);
        }

        /// <summary>
        /// Prepares a fresh run: progress at step 1 of 12, counters at zero, three new assays from
        /// the instrument type, and empty _LoadCal and _StatusCommandsList. BuildProtocol appends
        /// to those two lists without clearing them. This must therefore run before each DoTest, or
        /// stale thresholds stay at the front where OnProtocolItemChangeEvent reads them.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
            _position = 1;
            _running = false;
            _currentCalibration = 0;
            _currentAssayIndex = 0;

            _range = 12;

            myAssays.Clear();
            for (int xx = 0; xx < 3; xx++)
            {
                // The "as" cast stores null in a slot if CreateAssay returns something other than
                // an XfeAssay.
                myAssays.Add(Controller.InstrumentType.CreateAssay() as XfeAssay);
            }

            for (int xx = 0; xx < 3; xx++)
                _LoadCal[xx].Clear();

            _StatusCommandsList.Clear();

            // The controller stays on slot 0's assay until DoTest selects the first enabled slot.
            Controller.CurrentAssay = myAssays[0];
        }

        public override TestResult AnalyzeTestResults()
        {
            // Passed needs at least one slot whose target was above 0; the check below can only
            // lower it to Aborted.
            TestResult result = _CalibrationToDo.Contains(true) ? TestResult.Passed : TestResult.Aborted;

            // The assays of slots that ran must hold exactly six plate ticks, which is the six
            // levels reported in DoReport. Slots whose calibration did not run are not checked,
            // but a run with no slot at all is aborted.
            for (int xx = 0; xx < 3; xx++)
                if (_CalibrationToDo[xx] && myAssays[xx].AssayDataSet.PlateTickDataSets.Count != 6)
                    result = TestResult.Aborted;

            return result;
        }

        /// <summary>
        /// Maps the result to a fixed message. Unknown gives an empty string, and any result not
        /// tested here, such as Passed, gets the success message.
        /// </summary>
        public override string GetResultDescription()
        {
            if (Result == TestResult.Unknown)
                return "";

            if (Result == TestResult.Aborted)
            {
                return "Test aborted";
            }

            if (Result == TestResult.NotStarted)
            {
                return "Test Not Started.";
            }

            if (Result == TestResult.Failed)
            {
                return "The test failed.";
            }

            return "Gain Test was successful ";
        }

        /// <summary>
        /// Builds the instruction list in run order, giving each instruction Count + 1 at creation
        /// as its Position. Alongside, it records the per-slot measurement positions in _LoadCal.
        /// It also appends one or more progress thresholds to _StatusCommandsList after each stage,
        /// in the order of _actionDescription.
        /// </summary>
        private void BuildProtocol()
        {
            _TestProtocol.Clear();

            // All three flags are reset to false on each build and set true below for each slot
            // whose target is above 0.
            _CalibrationToDo.Clear();
            _CalibrationToDo.Add(false);
            _CalibrationToDo.Add(false);
            _CalibrationToDo.Add(false);

            // Stays true until the first calibration is queued; slots 2 and 3 use it to decide
            // whether to add a DefaultIntensity change.
            var firstCalibration = true;

            CustomCycleInstruction pre1Instructions;
            // Slot 1 runs only for a target above 0. A custom cycle first sets the analyte's
            // IndividualIntensity to the target. The calibration that follows takes no targets
            // from the barcode and does not load a plate afterwards.
            if ((int) TestParameters[1].Value > 0)
            {
                pre1Instructions = new CustomCycleInstruction
                {
                    Position = _TestProtocol.Count() + 1
                };
                var calibrationPre1 = new ChangeCalibrationSettingCommand();
                calibrationPre1.AddChangeToList((string)TestParameters[0].Value, CalibrationSetting.IndividualIntensity,
                    (int)TestParameters[1].Value);
                pre1Instructions.InstrumentCommands.Add(calibrationPre1);

                _TestProtocol.Add(pre1Instructions);

                var calibration1 = new CalibrationInstruction
                {
                    Position = _TestProtocol.Count() + 1,
                    GetTargetsFromBarcode = false,
                    LoadPlateAfterCalibration = false
                };

                // SkipPrecalibration is false only for O2, so pH calibrations skip it; slots 2 and
                // 3 make the same choice.
                if ((string)TestParameters[0].Value == "O2")
                {
                    calibration1.SkipPrecalibration = false;
                }
                else
                {
                    calibration1.SkipPrecalibration = true;
                }
                firstCalibration = false;
                _TestProtocol.Add(calibration1);

                _CalibrationToDo[0] = true;
            }
            else
            {
                _CalibrationToDo[0] = false;
            }
            // Threshold for step 1. With all three targets set, the calibration stages fill
            // positions 1 to 6 and the thresholds are 2, 4 and 6, the positions of the three
            // calibration instructions. A skipped slot repeats the previous count.
            _StatusCommandsList.Add(_TestProtocol.Count());

            CustomCycleInstruction preCalibrationInstructions1;
            if ((int) TestParameters[2].Value > 0)
            {
                preCalibrationInstructions1 = new CustomCycleInstruction
                {
                    Position = _TestProtocol.Count() + 1
                };
                var calibrationPre2 = new ChangeCalibrationSettingCommand();
                calibrationPre2.AddChangeToList((string)TestParameters[0].Value, CalibrationSetting.IndividualIntensity,
                    (int)TestParameters[2].Value);
                // When an earlier slot has already calibrated, the same command also sets
                // DefaultIntensity to 0 along with the new IndividualIntensity. If slot 1 was
                // skipped, slot 2 counts as the first and adds only IndividualIntensity.
                if (!firstCalibration)
                {
                    calibrationPre2.AddChangeToList((string) TestParameters[0].Value,
                        CalibrationSetting.DefaultIntensity, 0);
                }
                preCalibrationInstructions1.InstrumentCommands.Add(calibrationPre2);

                _TestProtocol.Add(preCalibrationInstructions1);

                var calibration2 = new CalibrationInstruction
                {
                    Position = _TestProtocol.Count() + 1,
                    GetTargetsFromBarcode = false,
                    LoadPlateAfterCalibration = false
                };

                if ((string)TestParameters[0].Value == "O2")
                {
                    calibration2.SkipPrecalibration = false;
                }
                else
                {
                    calibration2.SkipPrecalibration = true;
                }
                firstCalibration = false;
                _TestProtocol.Add(calibration2);

                _CalibrationToDo[1] = true;
            }
            else
            {
                _CalibrationToDo[1] = false;
            }
            _StatusCommandsList.Add(_TestProtocol.Count);

            CustomCycleInstruction preCalibrationInstructions;
            if ((int)TestParameters[3].Value > 0)
            {
                preCalibrationInstructions = new CustomCycleInstruction
                {
                    Position = _TestProtocol.Count() + 1
                };
                var calibrationPre3 = new ChangeCalibrationSettingCommand();
                calibrationPre3.AddChangeToList((string)TestParameters[0].Value, CalibrationSetting.IndividualIntensity,
                    (int)TestParameters[3].Value);
                if (!firstCalibration)
                {
                    calibrationPre3.AddChangeToList((string)TestParameters[0].Value,
                        CalibrationSetting.DefaultIntensity, 0);
                }
                preCalibrationInstructions.InstrumentCommands.Add(calibrationPre3);

                _TestProtocol.Add(preCalibrationInstructions);

                // The initializer's SkipPrecalibration = true is overwritten by the analyte check
                // just below.
                var calibration3 = new CalibrationInstruction
                {
                    Position = _TestProtocol.Count() + 1,
                    GetTargetsFromBarcode = false,
                    LoadPlateAfterCalibration = false,
                    SkipPrecalibration = true
                };

                if ((string)TestParameters[0].Value == "O2")
                {
                    calibration3.SkipPrecalibration = false;
                }
                else
                {
                    calibration3.SkipPrecalibration = true;
                }
                firstCalibration = false;
                _TestProtocol.Add(calibration3);

                _CalibrationToDo[2] = true;
            }
            else
            {
                _CalibrationToDo[2] = false;
            }
            _StatusCommandsList.Add(_TestProtocol.Count);

            // Mix
            var mixInstructions = new CustomCycleInstruction
            {
                Position = _TestProtocol.Count() + 1
            };
            // Minutes become whole seconds by truncation: 2.0 gives 120, 0.75 gives 45, and any
            // value under 1/60 minute gives 0.
            var seconds1 = (int) ((double) TestParameters[9].Value*60.0);
            mixInstructions.InstrumentCommands.Add(new MixCommand
            {
                Duration = TimeSpan.FromSeconds(seconds1)
            });
            _TestProtocol.Add(mixInstructions);
            // The mix's own position is the Mixing threshold; with all slots on, that is 7.
            _StatusCommandsList.Add(_TestProtocol.Count);

            // Wait
            var seconds2 = (int) ((double) TestParameters[10].Value*60.0);
            var waitInstructions = new CustomCycleInstruction
            {
                Position = _TestProtocol.Count() + 1
            };

            waitInstructions.InstrumentCommands.Add(new WaitCommand
            {
                Duration = TimeSpan.FromSeconds(seconds2)
            });
            _TestProtocol.Add(waitInstructions);
            // The wait adds two thresholds: its own position for Waiting and the next position for
            // Measuring. Continuing the all-slots example, the wait sits at 8, giving thresholds 8
            // and 9.
            _StatusCommandsList.Add(_TestProtocol.Count);
            _StatusCommandsList.Add(_TestProtocol.Count + 1);

            //Measure Step 1
            for (int xx = 0; xx < 3; xx++)
            {
                // Each enabled slot gets a 5 second wait and then a 3 second measure. The wait's
                // future position goes into that slot's _LoadCal list, and when the controller
                // reports that position, OnProtocolItemChangeEvent switches CurrentAssay to the
                // slot's assay. With all slots on, the waits land at 9, 11 and 13 and the measures
                // at 10, 12 and 14.
                if (_CalibrationToDo[xx])
                {
                    _LoadCal[xx].Add(_TestProtocol.Count + 1);

                    var waitBeforePreInstructions = new CustomCycleInstruction
                    {
                        Position = _TestProtocol.Count() + 1
                    };
                    waitBeforePreInstructions.InstrumentCommands.Add(new WaitCommand
                    {
                        Duration = TimeSpan.FromSeconds(5)
                    });
                    _TestProtocol.Add(waitBeforePreInstructions);

                    var pre1Calibration1 = new CustomCycleInstruction
                    {
                        Position = _TestProtocol.Count() + 1
                    };
                    pre1Calibration1.InstrumentCommands.Add(new MeasureCommand
                    {
                        Duration = TimeSpan.FromSeconds(3)
                    });
                    _TestProtocol.Add(pre1Calibration1);
                }
            }

            // Change plate
            if ((bool) TestParameters[4].Value)
            {
                // With ChangePlate set, an InterruptCommand is queued that leaves automatic door
                // closing enabled.
                var testA = new CustomCycleInstruction
                {
                    Position = _TestProtocol.Count() + 2
                };

                testA.InstrumentCommands.Add(new InterruptCommand
                {
                    DisableAutomaticDoorClosing = false
                });

                _TestProtocol.Add(testA);
            }
            // The Changing Plate threshold is the position after the current last instruction,
            // whether or not the interrupt was added.
            _StatusCommandsList.Add(_TestProtocol.Count + 1);

            // Inject
            List<PortLocations> portList = new List<PortLocations>();
            // Ports are collected in A to D order from parameters 5 to 8.
            if ((bool) TestParameters[5].Value)
            {
                portList.Add(PortLocations.A);
            }
            if ((bool) TestParameters[6].Value)
            {
                portList.Add(PortLocations.B);
            }

            if ((bool) TestParameters[7].Value)
            {
                portList.Add(PortLocations.C);
            }

            if ((bool) TestParameters[8].Value)
            {
                portList.Add(PortLocations.D);
            }

            // The injection is queued only if at least one port is selected, and it takes no
            // measurement afterwards; OnProtocolItemChangeEvent reacts separately to its Inject
            // sub-instruction.
            if (portList.Count > 0)
            {
                var injectionInstruction = new InjectionInstruction()
                {
                    Position = _TestProtocol.Count() + 1,
                    AssociatedPorts = portList,
                    MeasureAfterInjection = false
                };

                _TestProtocol.Add(injectionInstruction);
            }

            // Injecting threshold. With default flags and all slots on, this and the Changing
            // Plate threshold are both 15, and the handler's upward loop settles on the later
            // step.
            _StatusCommandsList.Add(_TestProtocol.Count);

            // Mix
            var mix2Instructions = new CustomCycleInstruction
            {
                Position = _TestProtocol.Count() + 1
            };
            // Second mix and wait read parameters 11 and 12 and convert them to seconds the same
            // way as the first pair.
            var seconds3 = (int)((double)TestParameters[11].Value * 60.0);
            mix2Instructions.InstrumentCommands.Add(new MixCommand
            {
                Duration = TimeSpan.FromSeconds(seconds3)
            });
            _TestProtocol.Add(mix2Instructions);
            _StatusCommandsList.Add(_TestProtocol.Count);

            // Wait
            var seconds4 = (int)((double)TestParameters[12].Value * 60.0);
            var wait2Instructions = new CustomCycleInstruction
            {
                Position = _TestProtocol.Count() + 1
            };

            wait2Instructions.InstrumentCommands.Add(new WaitCommand
            {
                Duration = TimeSpan.FromSeconds(seconds4)
            });
            _TestProtocol.Add(wait2Instructions);
            _StatusCommandsList.Add(_TestProtocol.Count);
            // As after the first wait, the wait's position and the one after it mark Waiting and
            // Measuring.
            _StatusCommandsList.Add(_TestProtocol.Count + 1);

            //Measure Step 2
            for (int xx = 0; xx < 3; xx++)
            {
                // The second measurement stage mirrors the first, so each enabled slot ends with
                // two entries in _LoadCal.
                if (_CalibrationToDo[xx])
                {
                    _LoadCal[xx].Add(_TestProtocol.Count + 1);

                    var waitBeforePreInstructions = new CustomCycleInstruction
                    {
                        Position = _TestProtocol.Count() + 1
                    };
                    waitBeforePreInstructions.InstrumentCommands.Add(new WaitCommand
                    {
                        Duration = TimeSpan.FromSeconds(5)
                    });
                    _TestProtocol.Add(waitBeforePreInstructions);

                    var pre1Calibration1 = new CustomCycleInstruction
                    {
                        Position = _TestProtocol.Count() + 1
                    };
                    pre1Calibration1.InstrumentCommands.Add(new MeasureCommand
                    {
                        Duration = TimeSpan.FromSeconds(3)
                    });
                    _TestProtocol.Add(pre1Calibration1);
                }
            }
            _StatusCommandsList.Add(_TestProtocol.Count + 2);
        }

        /// <summary>
        /// Handles each calibration-completed event during a run and moves CurrentAssay to the
        /// assay of the slot calibrated next. _currentCalibration counts completed calibrations,
        /// and the loop maps that count to a slot by counting enabled flags. For flags false, true,
        /// true, the first event maps count 0 to slot 1 and moves to slot 2; the second maps count
        /// 1 to slot 2.
        /// </summary>
        private void OnControllerCalibrationCompletedEvent(CalibrationCompletedEventData e)
        {

            if (_running)
            {
                // Starts at -1 so the first enabled slot is counted as 0.
                int calibrationTest = -1;
                for (int xx = 0; xx < 3; xx++)
                {
                    if (_CalibrationToDo[xx])
                        calibrationTest++;

                    if (_currentCalibration == calibrationTest)
                    {
                        calibrationTest = xx;
                        break;
                    }
                }

                // After the third slot, CurrentAssay goes back to myAssays[0]. After any other
                // slot it moves to the next enabled slot's assay, or back to myAssays[0] if none.
                if (calibrationTest == 2)
                {
                    Controller.CurrentAssay = myAssays[0];
                }
                else
                {
                    var nextSlot = _CalibrationToDo.FindIndex(calibrationTest + 1, x => x);
                    Controller.CurrentAssay = myAssays[nextSlot < 0 ? 0 : nextSlot];
                }
                _currentCalibration++;
            }
        }

        /// <summary>
        /// Handles each protocol-item change during a run. An Inject sub-instruction sets progress
        /// straight to step 12, the last label and equal to _range, and returns. Otherwise the
        /// handler first picks the slot assay, then advances progress.
        /// </summary>
        private void OnProtocolItemChangeEvent(ProtocolItemChange e)
        {
            
            if (_running)
            {


                if (e.ProtocolIndex == ProtocolSubInstruction.Inject)
                {
                    //Injection detected - Injection 
                    _position = 12;
                    SetTestProgress(_actionDescription[_position], _position, _range);

                    return;
                }

                for (int xx = 0; xx < 3; xx++)
                {
                    // e.Instruction is compared with the 1-based positions BuildProtocol stored.
                    // Both conditions must hold, so a matching position under another
                    // sub-instruction does not switch the assay.
                    if (_LoadCal[xx].Contains(e.Instruction) && e.ProtocolIndex == ProtocolSubInstruction.CalibrateSensors)
                    {
                        _currentAssayIndex = xx;
                        Controller.CurrentAssay = myAssays[_currentAssayIndex];
                    }
                }

                // Steps 1 to 11 are checked against thresholds 0 to 10. Each threshold at or below
                // the reported instruction may raise _position, which never falls here, and
                // instruction 0 is ignored. With all slots on, instruction 8 passes thresholds 2,
                // 4, 6, 7 and 8, so progress shows Waiting, step 5. SetTestProgress is called once
                // for each threshold passed.
                for (int xx = 1; xx < 12; xx++)
                {
                    if (_StatusCommandsList[xx - 1] <= e.Instruction && e.Instruction != 0)
                    {
                        if (xx > _position)
                        {
                            _position = xx;
                        }
                        SetTestProgress(_actionDescription[_position], _position, _range);
                    }
                }
            }
        }

        #region ITestInterface Members

        /// <summary>
        /// The explicit ITestInterface members forward to the base class's members of matching
        /// name, so callers through the interface see the same values as through XFETestBase.
        /// </summary>
        string ITestInterface.TestName
        {
            get { return TestName; }
        }

        Guid ITestInterface.TestId
        {
            get { return TestId; }
        }

        string ITestInterface.TestDescription
        {
            get { return TestDescription; }
        }

        string ITestInterface.TestType
        {
            get { return TestType; }
        }

        string ITestInterface.TestResultDescription
        {
            get { return TestResultDescription; }
        }

        TestResult ITestInterface.CurrentTestResult
        {
            get { return CurrentTestResult; }
        }

        TestStatus ITestInterface.CurrentTestStatus
        {
            get { return CurrentTestStatus; }
        }

        double ITestInterface.TestPriority
        {
            get { return TestPriority; }
        }

        bool ITestInterface.TestNeedUser
        {
            get { return TestNeedUser; }
        }

        double ITestInterface.TestVersion
        {
            get { return TestVersion; }
        }

        /// <summary>
        /// Reads and writes both go to the base property; TestUseDefaultResultFileName and Notes
        /// follow the same pattern.
        /// </summary>
        string ITestInterface.TestOutputFileName
        {
            get { return TestOutputFileName; }
            set { TestOutputFileName = value; }
        }

        bool ITestInterface.TestUseDefaultResultFileName
        {
            get { return TestUseDefaultResultFileName; }
            set { TestUseDefaultResultFileName = value; }
        }

        bool ITestInterface.TestIsReleased
        {
            get { return TestIsReleased; }
        }

        List<TestParameter> ITestInterface.TestParameters
        {
            get { return TestParameters; }
        }

        bool ITestInterface.TestMandatorySuccess
        {
            get { return TestMandatorySuccess; }
        }

        string ITestInterface.TestInfo
        {
            get { return TestInfo; }
        }

        TimeSpan ITestInterface.TestDuration
        {
            get { return TestDuration; }
        }

        TimeSpan ITestInterface.TestMinimumConnectionTime
        {
            get { return TestMinimumConnectionTime; }
        }

        List<Guid> ITestInterface.MandatoryTests
        {
            get { return MandatoryTests; }
        }

        bool ITestInterface.RunningFromUtility
        {
            get { return RunningFromUtility; }
        }

        string ITestInterface.Notes
        {
            get { return Notes; }
            set { Notes = value; }
        }

        /// <summary>
        /// The interface methods from here on call the base method of the same name and return its
        /// result unchanged.
        /// </summary>
        bool ITestInterface.CanStartNextTest()
        {
            return CanStartNextTest();
        }

        bool ITestInterface.CanStartTest()
        {
            return CanStartTest();
        }

        /// <summary>
        /// The origin and loop arguments pass through to the base StartTest as given.
        /// </summary>
        bool ITestInterface.StartTest(bool FromUtility, bool NewLoop, int LoopIndex, int NumLoops)
        {
            return StartTest(FromUtility, NewLoop, LoopIndex, NumLoops);
        }

        bool ITestInterface.ModifyParameter(string Name, object NewValue)
        {
            return ModifyParameter(Name, NewValue);
        }

        bool ITestInterface.CreateReport()
        {
            return CreateReport();
        }

        bool ITestInterface.IsTestCompatible()
        {
            return IsTestCompatible();
        }

        TestParameter ITestInterface.GetParameter(string name)
        {
            return GetParameter(name);
        }

        void ITestInterface.ResendPreviousRequest()
        {
            ResendPreviousRequest();
        }

        #endregion ITestInterface Members
    }
}
