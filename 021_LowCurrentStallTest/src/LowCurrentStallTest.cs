/*
 * Lowers the Z-axis motor's stall and operation DAC counts to a configurable low value, then moves
 * the probe head between Home and Down for a set number of cycles, failing the test on the first
 * stall. MEF composition calls OnImportsSatisfied to fill in the test metadata. InitializeTest
 * then seeds the cycle-count and low-current parameters, which ResetTest, DoTest and DoReport read
 * by index. DoTest captures the previous motor settings before lowering the current, records each
 * down and up move in _down and _up, and restores the captured settings before it finishes or
 * fails. TestAbortTask also restores them once they have been captured, and DoReport writes the
 * verdict and the per-cycle results into the spreadsheet template.
 */
#region using

using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Test.TestBase;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;

#endregion using

namespace LowCurrentStallTest
{
    /// <summary>
    /// plugin 's export attribute must inherit
    /// from System.ComponentModel.Composition.ExportAttribute
    /// and typed as XFE.Infrastructure.Interfaces.Services.ITestInterface
    /// </summary>
    [Export(typeof(ITestInterface))]
    public class LowCurrentStallTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// GetExportTemplate prefixes this name with "LowCurrentStallTest." to form the template
        /// name.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "LowCurrentStallTestTemplateRedux.xlsx";

        private EventWaitHandle _waitHandle;
        /// <summary>
        /// _range is the cycle count taken from parameter 0 and is used as the progress total.
        /// _position is the 1-based progress index that GoTo and SetTestProgress receive, and it
        /// advances once per completed cycle.
        /// </summary>
        private int _range;
        private int _position;
        private int _NumCycles;
        private int _LowCurrent;
        /// <summary>
        /// Motor settings read in DoTest before the low current is applied, so that every exit path
        /// in DoTest and TestAbortTask can put them back.
        /// </summary>
        private bool _previousZ;
        private int _previousCurrent;
        private int _previousOpCurrent;
        /// <summary>
        /// Volatile, so TestAbortTask reads the latest value written by DoTest whichever thread
        /// calls it; while it is false, no restore takes place.
        /// </summary>
        private volatile bool _settingsCaptured;
        /// <summary>
        /// One entry per attempted move, with true meaning no stall. When a down move fails, _down
        /// ends up one entry longer than _up.
        /// </summary>
        private List<bool> _up;
        private List<bool> _down;

        #region IPartImportsSatisfiedNotification

        /// <summary>
        /// Called after the MEF composition process finished and all applicable imports are satisfied.
        /// </summary>
        public void OnImportsSatisfied()
        {
            Id = new Guid("{C3FD5FA4-1CF5-4E3A-81D1-2E8C81BA71FE}");
            Version = 1.6;
            Name = "Low Current Stall Test";
            Description = "This test will lower the current and move the probe head up and down.";
            MandatorySuccess = false;
            Priority = 4;
            Type = "MOTOR";
            NeedUser = false;
            // Instrument descriptors this test is listed for.
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            Released = false;

            // Manual-reset handle that starts unsignaled.
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Placeholder duration, replaced by InitializeTest and ResetTest with 30 seconds per
            // cycle.
            Duration = TimeSpan.FromMinutes(5);

            _up = new List<bool>();
            _down = new List<bool>();
        }

        #endregion IPartImportsSatisfiedNotification

        #region XFETestBase methods

        public override void ResetTest()
        {
            base.ResetTest();

            // Recomputes the duration from the possibly edited cycle count, for example 20 cycles
            // times 30 gives 600 seconds. The cast requires the parameter value to hold an int.
            if (TestParameters.Count() > 0)
            {
                Duration = TimeSpan.FromSeconds(((int)TestParameters[0].Value) * 30);
            }

            // Clears the per-cycle results so a new run's report does not include rows from an
            // earlier run.
            _up.Clear();
            _down.Clear();
        }

        public override void LoadStyles()
        {
            // Builds a fresh map on each call, because Dictionary.Add throws on a duplicate key;
            // the style names must therefore stay distinct.
            StyleMap = new Dictionary<string, UInt32Value>();

            foreach (var styleName in new string[] {
                                                      "BOLD_STYLE",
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
                                                      }) { StyleMap.Add(styleName, GetStyleRef(styleName)); }
        }

        public override string GetExportTemplate()
        {
            // Yields "LowCurrentStallTest.LowCurrentStallTestTemplateRedux.xlsx".
            return "LowCurrentStallTest." + ASSAY_TEMPLATE_FILE;
        }

        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            // Runs only on the first initialization, so later calls keep any parameter values
            // already set.
            if (Initialized == false)
            {
                base.InitializeTest(Controller, FromUtility);
                _NumCycles = 20;
                // Instruments with 8 wells per analyte start at a count of 120, and all others
                // start at 50.
                if (Controller.ControllerEO.NumWellsPerAnalyte == 8)
                {
                    _LowCurrent = 120;
                }
                else
                {
                    _LowCurrent = 50;
                }

                TestParameters.Clear();
                TestParameter CyclesParam = new TestParameter("NumberOfCycles", _NumCycles, 20, 1, 50, "", false);
                // _LowCurrent fills three positions and 120 the fourth, so an 8-well instrument
                // gets 120 in all four.
                TestParameter CurrentParam = new TestParameter("LowCurrent", _LowCurrent, _LowCurrent, _LowCurrent, 120, "", false);

                // The order matters: index 0 is the cycle count and index 1 is the low current,
                // and the other methods read them by position.
                TestParameters.Add(CyclesParam);
                TestParameters.Add(CurrentParam);

                // With the default of 20 cycles this gives 600 seconds.
                Duration = TimeSpan.FromSeconds(_NumCycles * 30);
            }
        }

        public override void DoTest(object Data)
        {
            // Returns at once when BeginTest reports true, leaving the motor settings untouched.
            if (BeginTest(true))
            {
                return;
            }

            // Cleared first, so an abort during the cartridge prompt below does not restore stale
            // values from an earlier run.
            _settingsCaptured = false;
            _range = (int)TestParameters[0].Value;
            _position = 1;

            if (Controller.CartridgeDetected)
            {
                UnloadCartridge(_position,
                                _range,
                                "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.",
                                true,
                                true,
                                ClientAttentionRequest.RemoveCartridge,
                                false,
                                true);

            }

            // All three reads finish before the flag is set, so TestAbortTask never restores a
            // partly captured set.
            _previousZ = Controller.ControllerMotor.ZStallSensing;
            _previousCurrent = Controller.ControllerMotor.ZStallDACCount;
            _previousOpCurrent = Controller.ControllerMotor.ZOperationDACCount;
            _settingsCaptured = true;
            // The low current applies to both stall detection and normal operation.
            Controller.ControllerMotor.ZStallDACCount = (int)TestParameters[1].Value;
            Controller.ControllerMotor.ZOperationDACCount = (int)TestParameters[1].Value;

            // On abort this method returns without restoring the settings; TestAbortTask restores
            // them because _settingsCaptured is already true.
            bool abort = GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, true);
            if (abort) { return; }

            // The loop bound re-reads parameter 0 on every pass.
            for (int step = 0; step < (int)TestParameters[0].Value; step++)
            {
                bool abort2 = GoTo(MotorAxis.Z, MotorPosition.Down, _position, _range, true);
                // The non-short-circuit | queries the motor status even after an abort. Either a
                // stall or an abort ends the run.
                if (Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Stalled | abort2)
                {
                    // The settings are restored before the homing move, so that move runs with the
                    // captured currents.
                    Controller.ControllerMotor.ZStallSensing = _previousZ;
                    Controller.ControllerMotor.ZStallDACCount = _previousCurrent;
                    Controller.ControllerMotor.ZOperationDACCount = _previousOpCurrent;
                    _down.Add(false);
                    // Only a real stall homes the head and marks the test Failed; an abort simply
                    // returns.
                    if (!abort2)
                    {
                        GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, true);
                        CompleteTest(TestResult.Failed, "Stall Detected");
                    }
                    return;
                }
                else
                {
                    _down.Add(true);
                }

                abort2 = GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, false);
                if (Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Stalled | abort2)
                {
                    Controller.ControllerMotor.ZStallSensing = _previousZ;
                    Controller.ControllerMotor.ZStallDACCount = _previousCurrent;
                    Controller.ControllerMotor.ZOperationDACCount = _previousOpCurrent;
                    // A stall on the way up records false here, so the report shows FAILED in the
                    // up column for this cycle.
                    _up.Add(false);
                    if (!abort2)
                    {
                        GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, true);
                        CompleteTest(TestResult.Failed, "Stall Detected");
                    }
                    return;
                }
                else
                {
                    _up.Add(true);
                }

                if (_up[_up.Count - 1] == false)
                {
                    return;
                }

                // Progress is reported and then advanced; with 20 cycles, _position runs from 1 to
                // 21.
                SetTestProgress("Stall testing", _position, _range, true);
                _position += 1;
            }

            // On normal completion the settings are restored before the final homing move.
            Controller.ControllerMotor.ZStallSensing = _previousZ;
            Controller.ControllerMotor.ZStallDACCount = _previousCurrent;
            Controller.ControllerMotor.ZOperationDACCount = _previousOpCurrent;
            GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, true);

            CompleteTest();
        }

        /// <summary>
        /// This restores the values captured in DoTest; if abort comes before that capture, it
        /// leaves the motor settings untouched.
        /// </summary>
        public override void TestAbortTask()
        {
            base.TestAbortTask();
            if (!_settingsCaptured)
            {
                return;
            }
            // All three captured values are written back, including ZStallSensing, which DoTest
            // also restores.
            Controller.ControllerMotor.ZStallSensing = _previousZ;
            Controller.ControllerMotor.ZStallDACCount = _previousCurrent;
            Controller.ControllerMotor.ZOperationDACCount = _previousOpCurrent;
        }

        public override void DoReport()
        {
            // The named cell FINAL_RESULT receives the verdict text and style.
            DefinedNameVal dnv = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            if (Result == TestResult.Passed)
            {
                // The start row goes through ToString and is then parsed into the unsigned row
                // index that SetValue takes.
                Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, UInt32.Parse(dnv.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else if (Result == TestResult.Failed)
            {
                Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, UInt32.Parse(dnv.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }
            else if (Result == TestResult.Aborted)
            {
                Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, UInt32.Parse(dnv.StartRow.ToString()), "ABORTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            else if (Result == TestResult.NotStarted)
            {
                Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, UInt32.Parse(dnv.StartRow.ToString()), "NOT STARTED", StyleMap["GRID_ABORT_STYLE"]);
            }

            // Aborted and not-started runs show only the verdict, with no parameters or cycle
            // rows.
            if (Result == TestResult.Aborted || Result == TestResult.NotStarted)
            {
                return;
            }

            Xlsxwrapper.SetValueForNamedRange("PARAM1", (int)TestParameters[0].Value); //number of cycles
            Xlsxwrapper.SetValueForNamedRange("PARAM2", (int)TestParameters[1].Value); // Low Current

            DefinedNameVal dnv2 = Xlsxwrapper.GetDefinedNameByKey("DATAOUTPUT");
            string sheetName = dnv2.SheetName;
            // Cycle rows begin at the DATAOUTPUT range's start row and move down one row per
            // cycle.
            UInt32 rowIndex = UInt32.Parse(dnv2.StartRow);

            // Rows follow _up, so with _down = [true, true, false] and _up = [true, true], two
            // rows are written.
            for (int index = 0; index < _up.Count; index++)
            {
                // Column 1 holds the 1-based cycle number, column 2 the up result and column 3 the
                // down result.
                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), rowIndex, (index + 1).ToString(), StyleMap["CENTER_GRID_STYLE"]);

                if (_up[index])
                {
                    Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), rowIndex, "PASSED", StyleMap["GRID_GOOD_STYLE"]);
                }
                else
                {
                    Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), rowIndex, "FAILED", StyleMap["GRID_ERROR_STYLE"]);
                }

                // Guards against _down being shorter than _up, in which case column 3 stays empty.
                if (index < _down.Count)
                {
                    if (_down[index])
                    {
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), rowIndex, "PASSED", StyleMap["GRID_GOOD_STYLE"]);
                    }
                    else
                    {
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), rowIndex, "FAILED", StyleMap["GRID_ERROR_STYLE"]);
                    }
                }

                ++rowIndex;
            }
        }

        public override TestResult AnalyzeTestResults()
        {
            // Always reports Passed; a stall is marked Failed through CompleteTest in DoTest
            // instead.
            return (TestResult.Passed);
        }

        public override string GetResultDescription()
        {
            // Unknown gives an empty string. Any result not matched below, Passed included, gives
            // the pass text.
            if (Result == TestResult.Unknown)
            {
                return string.Empty;
            }

            if (Result == TestResult.Aborted)
            {
                return ("Test aborted");
            }

            if (Result == TestResult.NotStarted)
            {
                return ("Test Not Started.");
            }

            if (Result == TestResult.Failed)
            {
                return ("Test Failed");
            }

            return ("Low Current stall  test passed");
        }

        #endregion XFETestBase methods
    }
}
