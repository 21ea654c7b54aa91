/*
 * Runs instrument tests on a background thread: each test drives an instrument controller, talks
 * to the user through published events and writes an Excel report. A host calls InitializeTest to
 * bind a controller, then StartTest, which runs DoTest on a new thread. A derived DoTest calls
 * BeginTest, performs its steps through helpers such as GoTo, LoadPlate, WaitFor and
 * AskForUserInput, and ends with CompleteTest; helpers like GoTo, LoadPlate and WaitFor return
 * true when the test has been ended, so the caller must stop its steps at once. Abort requests and
 * user answers arrive from other threads through AbortTest and ContinueTest, which set a flag and
 * release a static wait handle shared by all tests. CompleteTest logs the run, homes the motors,
 * writes the report from an embedded template and publishes the final status.
 */
using DocumentFormat.OpenXml;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;

using XFE.Client.Domain;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Instrument.Controller;

namespace Test.TestBase
{
    /// <summary>
    /// Derived tests override DoTest, DoReport, LoadStyles, GetExportTemplate and
    /// AnalyzeTestResults; the base keeps run state, parameters and the report plumbing.
    /// </summary>
    public abstract class XFETestBase : IDisposable
    {
        /// <summary>
        /// Static, so one handle is shared by every test instance: AskForUserInput resets it and
        /// waits on it, and AbortTest or ContinueTest set it to release that wait. It starts
        /// unsignaled.
        /// </summary>
        public static ManualResetEvent requestPauseCompletedManualResetEvent = new ManualResetEvent(false);
        #region Private Members

        // General Test variables

        string _name;
        string _description;
        /// <summary>
        /// When true, CanStartNextTest refuses to go on unless this test passed.
        /// </summary>
        bool _mandatorySuccess;
        string _type;
        double _priority;
        /// <summary>
        /// Starts as Unknown and is overwritten by ResetTest, BeginTest and CompleteTest.
        /// </summary>
        TestResult _result;
        TestStatus _status;
        Guid _guid;

        /// <summary>
        /// Instruments this test supports; CanStartTest and IsTestCompatible require the connected
        /// controller's descriptor to be in this list.
        /// </summary>
        List<InstrumentDescriptor> _instrumentList;

        string _resultDescription;

        /// <summary>
        /// Parameter names are unique ignoring case, enforced by AddParameter and searched the same
        /// way by GetParameter and ModifyParameter.
        /// </summary>
        List<TestParameter> _parameters;
        /// <summary>
        /// Thread running DoTest; StartTest waits for a live one to end before replacing it, and
        /// Dispose aborts it.
        /// </summary>
        Thread _RunThreadProtocol;
        /// <summary>
        /// Raised by AbortTest or by a ContinueTest answer of Abort on another thread, read on the
        /// test thread through CheckAbort, and cleared by CheckAbort, BeginTest and TestAbortTask.
        /// </summary>
        bool _needToAbort;
        /// <summary>
        /// Set in StartTest just before the thread starts; together with _testEndTime from
        /// CompleteTest it goes into the test log entry and the report header.
        /// </summary>
        DateTime _testStartTime;
        DateTime _testEndTime;
        Guid _id;
        bool _needUser;

        /// <summary>
        /// Answer stored by ContinueTest before the wait handle is set, so AskForUserInput can read
        /// it after waking.
        /// </summary>
        TestAnswer _currentAnswer;

        /// <summary>
        /// Becomes true on the first InitializeTest; further calls do nothing until Dispose clears
        /// it.
        /// </summary>
        bool _initialized;
        bool _released;

        /// <summary>
        /// Kept at one second or more by the Duration setter.
        /// </summary>
        TimeSpan _duration;
        /// <summary>
        /// Workbook wrapper for the report being written; open only inside CreateReport or between
        /// StartMultiReport and EndMultiReport.
        /// </summary>
        OpenXMLUtil _xlsxwrapper;
        /// <summary>
        /// Maps style names to style indexes; it must hold BOLD_STYLE and NORMAL_STYLE by the time
        /// WriteTestGeneralInfo runs.
        /// </summary>
        IDictionary<string, UInt32Value> _stylemap;

        /// <summary>
        /// A test may not proceed until the controller has been connected for at least this long;
        /// zero by default, so no wait happens.
        /// </summary>
        TimeSpan _minimumConnectionTime;
        List<Guid> _mandatoryTests;
        bool _runningFromUtility;
        /// <summary>
        /// Heartbeat LED state saved by BeginTest and restored by CompleteTest.
        /// </summary>
        bool _oldHeartbeat;
        /// <summary>
        /// Written into the report header above the serial number.
        /// </summary>
        double _version;

        bool _useDefaultResultFileName;
        string _outputFileName;
        /// <summary>
        /// Report stream held open across loops in multi-report mode.
        /// </summary>
        FileStream _outputStream;

        /// <summary>
        /// When true, CreateReport writes nothing, and the host builds one report with
        /// StartMultiReport, DoMultiReport for each loop and EndMultiReport.
        /// </summary>
        bool _multiReport;
        int _loopIndex;
        int _numLoops;
        string _notes;

        /// <summary>
        /// Last user request published by AskForUserInput, kept so ResendPreviousRequest can
        /// publish it again.
        /// </summary>
        TestNeedUserAction _previousTestRequest = null;

        #endregion

        #region Services
        /// <summary>
        /// Imports are filled by MEF composition; EventAggregator, AuditLogManager and
        /// TestLogManager must be set before BeginTest or CompleteTest run, since both use them
        /// without null checks.
        /// </summary>
        [Import]
        public ITestLogFileManager TestLogManager { get; set; }
        /// <summary>
        /// Set only by InitializeTest; many methods use it without a null check, so the test must
        /// be initialized before they are called.
        /// </summary>
        private IInstrumentController _controller;

        [Import]
        public IConfigurationService ConfigurationService { get; set; }

        [Import]
        public IXfeCartridgeService CartridgeService { get; private set; }

        [Import]
        public IXfePlateService PlateService { get; private set; }

        [Import]
        public IXfeExportService ExportService { get; private set; }

        [Import]
        public IXfeFileManager FileManager { get; private set; }

        [Import]
        public IAuditLogFileManager AuditLogManager { get; set; }

        [Import]
        public ICalibrationDataFileManager CalibrationFileManager { get; set; }

        [Import]
        public ICartridgeBarcodeCacheProvider CartridgeBarcodeService { get; private set; }

        [Import]
        public IPlateBarcodeCacheProvider PlateBarcodeService { get; private set; }

        [Import]
        public IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        [Import]
        public IEventAggregator EventAggregator { get; private set; }

        [Import]
        public IDialogService DialogService { get; set; }

        #endregion

        #region Dispose

        /// <summary>
        /// Clears both lists and, if the run thread is still alive, stops it with Thread.Abort,
        /// which raises ThreadAbortException on that thread. Services and the controller reference
        /// are left as they are.
        /// </summary>
        public virtual void Dispose()
        {
            _initialized = false;
            _instrumentList.Clear();
            _parameters.Clear();

            if (_RunThreadProtocol != null)
            {
                if (_RunThreadProtocol.IsAlive)
                    _RunThreadProtocol.Abort();

                _RunThreadProtocol = null;

            }
        }

        /// <summary>
        /// The finalizer runs Dispose only for a test that was initialized.
        /// </summary>
        ~XFETestBase()
        {
            if (Initialized)
                Dispose();
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Priority -1 and Result Unknown mark a test that has not been set up or run; Status
        /// starts as Stoped so CanStartTest can pass.
        /// </summary>
        public XFETestBase()
        {

            _name = "";
            _description = "";
            _mandatorySuccess = false;
            _type = "";
            _priority = -1;
            _result = TestResult.Unknown;

            _instrumentList = new List<InstrumentDescriptor>();
            _parameters = new List<TestParameter>();
            _resultDescription = "";
            _RunThreadProtocol = null;
            _needToAbort = false;
            _needUser = false;

            _id = Guid.Empty;
            _initialized = false;
            _released = false;

            _duration = TimeSpan.FromSeconds(1);

            _status = TestStatus.Stoped;

            _minimumConnectionTime = TimeSpan.FromMinutes(0.0f);
            _mandatoryTests = new List<Guid>();
            _runningFromUtility = false;

            _previousTestRequest = null;

            // We start the version to 1.0 so it is changed inside the derived class when a new export template is released
            _version = 1.0;

            _useDefaultResultFileName = true;
            _outputFileName = "";
            _outputStream = null;
            _multiReport = false;
            _notes = "";
        }

        public bool UseDefaultResultFileName
        {
            get { return _useDefaultResultFileName; }
            set { _useDefaultResultFileName = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool RunningFromUtility
        {
            get { return _runningFromUtility; }
        }

        public string OutputFileName
        {
            get { return _outputFileName; }
            set { _outputFileName = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
  
        public bool MandatorySuccess
        {
            get { return _mandatorySuccess; }
            set { _mandatorySuccess = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public double Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public TestResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public TestStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Returns the live list, so callers add supported instruments to it directly.
        /// </summary>
        public List<InstrumentDescriptor> InstrumentList
        {
            get { return _instrumentList; }
        }

        public string ResultDescription
        {
            get { return _resultDescription; }
            set { _resultDescription = value; }
        }

        /// <summary>
        /// Read-only from outside; only AbortTest and ContinueTest raise it.
        /// </summary>
        public bool NeedToAbort
        {
            get { return _needToAbort; }
        }

        public IInstrumentController Controller
        {
            get {  return _controller;}
        }

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool NeedUser
        {
            get { return _needUser; }
            set { _needUser = value; }
        }

        public bool Initialized
        {
            get { return _initialized; }
        }

        public bool Released
        {
            get { return _released; }
            set { _released = value; }
        }

        public double Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public bool MultiReport
        {
            get { return _multiReport; }
            set { _multiReport = value; }
        }

        public int LoopIndex
        {
            get { return _loopIndex; }
            set { _loopIndex = value; }
        }

        public int NumLoops
        {
            get { return _numLoops; }
            set { _numLoops = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Values of one second or less become exactly one second: 0.5 s and 1 s both store 1 s,
        /// while 1.5 s is kept.
        /// </summary>
        public TimeSpan Duration
        {
            get { return _duration; }
            set { 
                _duration = value;
                
                if (_duration.TotalSeconds <= 1)
                    _duration = TimeSpan.FromSeconds(1);
            }
        }

        /// <summary>
        /// Null except while a report is being written.
        /// </summary>
        public OpenXMLUtil Xlsxwrapper
        {
            get { return _xlsxwrapper; }
        }
        
        public IDictionary<string, UInt32Value> StyleMap
        {
            get { return _stylemap; }
            set { _stylemap = value; }
        }

        public TimeSpan MinimumConnectionTime
        {
            get { return _minimumConnectionTime; }
            set { _minimumConnectionTime = value; }
        }

        public List<Guid> MandatoryTests
        {
            get { return _mandatoryTests; }
        }

        #endregion

        #region Test Info

        /// <summary>
        /// For Name "Leak", Type "pressure" and NeedUser true this gives "Leak [PRESSURE] (Need
        /// User)"; Type must not be null because ToUpper is called on it.
        /// </summary>
        public string Info
        {
            get
            {
                string partial = TestName + " [" + TestType.ToUpper() + "]";
                if (TestNeedUser)
                    partial += " (Need User)";

                return partial;
            }
        }

        /// <summary>
        /// Uses the explicit OutputFileName only when UseDefaultResultFileName is false and the
        /// name is not empty. Otherwise it builds a name from the serial number, the test name, an
        /// optional loop index and the current time; a Loop of -1 or below leaves out the LOOP
        /// part.
        /// </summary>
        public string CreateTestFileName(int Loop = -1)
        {
            if (_useDefaultResultFileName || _outputFileName.Length == 0)
            {
                DateTime now = DateTime.Now;
                string testFileName = "";

                if (Loop >= 0)
                    testFileName = Controller.InstrumentSerialNumber + "_" + Name + "_" + "LOOP_" + Loop.ToString() + "_" + now.ToShortDateString() + "_" + now.ToLongTimeString() + ".xlsx";
                else
                    testFileName = Controller.InstrumentSerialNumber + "_" + Name + "_" + now.ToShortDateString() + "_" + now.ToLongTimeString() + ".xlsx";

                // The date and time strings follow the current culture and may contain spaces,
                // slashes and colons, which are replaced so the name is a valid file name.
                // Example: "SN1_Leak_LOOP_2_" followed by the date and time, with those characters
                // turned into underscores, ending in .xlsx.
                testFileName = testFileName.Replace(' ', '_');
                testFileName = testFileName.Replace('/', '_');
                testFileName = testFileName.Replace(':', '_');

                DirectoryInfo path = new DirectoryInfo(Application.CommonAppDataPath);

                // The report folder is two levels above the common application data path, under
                // _sh\Tests, and is created if it is missing.
                string reportDirectory = path.Parent.Parent.FullName + "\\_sh\\Tests\\";

                if (!Directory.Exists(reportDirectory))
                    Directory.CreateDirectory(reportDirectory);

                return reportDirectory + testFileName;
            }

            return _outputFileName;
        }

        #endregion

        #region Test Parameter Management

        /// <summary>
        /// Adds a range-type parameter with current, default, minimum and maximum values. Names are
        /// compared ignoring case, so "Temp" and "TEMP" collide; a duplicate returns false and
        /// leaves the list unchanged.
        /// </summary>
        public bool AddParameter(string Name, object Current, object Default, object Min, object Max, string Unit = "", bool Locked = false)
        {
            foreach (TestParameter myParam in _parameters)
            {
                if (string.Equals(Name.ToLower(), myParam.Name.ToLower()))
                    return false;
            }

            TestParameter myNewParameter = new TestParameter(Name, Current, Default, Min, Max, Unit, Locked);
            _parameters.Add(myNewParameter);
            return true;
        }

        /// <summary>
        /// Same duplicate rule as the range overload, but this parameter takes its values from a
        /// list of allowed choices.
        /// </summary>
        public bool AddParameter(string Name, object Current, object Default, List<Object> List, bool Locked = false)
        {
            foreach (TestParameter myParam in _parameters)
            {
                if (string.Equals(Name.ToLower(), myParam.Name.ToLower()))
                    return false;
            }

            TestParameter myNewParameter = new TestParameter(Name, Current, Default, List, Locked);
            _parameters.Add(myNewParameter);
            return true;
        }

        /// <summary>
        /// The Test-prefixed properties below forward to the plain properties of the same meaning.
        /// </summary>
        public string TestName
        {
            get { return Name; }
        }

        public string TestDescription
        {
            get { return Description; }
        }

        public string TestType
        {
            get { return Type; }
        }

        public string TestResultDescription
        {
            get { return ResultDescription; }
        }

        public TestResult CurrentTestResult
        {
            get { return Result; }
        }

        public TestStatus CurrentTestStatus
        {
            get { return Status; }
        }

        public double TestPriority
        {
            get { return Priority; }
        }

        public Guid TestId
        {
            get { return Id; }
        }

        public bool TestNeedUser
        {
            get { return NeedUser; }
        }

        public bool TestMandatorySuccess
        {
            get { return MandatorySuccess; }
        }

        public bool TestIsReleased
        {
            get { return Released; }
        }

        public List<TestParameter> TestParameters
        {
            get { return _parameters; }
        }

        public TimeSpan TestDuration
        {
            get { return Duration; }
        }

        public string TestInfo
        {
            get { return Info; }
        }
        
        public TimeSpan TestMinimumConnectionTime
        {
            get { return MinimumConnectionTime; }
        }

        public double TestVersion
        {
            get { return Version; }
        }

        public string TestOutputFileName
        {
            get { return OutputFileName; }
            set { OutputFileName = value; }
        }

        public bool TestUseDefaultResultFileName
        {
            get { return UseDefaultResultFileName; }
            set { UseDefaultResultFileName = value; }
        }

        #endregion

        #region Test Parameter Management

        /// <summary>
        /// Case-insensitive lookup that returns the first match, or null when nothing matches or
        /// the list is empty.
        /// </summary>
        public TestParameter GetParameter(string name)
        {
            if (TestParameters.Count == 0)
                return null;

            foreach (TestParameter myParam in TestParameters)
            {
                if (string.Equals(name.ToLower(), myParam.Name.ToLower()))
                    return myParam;
            }
            
            return null;
        }

        #endregion

        #region Thread Management
        /// <summary>
        /// Entry point of the run thread; Data is the DoTestInfo built by StartTest with the loop
        /// index and loop count. The base version only runs BeginTest and reports a pass; derived
        /// tests override it with their own steps.
        /// </summary>
        public virtual void DoTest(Object Data)
        {
            BeginTest();
            CompleteTest(TestResult.Passed, "Test passed");
        }
        #endregion

        #region Test Act

        /// <summary>
        /// Decides whether the host may go on after this test, checking in order: a mandatory test
        /// that did not pass stops the chain, an Unknown result means the test never finished, and
        /// a test that is still running blocks. Example: MandatorySuccess true with Result Failed
        /// gives false; MandatorySuccess false with Result Failed gives true once Status is Stoped.
        /// </summary>
        public bool CanStartNextTest()
        {
            if ((Result != TestResult.Passed) && MandatorySuccess)
                return false;

            if (Result == TestResult.Unknown)
                return false;

            if (Status != TestStatus.Stoped)
                return false;

            return true;
        }

        /// <summary>
        /// True only when a controller is bound, the test is stopped, the controller is connected
        /// and not busy, and its instrument descriptor is listed in InstrumentList.
        /// </summary>
        public bool CanStartTest()
        {
            if (_controller == null)
                return false;

            if (Status != TestStatus.Stoped)
                return false;

            if (!Controller.ControllerCommunication.Connected)
                return false;

            if (Controller.ControllerMonitoring.Busy)
                return false;

            if (!InstrumentList.Contains(Controller.ControllerCommunication.InstrumentDescriptor))
                return false;

            return true;
        }

        /// <summary>
        /// Like CanStartTest, but it checks only that a controller exists and its instrument is
        /// supported, ignoring the connection and busy state.
        /// </summary>
        public bool IsTestCompatible()
        {
            if (_controller == null)
                return false;

            if (!InstrumentList.Contains(Controller.ControllerCommunication.InstrumentDescriptor))
                return false;

            return true;
        }

        /// <summary>
        /// Records the run context, starts DoTest on a new thread and returns true at once; the
        /// result arrives later through events and CompleteTest. It returns false only when there
        /// is no controller, although RunningFromUtility and the loop fields are set even then.
        /// </summary>
        public bool StartTest(bool FromUtility, bool NewLoop = false, int CurrentLoop = 0, int NumLoops = 0)
        {
            _runningFromUtility = FromUtility;

            LoopIndex = CurrentLoop;
            this.NumLoops = NumLoops;

            if (_controller == null)
                return false;

            // A new loop is announced before the thread starts, so listeners can reset their
            // per-loop views.
            if (NewLoop)
            {
                EventAggregator.GetEvent<TestStatusChangedEventBackground>().Publish(
                    new TestStatusChange(Id, TestStatusChangeEventType.TestStatusNewLoop, 1));
            }

            // Blocks the caller, checking every two seconds, until any previous run thread has
            // ended, so two runs of the same test never overlap.
            while ((_RunThreadProtocol != null) && _RunThreadProtocol.IsAlive)
            {
                Thread.Sleep(2000);
            }

            _RunThreadProtocol = new Thread(DoTest);
            _RunThreadProtocol.Name = "RunProtocolThread";

            _testStartTime = DateTime.Now;
            // The thread runs DoTest with a DoTestInfo that holds CurrentLoop and NumLoops.
            _RunThreadProtocol.Start(new DoTestInfo(CurrentLoop, NumLoops));

            return true;
        }
       
        /// <summary>
        /// Called from outside the test thread. Stops the current controller action, raises the
        /// abort flag for the next CheckAbort, and releases any AskForUserInput wait, which then
        /// returns Abort.
        /// </summary>
        public virtual void AbortTest()
        {
            Controller.AbortAction();
            _needToAbort = true;
            requestPauseCompletedManualResetEvent.Set();
        }

        /// <summary>
        /// Resumes a test that is waiting in AskForUserInput. The answer is stored before the
        /// handle is set so the waiting thread sees it; an Abort answer also stops the controller
        /// action and raises the abort flag.
        /// </summary>
        public virtual void ContinueTest(TestAnswer Answer)
        {
            _currentAnswer = Answer;
            if (Answer == TestAnswer.Abort)
            {
                Controller.AbortAction();
                _needToAbort = true;
            }
            else
            {
                Controller.ContinueAction(false);
            }

            requestPauseCompletedManualResetEvent.Set();
        }

        /// <summary>
        /// Passes NewValue to the first parameter whose name matches ignoring case and returns that
        /// parameter's Modify result; returns false when no name matches.
        /// </summary>
        public bool ModifyParameter(string Name, object NewValue)
        {
            foreach (TestParameter myParam in _parameters)
            {
                if (string.Equals(Name.ToLower(), myParam.Name.ToLower()))
                {
                    return myParam.Modify(NewValue);
                }
            }

            return false;
        }

        /// <summary>
        /// Opens the shared report file for multi-report mode and keeps the stream and wrapper in
        /// fields until EndMultiReport. Returns false when the test is not in multi-report mode or
        /// has no export template, since CreateExportFile returns true in that case.
        /// </summary>
        public bool StartMultiReport()
        {
            if (!_multiReport)
                return false;

            string fileName = CreateTestFileName(-1);

            if (fileName == null)
                return false;

            if (CreateExportFile(fileName))
                return false;

            _outputStream = new FileStream(fileName, FileMode.OpenOrCreate);
            if (_outputStream == null)
                return false;

            _xlsxwrapper = new OpenXMLUtil(_outputStream);
            if (_xlsxwrapper == null)
            {
                _outputStream = null;
                return false;
            }
          
            // If loading styles fails, the workbook is saved before the exception is logged and
            // rethrown.
            try
            {
                LoadStyles();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("Error {0}: {1}.\r\n{2}",
                    new object[] { ex.GetType().Name, ex.Message, ex.StackTrace.ToString() });
                _xlsxwrapper.Document.WorkbookPart.Workbook.Save();

                throw ex;
            }
          
            return true;
        }

        /// <summary>
        /// Writes the header, which needs _testEndTime and the loop values set by the runs, then
        /// saves the workbook and disposes the wrapper before the stream it writes into.
        /// </summary>
        public bool EndMultiReport()
        {
            if (!_multiReport)
                return false;

            if ((_outputStream == null) || (_xlsxwrapper == null))
                return false;

            // This data is populated inside DoReport, that's why we need
            // to write it after all the tests have been run

            WriteTestGeneralInfo();
            _xlsxwrapper.Document.WorkbookPart.Workbook.Save();

            _xlsxwrapper.Dispose();
            _xlsxwrapper = null;
            _outputStream.Dispose();
            _outputStream = null;

            return true;
        }

        // This method is called for every test loop that's previously been run to build a single report
        public virtual uint DoMultiReport(int Step, uint SartRow = 0)
        {
            // Do whatever the test needs to do in the MultiReport
            // This can range from just dumping all the data above each other in the sheet to
            // doing a real report (using the charting engine) per each loop.

            return 0;
        }

        /// <summary>
        /// Writes a single-run report: copies the template, opens it, loads styles, writes the
        /// header and calls DoReport. In multi-report mode it returns true without writing
        /// anything, and it returns false when there is no template. Any exception is logged and
        /// rethrown after the finally block has saved the workbook.
        /// </summary>
        public bool CreateReport()
        {
            if (_multiReport)
                return true;

            string fileName = CreateTestFileName(-1);

            if (fileName == null)
                return false;

            if(CreateExportFile(fileName))
                return false;

            // The wrapper is also stored in _xlsxwrapper because LoadStyles, GetStyleRef,
            // WriteTestGeneralInfo and DoReport reach the workbook through that field.
            using (FileStream outputStream = new FileStream(fileName, FileMode.OpenOrCreate))
            using (OpenXMLUtil xlsxwrapper = _xlsxwrapper = new OpenXMLUtil(outputStream))
            {
                try
                {
                    LoadStyles();
                    WriteTestGeneralInfo();
                    DoReport();
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError("Error {0}: {1}.\r\n{2}",
                        new object[] { ex.GetType().Name, ex.Message, ex.StackTrace.ToString() });
                    throw ex;
                }
                finally
                {
                    if (_xlsxwrapper != null)
                    {

                        _xlsxwrapper.Document.WorkbookPart.Workbook.Save();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Derived tests write their measurement data here; the header has already been written
        /// when this is called.
        /// </summary>
        public virtual void DoReport()
        {
        }

        #endregion

        #region Standard Test Tasks

        /// <summary>
        /// Runs when a test ends as Aborted. Clears the abort flag and the motor force-stop, then
        /// homes Z and then X, but only if either axis is in a state other than Stopped or XHome.
        /// </summary>
        public virtual void TestAbortTask()
        {
            _needToAbort = false;
            Controller.ControllerMotor.ForceStop = false;

            MotorStatus axisZStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.Z);
            MotorStatus axisXStatus = Controller.ControllerMotor.GetMotorStatus(MotorAxis.X);

            if ((axisXStatus != MotorStatus.Stopped && axisXStatus != MotorStatus.XHome) ||
                (axisZStatus != MotorStatus.Stopped && axisZStatus != MotorStatus.XHome))
            {
                Controller.ControllerMotor.HomeAxis(MotorAxis.Z);
                Controller.ControllerMotor.HomeAxis(MotorAxis.X);
            }
        }

        /// <summary>
        /// Derived tests return the manifest resource name of a template in their own assembly; the
        /// empty default means no report is written.
        /// </summary>
        public virtual string GetExportTemplate()
        {
            return "";
        }

        /// <summary>
        /// Consumes a pending abort: the flag is cleared first so the abort is handled only once,
        /// the test ends as Aborted, and true tells the caller to stop its steps.
        /// </summary>
        public bool CheckAbort()
        {
            if (NeedToAbort)
            {
                _needToAbort = false;

                CompleteTest(TestResult.Aborted, "Test Aborted");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Waits for waitSpan while publishing the remaining time and checking for abort. Returns
        /// true if the test was aborted and has already been completed, or false when the time ran
        /// out.
        /// </summary>
        public bool WaitFor(TimeSpan waitSpan, int CheckInterval = 1000, int WaitingEventTime=1000)
        {
            EventWaitHandle _checkEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            DateTime StartTime = DateTime.Now;
            TestStatusChangedEventBackground e = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            TimeSpan WaitTimeRemaining = waitSpan;
            DateTime LastEventTime = DateTime.Now;

            while (true)
            {
                _checkEvent.Reset();
                // The handle is never set, so each call waits the full CheckInterval; elapsed time
                // is checked about once per interval, so the wait can run past waitSpan by up to
                // one interval.
                _checkEvent.WaitOne(CheckInterval);

                DateTime currentTime = DateTime.Now;

                TimeSpan Elapsed = currentTime - StartTime;
                WaitTimeRemaining = waitSpan.Subtract(Elapsed);

                if (Elapsed >= waitSpan)
                    break;

                // With WaitingEventTime at 0 or below, no progress is published and abort is never
                // checked, so the wait cannot be cut short.
                if (WaitingEventTime > 0)
                {
                    TimeSpan WaitingTime = TimeSpan.FromMilliseconds(WaitingEventTime);
                    if ((currentTime - LastEventTime) >= WaitingTime)
                    {
                        // Remaining time is sent as hours:minutes:seconds without zero padding;
                        // with a waitSpan of 90 s and 30 s elapsed it reads "0:1:0".
                        TestStatusChange data = new TestStatusChange(Id,TestStatusChangeEventType.TestStatusWaiting, 
                            WaitTimeRemaining.Hours.ToString() + ":" + WaitTimeRemaining.Minutes.ToString() + ":" + WaitTimeRemaining.Seconds.ToString(),
                            Elapsed, waitSpan);

                        e.Publish(data);
                        LastEventTime = DateTime.Now;
                    }

                    if (CheckAbort())
                        return true;
                }
            }

            return false;
        }

        // Agitate For
        public bool MixFor(TimeSpan waitSpan, int CheckInterval = 1000, int WaitingEventTime = 1000)
        {
            // Uses the same timing, progress and abort logic as WaitFor, but turns agitation on
            // for the wait, publishes Mixing instead of Waiting, and turns agitation off on both
            // the abort exit and the timeout exit.
            EventWaitHandle _checkEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
            DateTime StartTime = DateTime.Now;
            TestStatusChangedEventBackground e = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            TimeSpan WaitTimeRemaining = waitSpan;
            DateTime LastEventTime = DateTime.Now;
            Controller.ControllerMotor.AgitateStatus = true;

            while (true)
            {
                _checkEvent.Reset();
                _checkEvent.WaitOne(CheckInterval);

                DateTime currentTime = DateTime.Now;

                TimeSpan Elapsed = currentTime - StartTime;
                WaitTimeRemaining = waitSpan.Subtract(Elapsed);

                if (Elapsed >= waitSpan)
                    break;

                if (WaitingEventTime > 0)
                {
                    TimeSpan WaitingTime = TimeSpan.FromMilliseconds(WaitingEventTime);
                    if ((currentTime - LastEventTime) >= WaitingTime)
                    {
                        TestStatusChange data = new TestStatusChange(Id,TestStatusChangeEventType.TestStatusMixing, 
                            WaitTimeRemaining.Hours.ToString() + ":" + WaitTimeRemaining.Minutes.ToString() + ":" + WaitTimeRemaining.Seconds.ToString(),
                            Elapsed, waitSpan);

                        e.Publish(data);
                        LastEventTime = DateTime.Now;
                    }

                    if (CheckAbort())
                    {
                        Controller.ControllerMotor.AgitateStatus = false;
                        return true;
                    }
                }
            }

            Controller.ControllerMotor.AgitateStatus = false;
            return false;
        }


        /// <summary>
        /// Binds the controller and resets the result only on the first call; later calls are
        /// ignored until Dispose clears Initialized. FromUtility is not used here, because
        /// StartTest records it.
        /// </summary>
        public virtual void InitializeTest(IInstrumentController Controller, bool FromUtility)
        {
            if (!Initialized)
            {
                _controller = Controller;
                ResetTest();
                _initialized = true;
            }
        }

        public virtual void ResetTest()
        {
            Result = TestResult.Unknown;
            ResultDescription = "";
        }

        /// <summary>
        /// The base version gives Unknown, so the parameterless CompleteTest reports Unknown unless
        /// a derived test overrides this.
        /// </summary>
        public virtual TestResult AnalyzeTestResults()
        {
            return TestResult.Unknown;
        }

        /// <summary>
        /// Maps Result to fixed text; any value other than Unknown, Aborted, Failed or NotStarted
        /// reads as a pass.
        /// </summary>
        public virtual string GetResultDescription()
        {
            if (Result == TestResult.Unknown)
                return "Result unknown";

            if (Result == TestResult.Aborted)
                return "Test aborted";

            if (Result == TestResult.Failed)
                return "Test Failed.";

            if (Result == TestResult.NotStarted)
                return "Test Not Started.";

            return "Test Passed.";            
        }
        #endregion

        public virtual void LoadStyles()
        {
        }

        /// <summary>
        /// Looks up a cell through the wrapper by defname and returns its style index, for use when
        /// filling StyleMap in LoadStyles.
        /// </summary>
        public UInt32Value GetStyleRef(string defname)
        {
            DocumentFormat.OpenXml.Spreadsheet.Cell cell = _xlsxwrapper.GetCell(defname, true);

            return cell.StyleIndex;
        }

        /// <summary>
        /// Prepares the instrument for a run: marks the controller busy and the test running,
        /// publishes Running, writes an audit entry, homes Z and then X, and optionally waits out
        /// the minimum connection time. Returns true when homing failed or the wait was aborted, in
        /// which case CompleteTest has already run. Returns false when the test may proceed, after
        /// saving the heartbeat LED state and turning the LED off.
        /// </summary>
        public bool BeginTest(bool DoWait = true)
        {
            TraceHelper.WriteInfo("Starting test: " + TestName);

            ResetTest();

            // Sets the controller to busy
            _controller.ControllerMonitoring.Busy = true;
            
            Result = TestResult.Unknown;
            ResultDescription = "";
            Status = TestStatus.Running;
            _needToAbort = false;

            // Fire event that test is started (so other parties can do whatever they need to do)
            TestStatusChangedEventBackground e = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
            TestStatusChange info = new TestStatusChange(Id, TestStatusChangeEventType.TestStatusRunning, 1);
            e.Publish(info);

            AuditLogEntry auditLogEntry = new AuditLogEntry();
            auditLogEntry.TimeStamp = DateTime.Now;
            auditLogEntry.LogType = AuditLogEntryType.TestStopped; //test is started
            auditLogEntry.ProcessItem = AuditLogEntry.AuditLogItem(AuditLogEntryType.TestStopped);
            auditLogEntry.Details = "Starting Test: " + Name;
            AuditLogManager.AddAuditLogEntry(auditLogEntry);

            // Z is homed before X; each GoTo passes -1 so no progress is shown, and a stall ends
            // the test.
            if (GoTo(MotorAxis.Z, MotorPosition.Home, -1, -1, true))
                return true;

            if (GoTo(MotorAxis.X, MotorPosition.Home, -1, -1, true))
                return true;

            if (DoWait)
            {
                // Example: with MinimumConnectionTime at 5 minutes and 2 minutes since connection,
                // WaitFor runs for 3 minutes; at 5 minutes or more there is no wait.
                TimeSpan timeSinceConnection = Controller.ControllerCommunication.TimeSinceConnection();
                if (timeSinceConnection < MinimumConnectionTime)
                {
                    // We need to wait Minimum connection time
                    TimeSpan waitSpan = MinimumConnectionTime;
                    waitSpan = waitSpan.Subtract(timeSinceConnection);
                    if (WaitFor(waitSpan))
                    {
                        return true;
                    }
                }
            }

            _oldHeartbeat = GetHeartBeat();
            SetHeartBeat(false);
            return false;
        }

        /// <summary>
        /// The same connection-time wait as in BeginTest, on its own, for tests that pass DoWait
        /// false; returns true if the wait was aborted.
        /// </summary>
        public bool WaitForConnectionTime()
        {
            TimeSpan timeSinceConnection = Controller.ControllerCommunication.TimeSinceConnection();
            if (timeSinceConnection < MinimumConnectionTime)
            {
                // We need to wait Minimum connection time
                TimeSpan waitSpan = MinimumConnectionTime;
                waitSpan = waitSpan.Subtract(timeSinceConnection);
                if (WaitFor(waitSpan))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Ends a run in a fixed order: abort cleanup for Aborted, then result and Stoped status,
        /// audit and test log entries, heartbeat restore, homing Z then X, the report, the final
        /// status event, and last clearing the controller busy flag. Report errors are logged and
        /// do not stop the remaining steps.
        /// </summary>
        public virtual void CompleteTest(TestResult TResult, string RDescription)
        {
            TraceHelper.WriteInfo("COMPLETEST " + TResult.ToString());
            
            // Test Abort wants us to reset. If the value is not good, the test will decide 
            // what to do
            if(TResult == TestResult.Aborted)
            {
                TestAbortTask();
            }

            Result = TResult;
            ResultDescription = RDescription;
            Status = TestStatus.Stoped;

            // Fire event that test is completed (so other parties can do whatever they need to do)
            TestStatusChangedEventBackground e = EventAggregator.GetEvent<TestStatusChangedEventBackground>();
 
            AuditLogEntry auditLogEntry = new AuditLogEntry();
            auditLogEntry.LogType = AuditLogEntryType.TestStopped; //test is done
            auditLogEntry.TimeStamp = DateTime.Now;
            auditLogEntry.ProcessItem = AuditLogEntry.AuditLogItem(AuditLogEntryType.TestStopped);
            auditLogEntry.Details = "Ending Test: " + Name + " = " + Result.ToString();
            AuditLogManager.AddAuditLogEntry(auditLogEntry);

            _testEndTime = DateTime.Now;

            TestLogEntry LogEntry = new TestLogEntry();

            LogEntry.TimeStamp = _testStartTime;
            LogEntry.TestName = Name;
            LogEntry.Result = TResult;
            LogEntry.ResultDescription = RDescription;
            LogEntry.EndTime = _testEndTime;

            TestLogManager.AddTestLogEntry(LogEntry);
            SetHeartBeat(_oldHeartbeat);
            Controller.ControllerMotor.HomeAxis(MotorAxis.Z);
            Controller.ControllerMotor.HomeAxis(MotorAxis.X);

            try
            {
                CreateReport();
            }
            catch (Exception ex)
            {
                TraceHelper.WriteError("Error {0}: {1}.\r\n{2}",
                    new object[] { ex.GetType().Name, ex.Message, ex.StackTrace });
            }

            TestStatusChange info;

            // Aborted publishes Aborted, NotStarted publishes Stopped, and every other result
            // publishes Completed with a value of 0 instead of 1.
            if (TResult == TestResult.Aborted)
                info = new TestStatusChange(Id, TestStatusChangeEventType.TestStatusAborted, 1);
            else if (TResult == TestResult.NotStarted)
                info = new TestStatusChange(Id, TestStatusChangeEventType.TestStatusStopped, 1);
            else
                info = new TestStatusChange(Id, TestStatusChangeEventType.TestStatusCompleted, 0);

            e.Publish(info);
        
            _controller.ControllerMonitoring.Busy = false;
        }

        /// <summary>
        /// Lets a derived test finish by analysis, taking the result from AnalyzeTestResults and
        /// the text from GetResultDescription.
        /// </summary>
        public void CompleteTest()
        {
            Result = AnalyzeTestResults();

            CompleteTest(Result, GetResultDescription());
        }

        /// <summary>
        /// Publishes a progress step to listeners, with ActionName, Position within Range and a
        /// status flag.
        /// </summary>
        public void SetTestProgress(string ActionName, int Position, int Range, bool Status = true)
        {
            TestProgressEventBackground e = EventAggregator.GetEvent<TestProgressEventBackground>();
            TestProgressChange ProgressInfo = new TestProgressChange(Id, ActionName, Position, Range, Status);

            e.Publish(ProgressInfo);
        }

        /// <summary>
        /// Pauses the test thread until a user answers. The shared handle is reset before
        /// publishing so an earlier signal cannot end this wait early, and while waiting the thread
        /// checks every 100 ms and keeps the instrument monitored. After AbortTest or an Abort
        /// answer it returns Abort; otherwise it returns the answer stored by ContinueTest.
        /// </summary>
        public TestAnswer AskForUserInput(TestMessageID MessageID, string Message, TestAnswerType AnswerType)
        {
            requestPauseCompletedManualResetEvent.Reset();

            TestNeedUserActionEvent e = EventAggregator.GetEvent<TestNeedUserActionEvent>();
            TestNeedUserAction argument = new TestNeedUserAction(Id, MessageID, Message, AnswerType);

            e.Publish(argument);

            bool signaled = false;
            _previousTestRequest = argument;

            while (!signaled)
            {
                signaled = requestPauseCompletedManualResetEvent.WaitOne(100);
                Controller.MonitorInstrument(false);
            }

            if (NeedToAbort)
            {
                return TestAnswer.Abort;
            }

            return _currentAnswer;
        }

        /// <summary>
        /// Publishes the last user request again, for example for a view that missed it; does
        /// nothing if no request has been sent.
        /// </summary>
        public void ResendPreviousRequest()
        {
            if (_previousTestRequest == null)
                return;

            TestNeedUserActionEvent e = EventAggregator.GetEvent<TestNeedUserActionEvent>();
            e.Publish(_previousTestRequest);
        }

        /// <summary>
        /// Returns true when the test must stop. It strips the cartridge when one is detected,
        /// detection is off, or ForceStrip is set, and a strip error ends the test as Aborted if
        /// SendEvents is true. With no cartridge it clears CartridgeWasLoaded and, if Eject is
        /// true, ejects the plate instead and returns EjectPlate's result. An exception ends the
        /// test as Aborted if SendEvents is true and returns true.
        /// </summary>
        public bool UnloadCartridge(int Position, int Range, String Message = "Please remove the plate and cartridge from the thermal tray. Press OK when it is done.",
            bool Eject = true, bool SendEvents = true, ClientAttentionRequest Request = ClientAttentionRequest.RemoveCartridge, bool ForceStrip = false, bool ReportErrors = true)
        {
            try
            {
                SetTestProgress("Unloading cartridge", Position, Range, true);

                if ((_controller.CartridgeDetected || !_controller.UseCartridgeDetection) || ForceStrip)
                {
                    if (_controller.DoStripCartridge(false, true, Eject, Message, Request, false, ReportErrors, false))
                    {
                        if (SendEvents)
                            CompleteTest(TestResult.Aborted, "Error during Unload");
                        return true;
                    }
                    else if (SendEvents && CheckAbort())
                    {
                        return true;
                    }
                }
                else
                {
                    if (_controller.CartridgeWasLoaded)
                    {
                        // Load has failed for some reason but not throwing exception...  set cartridge loaded to false
                        _controller.CartridgeWasLoaded = false;
                    }

                    if (Eject)
                    {
                        return EjectPlate(Position, Range, Message, Request);
                    }

                    return false;
                }
            }
            catch (Exception)
            {
                if (SendEvents)
                    CompleteTest(TestResult.Aborted, "Exception was thrown during Unload");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the controller's load sequence and returns true on error or exception, completing
        /// the test as Aborted only when SendCompleTestIfErrors is set; false means the load
        /// succeeded.
        /// </summary>
        public bool LoadCartridge(bool ReadBarcode, bool AskCalibrant, int Position, int Range, bool EjectSupportPlate = false, string Message
            = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadCartridge, bool DoPreload = true, bool ReportErrors = true,
            bool SendCompleTestIfErrors = true, string BarcodeImage="", bool FailOnBarcode = true)
        {

            try
            {
                SetTestProgress("Loading cartridge", Position, Range, true);

                if (_controller.DoLoadCartridge(ReadBarcode, AskCalibrant,false, true, EjectSupportPlate, Message, Request, DoPreload, true, ReportErrors, BarcodeImage, false))
                {
                    if (SendCompleTestIfErrors)
                        CompleteTest(TestResult.Aborted, "Error during during Load");

                    return true;
                }
            }
            catch (Exception)
            {
                if (SendCompleTestIfErrors)
                    CompleteTest(TestResult.Aborted, "Exception was thrown during Load");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when loading failed or threw; unlike LoadCartridge, it always completes the
        /// test as Aborted in that case.
        /// </summary>
        public bool LoadPlate(int Position, int Range, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadPlate)
        {
            try
            {
                SetTestProgress("Loading plate", Position, Range, true);

                if (_controller.DoLoadPlate(false, Message, Request))
                {
                    CompleteTest(TestResult.Aborted, "Error during during Load");

                    return true;
                }
            }
            catch (Exception)
            {
                CompleteTest(TestResult.Aborted, "Exception was thrown during Load");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Follows the same pattern as LoadPlate, but for ejecting; UnloadCartridge also uses it
        /// when no cartridge is present.
        /// </summary>
        public bool EjectPlate(int Position, int Range, string Message = "", ClientAttentionRequest Request = ClientAttentionRequest.LoadPlate)
        {
            try
            {
                SetTestProgress("Unloading plate", Position, Range, true);

                if (_controller.DoEjectPlate(false, Message, Request))
                {
                    CompleteTest(TestResult.Aborted, "Error during during Unload");
                    return true;
                }
            }
            catch (Exception)
            {
                CompleteTest(TestResult.Aborted, "Exception was thrown during Eject plate");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves one axis and checks the final motor state. Returns true when the test has ended,
        /// which happens on abort, on an invalid final status or on an exception, each of which
        /// completes the test. A stall with AbortOnStall false returns false without further
        /// checks. Progress is published only when TestPosition and TestRange are both zero or
        /// more.
        /// </summary>
        public bool GoTo(MotorAxis Axis, MotorPosition Position, int TestPosition, int TestRange, bool AbortOnStall = true)
        {
            try
            {
                if (TestPosition >= 0 && TestRange >= 0)
                    SetTestProgress("Moving " + Axis.ToString() + " to " + Position.ToString(), TestPosition, TestRange, true);

                MotorStatus status;
                bool ZWasIn = false;

                switch (Axis)
                {
                    case MotorAxis.X:
                        MoveInfo TrayInfo = new MoveInfo(MotorAxis.X, Position, false, false, false);

                        // X was not out before the move, so the Z axis status is also checked
                        // afterwards.
                        if (Controller.ControllerMotor.XMotorPosition != MotorPosition.Home)
                            ZWasIn = true;

                        Controller.DoMoveTray(TrayInfo, false);
                        break;

                    case MotorAxis.Z:
                        // Moving Z away from In to anything but Out also leads to checking X
                        // afterwards.
                        if ((Controller.ControllerMotor.ZMotorPosition != MotorPosition.Measure) && (Position != MotorPosition.Home))
                        {
                            ZWasIn = true;
                        }

                        MoveInfo ProbesInfo = new MoveInfo(MotorAxis.Z, Position, false, false, false);
                        Controller.DoMoveProbes(ProbesInfo, false);
                        break;
                }

                if (CheckAbort())
                    return true;

                // Only XHome and Stopped count as a valid final status; any other status,
                // including a stall when AbortOnStall is true, fails the test.
                status = Controller.ControllerMotor.GetMotorStatus(Axis);

                if ((status == MotorStatus.Stalled) && (!AbortOnStall))
                {
                    return false;
                }

                if ((status != MotorStatus.XHome) && (status != MotorStatus.Stopped))
                {
                    CompleteTest(TestResult.Failed, "Motor final position is not valid after move");

                    return true;
                }

                // Example: moving X to Home while X was somewhere else sets ZWasIn, so after the
                // move the status of Z is checked by the same rules.
                if (ZWasIn)
                {
                    MotorAxis OtherAxis;

                    if (Axis == MotorAxis.Z)
                        OtherAxis = MotorAxis.X;
                    else
                        OtherAxis = MotorAxis.Z;

                    status = Controller.ControllerMotor.GetMotorStatus(OtherAxis);

                    if ((status == MotorStatus.Stalled) && (!AbortOnStall))
                    {
                        return false;
                    }

                    if ((status != MotorStatus.XHome) && (status != MotorStatus.Stopped))
                    {
                        CompleteTest(TestResult.Failed, "Motor final position is not valid after move");

                        return true;
                    }

                }
            }
            catch (Exception)
            {
                CompleteTest(TestResult.Failed, "Exception was thrown during Move");
                
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only instruments that report 8 wells have the heartbeat LED, and it is set on the
        /// monitoring board and on the first EO board. Other instruments are left unchanged.
        /// </summary>
        public void SetHeartBeat(bool status)
        {
            if (Controller.ControllerCommunication.NumberOfWells == 8)
            {
                Controller.ControllerMonitoring.SetSpecialProperty("HeartbeatLED", status);
                Controller.ControllerEO.SetSpecialProperty(BoardAddress.EOBoard1, "HeartbeatLED", status);
            }
        }

        /// <summary>
        /// Reads the LED from the monitoring board on 8-well instruments and returns false on all
        /// others.
        /// </summary>
        public bool GetHeartBeat()
        {
            bool status = false;

            if (Controller.ControllerCommunication.NumberOfWells == 8)
            {
                status = (bool)Controller.ControllerMonitoring.GetSpecialProperty("HeartbeatLED");
            }

            return status;
        }

        /// <summary>
        /// Copies the template named by GetExportTemplate from this test's assembly resources to
        /// exportFileName in 8 KB chunks, overwriting any existing file. Returns false on success
        /// and true when the template name is empty; callers skip the report when it returns true.
        /// </summary>
        private bool CreateExportFile(string exportFileName)
        {
            // Get the template;
            string templateName = GetExportTemplate();

            if (templateName.Length == 0)
                return true;

            using (Stream input = GetType().Assembly.GetManifestResourceStream(templateName))
            using (Stream output = File.Create(exportFileName))
            {
                var buffer = new byte[8192];
                int bytesRead;

                // Read returns 0 at the end of the stream, which ends the copy.
                while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                }
            }

            return false;
        }

        /// <summary>
        /// Fills the template's named ranges with the serial number, date, start and end times and
        /// the notes. The template must define SERIAL_NUMBER, and StyleMap must hold BOLD_STYLE and
        /// NORMAL_STYLE.
        /// </summary>
        void WriteTestGeneralInfo()
        {
            _xlsxwrapper.SetValueForNamedRange("SERIAL_NUMBER", _controller.InstrumentSerialNumber ?? "");
            _xlsxwrapper.SetValueForNamedRange("TEST_DATE", _testStartTime.ToShortDateString());
            _xlsxwrapper.SetValueForNamedRange("TIME_START", _testStartTime.ToLongTimeString());
            _xlsxwrapper.SetValueForNamedRange("TIME_END", _testEndTime.ToLongTimeString());

            _xlsxwrapper.SetValueForNamedRange("TESTNOTES", this.Notes);

            DefinedNameVal snName = Xlsxwrapper.GetDefinedNameByKey("SERIAL_NUMBER");
            string sheetName = snName.SheetName;
            // The version goes two rows above the serial number, in the same column; if
            // SERIAL_NUMBER starts at row 10, the version is written to row 8.
            UInt32 verRow = (UInt32.Parse(snName.StartRow) - 2);

            _xlsxwrapper.SetValue(sheetName, snName.StartColumn, verRow, Version, StyleMap["BOLD_STYLE"]);

            // For more than one loop, the same row also shows the loop as LoopIndex plus one in
            // columns 3 to 6, so index 0 of 3 loops appears as 1 of 3.
            if (NumLoops > 1)
            {
                _xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(3), verRow, "LOOP:", StyleMap["BOLD_STYLE"]);
                _xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(4), verRow, LoopIndex + 1, StyleMap["NORMAL_STYLE"]);
                _xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(5), verRow, "of", StyleMap["BOLD_STYLE"]);
                _xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(6), verRow, NumLoops, StyleMap["NORMAL_STYLE"]);
            }
        }
    }
}
