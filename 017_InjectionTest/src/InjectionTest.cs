using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using Test.TestBase;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Instrument;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;


namespace InjectionTest
{
    [ExportOrderMap("ConsumableTest3")]
    [Export(typeof(ITestInterface))]
    public class InjectionTest : XFETestBase, ITestInterface, IPartImportsSatisfiedNotification
    {
        private bool _LoadCartridge;
        private List<bool> _PortSelection;
        private double _Pressure;
        private int _Time;

        private List<bool> _GoodInjection; // This is set to true by after the user confirms that the injection was valid
        private List<bool> _portSelected;

        private static readonly String ASSAY_TEMPLATE_FILE = "InjectionTestTemplateRedux.xlsx";

        #region Metadata
        // These values must match the ones that were followed when the test was released. If changed in any way the database entry should be removed so the new information gets populated.
        public void OnImportsSatisfied()
        {

            // The Id identifies the test, so it must stay the same across versions.
            Id = new Guid("{1E9A0163-480D-4D30-9771-386481248123}"); // Keep the Id the same from version to version, it is the way to identify this test
            Version = 1.5; // This version is added to the name when the test is downloaded to the instrument
            Name = "Injection Test"; // The name of the test
            Description = "This test will check if the injections are done correctly."; // Some description for the test
            MandatorySuccess = false; // This test won't stop the instrument if the test fails
            // Priority must stay above 10 so this test runs after the Procedural test.
            Priority = 12; // The order on the tests executed, this value must be greater than 10 as 10 is the priority for the Procedural test
            Type = "INJECTION"; // The type of the test, it can be anything

            InstrumentList.Add(InstrumentDescriptor.xfe24c); // Which instruments are this test compatible with
            InstrumentList.Add(InstrumentDescriptor.xfe8);
            InstrumentList.Add(InstrumentDescriptor.xfe8Back);
            InstrumentList.Add(InstrumentDescriptor.xfe8E);
            InstrumentList.Add(InstrumentDescriptor.xfe96);
            InstrumentList.Add(InstrumentDescriptor.xfe24);
            InstrumentList.Add(InstrumentDescriptor.xfe96p);

            NeedUser = true; // This test requires the UI to be there
            Released = false; // Not released by default.
            // Both lists are sized to exactly four entries. ResetTest, DoTest and
            // AnalyzeTestResults index them 0 to 3 directly.
            _GoodInjection = new List<bool>() { false, false, false, false }; // Desert Dragon has 4 usable ports
            _portSelected = new List<bool>() { false, false, false, false }; // Desert Dragon has 4 usable ports
        }

        #endregion

        public override void Dispose()
        {
            base.Dispose();
            // _PortSelection is created only in InitializeTest, so it is null here if the test was
            // never initialized.
            if (_PortSelection != null)
                _PortSelection.Clear();
        }

        public override void LoadStyles()
        {
            /// <summary>
            /// the StyleMap is a dictionary that maps the style names for the tests to the style definition numerical ID in the xlsx styles.xml package.
            /// This is merely to avoid ambiguity.  
            /// The numbers are hard-coded in the GetStyleRef function so if the styles.xml that is used is changed all sorts of bad things will happen - YOU'VE BEEN WARNED.
            /// </summary>

            StyleMap = new Dictionary<string, UInt32Value>();
            String[] styles = new string[] { "BOLD_STYLE", "ITALIC_STYLE", "UNDERLINE_STYLE", "GRID_STYLE", 
                                             "GAGNAM_STYLE", "GRID_TITLE_STYLE", "ERROR_STYLE", "LOW_KEY_ERROR_STYLE", 
                                             "GRID_ERROR_STYLE", "GRID_GOOD_STYLE", "BLUE_FILL_STYLE", "RED_FILL_STYLE", 
                                             "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE", "TAN_FILL_STYLE", "BLUE_FILL_GRID_STYLE", 
                                             "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE", "TAN_FILL_GRID_STYLE", 
                                             "NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE", "RIGHT_JUSTIFY_BOLD_STYLE", 
                                             "CENTER_BOLD_STYLE", "RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE", "NUMBER_STYLE", "NERD_STYLE", "GRID_ABORT_STYLE", 
                                             "REVISION_STYLE"   // Ends in REVISION to avoid ambiguity to GRID_STYLE ,
                                        }; 
            // NEW STYLES MUST BE ADDED AFTER REVISION

            // The GetStyleRef() method below is added just for conveniance.  It searches the Styles.xml file contained in the spreadsheet for the matching style and returns the appropriating styling pointer.  If the style is not present or the tag is mispelled, NormalStyle is returned
            foreach (String s in styles) {
                // Keys are added in array order. A duplicate name in the array would throw on Add.
                StyleMap.Add(s, GetStyleRef(s));
            }
        }

        public override string GetExportTemplate()
        {
            // The template is loaded from a resource name made of the namespace prefix and the
            // file name, so renaming the file or the namespace breaks the lookup.
            return "InjectionTest." + ASSAY_TEMPLATE_FILE;
        }


        public override void ResetTest()
        {
            base.ResetTest();
            for(int i = 0; i< 4; i++)
            {
                _GoodInjection[i] = false;
                _portSelected[i] = false;
            }
        }

        public override void TestAbortTask()
        {
            // Abort cleanup differs by mode because the cartridge cannot be handled through the
            // same dialog when the test runs from the utility.
            base.TestAbortTask();
            // Eject the cartridge if one is present
            if (!RunningFromUtility)
            {
                // Normal mode, ask the user to remove any supporting plates if required
                UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true);
            }
            else
            {
                // On utiltity, the cartridge is unloaded but there might be a cartridge laying there
                DialogService.ShowMessage("It is possible that a cartridge was left in the instrument. Please go to the Motor Tab and do the necessary actions to remove it.", "OK");
            }
        }

        public override void DoReport() 
        {
            // If there is anything that needs to be written before the header you could do it here
            DefinedNameVal final_result = Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            // Any other result leaves the FINAL_RESULT cell as the template has it.
            if (Result == TestResult.Passed)
                Xlsxwrapper.SetValue(final_result.SheetName, final_result.StartColumn, UInt32.Parse(final_result.StartRow.ToString()), "PASSED", StyleMap["GRID_GOOD_STYLE"]);  // OK color
            else if (Result == TestResult.Failed)
                Xlsxwrapper.SetValue(final_result.SheetName, final_result.StartColumn, UInt32.Parse(final_result.StartRow.ToString()), "FAILED", StyleMap["GRID_ERROR_STYLE"]);  // Fail color
            else if (Result == TestResult.Aborted)
                Xlsxwrapper.SetValue(final_result.SheetName, final_result.StartColumn, UInt32.Parse(final_result.StartRow.ToString()), "ABORTED", StyleMap["GRID_ABORT_STYLE"]);  // Abort color
            else if (Result == TestResult.NotStarted)
                Xlsxwrapper.SetValue(final_result.SheetName, final_result.StartColumn, UInt32.Parse(final_result.StartRow.ToString()), "NOT STARTED", StyleMap["GRID_ABORT_STYLE"]);  // Abort color

            // Save the test parameters used for the test.
            Xlsxwrapper.SetValueForNamedRange("LOADCARTRIDGE", TestParameters[0].Value.ToString(), null);
            // Indexes 5 and 6 are Pressure and Time, following the order in InitializeTest. Index
            // 0 is LoadCartridge.
            Xlsxwrapper.SetValueForNamedRange("TARGETPRESSURE", TestParameters[5].Value, null);
            Xlsxwrapper.SetValueForNamedRange("DURATION", TestParameters[6].Value, null);

            // No reason to go farther if the test was aborted or not started
            if (Result == TestResult.Aborted || Result == TestResult.NotStarted)
                return;

            // Get the references
            DefinedNameVal portDnVal = Xlsxwrapper.GetDefinedNameByKey("PORT");
            DefinedNameVal portResultVal = Xlsxwrapper.GetDefinedNameByKey("PORTRESULT");
            DefinedNameVal valveIdVal = Xlsxwrapper.GetDefinedNameByKey("VALVEID");
            string sheetName = portDnVal.SheetName;
            uint currentRow = UInt32.Parse(portDnVal.StartRow);
            int startChar = 65; // Letters start at 65 in ascii
            String ports = "";
            bool first = true;
            // Rows are written only for selected ports, one per row, starting at the PORT named
            // range, so the template needs room below it for up to four rows. Port index 0 gives
            // "A", index 3 gives "D". With A and C selected, PORTS becomes "A ; C".
            for(int i = 0; i<_portSelected.Count; i++){
                if (_portSelected[i]){
                    String portString = ((Char)(startChar + i)).ToString();
                    Xlsxwrapper.SetValue(sheetName, portDnVal.StartColumn, currentRow, portString, StyleMap["CENTER_GRID_STYLE"]);

                    // The valve id comes from the controller's port mapping, so the report shows
                    // both the port letter and the hardware valve that was used.
                    Xlsxwrapper.SetValue(sheetName, valveIdVal.StartColumn, currentRow, Controller.ControllerInjection.MapPort(i), StyleMap["CENTER_GRID_STYLE"]);
                    
                    if (_GoodInjection[i])
                        Xlsxwrapper.SetValue(sheetName, portResultVal.StartColumn, currentRow, "PASSED", StyleMap["GRID_GOOD_STYLE"]);
                    else
                        Xlsxwrapper.SetValue(sheetName, portResultVal.StartColumn, currentRow, "FAILED", StyleMap["GRID_ERROR_STYLE"]);

                    ++currentRow;

                    if (!first)
                        ports += " ; " + portString;
                    else
                        ports += portString;

                    first = false; // To have the first one not separated with ;

                }
            }

            Xlsxwrapper.SetValueForNamedRange("PORTS", ports);
        }

        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            // Parameters are created only once per instance. Calling this again does not add
            // duplicate entries to TestParameters.
            if (!Initialized)
            {
                base.InitializeTest(Controller, FromUtility);
                _LoadCartridge = true;
                // All four ports default to enabled. Only _PortSelection[0] feeds the B, C and D
                // parameters below, and because every entry is true they all start as true.
                _PortSelection = new List<bool>();
                for (int i = 0; i < 4; ++i) {
                    _PortSelection.Add(true);
                }
                _Pressure = Controller.ControllerInjection.InjectionPressure;
                _Time = Controller.ControllerInjection.InjectionDuration;

                List<Object> boolList = new List<object>();
                boolList.Add(true);
                boolList.Add(false);
                TestParameter paramLoad = new TestParameter("LoadCartridge", _LoadCartridge, _LoadCartridge, boolList, false);
                TestParameter paramPA = new TestParameter("PortA", _PortSelection[0], _PortSelection[0], boolList, false);
                TestParameter paramPB = new TestParameter("PortB", _PortSelection[0], _PortSelection[0], boolList, false);
                TestParameter paramPC = new TestParameter("PortC", _PortSelection[0], _PortSelection[0], boolList, false);
                TestParameter paramPD = new TestParameter("PortD", _PortSelection[0], _PortSelection[0], boolList, false);

                // Pressure is limited to 0.1 to 6.0 PSI and Time to 50 to 2000 ms. The defaults
                // come from the controller's current injection settings.
                TestParameter paramPM = new TestParameter("Pressure", _Pressure, _Pressure,  0.1, 6.0, "PSI", false);
                TestParameter paramPT = new TestParameter("Time", _Time, _Time,  50, 2000, "ms", false);

                TestParameters.Add(paramLoad);
                TestParameters.Add(paramPA);
                TestParameters.Add(paramPB);
                TestParameters.Add(paramPC);
                TestParameters.Add(paramPD);
                TestParameters.Add(paramPM);
                TestParameters.Add(paramPT);
                // Overwrite the Duration, the duration estimate is not accurate for this one.
                Duration = TimeSpan.FromMinutes(2);
            }
        }

        /// <summary>
        /// This function is called when the test is run and needs to be implemented to do whatever the test needs to do.
        /// It should not return until the test has completed.
        /// </summary>
        /// <param name="Data">Unused</param>
        public override void DoTest(object Data)
        {
          
            // Clears the per-port flags from a previous run. The flags are then set again only for
            // the ports enabled in the parameters.
            ResetTest(); // In case the instrument was reactivated
            if (BeginTest(true))
                return;

            TestAnswer answer;

            // Do the preparation for the test
            try
            {
               
                _LoadCartridge = (bool)TestParameters[0].Value;
                // When LoadCartridge is false, no cartridge check is done and the injection runs
                // on whatever is in the instrument.
                if (_LoadCartridge)
                {
                    // If there is a cartridge present, ask the user if that cartridge should be used or if it should be unloaded
                    if (Controller.CartridgeDetected)
                    {
                        answer = AskForUserInput(TestMessageID.YesNoCode, "A cartridge is already loaded. Do you want to use this cartridge?",  TestAnswerType.YesNo);

                        // Abort must end the test here because the preparation below would
                        // otherwise continue with no user present.
                        if (answer == TestAnswer.Abort) { 
                            AbortTest();
                            base.CompleteTest();
                            return;
                        }
                        else if (answer == TestAnswer.No)
                        { // Unload the cartridge
                            if (UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true))
                                return; // Abort
                        }
                    }


                    // This is checked again after the branch above, so a cartridge the user just
                    // removed because they answered No is replaced here.
                    if (!Controller.CartridgeDetected)
                    {
                        // No cartridge, ask the user to place it.
                        // The second to last parameter means confirm manually that the cartridge is placed, and the last one that there is no need to replace the cartridge once the id is deteted.
                        if (LoadCartridge(false, false, 0, 1, false, "Please place the cartridge and a supporting plate on the thermal tray. Make sure that all the injection ports were filled with the appropriate injection test liquid. Press OK when it is done.",
                            ClientAttentionRequest.LoadCartridge, true, true, true, "", true))
                            return;
                    }
                }
            }
            catch (Exception)
            {
                // Something happened and the test failed.
                CompleteTest(TestResult.Failed,"Exception during Test preparation");
                return;
            }

            // Check what ports were selected for injection.
            List<int> ports = new List<int>();
            // TestParameters is read by position, in the order InitializeTest added them: 0
            // LoadCartridge, 1 to 4 ports A to D, 5 Pressure, 6 Time. Reordering the Add calls
            // there shifts every index used here and in DoReport.
            if ((bool)TestParameters[1].Value) {
                ports.Add(0);
                _portSelected[0] = true;
            }
            if ((bool)TestParameters[2].Value) {
                ports.Add(1);
                _portSelected[1] = true;
            }
            if ((bool)TestParameters[3].Value) {
                ports.Add(2);
                _portSelected[2] = true;
            }
            if ((bool)TestParameters[4].Value) {
                ports.Add(3);
                _portSelected[3] = true;
            }
           

            // Set the injection port to the port we want and do the injection
            // Need to change the Injection parameters if the one sent by the user is different
            int tempDuration = Controller.ControllerInjection.InjectionDuration;
            // The controller's own injection settings are saved here and put back on every exit
            // from the injection step, so the user's test values apply to this run only. Any new
            // return path between here and the restore must also restore both values.
            double tempPressure = Controller.ControllerInjection.InjectionPressure;
            Controller.ControllerInjection.InjectionPressure = (double)TestParameters[5].Value;
            Controller.ControllerInjection.InjectionDuration = (int)TestParameters[6].Value;

            try
            {
                SetTestProgress("Injecting cartridge", 0, 1, true);
                // A true return from DoInject is handled as an injection error, the same way
                // BeginTest, LoadCartridge and UnloadCartridge return true to stop the test.
                if (Controller.DoInject(ports, false))
                {
                    UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true);
                    CompleteTest(TestResult.Failed,"Error during injection.");
                    Controller.ControllerInjection.InjectionPressure = tempPressure;
                    Controller.ControllerInjection.InjectionDuration = tempDuration;
                    return;
                }
            }
            catch (Exception)
            {
                UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true);
                CompleteTest(TestResult.Failed, "Exception during injection.");
                Controller.ControllerInjection.InjectionPressure = tempPressure;
                Controller.ControllerInjection.InjectionDuration = tempDuration;
                return;
            }
            Controller.ControllerInjection.InjectionPressure = tempPressure;
            Controller.ControllerInjection.InjectionDuration = tempDuration;
            if (CheckAbort())
                return;

            // Eject the cartridge
            if (UnloadCartridge(0, 1, "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.", true, true, ClientAttentionRequest.RemoveCartridge, false, true))
                return;

            // Ask the user if the injection was correct
            int startChar = 65;  // Ascii letters start at 65, hence this first letter to show the the user is A.
            for (int i = 0; i < 4; i++)
            {
                // The message id is derived by offset, so PortASuccess through the next three enum
                // values must stay consecutive and in port order A, B, C, D. Port C (i = 2) sends
                // PortASuccess + 2.
                TestMessageID msgID = TestMessageID.PortASuccess + i;
                if (_portSelected[i])
                {
                    String portLetter = ((Char)(startChar + i)).ToString();
                    answer = AskForUserInput(msgID, "Please confirm that port " + portLetter + " was injected properly.",  TestAnswerType.YesNo);

                    if (answer == TestAnswer.Yes)
                        _GoodInjection[i] = true;
                    // Abort stops asking, so ports not yet confirmed keep _GoodInjection false and
                    // count as failed in AnalyzeTestResults if they were selected.
                    if (answer == TestAnswer.Abort)
                        break;

                }
            }

            // Analyze the results
            CompleteTest();
        }

        /// <summary>
        /// This function will be executed after the test is completed. This is intended to be used for complex analyses, otherwise you can do the analyses in the DoTest function. 
        /// The base one simply returns the Result field (you should set that field appropriately during the DoTest function)
        /// </summary>
        /// <returns>The test results: Passed, Aborted, or Failed</returns>
        public override TestResult AnalyzeTestResults()
        {

            for (int i = 0; i < 4; i++ )
            {
                // A port that was not selected never fails the test. If no port is selected the
                // result is Passed.
                if (!_GoodInjection[i] && _portSelected[i])
                    return TestResult.Failed;
            }

            return TestResult.Passed;
        }

    }
}
