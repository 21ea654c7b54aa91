/*
 * Runs a user-assisted check of the X and Z motor stall sensors. DoTest saves the current
 * stall-sensing flags, makes sure a cartridge is loaded, and has the user put a lid on the plate.
 * It then drives Z down with sensing on, and drives X with sensing on while the user blocks the
 * door; after each move it records whether the axis reported Stalled. Those two flags drive
 * AnalyzeTestResults, GetResultDescription and DoReport, which writes result cells into a
 * spreadsheet template using the StyleMap filled by LoadStyles. TestAbortTask restores the saved
 * sensing flags and, if the lid is on, guides the user to remove it.
 */
using Test.TestBase;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading;
using DocumentFormat.OpenXml;
using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace MotorStallTest
{
    /// <summary>
    /// The MEF export lets a host discover this class as an ITestInterface, and MEF calls
    /// OnImportsSatisfied once composition has finished.
    /// </summary>
    [Export(typeof(ITestInterface))]
    public class MotorStallTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// GetExportTemplate prefixes this file name with "MotorStallTest." to name the report
        /// template.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "MotorStallTestTemplateRedux.xlsx";

        private EventWaitHandle _waitHandle;
        /// <summary>
        /// Total step count used for progress and for the motion and user-prompt helpers; DoTest
        /// sets it to 5.
        /// </summary>
        private int _range;
        /// <summary>
        /// Current step passed with _range to the helpers; it starts at 1 and is advanced between
        /// phases of DoTest.
        /// </summary>
        private int _position;
        /// <summary>
        /// True only when Z reported Stalled after its sensed move, or when the instrument is not
        /// one of the three listed descriptors.
        /// </summary>
        private bool _ZStall;
        /// <summary>
        /// True only when X reported Stalled after its sensed move.
        /// </summary>
        private bool _XStall;
        /// <summary>
        /// Stall-sensing settings captured before DoTest changes them, written back at the end of
        /// DoTest and in TestAbortTask.
        /// </summary>
        private bool _previousX;
        private bool _previousZ;
        /// <summary>
        /// Marks that the user has put a lid on the plate; TestAbortTask uses it to decide whether
        /// to move X and ask for the lid to be removed.
        /// </summary>
        private bool _LIDIsON;

        #region Public Methods

        public void OnImportsSatisfied()
        {
            //********************************************************
            Id = new Guid("{4ABB4A55-168E-4A83-AF57-A3936047D8BA}");
            Version = 1.6;
            Name = "Motor Stall Test";
            Description = "This test will check if the stall sensors are working properly";
            MandatorySuccess = false;
            Priority = 14;                      //Order listed on Utility Page
            Type = "MOTOR";
            // The sequence needs the user to load parts, place and remove a lid, and block the
            // door.
            NeedUser = true;

            /*******************************/
            // Instrument Applicability
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);

            Released = false;

            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            Duration = TimeSpan.FromMinutes(5);
        }

        /// <summary>
        /// Clears both stall results so a rerun does not inherit a pass from an earlier run.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
            _ZStall = false;
            _XStall = false;
        }

        /// <summary>
        /// Resolves each style name to its spreadsheet style reference through GetStyleRef;
        /// Dictionary.Add throws on a repeated name. DoReport looks up GRID_GOOD_STYLE,
        /// GRID_ERROR_STYLE and GRID_ABORT_STYLE, and a missing key makes the indexer throw.
        /// </summary>
        public override void LoadStyles()
        {
            StyleMap = new Dictionary<string, UInt32Value>();
            foreach (string s in new string[] {     "BOLD_STYLE", "ITALIC_STYLE", "UNDERLINE_STYLE", "GRID_STYLE", "GAGNAM_STYLE",
                                                    "GRID_TITLE_STYLE", "ERROR_STYLE", "LOW_KEY_ERROR_STYLE", "GRID_ERROR_STYLE", "GRID_GOOD_STYLE",
                                                    "BLUE_FILL_STYLE", "RED_FILL_STYLE", "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE", "TAN_FILL_STYLE",
                                                    "BLUE_FILL_GRID_STYLE", "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE", "TAN_FILL_GRID_STYLE",
                                                    "NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE", "RIGHT_JUSTIFY_BOLD_STYLE", "CENTER_BOLD_STYLE",
                                                    "RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE", "NUMBER_STYLE", "NERD_STYLE", "GRID_ABORT_STYLE", "REVISION_STYLE"
                                                })
            {
                StyleMap.Add(s, GetStyleRef(s));
            }
        }

        public override string GetExportTemplate()
        {
            return "MotorStallTest." + ASSAY_TEMPLATE_FILE;
        }

        public override void DoTest(object Data)
        {
            // Test starts here
            if (BeginTest(true))
            {
                // A true return from BeginTest means the test must not proceed.
                return;
            }

            _range = 5;
            _position = 1;
            _LIDIsON = false;

            // Captured before any change to sensing so that both exit paths can restore them.
            _previousX = Controller.ControllerMotor.XStallSensing;
            _previousZ = Controller.ControllerMotor.ZStallSensing;

            try
            {
                if (Controller.CartridgeDetected)
                {
                    // The test starts from a clean tray: a cartridge already present is unloaded
                    // first, and a true return ends DoTest.
                    if (UnloadCartridge(3, 4, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true))
                    {
                        return;
                    }

                }

                // Checked again after the unload so a fresh cartridge and plate are loaded for the
                // test.
                if (!Controller.CartridgeDetected)
                {
                    if (LoadCartridge(false, false, 0, _range, false, "Please place the cartridge and a supporting plate on the thermal tray. Press OK when it is done.", ClientAttentionRequest.LoadCartridge, true, true, true, "", true))
                        return;
                }

            }
            catch (Exception e)
            {
                // Only the sensing flags have been read so far, so a failure here has nothing to
                // restore before reporting Failed.
                CompleteTest(TestResult.Failed, "Exception during Test preparation");
                return;
            }

            if ((Controller.Descriptor == InstrumentDescriptor.xfe24) || (Controller.Descriptor == InstrumentDescriptor.xfe96) || (Controller.Descriptor == InstrumentDescriptor.xfe96p))
            {

                //Move X axis to the thermal tray to place the lid
                if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range, true))
                {
                    return;
                }
                _position++;

                //Tell user to place lid, okay to continue
                SetTestProgress("Put Lid", _position, _range, true);
                if (LoadPlate(_position, _range, "Put a lid on the plate. Press OK to Continue.", ClientAttentionRequest.InsertLidBeforeResume))
                {
                    return;
                }

                // Set only after LoadPlate returned false, so an abort from here on asks for lid
                // removal.
                _LIDIsON = true;

                //Move X axis to the lid position
                if (GoTo(MotorAxis.X, MotorPosition.Measure, _position, _range, true))
                {
                    return;
                }
                _position++;

                //Move Z axis down until it stalls.
                SetTestProgress("Testing Z stall", _position, _range, true);
                // Sensing must be on before the move, otherwise a stall cannot be reported; unlike
                // the other moves, this one is issued with its last argument false.
                Controller.ControllerMotor.ZStallSensing = true;
                if (GoTo(MotorAxis.Z, MotorPosition.Measure, _position, _range, false))
                {
                    return;
                }

                // The motor status read right after the move decides the Z result; any status
                // other than Stalled leaves _ZStall false.
                if (Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z) == MotorStatus.Stalled)
                {
                    _ZStall = true;
                    // On instruments with 8 wells per analyte, a Z stall also sets the monitored
                    // gripper status to true.
                    if (Controller.ControllerEO.NumWellsPerAnalyte == 8)
                    {
                        Controller.ControllerMonitoring.GripperStatus = true;
                    }
                }

                // Go back to Shuttle Top (Home Position)
                if (GoTo(MotorAxis.Z, MotorPosition.Home, _position, _range, true))
                {
                    return;
                }

            }
            else
            {
                // Set the Z stall test to pass - Z axis does not move for other instruments
                _ZStall = true;
            }

            //Ask user to block door, okay to continue
            _position++;
            // Cancel moves X home, aborts, and completes the run as Aborted; Yes and No both
            // continue.
            if (AskForUserInput(TestMessageID.BLOCK_DOOR, "Block door. Press OK to Continue.", TestAnswerType.YesNoCancel) == TestAnswer.Cancel)
            {
                GoTo(MotorAxis.X, MotorPosition.Home, _position, _range, true);
                AbortTest();
                CompleteTest(TestResult.Aborted, "Test was Aborted");
                return;
            }

            //Move X axis until it stall
            SetTestProgress("Testing X stall", _position, _range, true);
            // X sensing is switched on just before the move toward Load while the door is blocked.
            Controller.ControllerMotor.XStallSensing = true;
            if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range, false))
            {
                return;
            }

            // As with Z, only a Stalled status counts as a pass for X.
            if (Controller.ControllerMotor.GetMotorStatus(MotorAxis.X) == MotorStatus.Stalled)
            {
                _XStall = true;
            }

            //Move the X axis to Shuttle Home (HOME) position
            if (GoTo(MotorAxis.X, MotorPosition.Home, _position, _range, true))
            {
                return;
            }

            //Ask user to unlock door, okay to continue
            _position++;
            // The answer is ignored; the sequence continues whatever the user picks.
            AskForUserInput(TestMessageID.UNLOCK_DOOR, "Stop blocking door. Press OK to Continue.", TestAnswerType.YesNo);

            //move x axis to THERMAL_TRAY position
            if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range, true))
            {
                return;
            }

            //Remove Lid from Plate
            SetTestProgress("Remove Lid", _position, _range, true);
            if (EjectPlate(_position, _range, "Remove lid from the plate. Press OK to Continue.", ClientAttentionRequest.RemovePlate))
            {
                return;
            }

            // unload cartridge
            _position++;
            if (UnloadCartridge(_position, _range, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true))
            {
                return;
            }

            // Cleared once the cartridge is out, so a later abort does not ask for lid removal.
            _LIDIsON = false;

            // Restores the settings captured at the start before the result is completed.
            Controller.ControllerMotor.XStallSensing = _previousX;
            Controller.ControllerMotor.ZStallSensing = _previousZ;

            CompleteTest();

        }      //End of DoTest

        /// <summary>
        /// Sensing is restored first, so later moves in this handler use the original settings.
        /// </summary>
        public override void TestAbortTask()
        {
            base.TestAbortTask();

            //Restore stall sensing to the original value
            Controller.ControllerMotor.XStallSensing = _previousX;
            Controller.ControllerMotor.ZStallSensing = _previousZ;

            // When run from the utility page, nothing is moved here; the user is only told to
            // clear the cartridge through the Motor tab.
            if (!RunningFromUtility)
            {
                // Safety 
                if (_LIDIsON)
                {
                    // Move the X axis to the THERMAL_TRAY position
                    if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range, true))
                    {
                        return;
                    }

                    AskForUserInput(TestMessageID.ABORT_REMOVE_LID, "Remove lid from the plate. Press OK to Continue.", TestAnswerType.YesNo);

                    // move x axis to HOME position
                    if (GoTo(MotorAxis.X, MotorPosition.Home, _position, _range, true))
                    {
                        return;
                    }
                }
                // Step 0 of 1 is used because this prompt stands alone, outside the main step
                // count.
                UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true);
            }

            else
            {
                DialogService.ShowMessage("It is possible that a cartridge was left in the instrument. Please go to the Motor Tab and do the necessary actions to remove it." , "OK");
            }
        }

        public override void DoReport()
        {
            DefinedNameVal dnv;
            DefinedNameVal dnv_x;
            DefinedNameVal dnv_z;

            // FINAL_RESULT is a defined name in the template that gives the sheet and cell for the
            // overall verdict.
            dnv = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");

            //TestResult
            if (Result == TestResult.Passed)
            {
                // The row is converted to UInt32 by way of its string form, then the cell is
                // written with the style taken from StyleMap.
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

            // Aborted and not-started runs leave the stall cells unwritten, since the sensors may
            // not have been exercised.
            if ((Result == TestResult.Aborted) || (Result == TestResult.NotStarted))
            {
                return;
            }

            //Stall sensor test
            dnv_x = Xlsxwrapper.GetDefinedNameByKey("XSTALL");
            dnv_z = Xlsxwrapper.GetDefinedNameByKey("ZSTALL");
            if (_XStall)
            {
                Xlsxwrapper.SetValue(dnv_x.SheetName, dnv_x.StartColumn, UInt32.Parse(dnv_x.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(dnv_x.SheetName, dnv_x.StartColumn, UInt32.Parse(dnv_x.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }
            if (_ZStall)
            {
                Xlsxwrapper.SetValue(dnv_z.SheetName, dnv_z.StartColumn, UInt32.Parse(dnv_z.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else
            {
                Xlsxwrapper.SetValue(dnv_z.SheetName, dnv_z.StartColumn, UInt32.Parse(dnv_z.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }

        }    //End of DoReport() 

        /// <summary>
        /// Both axes must have stalled to pass; for example, _XStall true and _ZStall false gives
        /// Failed.
        /// </summary>
        public override TestResult AnalyzeTestResults()
        {
            if ((!_XStall) || (!_ZStall))
                return TestResult.Failed;
            else
                return TestResult.Passed;
        }

        /// <summary>
        /// Maps the stored Result and the two stall flags to a short user-facing message.
        /// </summary>
        public override string GetResultDescription()
        {
            if (Result == TestResult.Unknown)
            {
                return string.Empty;
            }

            if (Result == TestResult.Aborted)
            {
                return "Test aborted";
            }

            if (Result == TestResult.NotStarted)
            {
                return "Test Not Started.";
            }

            // A Failed result with both flags true matches none of the three branches below and
            // falls through to the final return.
            if (Result == TestResult.Failed)
            {
                if ((!_XStall) && (_ZStall))
                {
                    return "X Stall sensor failed";
                }
                if ((!_XStall) && (!_ZStall))
                {
                    return "X and Z Stall sensors failed";
                }
                if ((_XStall) && (!_ZStall))
                {
                    return "Z Stall sensor failed";
                }
            }

            // Reached for PASSED and for any result not handled above.
            return "Motor stall  test passed";

        }

        #endregion
    }
}
