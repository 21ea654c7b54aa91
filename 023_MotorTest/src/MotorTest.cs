/*
 * Runs a hardware test, exported through MEF, that drives the X and Z motor axes through a fixed
 * sequence of six moves, records each move's outcome, controller status and resulting position,
 * and writes them into a spreadsheet report. DoTest performs the moves in order and checks for
 * abort after each one, while MoveMotor commands each move and refuses to send Z away from home
 * unless X stands exactly at the measure position. The per-step fields are shared state: ResetTest
 * sets them to defaults, DoTest fills them, and AnalyzeTestResults, GetResultDescription and
 * DoReport read them, with true in a step flag meaning failure. OnImportsSatisfied gives the test
 * its identity and supported instruments, and LoadStyles must fill StyleMap before DoReport looks
 * up its style names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Threading;
using Test.TestBase;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;

namespace MotorTest
{
    /// <summary>
    /// Exporting the class as ITestInterface lets a MEF container that collects ITestInterface
    /// parts create and list this test.
    /// </summary>
    [Export(typeof(ITestInterface))]
    [ExportOrderMap("OverallSystemTest2")]
    public class MotorTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Bare template file name; GetExportTemplate prefixes it before handing it to the report
        /// code.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "MotorTestTemplateRedux.xlsx";
        /// <summary>
        /// Created in OnImportsSatisfied as a manual-reset handle that starts unsignaled.
        /// </summary>
        private EventWaitHandle _waitHandle;
        /// <summary>
        /// Each flag holds MoveMotor's return value for one step of DoTest; true means the move
        /// failed, which is how AnalyzeTestResults, GetResultDescription and DoReport read it.
        /// </summary>
        private bool _xMeasure;                                        // ********************
        private bool _xHome;                                           // *  Test results   *
        private bool _zLoad;                                           // *     and         *
        private bool _zHome;                                           // *    status       *
        private bool _xFinalHome;                                      // ********************
        private bool _zFinalHome;
        /// <summary>
        /// Controller status for each step, read right after the move; WillNotRun marks a step that
        /// has not run since the last reset.
        /// </summary>
        private MotorStatus _xMeasureStatus;
        private MotorStatus _xHomeStatus;
        private MotorStatus _zLoadStatus;
        private MotorStatus _zHomeStatus;
        private MotorStatus _xFinalHomeStatus;
        private MotorStatus _zFinalHomeStatus;
        /// <summary>
        /// Axis position read back from the controller after each step and shown in column 5 of the
        /// report; -10 stays in place for any step DoTest does not reach.
        /// </summary>
        private int _xHomePos;
        private int _zHomePos;
        private int _xMeasurePos;
        private int _zLoadPos;
        private int _xFinalHomePos;
        private int _zFinalHomePos;

        /// <summary>
        /// Restores every step flag, status and position to its default so a new run starts without
        /// leftover results, after the base class has done its own reset.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();

            // ************ Reset results and status ********** //
            _xMeasure = false;
            _xHome = false;
            _zLoad = false;
            _zHome = false;
            _xFinalHome = false;
            _zFinalHome = false;
            _xMeasureStatus = MotorStatus.WillNotRun;
            _xHomeStatus = MotorStatus.WillNotRun;
            _zLoadStatus = MotorStatus.WillNotRun;
            _zHomeStatus = MotorStatus.WillNotRun;
            _xFinalHomeStatus = MotorStatus.WillNotRun;
            _zFinalHomeStatus = MotorStatus.WillNotRun;
            // Positions are reset to -10, and any row whose step was skipped shows that value in
            // the report.
            _xHomePos = -10;
            _zHomePos = -10;
            _xMeasurePos = -10;
            _zLoadPos = -10;
            _xFinalHomePos = -10;
            _zFinalHomePos = -10;
            // ************************************************ //
        }

        #region "Properties"
        /// <summary>
        /// Each ITestInterface member below is implemented explicitly and forwards to the inherited
        /// XFETestBase member of the same name, so callers reach this test only through the
        /// interface.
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

        string ITestInterface.TestOutputFileName
        {
            get { return TestOutputFileName; }

            // The output file name and default-name flag are the only writable members here, apart
            // from Notes, and each set goes straight to the base property.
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
        #endregion "Properties"

        #region "Methods"
        /// <summary>
        /// The interface methods forward unchanged to the base implementations; none is overridden
        /// in behaviour here.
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
        /// Arguments pass through in the same order; their meaning is decided by the base
        /// StartTest.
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
        #endregion "Methods"

        /// <summary>
        /// Builds a fresh StyleMap from the names listed below, so calling it again replaces the
        /// earlier map rather than adding to it.
        /// </summary>
        public override void LoadStyles()
        {
            StyleMap = new Dictionary<string, UInt32Value>();

            // Every name DoReport uses (GRID_GOOD_STYLE, GRID_ERROR_STYLE, GRID_ABORT_STYLE,
            // CENTER_GRID_STYLE) must appear here, or the lookup in DoReport throws
            // KeyNotFoundException.
            string[] styles =
                                   new string[] {   "BOLD_STYLE",
                                                    "ITALIC_STYLE",
                                                    "UNDERLINE_STYLE",
                                                    "GRID_STYLE",
                                                    "GAGNAM_STYLE",
                                                    "GRID_TITLE_STYLE",
                                                    "ERROR_STYLE",
                                                    "LOW_KEY_ERROR_STYLE",
                                                    "GRID_ERROR_STYLE",
                                                    "GRID_GOOD_STYLE",
                                                    "BLUE_FILL_STYLE",
                                                    "RED_FILL_STYLE",
                                                    "GREEN_FILL_STYLE",
                                                    "ORANGE_FILL_STYLE",
                                                    "TAN_FILL_STYLE",
                                                    "BLUE_FILL_GRID_STYLE",
                                                    "RED_FILL_GRID_STYLE",
                                                    "GREEN_FILL_GRID_STYLE",
                                                    "ORANGE_FILL_GRID_STYLE",
                                                    "TAN_FILL_GRID_STYLE",
                                                    "NORMAL_STYLE",
                                                    "RIGHT_JUSTIFY_STYLE",
                                                    "CENTER_STYLE",
                                                    "RIGHT_JUSTIFY_BOLD_STYLE",
                                                    "CENTER_BOLD_STYLE",
                                                    "RIGHT_JUSTIFY_GRID_STYLE",
                                                    "CENTER_GRID_STYLE",
                                                    "NUMBER_STYLE",
                                                    "NERD_STYLE",
                                                    "GRID_ABORT_STYLE",
                                                    "REVISION_STYLE"
                                                };

            // The names are distinct, which matters because Dictionary.Add throws on a duplicate
            // key.
            foreach (string style in styles)
            {
                // GetStyleRef supplies the style reference stored for each name.
                StyleMap.Add(style, GetStyleRef(style));
            }
        }

        /// <summary>
        /// Yields the string MotorTest.MotorTestTemplateRedux.xlsx, which is the file name
        /// qualified with this class's namespace.
        /// </summary>
        public override string GetExportTemplate()
        {
            return "MotorTest." + ASSAY_TEMPLATE_FILE;
        }

        /// <summary>
        /// Runs the six moves in a fixed order: Z home, X home, X measure, Z load, Z home again,
        /// then X home again. Each step stores its flag, status and position, then checks for
        /// abort; CompleteTest runs only if the whole sequence finishes.
        /// </summary>
        public override void DoTest(object Data)
        {
            // When BeginTest returns true, DoTest returns at once without moving anything or
            // calling CompleteTest.
            if (BeginTest())
                return;

            // *********** Clear previous results ********** //
            _xMeasureStatus = MotorStatus.WillNotRun;
            _xHomeStatus = MotorStatus.WillNotRun;
            _zLoadStatus = MotorStatus.WillNotRun;
            _zHomeStatus = MotorStatus.WillNotRun;
            // ********************************************** //

            // Move motor to Z-Home
            SetTestProgress("Moving motor to home position, Z-Axis", 1, 7);
            // MoveMotor's guard never blocks a Z move to home, so this first step can run whatever
            // position X is in.
            _zHome = MoveMotor(MotorAxis.Z, MotorPosition.Home);
            // Status and position are read immediately after the move, so they describe the axis
            // as it stands once MoveMotor returns.
            _zHomeStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z);
            _zHomePos = (int)Controller.ControllerMotor.ZMotorPositionValue;
            // Every abort check follows the same pattern: it logs, shows progress 7 of 7 with the
            // false flag, and returns before CompleteTest, which leaves later steps at their reset
            // values.
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Move motor to X-Home
            SetTestProgress("Moving motor to home position, X-Axis", 2, 7);
            _xHome = MoveMotor(MotorAxis.X, MotorPosition.Home);
            _xHomeStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.X);
            _xHomePos = (int)Controller.ControllerMotor.XMotorPositionValue;
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Move motor to X-Measure
            SetTestProgress("Moving motor to measure position, X-Axis", 3, 7);
            // X has to reach Measure before the Z-Load step, because MoveMotor checks X's position
            // before it lets Z leave home.
            _xMeasure = MoveMotor(MotorAxis.X, MotorPosition.Measure);
            _xMeasureStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.X);
            _xMeasurePos = (int)Controller.ControllerMotor.XMotorPositionValue;
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Move motor to Z-Load
            SetTestProgress("Moving motor to load position - Z-Axis", 4, 7);
            // If X is not exactly at the measure value, no Z move is commanded and _zLoad becomes
            // true; the status and position are still read and recorded.
            _zLoad = MoveMotor(MotorAxis.Z, MotorPosition.Load);
            _zLoadStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z);
            _zLoadPos = (int)Controller.ControllerMotor.ZMotorPositionValue;
            if (CheckAbort() == true)
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Move motor to Z-Home before X-Home
            SetTestProgress("Moving motor to home position, Z-Axis", 5, 7);
            // This second Z homing is recorded in its own fields, so the report can show it
            // separately from the first one.
            _zFinalHome = MoveMotor(MotorAxis.Z, MotorPosition.Home);
            _zFinalHomeStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z);
            _zFinalHomePos = (int)Controller.ControllerMotor.ZMotorPositionValue;
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Move motor to X-Home
            SetTestProgress("Moving motor to home position, X-Axis", 6, 7);
            _xFinalHome = MoveMotor(MotorAxis.X, MotorPosition.Home);
            _xFinalHomeStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.X);
            _xFinalHomePos = (int)Controller.ControllerMotor.XMotorPositionValue;
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Bool ToString gives True or False, so the log shows True for each step that failed.
            TraceHelper.WriteInfo("X-Home = " + _xHome.ToString() + ", X-Measure = " + _xMeasure.ToString() +
                                  ", Z-Home = " + _zHome.ToString() + ", Z-Load = " + _zLoad.ToString() +
                                  ", X-FinalHome = " + _xFinalHome.ToString() + ", Z-FinalHome = " + _zFinalHome.ToString());
            TraceHelper.WriteInfo("X-Home Status = " + _xHomeStatus.ToString() + ", X-Measure Status = " + _xMeasureStatus.ToString() +
                                  ", Z-Home Status = " + _zHomeStatus.ToString() + ", Z-Load Status = " + _zLoadStatus.ToString() +
                                  ", X-FinalHome Status = " + _xFinalHomeStatus.ToString() + ", Z-FinalHome Status = " + _zFinalHomeStatus.ToString());

            // One more abort check comes after logging, so a cancel that arrives during the last
            // move still skips CompleteTest.
            if (CheckAbort())
            {
                TraceHelper.WriteInfo("Motor Test Cancelled.");
                SetTestProgress("Test cancelled", 7, 7, false);
                return;
            }

            // Progress reaches 7 of 7 with its default flag only on this path, unlike the cancel
            // paths above.
            SetTestProgress("Finished motor movement test", 7, 7);
            CompleteTest();
        }

        #region Private Methods
        /// <summary>
        /// Z may only leave Home when X already stands at Measure; otherwise no move is commanded and
        /// true (the failing value) is returned. This is why DoTest sends X to Measure before Z to Load.
        /// </summary>
        private bool MoveMotor(MotorAxis axis, MotorPosition position, bool wait = false)
        {
            // Any exception from the controller calls is caught and turned into true, so a
            // hardware or communication error is recorded as a failed step instead of ending
            // DoTest.
            try
            {
                // The guard covers every Z target other than Home, not only Load.
                if ((axis == MotorAxis.Z) && (position != MotorPosition.Home))
                {
                    // The comparison is exact equality against the controller's measure value for
                    // X, so X stopping even one unit away blocks the Z move.
                    if (Controller.ControllerMotor.XMotorPositionValue != Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Measure))
                        return true;
                }

                // The controller's own return value passes through unchanged, so its true/false
                // convention becomes the step flag that DoTest stores.
                return Controller.ControllerMotor.MoveToPosition(axis, Controller.ControllerMotor.GetMotorPositionValue(axis, position));
            }
            catch (Exception)
            {
                return true;
            }
        }
        #endregion

        #region Report Stuff
        /// <summary>
        /// Writes the overall result into the FINAL_RESULT named cell, then fills six detail rows
        /// starting at the OUTPUTPLACE named cell. The rows come in the order X Home, Z Home, X
        /// Measure, Z Load, X Final Home, Z Final Home, which differs from the order the moves run.
        /// </summary>
        public override void DoReport()
        {
            // The named-cell lookup and the UInt32.Parse of its row must both succeed; a row that
            // is not numeric makes Parse throw.
            DefinedNameVal DefinedName = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");

            // A Result other than these four (for example Unknown) writes no text into
            // FINAL_RESULT, but the detail rows below are still filled.
            if (Result == TestResult.Passed)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                  DefinedName.StartColumn,
                                  UInt32.Parse(DefinedName.StartRow.ToString()),
                                  "PASSED",
                                  StyleMap["GRID_GOOD_STYLE"]);
            }
            else if (Result == TestResult.Failed)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                  DefinedName.StartColumn,
                                  UInt32.Parse(DefinedName.StartRow.ToString()),
                                  "FAILED",
                                  StyleMap["GRID_ERROR_STYLE"]);
            }
            else if (Result == TestResult.Aborted)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                  DefinedName.StartColumn,
                                  UInt32.Parse(DefinedName.StartRow.ToString()),
                                  "ABORTED",
                                  StyleMap["GRID_ABORT_STYLE"]);
            }
            else if (Result == TestResult.NotStarted)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                  DefinedName.StartColumn,
                                  UInt32.Parse(DefinedName.StartRow.ToString()),
                                  "NOT STARTED",
                                  StyleMap["GRID_ABORT_STYLE"]);
            }

            // Aborted and NotStarted runs get only the summary cell and no per-step rows.
            if ((Result == TestResult.Aborted) ||
                (Result == TestResult.NotStarted))
                return;

            DefinedNameVal outputPlace = Xlsxwrapper.GetDefinedNameByKey("OUTPUTPLACE");
            string matchedSheetName = outputPlace.SheetName;
            // startZRow starts at the OUTPUTPLACE row and goes up by one per step; if OUTPUTPLACE
            // starts at row 10, the six rows fill rows 10 through 15.
            UInt32 startZRow = UInt32.Parse(outputPlace.StartRow);

            // Column layout per row: the step label goes in OUTPUTPLACE's column, PASSED or FAILED
            // in column 2, the controller status in column 3, the target value in column 4, and
            // the recorded position in column 5.
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "X Home",
                                      StyleMap["CENTER_GRID_STYLE"]);
            // A false flag means the move succeeded, so false produces PASSED and true produces
            // FAILED.
            if (_xHome == false)
            {
                // The pass/fail cell goes on the FINAL_RESULT sheet, while the other cells in the
                // row go on the OUTPUTPLACE sheet.
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }

            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _xHomeStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            // Home rows write the literal 0 in column 4 instead of asking the controller for a
            // home value.
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      "0",
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _xHomePos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);

            startZRow++;
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "Z Home",
                                      StyleMap["CENTER_GRID_STYLE"]);
            if (_zHome == false)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _zHomeStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      "0",
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _zHomePos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);

            startZRow++;
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "X Measure",
                                      StyleMap["CENTER_GRID_STYLE"]);

            if (_xMeasure == false)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _xMeasureStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            // The measure target is read from the controller when the report is written, not
            // stored during DoTest, so it shows whatever value the controller gives at that
            // moment.
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Measure).ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _xMeasurePos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);

            startZRow++;
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "Z Load",
                                      StyleMap["CENTER_GRID_STYLE"]);
            if (_zLoad == false)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _zLoadStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            // The Load target for Z is also read live from the controller, just like the X measure
            // target.
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.Z, MotorPosition.Load).ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _zLoadPos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);

            startZRow++;
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "X Final Home",
                                      StyleMap["CENTER_GRID_STYLE"]);
            // The final-home rows are filled from their own flags, statuses and positions, which
            // DoTest records separately from the first homing moves.
            if (_xFinalHome == false)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _xFinalHomeStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      "0",
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _xFinalHomePos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);

            startZRow++;
            Xlsxwrapper.SetValue(matchedSheetName,
                                      outputPlace.StartColumn,
                                      startZRow,
                                      "Z Final Home",
                                      StyleMap["CENTER_GRID_STYLE"]);
            if (_zFinalHome == false)
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "PASSED",
                                      StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(DefinedName.SheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(2),
                                      startZRow,
                                      "FAILED",
                                      StyleMap["GRID_ERROR_STYLE"]);
            }
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(3),
                                      startZRow,
                                      _zFinalHomeStatus.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(4),
                                      startZRow,
                                      "0",
                                      StyleMap["CENTER_GRID_STYLE"]);
            Xlsxwrapper.SetValue(matchedSheetName,
                                      OpenXMLUtil.ColumnNumberToLabel(5),
                                      startZRow,
                                      _zFinalHomePos.ToString(),
                                      StyleMap["CENTER_GRID_STYLE"]);
        }
        #endregion

        /// <summary>
        /// Any true among the first four step flags makes the test fail. The two final-home flags
        /// play no part in the verdict here; they show up only in the report rows and the failure
        /// description.
        /// </summary>
        public override TestResult AnalyzeTestResults()
        {
            if ((_xHome) ||
                (_zHome) ||
                (_xMeasure) ||
                (_zLoad))
            {
                TraceHelper.WriteInfo("Motor test failed");
                return TestResult.Failed;
            }
            else
            {
                TraceHelper.WriteInfo("Motor test passed");
                return TestResult.Passed;
            }
        }

        /// <summary>
        /// Picks a fixed text for each non-failed result, and for Failed builds a list of the steps
        /// that failed along with their statuses.
        /// </summary>
        public override string GetResultDescription()
        {
            // Unknown produces an empty description.
            if (Result == TestResult.Unknown)
                return string.Empty;
            else if (Result == TestResult.Aborted)
                return "Test aborted";
            else if (Result == TestResult.NotStarted)
                return "Test Not Started.";
            else if (Result == TestResult.Failed)
            {
                // Each true flag adds one phrase ending in a space. For example, a failed X home
                // and Z load give "Motor unabled to Home X (status) Motor unabled to send Z to
                // Load (status) ", and a Failed result with no true flag gives an empty string.
                string errString = "";
                if (_xHome)
                    errString = errString + "Motor unabled to Home X (" + _xHomeStatus.ToString() + ") ";
                if (_zHome)
                    errString = errString + "Motor unabled to Home z (" + _zHomeStatus.ToString() + ") ";
                if (_xMeasure)
                    errString = errString + "Motor unabled to send X to Measure (" + _xMeasureStatus.ToString() + ") ";
                if (_zLoad)
                    errString = errString + "Motor unabled to send Z to Load (" + _zLoadStatus.ToString() + ") ";
                // The final-home failures use the same wording as the first homing steps, so the
                // same phrase can appear twice with different statuses.
                if (_xFinalHome)
                    errString = errString + "Motor unabled to Home X (" + _xFinalHomeStatus.ToString() + ") ";
                if (_zFinalHome)
                    errString = errString + "Motor unabled to Home z (" + _zFinalHomeStatus.ToString() + ") ";
                return errString;
            }
            else
                return "Motor test passed";
        }

        /// <summary>
        /// MEF calls this once the part's imports are satisfied, and it sets the identity,
        /// scheduling and instrument data the base class exposes through the interface members
        /// above.
        /// </summary>
        public void OnImportsSatisfied()
        {
            // A fixed Guid gives the test the same identity on every run, so other tests'
            // mandatory lists can refer to it.
            Id = new Guid("{6D8EC58B-7252-4D31-A616-E57BBB79B499}");
            Version = 1.2;
            Name = "Motor Test";
            Description = "This test will check the motor movements";
            MandatorySuccess = true;
            Priority = 3.0;
            Type = "MOTOR";
            NeedUser = false;
            // Each Add appends to the inherited InstrumentList; these seven descriptors are the
            // instruments this test declares itself for.
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            Released = false;
            // Created unsignaled with manual reset, so once Set it stays signaled until it is
            // reset.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Duration is set to one minute for the whole six-move sequence.
            Duration = TimeSpan.FromMinutes(1.00);
        }
    }
}
