/*
 * Runs an operator-guided check in which the instrument is calibrated with a first cartridge, the
 * operator swaps in an unspotted cartridge, and emission readings are captured and judged against
 * limits derived from test parameters. DoTest drives the sequence: reset, load or confirm a
 * cartridge, motor moves, calibration, cartridge swap, measurement, unload and completion, while
 * background calibration and rate events advance _position against _range for progress display.
 * AnalyzeTestResults turns the first plate tick and the calibration LED values into two
 * LightLeakData sets per analyte in _TestData and derives pass or fail from their DataPass flags.
 * DoReport reads _TestData into a spreadsheet template through named ranges, then WriteLevelData
 * appends raw per-well rows. InitializeTest must run before DoTest because it creates the assay,
 * the event subscriptions and the three TestParameters that other methods read by position;
 * Dispose removes those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain.Assay;
using System.Threading;
using XFE.Infrastructure.Events;
using System.ComponentModel.Composition.Hosting;
using XFE.Client.Domain;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure;
using XFE.Client.Domain.Assay.Data;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Events;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

using Test.TestBase;

namespace LightLeakTest
{
    /// <summary>
    /// Exported through MEF under ITestInterface, so it is found by contract;
    /// IPartImportsSatisfiedNotification makes the composition container call OnImportsSatisfied
    /// once imports are set, which is where this test's metadata and _TestData are created.
    /// </summary>
    [Export(typeof(ITestInterface))]
    public class LightLeakTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        #region Fields

        /// <summary>
        /// Progress numerator, reset to 0 in ResetTest and incremented by OnCalibrationData and
        /// OnNewRate; it is passed with _range to every progress, motor and cartridge helper.
        /// </summary>
        private int _position;
        /// <summary>
        /// Progress denominator computed in ResetTest from analyte count, channels, wells and, once
        /// parameters exist, the NumPoints parameter.
        /// </summary>
        private int _range;
        /// <summary>
        /// Manual-reset event, created unsignaled in InitializeTest.
        /// </summary>
        private EventWaitHandle _waitHandle;

        /// <summary>
        /// Assay created from the instrument type in InitializeTest, handed to
        /// Controller.CurrentAssay in DoTest and cleared in ResetTest; AnalyzeTestResults and
        /// WriteLevelData read its AssayDataSet.
        /// </summary>
        private XfeAssay myCurrentAssay;

        /// <summary>
        /// Default high-limit multiplier copied into TestParameters[0]; later code reads the
        /// parameter, not this field.
        /// </summary>
        private double _HighLimit;
        /// <summary>
        /// Default low-limit multiplier copied into TestParameters[1]; later code reads the
        /// parameter, not this field.
        /// </summary>
        private double _LowLimit;

        /// <summary>
        /// Per analyte, a two-item list: "Emissions" first, then "Calibration LED"; filled in
        /// AnalyzeTestResults and cleared in ResetTest.
        /// </summary>
        private Dictionary<string, List<LightLeakData>> _TestData;

        /// <summary>
        /// Default point count copied into TestParameters[2], which DoTest passes to DoMeasure.
        /// </summary>
        private int _NumPoints;

        // 1 = before calibration, 2 = after calibration (for identification of the cartridge)
        private int _step;

        #endregion Fields

        /// <summary>
        /// Cleanup the object when it will be destroyed
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Removes the two background handlers added in InitializeTest so published calibration
            // and rate events stop reaching this instance; EventAggregator must still be usable
            // after base.Dispose.
            EventAggregator.GetEvent<CalibrationEvent_BG>().Unsubscribe(OnCalibrationData);
            EventAggregator.GetEvent<NewRateRangeEvent_BG>().Unsubscribe(OnNewRate);
        }

        #region TestBase Overrides

        /// <summary>
        /// Sets the identity, scheduling and instrument metadata; NeedUser is true because DoTest
        /// stops several times for the operator to insert or remove cartridges.
        /// </summary>
        public void OnImportsSatisfied()
        {
            Id = new Guid("{CCD28EA5-421C-4493-969F-201B622DF547}");
            Version = 1.6;
            Name = "EO Light Leak Test";
            Description = "This test checks for light leaks. This test requires user interaction.";
            MandatorySuccess = false;
            Priority = 16;
            Type = "EO";
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            NeedUser = true;
            MinimumConnectionTime = TimeSpan.FromMinutes(5);
            Released = false;

            // Created here at composition time so it already exists when ResetTest clears it.
            _TestData = new Dictionary<string, List<LightLeakData>>();
        }

        /// <summary>
        /// Every key used with StyleMap in DoReport and WriteLevelData must be in this list, or the
        /// lookup there throws KeyNotFoundException; repeating a name here makes Dictionary.Add
        /// throw.
        /// </summary>
        public override void LoadStyles()
        {
            // Create Style Reference Dictionary
            #region Create Style Reference Dictionary

            StyleMap = new Dictionary<string, UInt32Value>();

            foreach (string styleName in new[]
            {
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
                "REVISION_STYLE",
                "GRID_CENTER_TITLE",
                "DOUBLE_NUMBER",
                "GRID_ERROR_STYLE_PRCT",
                "GRID_GOOD_STYLE_PRCT"
            })
            {
                // GetStyleRef resolves each name to a style index, and the index is stored under
                // that same name.
                StyleMap.Add(styleName, GetStyleRef(styleName));
            }

            #endregion Create Style Reference Dictionary
        }

        public override string GetExportTemplate()
        {
            // With the constant below this returns
            // "LightLeakTest.LightLeakTestTemplateRedux.xlsx".
            return "LightLeakTest." + ASSAY_TEMPLATE_FILE;
        }

        public override void ResetTest()
        {
            // Base state is reset first; the fields below are then set back for a fresh run.
            base.ResetTest();

            _position = 0;

            // Before InitializeTest has added parameters the list is empty, so the point-count
            // term is left out; for example, 2 analytes, 24 channels, 24 wells and 5 points give 2
            // * (24 + 24 + 5) = 106 progress steps.
            if (TestParameters.Count == 0)
            {
                _range = Controller.ControllerEO.GetAvailableAnalytes().Count * (Controller.ControllerEO.NumChannelsPerAnalyte + Controller.ControllerCommunication.NumberOfWells);
            }
            else
            {
                // TestParameters[2] holds a boxed int, so this cast requires the NumPoints
                // parameter to stay an int.
                _range = Controller.ControllerEO.GetAvailableAnalytes().Count * (Controller.ControllerEO.NumChannelsPerAnalyte + Controller.ControllerCommunication.NumberOfWells + (int)TestParameters[2].Value);
            }

            if (myCurrentAssay != null)
            {
                // Data from an earlier run is cleared from the reused assay before the next run
                // fills it.
                AssayHelper.ClearAssay(myCurrentAssay);
            }

            _cartridgeBarcode = string.Empty;
            _TestData.Clear();
        }

        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            // Setup runs only while Initialized is false, so calling this again keeps the existing
            // subscriptions and parameter values.
            if (!Initialized)
            {
                _HighLimit = 1.5;
                _LowLimit = 0.66;

                _NumPoints = 5;
                // The limits and point count are set before the base call so they are in place as
                // defaults for the parameters built below.
                base.InitializeTest(Controller, FromUtility);

                _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

                myCurrentAssay = Controller.InstrumentType.CreateAssay() as XfeAssay;
                // Both handlers run on a background thread, separate from the thread running
                // DoTest, and update _position while the test is running.
                EventAggregator.GetEvent<CalibrationEvent_BG>().Subscribe(OnCalibrationData, ThreadOption.BackgroundThread);
                EventAggregator.GetEvent<NewRateRangeEvent_BG>().Subscribe(OnNewRate, ThreadOption.BackgroundThread);

                // Order matters: index 0 is the high multiplier, 1 the low multiplier and 2 the
                // point count, and DoReport, AnalyzeTestResults, ResetTest and DoTest read them by
                // index with casts to double, double and int.
                TestParameters.Clear();
                TestParameter parameter1 = new TestParameter("HighLimitMultiplicator", _HighLimit, 1.5, 1.0, 3.0, "", false);
                TestParameter parameter2 = new TestParameter("LowLimitMultiplicator", _LowLimit, 0.66, 0.1, 2.0, "", false);
                TestParameter parameter3 = new TestParameter("NumPoints", _NumPoints, 5, 1, 15, "", false);
                TestParameters.Add(parameter1);
                TestParameters.Add(parameter2);
                TestParameters.Add(parameter3);

                Duration = TimeSpan.FromMinutes(10);
            }
        }

        public override void DoReport()
        {
            // Each branch writes its text at the FINAL_RESULT cell; a result outside these four
            // leaves the cell as it is in the template.
            DefinedNameVal Cell;

            // test status
            Cell = this.Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            if (Result == TestResult.Passed)
            {
                this.Xlsxwrapper.SetValue(Cell.SheetName, Cell.StartColumn, UInt32.Parse(Cell.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else if (Result == TestResult.Failed)
            {
                this.Xlsxwrapper.SetValue(Cell.SheetName, Cell.StartColumn, UInt32.Parse(Cell.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }
            else if (Result == TestResult.Aborted)
            {
                this.Xlsxwrapper.SetValue(Cell.SheetName, Cell.StartColumn, UInt32.Parse(Cell.StartRow.ToString()), "ABORTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            else if (Result == TestResult.NotStarted)
            {
                this.Xlsxwrapper.SetValue(Cell.SheetName, Cell.StartColumn, UInt32.Parse(Cell.StartRow.ToString()), "NOT STARTED", StyleMap["GRID_ABORT_STYLE"]);
            }

            // Parameters are written for every result, including Aborted and NotStarted.
            this.Xlsxwrapper.SetValueForNamedRange("PARAM1", (double)TestParameters[0].Value);
            this.Xlsxwrapper.SetValueForNamedRange("PARAM2", (double)TestParameters[1].Value);
            this.Xlsxwrapper.SetValueForNamedRange("PARAM3", (int)TestParameters[2].Value);

            //When test is aborted then the result could not be found in plateTickDataSets
            if (Result == TestResult.Aborted || Result == TestResult.NotStarted)
            {
                return;
            }

            // The barcode was captured in DoTest after calibration, so serial and lot describe the
            // first cartridge.
            this.Xlsxwrapper.SetValueForNamedRange("CARTRIDGE_BARCODE", _cartridgeBarcode);
            this.Xlsxwrapper.SetValueForNamedRange("CSERIAL", Controller.ControllerBarcode.GetCartridgeSerial(_cartridgeBarcode));
            this.Xlsxwrapper.SetValueForNamedRange("CLOT", Controller.ControllerBarcode.GetCartridgeLot(_cartridgeBarcode));

            // OUTPUTPLACE anchors a block written downward, with orowIndex advanced row by row;
            // labels go in the named column and values in fixed columns counted from 2.
            DefinedNameVal OutputCell = this.Xlsxwrapper.GetDefinedNameByKey("OUTPUTPLACE");

            string osheetName = OutputCell.SheetName;
            uint orowIndex = uint.Parse(OutputCell.StartRow);
            int cColIndex;

            // An analysis that found no plate tick has no data for any analyte.
            foreach (string analyte in Controller.ControllerEO.GetAvailableAnalytes().Where(_TestData.ContainsKey))
            {
                this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "Analyte:", StyleMap["BOLD_STYLE"]);
                this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(2), orowIndex, analyte, StyleMap["CENTER_GRID_STYLE"]);
                orowIndex += 2;
                // Each data set is laid out as name row, limits row, a grid with a header row and
                // one row per channel row, a statistics block, then a percent-difference grid,
                // separated by blank rows.
                foreach (var tmpData in _TestData[analyte])
                {
                    this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, tmpData.Name, StyleMap["BOLD_STYLE"]);
                    orowIndex += 2;
                    this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "Average:", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                    this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(2), orowIndex, tmpData.Average, StyleMap["CENTER_GRID_STYLE"]);
                    this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(3), orowIndex, "High Limit:", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                    this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(4), orowIndex, tmpData.HighLimit, StyleMap["CENTER_GRID_STYLE"]);
                    this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(5), orowIndex, "Low Limit:", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                    this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(6), orowIndex, tmpData.LowLimit, StyleMap["CENTER_GRID_STYLE"]);
                    orowIndex += 2;
                    cColIndex = 2;
                    // Header numbers run 1 to NumColumnsPerAnalyte in columns 2 onward.
                    for (int p = 0; p < Controller.ControllerEO.NumColumnsPerAnalyte; p++)
                    {
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, p + 1, StyleMap["GRID_CENTER_TITLE"]);
                        cColIndex++;
                    }

                    // For horizontal channels the statistics are per grid row and go as four extra
                    // columns; for vertical channels they are per grid column and go as four extra
                    // rows after the grid.
                    if (!tmpData.VerticalChannel)
                    {
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, "AVG", StyleMap["GRID_CENTER_TITLE"]);
                        cColIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, "SD", StyleMap["GRID_CENTER_TITLE"]);
                        cColIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, "% CV", StyleMap["GRID_CENTER_TITLE"]);
                        cColIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, "% Diff", StyleMap["GRID_CENTER_TITLE"]);
                    }
                    orowIndex++;
                    // 65 is 'A', so grid row r is labelled 'A' + r; for example r = 2 gives "C".
                    int aChar = 65;
                    for (int r = 0; r < Controller.ControllerEO.NumRowsPerAnalyte; r++)
                    {
                        string aRow = ((char)(aChar + r)).ToString();
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, aRow, StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        cColIndex = 2;
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            // Row-major index matching the order AnalyzeTestResults filled Data;
                            // with 4 columns, r = 1 and c = 2 give 6.
                            int index = r * Controller.ControllerEO.NumColumnsPerAnalyte + c;

                            // Values whose DataPass flag is false get the error style; others get
                            // the good style.
                            if (tmpData.DataPass[index] == false)
                            {
                                this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.Data[index], StyleMap["GRID_ERROR_STYLE"]);
                            }
                            else
                            {
                                this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.Data[index], StyleMap["GRID_GOOD_STYLE"]);
                            }
                            cColIndex++;
                        }
                        if (!tmpData.VerticalChannel)
                        {
                            // Statistics arrays are indexed by row here because the channel is
                            // horizontal.
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.ChAverage[r], StyleMap["DOUBLE_NUMBER"]);
                            cColIndex++;
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.ChSD[r], StyleMap["DOUBLE_NUMBER"]);
                            cColIndex++;
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.ChCV[r], StyleMap["DOUBLE_NUMBER"]);
                            cColIndex++;
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, tmpData.ChDiff[r], StyleMap["DOUBLE_NUMBER"]);
                        }
                        orowIndex++;
                    }

                    // Vertical channels: one row each for AVG, SD, % CV and % Diff, with ChAverage
                    // and the others indexed by column.
                    if (tmpData.VerticalChannel)
                    {
                        cColIndex = 2;
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "AVG", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex + c), orowIndex, tmpData.ChAverage[c], StyleMap["DOUBLE_NUMBER"]);
                        }
                        orowIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "SD", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex + c), orowIndex, tmpData.ChSD[c], StyleMap["DOUBLE_NUMBER"]);
                        }
                        orowIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "% CV", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex + c), orowIndex, tmpData.ChCV[c], StyleMap["DOUBLE_NUMBER"]);
                        }
                        orowIndex++;
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "% Diff", StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex + c), orowIndex, tmpData.ChDiff[c], StyleMap["DOUBLE_NUMBER"]);
                        }
                        orowIndex++;
                    }

                    //Percentile Differences
                    orowIndex += 2;
                    // The second grid repeats the layout with each value shown as its percent
                    // difference from the data set average.
                    this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, "% Diff", StyleMap["BOLD_STYLE"]);
                    orowIndex += 2;
                    cColIndex = 2;
                    for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                    {
                        this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, c + 1, StyleMap["GRID_CENTER_TITLE"]);
                        cColIndex++;
                    }
                    orowIndex++;
                    int rIndex = 0;
                    for (int r = 0; r < Controller.ControllerEO.NumRowsPerAnalyte; r++)
                    {
                        string aRow = ((char)(aChar + r)).ToString();
                        this.Xlsxwrapper.SetValue(osheetName, OutputCell.StartColumn, orowIndex, aRow, StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
                        cColIndex = 2;
                        for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                        {
                            rIndex = r * Controller.ControllerEO.NumColumnsPerAnalyte + c;
                            // For a value of 110 and an average of 100 this gives (110 - 100) /
                            // 100 * 100 = 10; an average of 0 gives Infinity or NaN in double
                            // arithmetic rather than an exception.
                            double cValue = (tmpData.Data[rIndex] - tmpData.Average) / tmpData.Average * 100;
                            // Cells keep the same pass or fail colouring as the raw grid, using
                            // the percentage styles.
                            if (tmpData.DataPass[rIndex] == false)
                            {
                                this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, cValue, StyleMap["GRID_ERROR_STYLE_PRCT"]);
                            }
                            else
                            {
                                this.Xlsxwrapper.SetValue(osheetName, OpenXMLUtil.ColumnNumberToLabel(cColIndex), orowIndex, cValue, StyleMap["GRID_GOOD_STYLE_PRCT"]);
                            }
                            cColIndex++;
                        }
                        orowIndex++;
                    }
                    orowIndex += 2;
                }
                // Two more blank rows separate one analyte's block from the next.
                orowIndex += 2;
            }

            // Raw per-well, per-tick readings go to their own named area after the summary block.
            WriteLevelData();
        }

        public override void TestAbortTask()
        {
            // Base abort handling runs first; a cartridge is then unloaded only outside utility
            // mode.
            base.TestAbortTask();

            if (!RunningFromUtility)
            {
                // In step 1 the calibration cartridge and plate are in the tray and progress stays
                // at _position; afterwards the unspotted cartridge is removed with progress shown
                // as complete.
                if (_step == 1)
                {
                    UnloadCartridge(_position, _range, "Please remove the cartridge and the calibrant plate from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge);
                }
                else
                {
                    UnloadCartridge(_range, _range, "Please remove the unspotted cartridge and the supporting plate from the tray.", true, true, ClientAttentionRequest.RemoveCartridge);
                }
            }
            else
            {
                // In utility mode no unload is attempted; the operator is sent to the Motor Tab
                // instead.
                DialogService.ShowMessage("It is possible that a cartridge was left in the instrument. Please go to the Motor Tab and do the necessary actions to remove it.", "OK");
            }
        }

        public override void DoTest(object Data)
        {
            // Counters, range, barcode, assay data and _TestData are reset before every run.
            ResetTest();

            // Throughout this method a helper returning true means stop now, and DoTest returns
            // without going further.
            if (BeginTest())
            {
                return;
            }

            // Points the controller at this test's assay, whose AssayDataSet AnalyzeTestResults
            // and WriteLevelData read later.
            Controller.CurrentAssay = myCurrentAssay;

            // Marks the calibration phase so TestAbortTask gives the calibration-cartridge removal
            // prompt.
            _step = 1;

            bool UseCartridgeDetection;

            try
            {
                if (this.Controller.CartridgeDetected) // if there is a cartridge detected, ask the user if he wants to use it.
                {
                    // Abort ends the test at once; No unloads the cartridge so a new one is loaded
                    // below; Yes keeps it.
                    TestAnswer result = AskForUserInput(TestMessageID.AlreadyInsertedCartridge, "A cartridge is already loaded. Do you want to use this cartridge?", TestAnswerType.YesNo);
                    if (result == TestAnswer.Abort)
                    {
                        this.AbortTest();
                        this.CompleteTest();
                        return;
                    }

                    if (result == TestAnswer.No)
                    {
                        // Move out the cartridge in the rack and wait for user
                        if (UnloadCartridge(_position, _range, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge))
                        {
                            return;
                        }
                    }
                }

                // Runs both when no cartridge was present and after the operator declined and
                // removed the loaded one.
                if (!this.Controller.CartridgeDetected)
                {
                    // force the CartridgeWasInserted flag to false. Otherwise if the user has inserted a cartridge and after that he answers "No" to the question above
                    // we won't be able to tell if the instrument needs calibration or not (Cartridge sensor is false but still cartridge in the thermal tray).
                    if (LoadCartridge(true, true, _position, _range, false, "", ClientAttentionRequest.LoadCartridge))
                    {
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception while preparing the cartridge fails the test with no unload prompt.
                this.CompleteTest(TestResult.Failed, "Exception during Test preparation");
                return;
            }

            // Turn off LEDs
            this.Controller.ControllerEO.AllLEDOff(String.Empty, false);

            // X then Z are moved to the measure position before calibration.
            if (GoTo(MotorAxis.X, MotorPosition.Measure, _position, _range))
            {
                return;
            }

            if (GoTo(MotorAxis.Z, MotorPosition.Measure, _position, _range))
            {
                return;
            }

            // A true return stops the test here, before calibration starts.
            if (WaitForConnectionTime())
            {
                return;
            }

            // Autozero & LED calibrate
            try
            {
                // A true return from DoCalibration is treated as failure: the operator removes the
                // cartridge and the test ends as Aborted.
                if (Controller.DoCalibration(Controller.ControllerEO.GetAvailableAnalytes(), true, true, false, false, false, false, false, true))
                {
                    UnloadCartridge(_position, _range, "Please remove the cartridge and the calibrant plate from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge);
                    CompleteTest(TestResult.Aborted, "The calibration was not successful.");
                    return;
                }
            }
            catch (Exception e)
            {
                // An exception during calibration gets the same unload and Aborted result as a
                // failed calibration.
                UnloadCartridge(_position, _range, "Please remove the cartridge and the calibrant plate from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge);
                CompleteTest(TestResult.Aborted, "Exception was thrown during calibration");
                return;
            }

            if (CheckAbort())
            {
                return;
            }

            // Read while the calibration cartridge is still loaded, before it is swapped out.
            _cartridgeBarcode = Controller.ControllerBarcode.CurrentCartridgeBarcode;

            // Unloading calibration cartridge
            try
            {
                // This prompt asks the operator to swap in the unspotted cartridge; the load below
                // completes the swap.
                if (UnloadCartridge(_position, _range, "Please remove the calibration cartridge and replace with an unspotted light leak cartridge. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                return;
            }

            // The detection setting is saved and turned off for loading the second cartridge, then
            // restored on every exit below: failed load, exception or success.
            UseCartridgeDetection = Controller.UseCartridgeDetection;
            Controller.UseCartridgeDetection = false;
            // From here TestAbortTask gives the unspotted-cartridge prompt.
            _step = 2;

            try
            {
                if (LoadCartridge(false, false, _position, _range, false, "Please replace the cartridge and the calibrant plate by an unspotted cartridge on a supporting plate. Make sure to remove the lid. Press OK when it is done.", ClientAttentionRequest.LoadCartridge, false))
                {
                    Controller.UseCartridgeDetection = UseCartridgeDetection;
                    return;
                }

                // Set explicitly after a successful load done with detection switched off.
                Controller.CartridgeWasLoaded = true;
            }
            catch (Exception e)
            {
                Controller.UseCartridgeDetection = UseCartridgeDetection;
                return;
            }

            Controller.UseCartridgeDetection = UseCartridgeDetection;

            try
            {
                SetTestProgress("Capturing Data", _position, _range, true);
                // NumPoints from TestParameters[2] is passed as the measurement count; OnNewRate
                // advances progress during this call.
                Controller.DoMeasure(Controller.ControllerEO.GetAvailableAnalytes(), (int)TestParameters[2].Value);
                if (CheckAbort())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                // Progress is shown full and the test ends as Failed after the operator removes
                // the cartridge.
                UnloadCartridge(_range, _range, "Please remove the unspotted cartridge and the supporting plate from the tray.", true, true, ClientAttentionRequest.RemoveCartridge);
                CompleteTest(TestResult.Failed, "Exception was thrown during measure");
                return;
            }

            // Move out the cartridge from the thermal tray
            try
            {
                // Same prompt and progress as the abort path, with one extra flag set to true.
                if (UnloadCartridge(_range, _range, "Please remove the unspotted cartridge and the supporting plate from the tray.", true, true, ClientAttentionRequest.RemoveCartridge, true))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                return;
            }
            // Reached only when every step above succeeded without a stop.
            CompleteTest();
        }

        public override TestResult AnalyzeTestResults()
        {
            // No plate tick means nothing was measured, so the test fails before any data set is
            // built.
            if (myCurrentAssay.AssayDataSet.PlateTickDataSets.Count == 0)
            {
                return TestResult.Failed;
            }

            foreach (string analyte in Controller.ControllerEO.GetAvailableAnalytes())
            {
                // Corrected emissions and calibration LED values for one analyte are collected
                // side by side in the same row-major order.
                LightLeakData data = new LightLeakData("Emissions");
                LightLeakData dataLED = new LightLeakData("Calibration LED");

                AnalyteCalibration _currentCalibration = myCurrentAssay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte];

                // Both data sets get NumRowsPerAnalyte * NumColumnsPerAnalyte values, each with a
                // DataPass flag seeded true.
                for (int r = 0; r < Controller.ControllerEO.NumRowsPerAnalyte; r++)
                {
                    for (int c = 0; c < Controller.ControllerEO.NumColumnsPerAnalyte; c++)
                    {
                        int index = r * Controller.ControllerEO.NumColumnsPerAnalyte + c;
                        // Only the first plate tick is used here, whatever the number of points
                        // measured.
                        data.Data.Add(myCurrentAssay.AssayDataSet.PlateTickDataSets[0].AnalyteDataSetsByAnalyteName[analyte].CorrectedEmissionValues[index]);
                        dataLED.Data.Add((double)_currentCalibration.LedValues[r][c]);
                        data.DataPass.Add(true);
                        dataLED.DataPass.Add(true);
                    }
                }

                // Low multiplier (parameter 1) is passed before high (parameter 0); this call is
                // the only one here that can change the seeded flags before the pass check below.
                data.CalculateStatistics(Controller, (double)TestParameters[1].Value, (double)TestParameters[0].Value);
                dataLED.CalculateStatistics(Controller, (double)TestParameters[1].Value, (double)TestParameters[0].Value);
                List<LightLeakData> tempData = new List<LightLeakData>();
                tempData.Add(data);
                tempData.Add(dataLED);
                // Dictionary.Add throws on an existing key, so _TestData must be cleared
                // (ResetTest) before this runs again.
                _TestData.Add(analyte, tempData);
            }

            // Passed unless a checked flag is false; for example one false flag in the LED set of
            // any analyte fails the whole test.
            TestResult retResult = TestResult.Passed;
            foreach (string analyte in Controller.ControllerEO.GetAvailableAnalytes())
            {
                foreach (var tmpData in _TestData[analyte])
                {
                    // The check covers DataPass indices 0 to NumberOfWells - 1 of each data set.
                    for (int c = 0; c < Controller.ControllerCommunication.NumberOfWells; c++)
                    {
                        if (tmpData.DataPass[c] == false)
                        {
                            retResult = TestResult.Failed;
                        }
                    }
                }
            }

            return retResult;
        }

        #endregion TestBase Overrides

        #region Private Methods

        private void WriteLevelData()
        {
            // Column positions come from the named ranges, and the row numbers start at
            // LEVEL_DATA_LZ2's start row.
            DefinedNameVal LevelSingleO2 = this.Xlsxwrapper.GetDefinedNameByKey("LEVEL_DATA_LZ2");
            DefinedNameVal WellDatum = this.Xlsxwrapper.GetDefinedNameByKey("WELL_DATUM2");
            DefinedNameVal TimeLvlDatum = this.Xlsxwrapper.GetDefinedNameByKey("TIME_LEVEL_DATUM2");

            DefinedNameVal O2RefDarkDatum = this.Xlsxwrapper.GetDefinedNameByKey("O2_REF_DARK_DATUM2");
            DefinedNameVal O2RefLightDatum = this.Xlsxwrapper.GetDefinedNameByKey("O2_REF_LIGHT_DATUM2");
            DefinedNameVal O2DarkDatum = this.Xlsxwrapper.GetDefinedNameByKey("O2_DARK_DATUM2");
            DefinedNameVal O2LightDatum = this.Xlsxwrapper.GetDefinedNameByKey("O2_LIGHT_DATUM2");
            DefinedNameVal O2CorEmDatum = this.Xlsxwrapper.GetDefinedNameByKey("O2_COR_EM_DATUM2");

            DefinedNameVal PhRefDarkDatum = this.Xlsxwrapper.GetDefinedNameByKey("PH_REF_DARK_DATUM2");
            DefinedNameVal PhRefLightDatum = this.Xlsxwrapper.GetDefinedNameByKey("PH_REF_LIGHT_DATUM2");
            DefinedNameVal PhDarkDatum = this.Xlsxwrapper.GetDefinedNameByKey("PH_DARK_DATUM2");
            DefinedNameVal PhLightDatum = this.Xlsxwrapper.GetDefinedNameByKey("PH_LIGHT_DATUM2");
            DefinedNameVal PhCorEmDatum = this.Xlsxwrapper.GetDefinedNameByKey("PH_COR_EM_DATUM2");

            // Running row offset; rows are well-major, so with 3 ticks, well 1 at tick 2 gets
            // offset 1 * 3 + 2 = 5 and row start + 5.
            uint rlindex = 0;
            IList<Row> rows = new List<Row>();

            // One row per well per plate tick, with the "O2" and "pH" data read by those exact
            // analyte names.
            for (int well = 0; well < Controller.ControllerEO.NumWellsPerAnalyte; well++)
            {
                for (int nlvl = 0; nlvl < myCurrentAssay.AssayDataSet.PlateTickDataSets.Count; nlvl++)
                {
                    uint rn = uint.Parse(LevelSingleO2.StartRow) + rlindex;
                    Row arow = new Row { RowIndex = rn };

                    // The zero-based tick number goes in the level column.
                    AddCell(arow, LevelSingleO2.StartColumn, nlvl);
                    AddCell(arow, WellDatum.StartColumn, GetWellText(myCurrentAssay, well));
                    // Tick time is written as two-digit hours, minutes and seconds.
                    AddCell(arow, TimeLvlDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].TimeStamp.ToString(@"hh\:mm\:ss"));

                    //O2
                    AddCell(arow, O2RefDarkDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["O2"].ReferenceOffValues[well]);
                    AddCell(arow, O2RefLightDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["O2"].ReferenceOnValues[well]);
                    AddCell(arow, O2DarkDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["O2"].EmissionOffValues[well]);
                    AddCell(arow, O2LightDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["O2"].EmissionOnValues[well]);
                    // Only the corrected emission columns get NUMBER_STYLE; the other readings
                    // keep the cell's default style.
                    AddCell(arow, O2CorEmDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["O2"].CorrectedEmissionValues[well], StyleMap["NUMBER_STYLE"]);

                    //PH
                    AddCell(arow, PhRefDarkDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["pH"].ReferenceOffValues[well]);
                    AddCell(arow, PhRefLightDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["pH"].ReferenceOnValues[well]);
                    AddCell(arow, PhDarkDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["pH"].EmissionOffValues[well]);
                    AddCell(arow, PhLightDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["pH"].EmissionOnValues[well]);
                    AddCell(arow, PhCorEmDatum.StartColumn, myCurrentAssay.AssayDataSet.PlateTickDataSets[nlvl].AnalyteDataSetsByAnalyteName["pH"].CorrectedEmissionValues[well], StyleMap["NUMBER_STYLE"]);

                    // next row
                    rlindex++;
                    // Rows are gathered in memory and added to the sheet in one step after the
                    // loops.
                    rows.Add(arow);
                }
            }

            // Rows are appended after the sheet's existing rows in the sheet holding
            // LEVEL_DATA_LZ2.
            var sheetData = Xlsxwrapper.GetWorksheetPart(LevelSingleO2.SheetName).Worksheet.GetFirstChild<SheetData>();
            sheetData.Append(rows);
        }

        /// <summary>
        /// Builds a row letter plus a two-digit column number, for example RowIndex 1 and
        /// ColumnIndex 8 give "B09" and ColumnIndex 11 gives "B12".
        /// </summary>
        protected static string GetWellText(XfeAssay assay, int wellId)
        {
            if (assay != null && assay.Plate != null && assay.Plate.Wells.Count > wellId)
            {
                XFE.Client.Domain.Assay.Well well = assay.Plate.Wells[wellId];
                return string.Format("{0}{1}{2}",
                    Convert.ToChar(65 + well.RowIndex),
                    (well.ColumnIndex + 1 < 10 ? "0" : string.Empty),
                    well.ColumnIndex + 1);
            }

            // A null assay or plate, or a well id at or past the well count, gives an empty label.
            return "";
        }

        /// <summary>
        /// Builds one cell and places it in the row in column order, since existing cells may
        /// already sit to its right.
        /// </summary>
        private void AddCell(Row row, string columnName, object value, UInt32Value styleref = null)
        {
            // Reference is column label plus row number, for example "C" and row 7 give "C7".
            Cell cell = new Cell { CellReference = columnName + row.RowIndex };

            // A null value is stored as an empty string; other values use their ToString text.
            cell.CellValue = new CellValue(value == null ? "" : value.ToString());

            if (styleref != null)
            {
                cell.StyleIndex = styleref;
            }

            // DateTime and bool values get Date, int, decimal, double and long get Number, and
            // every other type, strings included, gets String.
            if (value is DateTime)
            {
                cell.DataType = CellValues.Date;
            }
            else if (value is bool)
            {
                cell.DataType = CellValues.Date;
            }
            else if (value is int || value is decimal || value is double || value is long)
            {
                cell.DataType = CellValues.Number;
            }
            else
            {
                cell.DataType = CellValues.String;
            }

            // Finds the nearest existing cell to the right of the new column, so with cells in B
            // and E a new C cell goes before E.
            Cell refCell = row.Elements<Cell>().
                Where(cref => OpenXMLUtil.GetColumnNumberFromCoordinate(cref.CellReference) > OpenXMLUtil.ColumnLabelToNumber(columnName)).
                OrderBy(cref => OpenXMLUtil.GetColumnNumberFromCoordinate(cref.CellReference)).FirstOrDefault();

            if (refCell == null)
            {
                // With no cell further right the new cell goes at the end of the row.
                row.AppendChild<Cell>(cell);
            }
            else
            {
                row.InsertBefore<Cell>(cell, refCell);
            }
        }

        #endregion Private Methods

        #region Private Fields

        /// <summary>
        /// Embedded in the name returned by GetExportTemplate.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "LightLeakTestTemplateRedux.xlsx";

        #endregion Private Fields

        //Misc
        private String _cartridgeBarcode = string.Empty;

        #region Events Handling

        private void OnCalibrationData(CalibrationEventData obj)
        {
            // event should not be processed if the test has been aborted (i.e. let the operation continue)
            if (Status != TestStatus.Running)
            {
                return;
            }

            // Only auto-zero and LED calibration steps move progress, one step per event, labelled
            // with the event's analyte.
            if (obj.Step == CalibrationStep.AutoZeroOffset || obj.Step == CalibrationStep.LEDCalibration)
            {
                if (Status == TestStatus.Running)
                {
                    _position++;
                    if (obj.Step == CalibrationStep.AutoZeroOffset)
                    {
                        SetTestProgress("Autozero " + obj.Analyte, _position, _range);
                    }
                    else if (obj.Step == CalibrationStep.LEDCalibration)
                    {
                        SetTestProgress("AutoLED " + obj.Analyte, _position, _range);
                    }
                }
            }
        }

        private void OnNewRate(RateRangeEventData obj)
        {
            // event should not be processed if the test has been aborted (i.e. let the operation continue)
            if (Status != TestStatus.Running)
            {
                return;
            }

            // Each rate event during measurement adds one progress step under the same "Capturing
            // Data" label DoTest sets.
            _position++;
            SetTestProgress("Capturing Data ", _position, _range);
        }

        #endregion Events Handling
    }
}
