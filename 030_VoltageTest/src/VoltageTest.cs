/*
 * Reads the controller's under-voltage and overload status flags and sixteen voltage channel
 * readings, checks each reading against per-channel limits, and writes pass or fail results into a
 * spreadsheet report. DoTest drives the run: it clears the flags, calls BeginTest, reads the
 * status arrays, reads the voltages, then loads the limit table that matches the controller's well
 * count and range-checks every channel. The flags and arrays set there are shared state that
 * AnalyzeTestResults, GetResultDescription and DoReport read later, so those must run after
 * DoTest. OnImportsSatisfied sets the test's identity and supported instruments when MEF composes
 * the part. InitializeTest must run before ResetTest, because only InitializeTest allocates the
 * per-channel error array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using DocumentFormat.OpenXml;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using Test.TestBase;
using XFE.Infrastructure.Instrument.Controller;

namespace VoltageTest
{
    /// <summary>
    /// Exported to MEF as an ITestInterface and tagged with the "OverallSystemTest1" order-map key.
    /// </summary>
    [Export(typeof(ITestInterface))]
    [ExportOrderMap("OverallSystemTest1")]
    public class VoltageTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        
        #region Fields
        /// <summary>
        /// GetExportTemplate prefixes this with "VoltageTest.", giving
        /// "VoltageTest.VoltageTestTemplateRedux.xlsx".
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "VoltageTestTemplateRedux.xlsx";
        private EventWaitHandle _waitHandle = null;
        private bool _hasVoltageErrors = false;
        /// <summary>
        /// Comes straight from the controller, so its length is set there and not here; DoReport
        /// writes one spreadsheet column per element.
        /// </summary>
        private bool[] _underVoltage;
        private bool[] _overloadVoltage;
        private bool _hasUnderVoltageErrors = false;
        private bool _hasOverloadVoltageErrors = false;
        /// <summary>
        /// Indexed by channel 0 to 15, in the units that GetVoltage returns.
        /// </summary>
        private double[] _voltages = new double[16];
        /// <summary>
        /// A channel whose high and low limits are both 0 is not checked by NotInRange, so any
        /// channel the loaders never assign stays unchecked.
        /// </summary>
        private double[] _highLimit = new double[16];
        private double[] _lowLimit = new double[16];
        private string[] _description = new string[16];
        /// <summary>
        /// Allocated only in InitializeTest, cleared in ResetTest and set by the Check methods;
        /// DoReport uses it to pick the style of each voltage cell.
        /// </summary>
        private bool[] _VoltageErrorChannel;
        /// <summary>
        /// Has eight slots: the 8-well loader fills indices 0 to 5, and the other loader fills 0 to
        /// 7.
        /// </summary>
        private string[] _descriptionUnderVoltage = new string[8];
        #endregion

        #region Methods
        /// <summary>
        /// Clears flags, readings and per-channel error marks, but not limits or descriptions,
        /// which DoTest reloads. It indexes _VoltageErrorChannel, so it throws if InitializeTest
        /// has not yet allocated that array.
        /// </summary>
        public override void ResetTest()
        {
            _hasUnderVoltageErrors = false;
            _hasVoltageErrors = false;
            _hasOverloadVoltageErrors = false;
            base.ResetTest();
            for (int i = 0; i < 16; ++i)
            {
                _voltages[i] = 0;
                _VoltageErrorChannel[i] = false;
            }
        }

        /// <summary>
        /// Allocates the error array and zeroes readings only while Initialized is false, then
        /// hands over to the base initialization.
        /// </summary>
        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            if (!Initialized)
            {
                _VoltageErrorChannel = new bool[16];
                for (int i = 0; i < 16; ++i)
                {

                    _voltages[i] = 0;

                }
                
            }
            base.InitializeTest(Controller, FromUtility);
        }
        /// <summary>
        /// Resolves each named style once through GetStyleRef into StyleMap. DoReport looks styles
        /// up by name, so every style it uses must appear in this list; a repeated name would make
        /// Dictionary.Add throw.
        /// </summary>
        public override void LoadStyles()
        {
            // load the styles
            StyleMap = new Dictionary<string, UInt32Value>();
            string[] styles = { "BOLD_STYLE", "ITALIC_STYLE",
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
                                                    "REVISION_STYLE"};
            foreach (string s in styles)
            {
                StyleMap.Add(s, GetStyleRef(s));
            }

        }

        public override void DoTest( Object Data)
        {
            // Cleared first, so the results reflect only this run.
            _hasUnderVoltageErrors = _hasVoltageErrors = _hasOverloadVoltageErrors = false;


            // When BeginTest returns true, nothing is read and the flags stay false.
            if (BeginTest(true))
            {
                return;
            }

            SetTestProgress("Reading under voltages", 1, 5, true);
            _underVoltage = Controller.ControllerMonitoring.CheckUnderVoltageStatus();
            _overloadVoltage = Controller.ControllerMonitoring.CheckOverloadVoltageStatus();

            SetTestProgress("Processing under voltages", 2, 5, true);
            // A single true element anywhere in either status array is enough to set the matching
            // summary flag.
            for (int i = 0; i < _underVoltage.Count(); ++i)
            {
                if (_underVoltage[i])
                {
                    _hasUnderVoltageErrors = true;
                }
            }
            for (int i = 0; i < _overloadVoltage.Count(); ++i)
            {
                if (_overloadVoltage[i])
                {
                    _hasOverloadVoltageErrors = true;
                }
            }


            SetTestProgress("Reading voltages", 3, 5, true);
            // Channels are read one after another with a 500 ms pause after each, so this loop
            // alone takes about 8 seconds.
            for (int i = 0; i < 16; ++i)
            {
                _voltages[i] = Controller.ControllerMonitoring.GetVoltage(i);
                Thread.Sleep(500);//4-25-2019 thsi was added to make it more stable temopraily issue i added delay for 1/2 second
            }

            SetTestProgress("Processing voltages", 4, 5, true);

            // The well count chooses the limit table: 8 uses the 8-well table, while 24 and every
            // other count share the 24/96 table and differ only in which Check method runs.
            if (Controller.ControllerCommunication.NumberOfWells == 8) // Controller is AlreTor
            {


                LoadResultsLimitsandDescrition8();
                LoadUnloadDescription8();
                
                CheckVoltagesForAlreTor8();
            }
            else if (Controller.ControllerCommunication.NumberOfWells == 24) // Controller is XFe
            {
                LoadResultsLimitsandDescrition24_96();
                LoadUnloadDescription24_96();

                CheckVoltagesForXFe24();
            }
            else // Controller is XFe 96
            {
                LoadResultsLimitsandDescrition24_96();
                LoadUnloadDescription24_96();
                CheckVoltagesForXFe96();
            }


            // Abort is checked only after all reading and checking. A cancelled run reports
            // progress 5 of 5 as cancelled and skips CompleteTest.
            if (CheckAbort())
            {
                SetTestProgress("Test cancelled", 5, 5, false);
                return;
            }
            SetTestProgress("Finished voltage test", 5, 5, true);
            CompleteTest();
        }
        /// <summary>
        /// for XFe 24
        /// </summary>
        private void CheckVoltagesForXFe24()
        {

            // Marks each out-of-range channel and raises the overall voltage flag. Marks are never
            // cleared here, only in ResetTest.
            for (int i = 0; i < 16; ++i)
            {
                if (NotInRange(_voltages[i], _lowLimit[i], _highLimit[i]))
                {
                    _hasVoltageErrors = true;
                    _VoltageErrorChannel[i] = true;
                }
            }
        }
        /// <summary>
        /// for XFe 96
        /// </summary>
        private void CheckVoltagesForXFe96()
        {
           

            for (int i = 0; i < 16; ++i)
            {
                if (NotInRange(_voltages[i], _lowLimit[i], _highLimit[i]))
                {
                    _hasVoltageErrors = true;
                    _VoltageErrorChannel[i] = true;
                }
            }
        }

        /// <summary>
        /// check Voltages For for Alretor
        /// </summary>
        private void CheckVoltagesForAlreTor8()
        {
            

            // Before checking, any channel that read exactly 0 is read again, with the same pause.
            // For example, if channel 3 first reads 0 and then 5000, it passes against 4727.5 to
            // 5276.5.
            for (int i = 0; i < 16; ++i)
            {
                if (_voltages[i] == 0)
                {
                    _voltages[i] = Controller.ControllerMonitoring.GetVoltage(i);
                    Thread.Sleep(500);//4-25-2019 thsi was added to make it more stable temopraily issue i added delay for 1/2 second
                }
            }
            for (int i = 0; i < 16; ++i)
            {
                if (NotInRange(_voltages[i], _lowLimit[i], _highLimit[i]))
                {
                    _hasVoltageErrors = true;
                    _VoltageErrorChannel[i] = true;
                }
            }
        }
        /// <summary>
        /// Both bounds are inclusive: with limits 4727.5 and 5276.5, a reading of 5276.5 passes and
        /// 5276.6 fails. A 0/0 pair disables the check.
        /// </summary>
        private bool NotInRange(double value, double minValue, double maxValue)
        {
            // If both tolerance is 0 dont test this voltage
            if (minValue == 0 && maxValue == 0)
            {
                return false;
            }
            return (value < minValue) || (value > maxValue);
        }


        public override void DoReport()
        {
            // The FINAL_RESULT cell gets a text and style for Passed, Failed, Aborted or
            // NotStarted. Any other result, such as Unknown, writes nothing there and goes on to
            // the detail sections.
            DefinedNameVal definedName = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");

            if (Result == TestResult.Passed)
            {
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, UInt32.Parse(definedName.StartRow.ToString()),
                        "PASSED", StyleMap["GRID_GOOD_STYLE"]);
            }
            else if (Result == TestResult.Failed)
            {
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn,UInt32.Parse(definedName.StartRow.ToString()),
                       "FAILED", StyleMap["GRID_ERROR_STYLE"]);
            }
            else if (Result == TestResult.Aborted)
            {
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, UInt32.Parse(definedName.StartRow.ToString()),
                        "ABORTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            else if (Result == TestResult.NotStarted)
            {
                Xlsxwrapper.SetValue(definedName.SheetName, definedName.StartColumn, UInt32.Parse(definedName.StartRow.ToString()),
                        "NOT STARTED", StyleMap["GRID_ABORT_STYLE"]);
            }
            // Aborted and NotStarted runs stop after the final-result cell.
            if (Result == TestResult.Aborted || Result == TestResult.NotStarted)
            {
                return;
            }

            // Each summary cell shows FAILED with the error style when its flag is set, and PASSED
            // with the good style otherwise.
            Xlsxwrapper.SetValueForNamedRange("UNDER_VOLTAGE_RESULT",_hasUnderVoltageErrors ? "FAILED" : "PASSED",_hasUnderVoltageErrors ? StyleMap["GRID_ERROR_STYLE"] : StyleMap["GRID_GOOD_STYLE"]);
            Xlsxwrapper.SetValueForNamedRange("VOLTAGE_RESULT",_hasVoltageErrors ? "FAILED" : "PASSED",_hasVoltageErrors ? StyleMap["GRID_ERROR_STYLE"] : StyleMap["GRID_GOOD_STYLE"]);
            Xlsxwrapper.SetValueForNamedRange("RESULT2", _hasOverloadVoltageErrors ? "FAILED" : "PASSED", _hasOverloadVoltageErrors ? StyleMap["GRID_ERROR_STYLE"] : StyleMap["GRID_GOOD_STYLE"]);

            // Under Volate BITs
            DefinedNameVal v = Xlsxwrapper.GetDefinedNameByKey("UNDER_VOLTAGE_BITS");
            String sheetName = v.SheetName;
            uint row = uint.Parse(v.StartRow);
            // Columns start one to the right of the named cell, and elements are written from the
            // highest index down. For example, with the name at B5 and six bits, element 5 goes to
            // C5 and element 0 to H5, with labels one row above in C4 to H4.
            int startCol = OpenXMLUtil.ColumnLabelToNumber(v.StartColumn) + 1;
            for (int i = _underVoltage.Count(); i > 0; --i)
            {
                string col = OpenXMLUtil.ColumnNumberToLabel(startCol);
                // The column label is the controller's description for that bit index.
                Xlsxwrapper.SetValue(sheetName, col,row - 1, Controller.ControllerMonitoring.GetUnderVoltageDescription(i - 1), StyleMap["CENTER_GRID_STYLE"]);
                // Only true bits are drawn in the error style.
                if (_underVoltage[i-1])
                {
                    Xlsxwrapper.SetValue(sheetName, col, row, _underVoltage[i - 1].ToString(), StyleMap["GRID_ERROR_STYLE"]);
                }
                else
                {              
                    Xlsxwrapper.SetValue(sheetName, col, row, _underVoltage[i - 1].ToString(), StyleMap["CENTER_GRID_STYLE"]);
              
                }
            
                ++startCol;
            }
            // Over Volate BITs
            DefinedNameVal v2 = Xlsxwrapper.GetDefinedNameByKey("OVERLOAD_VOLTAGE_BITS");
            String sheetName2 = v2.SheetName;
            uint row2 = uint.Parse(v2.StartRow);
            // Overload bits use the same layout: reverse order, label row above and values in the
            // named row.
            int startCol2 = OpenXMLUtil.ColumnLabelToNumber(v2.StartColumn) + 1;
            for (int i = _overloadVoltage.Count(); i > 0; --i)
            {
                string col = OpenXMLUtil.ColumnNumberToLabel(startCol2);
                Xlsxwrapper.SetValue(sheetName2, col, row2 - 1, Controller.ControllerMonitoring.GetOverloadDescription(i - 1), StyleMap["CENTER_GRID_STYLE"]);
                // Writes the value once; the branch below then writes the same value again with
                // the style it chooses.
                Xlsxwrapper.SetValue(sheetName2, col, row2, _overloadVoltage[i - 1].ToString(), StyleMap["CENTER_GRID_STYLE"]);
                if (_overloadVoltage[i - 1])
                {
                    Xlsxwrapper.SetValue(sheetName2, col, row2, _overloadVoltage[i - 1].ToString(), StyleMap["GRID_ERROR_STYLE"]);
                }
                else
                {
                    Xlsxwrapper.SetValue(sheetName2, col, row2, _overloadVoltage[i - 1].ToString(), StyleMap["CENTER_GRID_STYLE"]);

                }
                ++startCol2;
            }
            // Voltages
            DefinedNameVal voltage = Xlsxwrapper.GetDefinedNameByKey("VOLTAGE_BITS");
            String sheetNameV = voltage.SheetName;
            uint rowV = uint.Parse(voltage.StartRow);
            // Voltages are written in channel order, starting one column right of the named cell:
            // description three rows above, high limit two rows above, low limit one row above and
            // the reading in the named row. For example, a name at D10 puts channel 0 in column E,
            // rows 7 to 10.
            int startColV = OpenXMLUtil.ColumnLabelToNumber(voltage.StartColumn) + 1;
            for (int i = 0; i < _voltages.Count(); ++i)
            {
                string col = OpenXMLUtil.ColumnNumberToLabel(startColV);
                Xlsxwrapper.SetValue(sheetNameV, col, rowV - 3, _description[i], StyleMap["CENTER_GRID_STYLE"]);
                Xlsxwrapper.SetValue(sheetNameV, col, rowV - 2, _highLimit[i],  StyleMap["CENTER_GRID_STYLE"]);
                Xlsxwrapper.SetValue(sheetNameV, col, rowV - 1, _lowLimit[i], StyleMap["CENTER_GRID_STYLE"]);
                // Channels that the Check methods marked are drawn in the error style.
                if (_VoltageErrorChannel[i])
                {
                    Xlsxwrapper.SetValue(sheetNameV, col, rowV, _voltages[i], StyleMap["GRID_ERROR_STYLE"]);
                }
                else
                {
                    Xlsxwrapper.SetValue(sheetNameV, col, rowV, _voltages[i], StyleMap["CENTER_GRID_STYLE"]);

                }
                ++startColV;
            }
        }

        /// <summary>
        /// The test fails if any of the three flags is set, and passes otherwise.
        /// </summary>
        public override TestResult AnalyzeTestResults()
        {
            if (_hasUnderVoltageErrors || _hasVoltageErrors || _hasOverloadVoltageErrors)
            {
                return TestResult.Failed;
            }
            return TestResult.Passed;
        }

        public override string GetExportTemplate()
        {
            // Gives "VoltageTest.VoltageTestTemplateRedux.xlsx".
            return "VoltageTest" +  @"." + ASSAY_TEMPLATE_FILE;
        }               
        /// <summary>
        /// Unknown yields empty text. Failed joins one line for each flag that is set. NotStarted,
        /// and any result not named here, falls through and returns the empty desc.
        /// </summary>
        public override string GetResultDescription()
        {
            string desc = String.Empty;
            if (Result == TestResult.Unknown)
            {
                return string.Empty;
            }
            else if (Result == TestResult.Aborted)
            {
                return "Test aborted";
            }
            else if (Result == TestResult.Passed)
            {
                return "Test has no errors";
            }
            else if (Result == TestResult.Failed)
            {
                // Each message ends with a line break, so several failures appear on separate
                // lines; the voltage message comes last and has none.
                if (_hasUnderVoltageErrors)
                {
                    desc += "Board has undervoltage errors.\n\r";
                }
                if (_hasOverloadVoltageErrors)
                {
                    desc += "Board has overloadvoltage errors.\n\r";
                }
                if (_hasVoltageErrors)
                {
                    desc += "Board has volatge errors.";
                }
            }

            return desc;
        }

        #endregion


        #region IPartImportsSatisfiedNotification Members
        /// <summary>
        /// MEF calls this once the part's imports are satisfied; it sets the test's fixed metadata
        /// and adds seven instrument descriptors it can run on.
        /// </summary>
        public void OnImportsSatisfied()
        {
            Id = new Guid("{6D8EC58B-7252-4D31-A616-E57AAA79B499}");
            Version = 1.7;
            Name = "Voltage Test";
            Description = "This test will verify if the voltage values are in the tolerance range or not";
            MandatorySuccess = true;
         
         Priority = 2;
            Type = "VOLTAGE";
            NeedUser = false;
            // Mode "Live" or "Simulation"
            InstrumentList.Add(InstrumentDescriptor.xfe24c);
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);
            Released = false;
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            // Declared as five seconds, although DoTest's pauses alone take about eight.
            Duration = TimeSpan.FromSeconds(5);
        }
        #endregion

        /// <summary>
        /// Assigns limits for channels 2 to 5, 8, 9, 12, 14 and 15. Channels 0, 1, 6, 7, 10, 11 and
        /// 13 keep whatever limits the arrays already hold, which are 0/0 and so unchecked unless
        /// the other table was loaded earlier in the same instance.
        /// </summary>
        private void LoadResultsLimitsandDescrition8()
        {
            for (int i = 0; i < 16; ++i)
            {
                _description[i] = Controller.ControllerMonitoring.GetVoltageDescription(i);
            }
            // For example, a channel 2 reading of 23000 lies between 22637.75 and 25266.65 and
            // passes.
            _highLimit[2] = 25266.65;
            _lowLimit[2] = 22637.75;

            _highLimit[3] = 5276.5;
            _lowLimit[3] = 4727.5;

            _highLimit[4] = 5276.5;
            _lowLimit[4] = 4727.5;

            _highLimit[5] = 5276.5;
            _lowLimit[5] = 4727.5;

            _highLimit[8] = 12698.2;
            _lowLimit[8] = 11377.0;

            _highLimit[9] = 12698.2;
            _lowLimit[9] = 11377.0;

            _highLimit[12] = 25266.65;
            _lowLimit[12] = 22637.75;

            _highLimit[14] = +3470.48;
            _lowLimit[14] = +3128.32;

            _highLimit[15] = +263.952;
            _lowLimit[15] = +215.072;
        }
        /// <summary>
        /// Assigns limits for channels 1 to 12, 14 and 15, leaving channels 0 and 13 at their
        /// earlier values.
        /// </summary>
        private void LoadResultsLimitsandDescrition24_96()
        {

            for (int i = 0; i < 16; ++i)
            {
                _description[i] = Controller.ControllerMonitoring.GetVoltageDescription(i);
            }

            _highLimit[1] = 25266.65;
            _lowLimit[1] = 22637.75;

            _highLimit[2] = 5276.5;
            _lowLimit[2] = 4727.5;

            _highLimit[3] = 5276.5;
            _lowLimit[3] = 4727.5;

            _highLimit[4] = 5276.5;
            _lowLimit[4] = 4727.5;

            _highLimit[5] = 25266.65;
            _lowLimit[5] = 22637.75;

            _highLimit[6] = 12698.2;
            _lowLimit[6] = 11377.0;

            _highLimit[7] = 25266.65;
            _lowLimit[7] = 22637.75;

            _highLimit[8] = 12698.2;
            _lowLimit[8] = 11377.0;

            _highLimit[9] = 12698.2;
            _lowLimit[9] = 11377.0;

            _highLimit[10] = 12698.2;
            _lowLimit[10] = 11377.0;

            _highLimit[11] = 25266.65;
            _lowLimit[11] = 22637.75;

            _highLimit[12] = 25266.65;
            _lowLimit[12] = 22637.75;

            _highLimit[14] = +3470.48;
            _lowLimit[14] = +3128.32;

            _highLimit[15] = +263.952;
            _lowLimit[15] = +215.072;
        }



        /// <summary>
        /// Sets six of the eight under-voltage labels; indices 6 and 7 keep any earlier values.
        /// </summary>
        private void LoadUnloadDescription8()
        {
            _descriptionUnderVoltage[0] = "AUX";
            _descriptionUnderVoltage[1] = "PVD";
            _descriptionUnderVoltage[2] = "Tray";
            _descriptionUnderVoltage[3] = "12V";
            _descriptionUnderVoltage[4] = "24V T";
            _descriptionUnderVoltage[5] = "24V";

        }
        /// <summary>
        /// Sets all eight under-voltage labels; "24V T" appears at both index 1 and index 5.
        /// </summary>
        private void LoadUnloadDescription24_96()
        {
            _descriptionUnderVoltage[0] = "24V E";
            _descriptionUnderVoltage[1] = "24V T";
            _descriptionUnderVoltage[2] = "Tray";
            _descriptionUnderVoltage[3] = "12V BP";
            _descriptionUnderVoltage[4] = "LED";
            _descriptionUnderVoltage[5] = "24V T";
            _descriptionUnderVoltage[6] = "24V D";
            _descriptionUnderVoltage[7] = "Grip";
        }
    }
}
