/*
 * Runs a barcode-reading check on the instrument's X-axis tray and writes the outcome into an
 * Excel report. ResetTest clears the per-cycle lists and sizes the progress range from the cycle
 * count. DoTest then runs each cycle by moving the tray, optionally asking the user to load a
 * cartridge and then a plate, reading each barcode and snapping an image when a read comes back
 * empty. Six parallel lists, appended once per cycle, carry the barcodes, capture times and image
 * paths from DoTest to AnalyzeTestResults, GetResultDescription and DoReport. The on-tray flags
 * let TestAbortTask decide whether the tray must be brought out for the user to clear it.
 */
using System; 
using System.Collections.Generic;
using System.Windows.Forms; 
using System.IO; 
using System.Linq; 
using System.ComponentModel.Composition;

using XFE.Infrastructure.Interfaces.Services;
using Test.TestBase;
using XFE.Infrastructure;
using XFE.Infrastructure.Helpers;
using XMLDictionary = XFE.Infrastructure.SerializableDictionary<string, string>;
using DocumentFormat.OpenXml.Spreadsheet;
using Color = DocumentFormat.OpenXml.Spreadsheet.Color;
using Border = DocumentFormat.OpenXml.Spreadsheet.Border;
using DocumentFormat.OpenXml;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Client.Domain;
using Path = System.IO.Path;

namespace BarcodeTest
{
    /// <summary>
    /// Exported through MEF as an ITestInterface; its identity, settings and result lists are
    /// filled in only when OnImportsSatisfied runs, not in a constructor.
    /// </summary>
    [ExportOrderMap("ConsumableTest0")]
    [Export(typeof(ITestInterface))]
    public class BarcodeTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        #region Private Variables
        
        /// <summary>
        /// Template file name; GetExportTemplate prefixes it with "BarcodeTest." before returning
        /// it.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE    = "BarcodeTestTemplateRedux.xlsx";
        /// <summary>
        /// Per-cycle results: entry i of each list belongs to cycle i, so every branch in DoTest
        /// appends to the cartridge triple (barcode, capture time, image path) and to the plate
        /// triple, even when that item is skipped.
        /// </summary>
        private List<string> _cartridgeBarcode;
        private List<string> _plateBarcode;
        private List<string> _ImageFile;
        private List<string> _ImageFile2;
        /// <summary>
        /// _position is the progress step passed to SetTestProgress and the motion helpers; _range
        /// is the total step count, three per cycle.
        /// </summary>
        private int _position;
        private int _range;
        /// <summary>
        /// True while the test treats a plate or cartridge as sitting on the tray; TestAbortTask
        /// reads these to decide whether to ask the user to clear it.
        /// </summary>
        private bool _plateOnTray;
        private bool _cartridgeOnTray;
        private List<double> _cartridgeCaptureTime;
        private List<double> _plateCaptureTime;

        #endregion
       
        /// <summary>
        /// Called after MEF imports are satisfied; sets identity, supported instruments and
        /// metadata, and creates the result lists, which ResetTest later clears rather than
        /// replaces.
        /// </summary>
        public void OnImportsSatisfied()
        {
            this.Id = new Guid("{9EC6E630-D272-4711-ADE9-0FE66DF29002}");
            this.Version = 1.6;
            this.Name = "Barcode Test";
            this.Description = "This test will check if barcodes can be decoded. This test requires user interaction.";
            this.MandatorySuccess = false;
            this.Priority = 11;
            this.Type = "Barcode";
            this.InstrumentList.Add(InstrumentDescriptor.xfe24c);
            this.InstrumentList.Add(InstrumentDescriptor.xfe8);
            this.InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            this.InstrumentList.Add(InstrumentDescriptor.xfe8E);
            this.InstrumentList.Add(InstrumentDescriptor.xfe96);
            this.InstrumentList.Add(InstrumentDescriptor.xfe24);
            this.InstrumentList.Add(InstrumentDescriptor.xfe96p);
            this.Released = true;
            this.NeedUser = true;
            //duration = 1 min per cycle
            this.Duration = TimeSpan.FromMinutes(1);

            // The lists must exist before ResetTest or DoTest touch them, since both call methods
            // on them directly.
            _cartridgeBarcode = new List<string>();
            _plateBarcode = new List<string>();
            _cartridgeCaptureTime = new List<double>();
            _plateCaptureTime = new List<double>();
            _ImageFile2 = new List<string>();
            _ImageFile = new List<string>();

        }

        /// <summary>
        /// Resolves each style name used by DoReport to its stylesheet index through GetStyleRef; a
        /// name left out here makes the matching StyleMap lookup in DoReport throw
        /// KeyNotFoundException.
        /// </summary>
        public override void LoadStyles()
        {
            this.StyleMap = new Dictionary<string, UInt32Value>();
            string[] brushes = new string[]{ 	"BOLD_STYLE" , "ITALIC_STYLE", "UNDERLINE_STYLE" ,"GRID_STYLE", "GAGNAM_STYLE", "GRID_TITLE_STYLE",
												"ERROR_STYLE", "LOW_KEY_ERROR_STYLE" ,"GRID_ERROR_STYLE" ,"GRID_GOOD_STYLE",
 												"BLUE_FILL_STYLE", "RED_FILL_STYLE", "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE","TAN_FILL_STYLE",
 												"BLUE_FILL_GRID_STYLE", "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE","TAN_FILL_GRID_STYLE",
 												"NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE", 
 												"RIGHT_JUSTIFY_BOLD_STYLE", "CENTER_BOLD_STYLE", 
 												"RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE", "NUMBER_STYLE","NERD_STYLE", "GRID_ABORT_STYLE", "REVISION_STYLE" };
            foreach (String s in brushes)
            {   
			    StyleMap.Add(s, GetStyleRef(s));   	   
            }
        }

        /// <summary>
        /// Returns the template name with the "BarcodeTest." prefix, giving
        /// "BarcodeTest.BarcodeTestTemplateRedux.xlsx".
        /// </summary>
        public override string GetExportTemplate()
        {
            return "BarcodeTest." + ASSAY_TEMPLATE_FILE;
        }

        /// <summary>
        /// Builds the six test parameters once; the Initialized guard keeps a second call from
        /// appending duplicates. Their insertion order fixes the indexes used elsewhere: 0
        /// DoCartridge, 1 DoPlate, 2 NeedUser, 3 NumberOfCycles, 4 BarcodePosition, 5
        /// MoveBetweenRead.
        /// </summary>
        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {           
            if (!Initialized)
            {
                base.InitializeTest(Controller, FromUtility);

                // Shared true/false list handed to each boolean parameter.
                List<object> list = new List<object>();
                list.Add(true);
                list.Add(false);

                bool doCartridge  = true;
                bool doPlate      = true;
                bool needUser     = true;
                int numberOfCycles = 1;
                

                // ci is the X-axis barcode position currently stored for this instrument and cf
                // the load position; ci becomes the starting BarcodePosition value, and cf is
                // passed alongside 0 when that parameter is built.
                long ci = Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode);
                long cf = Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Load);
                long barcodePosition = ci;

                bool moveBetweenRead = true;              

                TestParameter p1 = new TestParameter("DoCartridge", doCartridge, true, list);
                TestParameter p2 = new TestParameter("DoPlate", doPlate, true, list);
                TestParameter p3 = new TestParameter("NeedUser", needUser, true, list);
                // The cycle count parameter also receives 1 and 1500; ResetTest multiplies its
                // value by three for the progress range and uses it as the duration in minutes.
                TestParameter p4 = new TestParameter("NumberOfCycles", numberOfCycles, 1, 1, 1500);
                TestParameter p5 = new TestParameter("BarcodePosition", barcodePosition, ci, 0L, cf, "");
                TestParameter p6 = new TestParameter("MoveBetweenRead", moveBetweenRead, true, list);

                TestParameters.Add(p1);
                TestParameters.Add(p2);
                TestParameters.Add(p3);
                TestParameters.Add(p4);
                TestParameters.Add(p5);
                TestParameters.Add(p6);
            }
        }

        /// <summary>
        /// Extends the base abort handling by returning anything left on the tray to the user.
        /// Outside the utility it moves the tray to Load, waits for the user to remove the item,
        /// then homes the axis, stopping early if the move to Load reports failure. From the
        /// utility it only shows a message pointing to the Motor tab.
        /// </summary>
        public override void TestAbortTask()
        {
            base.TestAbortTask();

            if (!RunningFromUtility)
            {
                if (_cartridgeOnTray || _plateOnTray)
                {
                    // GoTo returning true means the move failed, as in DoTest; the extra true
                    // argument is passed only on this abort path.
                    if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range, true))
                    {
                        //failed
                        return;
                    }
                    Controller.WaitForUserAction("Please remove what is on the tray.", false, XFE.Infrastructure.Events.ClientAttentionRequest.RemovePlate);
                    GoTo(MotorAxis.X, MotorPosition.Home, _position, _range, true);          
                }
            }
            else
            {
                DialogService.ShowMessage("It is possible that a cartridge or a plate was left in the instrument. Please go to the Motor Tab and do the necessary actions to remove them.", "OK");
            }
        }

        /// <summary>
        /// Runs NumberOfCycles cycles of cartridge read, plate read and unload. The stored X
        /// barcode position is overwritten with the BarcodePosition parameter for the run and
        /// written back on every exit after that point: a failed move, a load or eject that returns
        /// true, a caught exception, or the end of the loop.
        /// </summary>
        public override void DoTest(object Data)
        {
            // BeginTest returning true ends the run here, before any motor setting is changed.
            if (BeginTest(true))
                return;
            // The test needs an empty tray at start, so a detected cartridge fails it immediately.
            if (Controller.CartridgeDetected)
            {
                CompleteTest(XFE.Infrastructure.Diagnostics.TestResult.Failed, "A cartridge is loaded.");
                return;
            }

            //save current barcode position
            long ii = Controller.ControllerMotor.GetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode);

            //set new barcode position
            Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, (long)TestParameters[4].Value);
            // ii holds the barcode position saved above; each return from here on writes it back
            // so the instrument keeps its configured value after the test.
            try {
            //start the test
                    for (int index = 0; index < (int)TestParameters[3].Value; index++)
                    {
                        // Each cycle moves _position three steps: cartridge, plate and unload.
                        // With two cycles ResetTest sets _range to 6 and the steps run 2 through
                        // 7.
                        _position++;
                        //do the cartridge first
                        if ((bool)TestParameters[0].Value)
                        {
                            SetTestProgress("Loading cartridge", _position, _range);
                            // With NeedUser the tray goes to Load and the user is asked to place a
                            // cartridge; LoadPlate returning true ends the run with the position
                            // restored.
                            if ((bool)TestParameters[2].Value)
                            {
                                if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range))
                                {
                                    //Reset motor positon
                                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                    //failed
                                    return;
                                }
                                
                                if (LoadPlate(_position, _range, "Please put a cartridge with a valid barcode on the tray. Press OK to Continue.", XFE.Infrastructure.Events.ClientAttentionRequest.LoadCartridge))
                                {
                                    //Reset motor positon
                                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                    //Abort
                                    return;
                                }
                            }
                            else
                            {
                                // Without user interaction the tray only travels to Load first
                                // when MoveBetweenRead is set; otherwise it goes straight to the
                                // barcode position.
                                if ((bool)TestParameters[5].Value)
                                {
                                    if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range))
                                    {
                                        //Reset motor positon
                                        Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                        //failed
                                        return;
                                    }
                                }
                            }
                            //go to the fake barcode worstation
                            if (GoTo(MotorAxis.X, MotorPosition.Barcode, _position, _range))
                            {
                                //Reset barcode positon
                                Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                //failed
                                return;
                            }
                            // Set once the tray has reached the barcode position, so an abort from
                            // here on asks for the tray to be cleared.
                            _cartridgeOnTray = true;

                            // After the read, the decoded text and capture time are taken from the
                            // controller's properties; an empty string counts as a failed decode.
                            Controller.ControllerBarcode.ReadCartridgeBarcode(false, false);
							_cartridgeBarcode.Add(Controller.ControllerBarcode.CurrentCartridgeBarcode);
                            _cartridgeCaptureTime.Add(Controller.ControllerBarcode.CaptureTime);
							// Only failed decodes get an image: a new path is built and the
							// snapshot is saved there, while successful reads append an empty path
							// so the image list stays aligned with the barcode list.
							if (_cartridgeBarcode.Last().Length == 0) 
							{
                                _ImageFile.Add(CreateImageFileName(true));
								Controller.ControllerBarcode.SnapBarcodeImage(_ImageFile.Last());
							}
							else
							{
								_ImageFile.Add("");
							}

                        }
                        else
                        {
                            // Skipped cartridge cycles still append placeholders; "Not Tested" is
                            // not empty, so AnalyzeTestResults does not treat it as a failure.
                            _cartridgeBarcode.Add("Not Tested");
                            _cartridgeCaptureTime.Add(0);
                            _ImageFile.Add("");
                        }

                        
                        //now do the plate
                        _position++;
                        if ((bool)TestParameters[1].Value)
                        {
                            // With NeedUser the tray returns to Load and the user swaps the
                            // cartridge for a plate; without it the tray goes straight to the
                            // barcode position for the plate read.
                            if ((bool)TestParameters[2].Value)
                            {
                                if (GoTo(MotorAxis.X, MotorPosition.Load, _position, _range))
                                {
                                    //Reset motor positon
                                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                    //failed
                                    return;
                                }
                                SetTestProgress("Loading plate", _position, _range);
                                if (LoadPlate(_position, _range, "Please remove the cartridge and put a plate with a valid barcode on the tray. Press OK to Continue.", XFE.Infrastructure.Events.ClientAttentionRequest.LoadPlate))
                                {
                                    //Reset motor positon
                                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                    //abort
                                    return;
                                }
                            }
                            
                            // The flags switch here regardless of NeedUser, marking the plate as
                            // the item on the tray.
                            _cartridgeOnTray = false;

                            _plateOnTray = true;

                            
                            if (GoTo(MotorAxis.X, MotorPosition.Barcode, _position, _range))
                            {
                                //Reset barcode positon
                                Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                //failed
                                return;
                            }

                            // Same pattern as the cartridge read: an empty result leads to a
                            // snapshot saved under a plate image path, otherwise an empty path is
                            // stored.
                            Controller.ControllerBarcode.ReadPlateBarcode(false);
							_plateBarcode.Add(Controller.ControllerBarcode.CurrentPlateBarcode);
                            _plateCaptureTime.Add(Controller.ControllerBarcode.CaptureTime);
                            if (_plateBarcode.Last().Length == 0) 
							{
                                _ImageFile2.Add(CreateImageFileName(false));
								Controller.ControllerBarcode.SnapBarcodeImage(_ImageFile2.Last());
							}
							else
							{
								_ImageFile2.Add("");
							}

                        }
                        else
                        {
                            // Placeholders keep the plate lists the same length as the cartridge
                            // lists for DoReport.
                            _plateBarcode.Add("Not Tested");
                            _plateCaptureTime.Add(0);
                            _ImageFile2.Add("");
                        }

                        // Third progress step of the cycle, for unloading.
                        _position++;

                        //unload 
                        if ((bool)TestParameters[0].Value || (bool)TestParameters[1].Value)
                        {
                            // Unloading only happens when something was tested; with NeedUser the
                            // user is asked to take the item off, and EjectPlate returning true
                            // ends the run.
                            if ((bool)TestParameters[2].Value)
                            {
                                //remove
                                SetTestProgress("Unloading plate", _position, _range);
                                if (EjectPlate(_position, _range, "Please remove what is on the tray.", XFE.Infrastructure.Events.ClientAttentionRequest.RemovePlate))
                                {
                                    //Reset motor positon
                                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                    //abort
                                    return;
                                }
                            }
                            // The plate flag is cleared even without NeedUser, so a later abort
                            // does not prompt for a tray the test treats as empty.
                            _plateOnTray = false;
                            
                            // With MoveBetweenRead the tray goes home after each cycle.
                            if ((bool)TestParameters[5].Value)
                            {
                                if (GoTo(MotorAxis.X, MotorPosition.Home, _position, _range))
                                {
                                //Reset motor positon
                                Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                                //failed
                                return;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception fails the test with its message and restores the barcode
                    // position before returning.
                    CompleteTest(XFE.Infrastructure.Diagnostics.TestResult.Failed, "Exception during Test " + ex.Message);

                    //Reset motor positon
                    Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
                    return;
                }
            //Reset barcode positon
            Controller.ControllerMotor.SetMotorPositionValue(MotorAxis.X, MotorPosition.Barcode, ii);
            // After the barcode position is restored, the controller's recorded X position is set
            // to Home by assignment, not by a move.
            Controller.ControllerMotor.XMotorPosition = MotorPosition.Home;

            // Finishes the run without passing a result, unlike the failure paths that pass Failed
            // and a message.
            CompleteTest();
		}

        /// <summary>
        /// Clears results from any previous run and resets progress to step 1 of 3. When parameters
        /// exist, the range becomes three steps per cycle and the expected duration one minute per
        /// cycle, so 5 cycles give _range 15 and a 5-minute duration.
        /// </summary>
        public override void ResetTest()
        {
            base.ResetTest();
            _ImageFile.Clear();
			_ImageFile2.Clear();
            _cartridgeBarcode.Clear();
            _plateBarcode.Clear();
            _cartridgeCaptureTime.Clear();
            _plateCaptureTime.Clear();
            _position = 1;
            _range = 3;
            _plateOnTray = false;
            _cartridgeOnTray = false;

            if (TestParameters.Count > 0)
            {
                _range = (int)TestParameters[3].Value * 3;
                Duration = TimeSpan.FromMinutes((int)TestParameters[3].Value);
            }
        }

        /// <summary>
        /// Fills the report workbook: the FINAL_RESULT cell gets a word and style for the outcome,
        /// then, if the test started, the six parameters go to barcodeP1 to barcodeP6 and one row
        /// per cycle is written downward from the cyclePos named range.
        /// </summary>
        public override void DoReport()
        {
            //write the test result
            DefinedNameVal definedName = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            if (Result == XFE.Infrastructure.Diagnostics.TestResult.Passed)
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, uint.Parse(definedName.StartRow.ToString()), "PASSED",
                        StyleMap["GRID_GOOD_STYLE"]);
            else if (Result == XFE.Infrastructure.Diagnostics.TestResult.Failed)
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, uint.Parse(definedName.StartRow.ToString()), "FAILED",
                        StyleMap["GRID_ERROR_STYLE"]);
            else if (Result == XFE.Infrastructure.Diagnostics.TestResult.Aborted)
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, uint.Parse(definedName.StartRow.ToString()), "ABORTED",
                        StyleMap["GRID_ABORT_STYLE"]);
            else if (Result == XFE.Infrastructure.Diagnostics.TestResult.NotStarted)
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, uint.Parse(definedName.StartRow.ToString()), "NOT STARTED",
                        StyleMap["GRID_ABORT_STYLE"]);

            //Save the parameters in the report
            if (Result != TestResult.NotStarted)
            {
                Xlsxwrapper.SetValueForNamedRange("barcodeP1", TestParameters[0].Value.ToString(), null);
                Xlsxwrapper.SetValueForNamedRange("barcodeP2", TestParameters[1].Value.ToString(), null);
                Xlsxwrapper.SetValueForNamedRange("barcodeP3", TestParameters[2].Value.ToString(), null);
                // Booleans are written as text through ToString, while the cycle count and
                // position are passed as their raw values.
                Xlsxwrapper.SetValueForNamedRange("barcodeP4", TestParameters[3].Value, null);
                Xlsxwrapper.SetValueForNamedRange("barcodeP5", TestParameters[4].Value, null);
                Xlsxwrapper.SetValueForNamedRange("barcodeP6", TestParameters[5].Value.ToString(), null);

                DefinedNameVal definedName2 = Xlsxwrapper.GetDefinedNameByKey("cyclePos");
                int count = _cartridgeBarcode.Count;
                // An aborted run can stop between the cartridge and plate reads, leaving the
                // cartridge lists one entry longer than the plate lists, so the final row is left
                // out.
                if (Result == TestResult.Aborted)
                    count--;
                if (count > 0)
                {
                    string sheetName = definedName2.SheetName;
                    uint row = uint.Parse(definedName2.StartRow);
                    for (int ii = 0; ii < count; ii++)
                    {
                        // Columns 1 to 7 hold cycle number, cartridge capture time, cartridge
                        // barcode, cartridge image path, plate capture time, plate barcode and
                        // plate image path; with cyclePos starting at row 10, cycle 1 goes to row
                        // 10 and cycle 2 to row 11.
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), row, ii + 1, StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), row, _cartridgeBarcode[ii], StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), row, _cartridgeCaptureTime[ii], StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(4), row, _ImageFile[ii], StyleMap["CENTER_GRID_STYLE"]);

                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(6), row, _plateBarcode[ii], StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(5), row, _plateCaptureTime[ii], StyleMap["CENTER_GRID_STYLE"]);
                        Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(7), row, _ImageFile2[ii], StyleMap["CENTER_GRID_STYLE"]);
                        row++;
                    }
                }
            }
		}

        /// <summary>
        /// Gives fixed text for Passed, for the raw value -1 and for Aborted. Any other result
        /// scans both barcode lists for empty reads and names which kind failed; if none were empty
        /// the description is an empty string.
        /// </summary>
        public override string GetResultDescription()
        {

            if (Result == XFE.Infrastructure.Diagnostics.TestResult.Passed) 
            {
                return "No failure detected.";
            }
            else if((int)Result == -1)
            {
                return "Result unknown";
            }
            else if(Result == XFE.Infrastructure.Diagnostics.TestResult.Aborted)
            {
                return "Test aborted";
            }

            //only reason for failure is failed to detect
            string desc = string.Empty;
            Boolean c = false;
            Boolean p = false;
            for (int ii = 0; ii < _cartridgeBarcode.Count; ii++)
            {
                if (_cartridgeBarcode[ii].Length == 0)
                {
                    c = true;
                }
            }
            for (int ii = 0; ii < _plateBarcode.Count; ii++)
            {
                if (_plateBarcode[ii].Length == 0)
                {
                    p = true;
                }
            }
            // Both flags must be set for the combined message; otherwise the single-kind messages
            // are tried in turn.
            if (c & p) desc = "Some plate and cartridge barcodes were not decoded.";
            else if (c) desc = "Some cartridge barcodes were not decoded.";
            else if (p) desc = "Some plate barcodes were not decoded.";
            return desc;
        }

        /// <summary>
        /// Fails when any recorded cartridge or plate barcode is empty; "Not Tested" placeholders,
        /// and a run with no recorded cycles, count as passed.
        /// </summary>
        public override TestResult AnalyzeTestResults()
        {
            Boolean c = false;
            Boolean p = false;
            for (int ii = 0; ii < _cartridgeBarcode.Count; ii++)
            {
                if (_cartridgeBarcode[ii].Length == 0)
                {
                    c = true;
                }
            }
            for (int ii = 0; ii < _plateBarcode.Count; ii++)
            {
                if (_plateBarcode[ii].Length == 0)
                {
                    p = true;
                }
            }

            if (c | p) return TestResult.Failed;
            return TestResult.Passed;
        }

        /// <summary>
        /// Builds a full path for a barcode snapshot from the instrument serial number, the item
        /// kind and the current local short date and time. Spaces, slashes and colons are replaced
        /// with underscores so the culture-formatted date and time can sit in a file name; a short
        /// time of "4:07 PM" becomes "4_07_PM".
        /// </summary>
        private String CreateImageFileName(Boolean IsCartridge = false)
		{
			DateTime currentdt = DateTime.Now;
			string barcodeImageSaveFileName = Controller.InstrumentSerialNumber + "_";
			if (IsCartridge)
			{
				barcodeImageSaveFileName += "CartridgeBarcodeImage_" + currentdt.ToShortDateString() + "_" + currentdt.ToShortTimeString() + ".jpg";
			}
			else
			{
				barcodeImageSaveFileName += "PlateBarcodeImage_" + currentdt.ToShortDateString() + "_" + currentdt.ToShortTimeString() + ".jpg";
			}
			barcodeImageSaveFileName = barcodeImageSaveFileName.Replace(' ', '_');
			barcodeImageSaveFileName = barcodeImageSaveFileName.Replace('/', '_');
			barcodeImageSaveFileName = barcodeImageSaveFileName.Replace(':', '_');

			// The folder is two levels above the common application-data path, followed by
			// _sh\Tests; it is created on first use if it does not exist.
			DirectoryInfo appInfo = new DirectoryInfo(Application.CommonAppDataPath);
			string SaveDirectory = appInfo.Parent.Parent.FullName + "\\_sh\\Tests\\";
			if (!Directory.Exists(SaveDirectory))
			{
				Directory.CreateDirectory(SaveDirectory);
			}
			string SaveFilename = Path.Combine(SaveDirectory, barcodeImageSaveFileName);

			return SaveFilename;
		}
    }
}
