/*
 * Runs a leak check on the injection system: it raises the injection line to a target pressure,
 * turns the compressor off, samples the pressure at a fixed interval for a set wait time, and
 * fails if the drop from start to end reaches the allowed loss. InitializeTest builds four
 * parameters whose list positions are read by index everywhere else: 0 target pressure, 1 maximum
 * loss, 2 wait time in ms, 3 read interval in ms. DoTest fills the sample lists and the start, end
 * and loss fields that AnalyzeTestResults, GetResultDescription and DoReport read, and ResetTest
 * clears them between runs. The explicit ITestInterface members at the end forward to the base
 * class.
 */
namespace HoldingPressureTest
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Threading;
    using DocumentFormat.OpenXml;
    using XFE.Infrastructure;
    using XFE.Infrastructure.Diagnostics;
    using XFE.Infrastructure.Events;
    using XFE.Infrastructure.Helpers;
    using XFE.Infrastructure.Instrument.Controller;
    using XFE.Infrastructure.Interfaces.Services;

    /// <summary>
    /// The MEF Export lets composition discover this class as an ITestInterface part, after which
    /// OnImportsSatisfied runs.
    /// </summary>
    [Export(typeof(ITestInterface))]
    [ExportOrderMap("OverallSystemTest3")]
    public class HoldingPressureTest : Test.TestBase.XFETestBase, ITestInterface, System.ComponentModel.Composition.IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// GetExportTemplate joins this name to the "HoldingPressureTest." prefix.
        /// </summary>
        private const string ASSAY_TEMPLATE_FILE = "HoldingPressureTestTemplateRedux.xlsx";
        /// <summary>
        /// These four fields only seed the parameter values in InitializeTest; the rest of the
        /// class reads TestParameters instead.
        /// </summary>
        private double _targetPressure;
        private double _maximumLoss;
        private int _duration;
        private int _interval;
        /// <summary>
        /// Nothing in this class signals the handle, so each WaitOne on it returns after its
        /// timeout and works as a pause.
        /// </summary>
        private EventWaitHandle _waitHandle;
        /// <summary>
        /// Set from the start and end readings in DoTest; AnalyzeTestResults compares it with
        /// parameter 1.
        /// </summary>
        private double _pressureLoss;
        private double _startPressure;
        private double _endPressure;
        /// <summary>
        /// _pressureTime and _pressureData are parallel lists: the same index holds the elapsed
        /// time and the pressure of one sample.
        /// </summary>
        private List<TimeSpan> _pressureTime;
        private List<double> _pressureData;

        public void OnImportsSatisfied()
        {
            this.Id = new Guid("{68FDFB93-896A-49F5-88E0-175D0C7EB28E}");
            this.Version = 1.2;
            this.Name = "Holding Pressure Test";
            this.Description = "This test will check if there is any leak in the injection system.";
            this.MandatorySuccess = true;
            this.Priority = 5d;
            this.Type = "INJECTION";
            this.NeedUser = true;
            this.InstrumentList.Add((InstrumentDescriptor)2);
            this.InstrumentList.Add((InstrumentDescriptor)3);
            this.InstrumentList.Add((InstrumentDescriptor)4);
            this.InstrumentList.Add((InstrumentDescriptor)5);
            this.InstrumentList.Add((InstrumentDescriptor)6);
            this.InstrumentList.Add((InstrumentDescriptor)1);
            this.InstrumentList.Add((InstrumentDescriptor)7);
            this.Released = false;
            // Manual reset and created unsignaled, so a timed WaitOne waits for its full timeout.
            this._waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            this._pressureTime = new List<TimeSpan>();
            this._pressureData = new List<double>();
            // Default run length until InitializeTest or ResetTest derives it from the WaitTime
            // parameter.
            this.Duration = TimeSpan.FromSeconds(2);
        }

        public override void LoadStyles()
        {
            // A new map is built on each call, so calling LoadStyles again cannot hit a duplicate
            // key in Add.
            this.StyleMap = new Dictionary<string, UInt32Value>();

            string[] styles = { "BOLD_STYLE", "ITALIC_STYLE", "UNDERLINE_STYLE", "GRID_STYLE", "GAGNAM_STYLE",
                "GRID_TITLE_STYLE", "ERROR_STYLE", "LOW_KEY_ERROR_STYLE", "GRID_ERROR_STYLE", "GRID_GOOD_STYLE",
                "BLUE_FILL_STYLE", "RED_FILL_STYLE", "GREEN_FILL_STYLE", "ORANGE_FILL_STYLE", "TAN_FILL_STYLE",
                "BLUE_FILL_GRID_STYLE", "RED_FILL_GRID_STYLE", "GREEN_FILL_GRID_STYLE", "ORANGE_FILL_GRID_STYLE",
                "TAN_FILL_GRID_STYLE", "NORMAL_STYLE", "RIGHT_JUSTIFY_STYLE", "CENTER_STYLE", "RIGHT_JUSTIFY_BOLD_STYLE",
                "CENTER_BOLD_STYLE", "RIGHT_JUSTIFY_GRID_STYLE", "CENTER_GRID_STYLE", "NUMBER_STYLE", "NERD_STYLE",
                "GRID_ABORT_STYLE" };

            // Dictionary.Add throws on a repeated name, so the array entries must stay distinct;
            // DoReport looks up GRID_GOOD_STYLE, GRID_ERROR_STYLE, GRID_ABORT_STYLE and
            // CENTER_GRID_STYLE and needs them present.
            foreach (string s in styles)
                this.StyleMap.Add(s, this.GetStyleRef(s));
        }

        public override string GetExportTemplate()
        {
            return "HoldingPressureTest." + ASSAY_TEMPLATE_FILE;
        }

        public override void ResetTest()
        {
            base.ResetTest();
            this._pressureTime.Clear();
            this._pressureData.Clear();
            this._pressureLoss = 0;
            // Parameters exist only after InitializeTest, hence the count check; the (int) cast
            // unboxes, so WaitTime must be stored as an int, e.g. 2000 gives a 2 s Duration.
            if (this.TestParameters.Count > 0)
                this.Duration = TimeSpan.FromMilliseconds((int)this.TestParameters[2].Value);
            // A WaitTime of zero or less falls back to a 1 s Duration.
            if (this.Duration.TotalSeconds <= 0)
                this.Duration = TimeSpan.FromSeconds(1);
        }

        public override void DoReport()
        {
            // The FINAL_RESULT defined name locates the single result cell; a result not matched
            // by any branch below leaves that cell unwritten.
            DefinedNameVal dnv = this.Xlsxwrapper.GetDefinedNameByKey("FINAL_RESULT");
            if (this.Result == TestResult.Passed)
                this.Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, uint.Parse(dnv.StartRow.ToString()),
                                            "PASSED", this.StyleMap["GRID_GOOD_STYLE"]);
            else if (this.Result == TestResult.Failed)
                this.Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, uint.Parse(dnv.StartRow.ToString()),
                                            "FAILED", this.StyleMap["GRID_ERROR_STYLE"]);
            else if (this.Result == TestResult.Aborted)
                this.Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, uint.Parse(dnv.StartRow.ToString()),
                                            "ABORTED", this.StyleMap["GRID_ABORT_STYLE"]);
            else if (this.Result == TestResult.NotStarted)
                this.Xlsxwrapper.SetValue(dnv.SheetName, dnv.StartColumn, uint.Parse(dnv.StartRow.ToString()),
                                            "NOT STARTED", this.StyleMap["GRID_ABORT_STYLE"]);

            // Parameter values go to the sheet for every outcome; the casts must match the stored
            // types, double for indices 0 and 1 and int for 2 and 3.
            this.Xlsxwrapper.SetValueForNamedRange("TPRESSURE", (double)this.TestParameters[0].Value);
            this.Xlsxwrapper.SetValueForNamedRange("TIME", (int)this.TestParameters[2].Value);
            this.Xlsxwrapper.SetValueForNamedRange("INTERVAL", (int)this.TestParameters[3].Value);
            this.Xlsxwrapper.SetValueForNamedRange("LOSS", (double)this.TestParameters[1].Value);
            // Aborted and not-started runs stop here, so their measurement cells and sample table
            // are not written.
            if (this.Result == TestResult.Aborted || this.Result == TestResult.NotStarted)
                return;

            this.Xlsxwrapper.SetValueForNamedRange("STARTPRESSURE", this._startPressure);
            this.Xlsxwrapper.SetValueForNamedRange("ENDPRESSURE", this._endPressure);
            this.Xlsxwrapper.SetValueForNamedRange("PRESSURELOSS", this._pressureLoss);
            // OUTPUT marks the first row of the sample table; each sample takes one row, elapsed
            // ms in column 1 and pressure in column 2, so three samples starting at row 10 fill
            // rows 10 to 12.
            DefinedNameVal start = this.Xlsxwrapper.GetDefinedNameByKey("OUTPUT");
            string sheetName = start.SheetName;
            uint row = uint.Parse(start.StartRow);
            int index = 0;
            foreach (TimeSpan ts in this._pressureTime)
            {
                this.Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), row, ts.TotalMilliseconds,
                                    this.StyleMap["CENTER_GRID_STYLE"]);
                // The shared index pairs each pressure with the time recorded at the same
                // position.
                this.Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(2), row, this._pressureData[index],
                   this.StyleMap["CENTER_GRID_STYLE"]);
                ++index;
                ++row;
            }
        }

        public override void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            // A second call returns at once and keeps the existing parameters and any values
            // changed since.
            if (this.Initialized)
                return;
            base.InitializeTest(Controller, FromUtility);

            this._targetPressure = 6;
            this._maximumLoss = 0.5;
            this._duration = 0x7d0;
            this._interval = 100;
            // Clearing before the four Adds fixes the positions 0 to 3 that the rest of the class
            // reads by index.
            this.TestParameters.Clear();
            var v1 = new TestParameter("TargetPressure", this._targetPressure, 6d, 0.5, 8.0, "PSI", false);
            var v2 = new TestParameter("MaximumPressureLoss", this._maximumLoss, 0.5, 0.1, 2.0, "PSI", false);
            // WaitTime starts at 0x7d0, which is 2000 ms; 0x1388 is 5000.
            var v3 = new TestParameter("WaitTime", this._duration, 0x7d0, 500, 0x1388, "ms", false);
            var v4 = new TestParameter("ReadInterval", this._interval, 100, 50, 0x1388, "ms", false);
            this.TestParameters.Add(v1);
            this.TestParameters.Add(v2);
            this.TestParameters.Add(v3);
            this.TestParameters.Add(v4);

            // Same derivation as in ResetTest: 2000 ms gives a 2 s Duration, and a value of zero
            // or less falls back to 1 s.
            this.Duration = TimeSpan.FromMilliseconds((int)this.TestParameters[2].Value);
            if (this.Duration.TotalSeconds <= 0)
                this.Duration = TimeSpan.FromSeconds(1);
        }

        public override void DoTest(object Data)
        {
            // A true result from BeginTest ends the run before any hardware is touched.
            if (this.BeginTest()) return;

            // unload plate
            if (this.Controller.CartridgeDetected && this.UnloadCartridge(1, 1,
                "Please remove the plate and cartridge from the thermal tray. Press OK when it is done."))
                    return;

            if (this.Controller.ControllerEO.NumWellsPerAnalyte == 8)
                this.Controller.ControllerInjection.GetSpecialProperty("InjectionZeroTest");

            // The current injection pressure setpoint is saved first so that every later exit
            // (failure, abort or normal end) can put it back.
            double ip = this.Controller.ControllerInjection.InjectionPressure;
            this.Controller.ControllerInjection.InjectionPressure = (double)this.TestParameters[0].Value;
            // The valve is set with the call that has no open: true argument, the same form used
            // after venting, before the compressor starts.
            this.Controller.ControllerInjection.SetValveStatus();
            this.Controller.ControllerInjection.CompressorStatus = true;
            try
            {
                // An exception here means the target was not reached; the handler marks the test
                // Failed, restores the setpoint and stops the compressor.
                this.Controller.ControllerInjection.WaitForInjectionPressure();
            }
            catch (Exception ex)
            {
                this.CompleteTest(TestResult.Failed, "Target pressure not reached - " + ex.Message);
                this.Controller.ControllerInjection.InjectionPressure = ip;
                this.Controller.ControllerInjection.CompressorStatus = false;
                return;
            }

            // With the compressor off, any further change in the reading comes from the sealed
            // line; the start pressure is read right after.
            this.Controller.ControllerInjection.CompressorStatus = false;
            this._startPressure = this.Controller.ControllerInjection.Pressure;
            // On abort the setpoint is restored before returning.
            if (this.CheckAbort())
            {
                this.Controller.ControllerInjection.InjectionPressure = ip;
                return;
            }

            // Elapsed time is taken from the clock, not counted from intervals, so the number of
            // samples depends on read time too: WaitTime 2000 and ReadInterval 100 give about 20
            // samples, the first near 0 ms.
            DateTime now = DateTime.Now;
            while (true)
            {
                TimeSpan ts = DateTime.Now - now;
                if (ts.TotalMilliseconds >= (int)this.TestParameters[2].Value)
                    break;
                this._pressureTime.Add(ts);
                this._pressureData.Add(this.Controller.ControllerInjection.Pressure);
                // Reset before each wait keeps WaitOne from returning early, so each pause lasts
                // ReadInterval ms.
                this._waitHandle.Reset();
                this._waitHandle.WaitOne((int)this.TestParameters[3].Value);
                if (this.CheckAbort())
                {
                    this.Controller.ControllerInjection.InjectionPressure = ip;
                    return;
                }
            }
            // The end pressure is a fresh reading taken after the loop, not the last sample; start
            // 6.0 and end 5.7 give a loss of 0.3, and a rise in pressure gives a negative loss.
            this._endPressure = this.Controller.ControllerInjection.Pressure;
            this._pressureLoss = this._startPressure - this._endPressure;
            this.Controller.ControllerInjection.InjectionPressure = ip;
            // Venting sequence: open the valve, pause 2 s, then set the valve back with the
            // default call before completing.
            this.Controller.ControllerInjection.SetValveStatus(open: true);
            this._waitHandle.Reset();
            this._waitHandle.WaitOne(2000);
            this.Controller.ControllerInjection.SetValveStatus();
            this.CompleteTest();
        }

        public override TestResult AnalyzeTestResults()
        {
            // based on the pressure loss and allowable pressure loss, determine pass or fail
            if (this._pressureLoss >= (double)this.TestParameters[1].Value)
                return TestResult.Failed;
            // Reached only when the loss is below the limit, e.g. 0.49 against 0.5; a loss of
            // exactly 0.5 fails, and a negative loss passes.
            return TestResult.Passed;
        }

        public override void TestAbortTask()
        {
            base.TestAbortTask();
            this.Controller.ControllerInjection.SetValveStatus(open: true); // open valve to let partial pressure releases
            // The same 2 s vent pause and valve reset as at the end of DoTest.
            this._waitHandle.Reset();
            this._waitHandle.WaitOne(2000);
            this.Controller.ControllerInjection.SetValveStatus();
        }
        /// <summary>
        /// Gets the detailed result description.
        /// </summary>
        public override string GetResultDescription()
        {
            // A result whose value is -1 gets an empty description.
            if ((int)this.Result == -1)
                return "";
            if (this.Result == TestResult.Aborted)
                return "Test aborted";
            if (this.Result == TestResult.NotStarted)
                return "Test Not Started.";
            // Any result not caught above, including Passed, falls to the else branch and reports
            // the passed text with the loss.
            if (this.Result == TestResult.Failed)
                return "The test failed. The pressure loss was " + this._pressureLoss.ToString();
            else
                return "The test passed. The pressure loss was " + this._pressureLoss.ToString();
        }

        /// <summary>
        /// Explicit interface members like this one are reachable only through an ITestInterface
        /// reference, and each one returns the base class member of the same name.
        /// </summary>
        string ITestInterface.TestName
        {
            get { return base.TestName; }
        }

        Guid ITestInterface.TestId
        {
            get { return base.TestId; }
        }

        string ITestInterface.TestDescription
        {
            get { return base.TestDescription; }
        }

        string ITestInterface.TestType
        {
            get { return base.TestType; }
        }

        string ITestInterface.TestResultDescription
        {
            get { return base.TestResultDescription; }
        }

        TestResult ITestInterface.CurrentTestResult
        {
            get { return base.CurrentTestResult; }
        }

        TestStatus ITestInterface.CurrentTestStatus
        {
            get { return base.CurrentTestStatus; }
        }

        double ITestInterface.TestPriority
        {
            get { return base.TestPriority; }
        }

        bool ITestInterface.TestNeedUser
        {
            get { return base.TestNeedUser; }
        }

        double ITestInterface.TestVersion
        {
            get { return base.TestVersion; }
        }

        /// <summary>
        /// The setter also forwards, so a value written through the interface is stored in the base
        /// class.
        /// </summary>
        string ITestInterface.TestOutputFileName
        {
            get { return base.TestOutputFileName; }
            set { base.TestOutputFileName = value; }
        }

        bool ITestInterface.TestUseDefaultResultFileName
        {
            get { return base.TestUseDefaultResultFileName; }
            set { base.TestUseDefaultResultFileName = value; }
        }

        bool ITestInterface.TestIsReleased
        {
            get { return base.TestIsReleased; }
        }

        List<TestParameter> ITestInterface.TestParameters
        {
            get { return base.TestParameters; }
        }

        bool ITestInterface.TestMandatorySuccess
        {
            get { return base.TestMandatorySuccess; }
        }

        string ITestInterface.TestInfo
        {
            get { return base.TestInfo; }
        }

        TimeSpan ITestInterface.TestDuration
        {
            get { return base.TestDuration; }
        }

        TimeSpan ITestInterface.TestMinimumConnectionTime
        {
            get { return base.TestMinimumConnectionTime; }
        }

        List<Guid> ITestInterface.MandatoryTests
        {
            get { return base.MandatoryTests; }
        }

        bool ITestInterface.RunningFromUtility
        {
            get { return base.RunningFromUtility; }
        }

        string ITestInterface.Notes
        {
            get { return base.Notes; }
            set { base.Notes = value; }
        }

        /// <summary>
        /// The interface methods pass their arguments to the base class unchanged and return its
        /// result.
        /// </summary>
        bool ITestInterface.CanStartNextTest()
        {
            return base.CanStartNextTest();
        }

        bool ITestInterface.CanStartTest()
        {
            return base.CanStartTest();
        }

        bool ITestInterface.StartTest(bool FromUtility, bool NewLoop, int LoopIndex, int NumLoops)
        {
            return base.StartTest(FromUtility, NewLoop, LoopIndex, NumLoops);
        }

        bool ITestInterface.ModifyParameter(string Name, object NewValue)
        {
            return base.ModifyParameter(Name, NewValue);
        }

        bool ITestInterface.CreateReport()
        {
            return base.CreateReport();
        }

        bool ITestInterface.IsTestCompatible()
        {
            return base.IsTestCompatible();
        }

        TestParameter ITestInterface.GetParameter(string name)
        {
            return base.GetParameter(name);
        }

        void ITestInterface.ResendPreviousRequest()
        {
            base.ResendPreviousRequest();
        }
    }
}
