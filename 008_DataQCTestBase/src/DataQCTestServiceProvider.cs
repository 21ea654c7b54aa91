/*
 * Runs a chosen sequence of data QC tests against an assay and exports their results to an Excel
 * workbook copied from an embedded template. StartMultipleTest gives every selected test the
 * calculators, starts the first one and subscribes OnTestStatusChanged. That handler starts each
 * following test when the previous one reports Completed or Aborted, and calls EndMultipleTest
 * after the last. Test settings live in one XML file in the data directory, which
 * GetAvailableTests reloads into the registered tests and writes back whenever the assay has plate
 * tick data. ExportDataQC opens the copied template, reads named-cell styles into StyleMap, lets
 * BuildExportData fill _reportData, _wellsErrorTypes and _hasTemperatureError, and then DoReport
 * and WriteData turn that state into a colored well grid and rows of errors and warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces;
using XFE.Client.Domain.Assay;
using Microsoft.Practices.Prism.Events;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using DocumentFormat.OpenXml;

namespace DataQCTestBase
{
    /// <summary>
    /// Exported as a shared part, so every importer of the interface in one container gets this
    /// same instance, and with it the same run state, style map and report data.
    /// </summary>
    [Export(typeof(IDataQCTestServiceProviderInterface))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DataQCTestServiceProvider : IDisposable, IDataQCTestServiceProviderInterface
    {
        /// <summary>
        /// Source of the registered tests: DataQCTests is enumerated for availability,
        /// configuration load and save, and name lookups, and GetDataQCTest resolves GUIDs to
        /// tests.
        /// </summary>
        [Import]
        public IAppAndInstrumentLocator AppAndInstrumentLocator
        {
            get;
            set;
        }

        /// <summary>
        /// Carries DataQCTestStatusChanged in both directions: this class publishes the all-started
        /// and all-finished notices and also listens on the same event for each test's Completed
        /// and Aborted statuses.
        /// </summary>
        [Import]
        private IEventAggregator EventAggregator
        {
            get;
            set;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Tests of the current run in execution order; replaced by each StartMultipleTest and
        /// indexed by _CurrentTestIndex.
        /// </summary>
        List<IDataQCTestInterface> _CurrentTestList;
        /// <summary>
        /// True from StartMultipleTest until EndMultipleTest, or reset at once when the list is
        /// empty; exposed as RunningTests.
        /// </summary>
        bool _Running;
        /// <summary>
        /// Position in _CurrentTestList of the test now running; moved forward only through
        /// NextCompatibleTest.
        /// </summary>
        int _CurrentTestIndex;
        /// <summary>
        /// Set by AbortMultipleTest and read by OnTestStatusChanged to choose between aborting the
        /// whole remaining run and skipping just the current test.
        /// </summary>
        bool _AbortAll;

        /// <summary>
        /// File name joined onto XfeSettings.DataDirectory by DataFile.
        /// </summary>
        private const string DataFileName = "DataQCConfiguration.xml";
        /// <summary>
        /// Assay file name without its directory, set by StartMultipleTest and written into the
        /// export's ASSAY_FILE_NAME_CELL and into the start and finish events.
        /// </summary>
        string _currentAssayName;
        IXfeAssay _currentAssay;

        /// <summary>
        /// The report containers must exist before BuildExportData runs, because it clears them
        /// rather than replacing them.
        /// </summary>
        public DataQCTestServiceProvider()
        {
            _reportData = new Dictionary<string, List<QCReportData>>();
            _wellsErrorTypes = new Dictionary<int, int>();
            _normalizationIsAvailable = false;
        }

        /// <summary>
        /// Lets callers see whether a run is in progress; it turns false inside EndMultipleTest,
        /// which runs on the background thread that handles the last status event.
        /// </summary>
        public bool RunningTests
        {
            get
            {
                return _Running;
            }
        }

        /// <summary>
        /// Every StartMultipleTest overwrites this, so a value set here lasts only until the next
        /// run starts.
        /// </summary>
        public string CurrentAssayName
        {
            get
            {
                return _currentAssayName;
            }
            set
            {
                _currentAssayName = value;
            }
        }
        /// <summary>
        /// Returns the registered tests whose InitializeTest accepts this assay, in locator order.
        /// Besides filtering, it initializes every test against the assay and then reloads and
        /// rewrites the configuration file, so each call affects all tests. With no plate tick data
        /// it returns an empty list before any test is initialized or any file is touched.
        /// </summary>
        public List<IDataQCTestInterface> GetAvailableTests(IXfeAssay Assay)
        {
            List<IDataQCTestInterface> availableTests = new List<IDataQCTestInterface>();
            // If Data Qc Data hasn't been imported exit.
            if (((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.PlateTickDataSets.Count == 0)
            {
                return availableTests;
            }
            //start LOAD CONFIGURATION
            foreach (IDataQCTestInterface d in AppAndInstrumentLocator.DataQCTests)
            {
                // Every test is initialized here, including the ones it rejects, and this happens
                // before LoadTestsConfiguration runs, so the file's settings reach the tests after
                // initialization.
                if (d.InitializeTest(Assay, true))
                {
                    availableTests.Add(d);
                }
            }

            // Saving right after loading rewrites the file from the tests' current settings, and
            // creates it if it did not exist yet.
            LoadTestsConfiguration();
            TraceHelper.WriteInfo("Calling Save");
            SaveTestsConfiguration();
            return availableTests;
        }
        /// <summary>
        /// Built by plain string concatenation with no separator inserted, so the full path comes
        /// out right only if DataDirectory already ends with a separator.
        /// </summary>
        private string DataFile
        {
            get
            {
                return XfeSettings.DataDirectory + DataFileName;
            }
        }

        /// <summary>
        /// Writes every registered test, not only the available ones, under a single Tests root
        /// element; each test appends its own nodes through SaveConfiguration. XmlDocument.Save
        /// overwrites any existing file. With no registered tests nothing is written and an
        /// existing file is left alone.
        /// </summary>
        public void SaveTestsConfiguration()
        {
            TraceHelper.WriteInfo("DataQC Saving Configurations.1");

            if (AppAndInstrumentLocator.DataQCTests.Count() == 0)
            {
                return;
            }

            TraceHelper.WriteInfo("DataQC Saving Configurations.");
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode decl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(decl);
            XmlNode root = xmlDoc.CreateElement("Tests");
            xmlDoc.AppendChild(root);
            foreach (IDataQCTestInterface d in AppAndInstrumentLocator.DataQCTests)
            {
                d.SaveConfiguration(xmlDoc, root);
            }
            xmlDoc.Save(DataFile);
        }

        /// <summary>
        /// Gives each registered test the nodes matching its name so it can restore its settings;
        /// does nothing when the file is missing or no tests are registered.
        /// </summary>
        public void LoadTestsConfiguration()
        {
            TraceHelper.WriteInfo("DataQC loading Configurations.");
            if (!File.Exists(DataFile))
            {
                TraceHelper.WriteInfo("DataQC loading Configurations. " + DataFile);
                return;
            }

            if (AppAndInstrumentLocator.DataQCTests.Count() == 0)
            {
                return;
            }

            TraceHelper.WriteInfo("DataQC loading Configurations.");
            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver cleared, XmlDocument does not fetch external DTDs or entities that
            // the file refers to while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(DataFile);

            foreach (IDataQCTestInterface d in AppAndInstrumentLocator.DataQCTests)
            {
                // The test name becomes an XPath name step, so it must be a valid XML element
                // name. A test with no saved element receives an empty node list.
                string path = "//Tests/" + d.TestName;
                XmlNodeList xmlnodes = xmlDoc.SelectNodes(path);
                d.LoadConfiguration(xmlnodes);
            }
        }

        public List<string> GetSubTestResultDescription(string TestName, string SubTextName, int WellIndex)
        {
            //Find Test
            foreach (IDataQCTestInterface d in AppAndInstrumentLocator.DataQCTests)
            {
                if (String.Equals(d.TestName, TestName))
                {
                    return null;
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Runs every test available for the assay in locator order. The bool from
        /// StartMultipleTest is dropped, so an assay with no available tests simply starts nothing.
        /// </summary>
        public void RunAllTest(IXfeAssay Assay, IDataQCCalculator Calculator, IDataQCCalculator CalculatorNormalized, IDataQCCalculator CalculatorNOBckgrndCorr, bool UseNormalization)
        {
            List<IDataQCTestInterface> testList = GetAvailableTests(Assay);

            StartMultipleTest(Assay, Calculator, CalculatorNormalized, CalculatorNOBckgrndCorr, testList, UseNormalization);
        }


        /// <summary>
        /// Only the first test is started here, and the method returns right after that start call.
        /// Each later test is started by OnTestStatusChanged. An empty list returns false without
        /// subscribing or publishing anything.
        /// </summary>
        public bool StartMultipleTest(IXfeAssay Assay, IDataQCCalculator Calculator, IDataQCCalculator CalculatorNormalized, IDataQCCalculator CalculatorNOBckgrndCorr, List<IDataQCTestInterface> Tests, bool UseNormalization)
        {
            // Path.GetFileName keeps only the part after the last directory separator, so a
            // FileName of D:\Assays\plate7.xfe becomes plate7.xfe.
            _currentAssayName = Path.GetFileName(Assay.FileName);
            _currentAssay = Assay;
            TraceHelper.WriteInfo("DataTest StartMultipleTest");
            // _Running is set before the empty check, which is why that check has to reset it.
            _Running = true;
            _CurrentTestList = Tests;

            if (_CurrentTestList.Count == 0)
            {
                _Running = false;
                return false;
            }

            // Need a thread option so the event is handled on the background thread.
            EventAggregator.GetEvent<DataQCTestStatusChanged>().Subscribe(OnTestStatusChanged, ThreadOption.BackgroundThread);
            // The handler is subscribed before the AllTestStarted notice is published. It receives
            // that notice too, because it shares the event type, but takes no action on that
            // status. The subscription is removed only in EndMultipleTest.
            _CurrentTestIndex = 0;

            // Emit to the formand the report form that test(s) have started.
            EventAggregator.GetEvent<DataQCTestStatusChanged>().Publish(new DataQCTestStatusChange(Guid.Empty, _currentAssayName, DataQCTestStatusChangeEventType.AllTestStarted, null, ""));

            TraceHelper.WriteInfo("DataTest StartMultipleTest StartTest");

            // Every test gets all three calculators and the normalization flag before any test
            // starts, because later tests are started from the status handler, which does not set them.
            for (int t = 0; t < _CurrentTestList.Count; t++)
            {
                _CurrentTestList[t].UseNormalization = UseNormalization;
                _CurrentTestList[t].Calculator = Calculator;
                _CurrentTestList[t].CalculatorNoCorr = CalculatorNOBckgrndCorr;
                _CurrentTestList[t].CalculatorNorm = CalculatorNormalized;
            }

            // After this start, the test's Completed or Aborted status event leads
            // OnTestStatusChanged to start the next test.
            _CurrentTestList[_CurrentTestIndex].StartTest();
            return true;
        }

        /// <summary>
        /// Resolves the GUIDs through the locator in the given order and drops any that resolve to
        /// null. A GUID listed twice adds its test twice. If none resolve, the list is empty, the
        /// run is not started and the result is false.
        /// </summary>
        public bool StartMultipleTest(IXfeAssay Assay, IDataQCCalculator Calculator, IDataQCCalculator CalculatorNormalized, IDataQCCalculator CalculatorNOBckgrndCorr, List<Guid> TestGuids, bool UseNormalization)
        {
            List<IDataQCTestInterface> Tests = new List<IDataQCTestInterface>();
            foreach (Guid g in TestGuids)
            {
                IDataQCTestInterface test = AppAndInstrumentLocator.GetDataQCTest(g);
                if (test != null)
                {
                    Tests.Add(test);
                }
            }
            return StartMultipleTest(Assay, Calculator, CalculatorNormalized, CalculatorNOBckgrndCorr, Tests, UseNormalization);
        }

        /// <summary>
        /// Asks the current test to abort. What follows happens when an Aborted status reaches
        /// OnTestStatusChanged: with _AbortAll true the remaining tests are marked aborted,
        /// otherwise the next test starts. Needs a prior StartMultipleTest, because the list and
        /// index are read without a check.
        /// </summary>
        public void AbortMultipleTest(bool AllTests = true)
        {
            _AbortAll = AllTests;
            _CurrentTestList[_CurrentTestIndex].AbortTest();
        }

        /// <summary>
        /// Advances the shared index and returns it, or -1 once it passes the end; the index is
        /// incremented even then. Both callers in OnTestStatusChanged check that a next test exists
        /// first, so they never get -1.
        /// </summary>
        int NextCompatibleTest()
        {
            // Get next test index
            _CurrentTestIndex++;
            if (_CurrentTestIndex >= _CurrentTestList.Count)
            {
                return -1;
            }
            return _CurrentTestIndex;
        }

        /// <summary>
        /// Runs on a background thread, as requested at subscription. Only Aborted and Completed
        /// statuses act; other statuses on the same event, such as this class's own AllTestStarted
        /// and AllTestFinished notices, pass through. The sender of the event is not compared with
        /// the current test, so any Completed or Aborted status moves the run forward.
        /// </summary>
        void OnTestStatusChanged(DataQCTestStatusChange testStatusChange)
        {
            if (testStatusChange.Status == DataQCTestStatusChangeEventType.Aborted && _AbortAll == true)
            {
                // Run through the tests to complete each as aborted
                while (_CurrentTestIndex < _CurrentTestList.Count - 1)
                {
                    // Example with four tests and abort-all while index 1 runs: the loop moves to
                    // 2 and then 3, completing each as Aborted, and stops once the index equals
                    // Count - 1 = 3. After that the run ends.
                    _CurrentTestIndex = NextCompatibleTest();
                    // Set the current test status to aborted
                    _CurrentTestList[_CurrentTestIndex].CompleteTest(TestResult.Aborted, "Aborting all tests");
                }

                // Set the current test status to abort all
                EndMultipleTest();
                return;
            }

            // A single abort moves on as if the test had finished. After the next test starts,
            // control falls to the Completed check, which does not match Aborted, so no second
            // step is taken.
            if (testStatusChange.Status == DataQCTestStatusChangeEventType.Aborted)
            {
                // No more tests
                if (_CurrentTestIndex+1 >= _CurrentTestList.Count)
                {
                    EndMultipleTest();
                    return;
                }
                // Get Next test
                _CurrentTestIndex = NextCompatibleTest();
                // Starting the next test inside the handler means the rest of the run is driven
                // from the background event thread.
                _CurrentTestList[_CurrentTestIndex].StartTest();
            }

            // Example with three tests: a completion at index 2 sees 2 + 1 >= 3 and ends the run,
            // while a completion at index 0 starts the test at index 1.
            if (testStatusChange.Status == DataQCTestStatusChangeEventType.Completed)
            {
                // No more tests
                if (_CurrentTestIndex + 1 >= _CurrentTestList.Count)
                {
                    EndMultipleTest();
                    return;
                }
                // Get Next test
                _CurrentTestIndex = NextCompatibleTest();
                _CurrentTestList[_CurrentTestIndex].StartTest();
                return;
            }
        }

        /// <summary>
        /// Called only from the handler, so the one-second sleep blocks the background event thread
        /// rather than the UI. After unsubscribing, test status events no longer advance anything
        /// until the next StartMultipleTest subscribes again.
        /// </summary>
        void EndMultipleTest()
        {
            // slight delay, so user interface has a chance to show completed status on last test
            Thread.Sleep(1000);
            _Running = false;
            // Update report, to clear busy
            EventAggregator.GetEvent<DataQCTestStatusChanged>().Publish(new DataQCTestStatusChange(Guid.Empty, _currentAssayName, DataQCTestStatusChangeEventType.AllTestFinished, null, ""));
            EventAggregator.GetEvent<DataQCTestStatusChanged>().Unsubscribe(OnTestStatusChanged);
        }


        /// <summary>
        /// Maps a well index to its grid color code for DoReport: 0 error, 1 calibration error, 2
        /// warning. BuildExportData adds a key only when it is absent, so the first type recorded
        /// for a well stays even if a later test finds something else.
        /// </summary>
        private Dictionary<int, int> _wellsErrorTypes = new Dictionary<int, int>();




        /// <summary>
        /// GetExportTemplate combines this with the assembly's namespace to form the embedded
        /// resource name.
        /// </summary>
        private static readonly string ASSAY_TEMPLATE_FILE = "DataQCExportTemplate.xlsx";
        /// <summary>
        /// Writes the QC workbook for an assay to outfile. A null outfile or a failed template copy
        /// returns without writing. The steps run in a fixed order: LoadStyles needs the opened
        /// workbook, every writer needs StyleMap, and DoReport reads the state that BuildExportData
        /// fills. The assay name in the sheet comes from the last StartMultipleTest or
        /// CurrentAssayName, not from this Assay argument.
        /// </summary>
        public void ExportDataQC(string outfile, IXfeAssay Assay, Dictionary<string, IDataQCTestResult> TestResults, bool UseNormalization)
        {
            if (outfile == null) return;
            int numWellsWithErrorsOrWarnings = 0;
            // CreateExportFile returns true on failure, so true means stop here.
            if (CreateExportFile(outfile))
            {
                return;
            }

            // Reopens the template copy just written. The wrapper goes into the field because
            // LoadStyles, GetStyleRef and every writer reach the workbook through _xlsxwrapper.
            using (FileStream fs = new FileStream(outfile, FileMode.OpenOrCreate))
            using (_xlsxwrapper = new OpenXMLUtil(fs))
            {
                try
                {
                    LoadStyles();
                    // The returned count of distinct wells flagged by non-temperature tests feeds
                    // both the error count cell and DoReport's choice between the result table and
                    // the pass line.
                    numWellsWithErrorsOrWarnings = BuildExportData(Assay, TestResults);
                    WriteTestGeneralInfo(numWellsWithErrorsOrWarnings, UseNormalization);
                    DoReport(Assay, numWellsWithErrorsOrWarnings);
                }
                catch (Exception ex)
                {
                    TraceHelper.WriteError(
                        "Error {0}: {1}.\r\n{2}",
                        ex.GetType().Name,
                        ex.Message,
                        ex.StackTrace.ToString());
                    throw ex;
                }
                finally
                {
                    // The workbook is saved even when a step threw, so rows written before the
                    // failure stay in the file; the using blocks then dispose the wrapper and the
                    // stream.
                    if (_xlsxwrapper != null)
                    {
                        _xlsxwrapper.Document.WorkbookPart.Workbook.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Report entries grouped by key: the well text from AssayHelper.GetWellText, or
        /// "Temperature" for the temperature test. Each list holds one QCReportData per test that
        /// flagged that key. BuildExportData fills it and WriteData reads it.
        /// </summary>
        private Dictionary<string, List<QCReportData>> _reportData;

        /// <summary>
        /// Builds StyleMap fresh from the open workbook: each name is looked up as a cell through
        /// GetCell, and that cell's StyleIndex is kept, so the export reuses formats from the
        /// template instead of defining styles in code. Must run after _xlsxwrapper is opened and
        /// before any writer, since the writers index StyleMap directly and a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public void LoadStyles()
        {
            StyleMap = new Dictionary<string, UInt32Value>();
            foreach (string s in new string[]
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
                "SLOPEDATA",
                "ERROR_GRID_CELL",
                "WARNING_GRID_CELL",
                "CALIBRATION_GRID_CELL"
            })
            {
                // Dictionary.Add throws on a repeated key, so each name in the list has to be
                // unique.
                StyleMap.Add(s, GetStyleRef(s));
            }
        }

        /// <summary>
        /// Style indexes by name; each LoadStyles call replaces the whole map.
        /// </summary>
        public IDictionary<string, UInt32Value> StyleMap
        {
            get { return _stylemap; }
            set { _stylemap = value; }
        }
        /// <summary>
        /// Meaningful only during ExportDataQC: before the first export it is null, and afterwards
        /// it still holds the last export's wrapper, which its using block has already disposed.
        /// </summary>
        public OpenXMLUtil Xlsxwrapper {  get { return _xlsxwrapper;  }
        }

        public bool NormalizationIsAvailable { get { return _normalizationIsAvailable; } set { _normalizationIsAvailable = value;  } }
        


        private IDictionary<string, UInt32Value> _stylemap;
        private OpenXMLUtil _xlsxwrapper;
        private bool _normalizationIsAvailable;
        /// <summary>
        /// Returns the StyleIndex of the template cell found under defname. Requires _xlsxwrapper
        /// to be open.
        /// </summary>
        public UInt32Value GetStyleRef(string defname)
        {
            return _xlsxwrapper.GetCell(defname, true).StyleIndex;
        }

        /// <summary>
        /// Set by BuildExportData when the temperature test reports errors or warnings on well 0.
        /// DoReport needs this flag because temperature results never enter the well count.
        /// </summary>
        private bool _hasTemperatureError;

        /// <summary>
        /// Copies the embedded template to exportFileName, replacing any existing file, and returns
        /// true for failure and false for success. The resource must be embedded under the name
        /// from GetExportTemplate; GetManifestResourceStream returns null for an unknown name, and
        /// the first Read then throws.
        /// </summary>
        bool CreateExportFile(string exportFileName)
        {
            string resourceName = GetExportTemplate();

            // If anything bad happens, just return.
            if (resourceName.Length == 0)
            {
                return true;
            }

            using (Stream source = GetType().Assembly.GetManifestResourceStream(resourceName))
            using (Stream dest = File.Create(exportFileName))
            {
                byte[] buffer = new byte[8192];
                int chunk;
                // Read returns how many bytes it actually got, possibly fewer than the buffer
                // size, and 0 at end of stream; only that many bytes are written each pass. A
                // 20000-byte template copies as 8192, 8192, 3616 and then stops on 0.
                while ((chunk = source.Read(buffer, 0, buffer.Length)) > 0)
                {
                    dest.Write(buffer, 0, chunk);
                }
            }
            return false;

        }

        /// <summary>
        /// Fills two template areas found by defined names: the plate map at WELL_PLATE_CELL, with
        /// one cell per well colored from _wellsErrorTypes, and the result rows from
        /// RESULTS_START_CELL, followed by the notes. Relies on BuildExportData having just filled
        /// the shared report state for this assay.
        /// </summary>
        void DoReport(IXfeAssay Assay, int numWellsWithErrorsOrWarnings)
        {
            // Contains Subtest having errors/warnings
            string namedCellString = "RESULTS_START_CELL";
            // Both defined names have to exist in the template, since their SheetName and StartRow
            // are used without a null check.
            DefinedNameVal startCellInfo = (DefinedNameVal)Xlsxwrapper.GetDefinedNameByKey(namedCellString);

            string wellPlateNamedCellString = "WELL_PLATE_CELL";
            DefinedNameVal wellPlateCellInfo = (DefinedNameVal)Xlsxwrapper.GetDefinedNameByKey(wellPlateNamedCellString);

            // Well plates Highlight with errors/warnings
            DrawWellplateHeadersAt(wellPlateCellInfo.SheetName, wellPlateCellInfo.StartColumn, UInt32.Parse(wellPlateCellInfo.StartRow),
                (int)((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.RowCount, (int)((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.ColumnCount);


            //Highlight the GRID Cell if there is an Error or Warning
            int wellIndex = 0;
            // Grid rows start one below the header row. Wells are visited row by row, so wellIndex
            // = (r - 1) * columns + (c - 1); on a 12-column plate, row 2 column 3 is index 14.
            uint gridRefRow = UInt32.Parse(wellPlateCellInfo.StartRow) + 1;
            for (uint r = 1; r <= ((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.RowCount; r++)
            {
                for (int c = 1; c <= ((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.ColumnCount; c++)
                {
                    String wellText = "";
                    // Background wells get the text BACKGROUND; other wells stay blank, and only
                    // the style shows their status.
                    if (((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.Wells[wellIndex].IsBackground == true)
                    {
                        wellText = "BACKGROUND";
                    } 

                    // Grid cells go in column c + 1, counted from the sheet's first column, while
                    // the headers are offset from the named cell's column. The two line up only
                    // when ColumnLabelToNumber of that cell's column is 1.
                    if (_wellsErrorTypes.ContainsKey(wellIndex) == false)
                    {
                        // Set the grid cell color for no error/no warning.
                        Xlsxwrapper.SetValue(wellPlateCellInfo.SheetName, OpenXMLUtil.ColumnNumberToLabel(c + 1), gridRefRow, wellText, StyleMap["GRID_STYLE"]);
                    }
                    else
                    {
                        // Codes 0, 1 and 2 select the error, calibration and warning styles; these
                        // are the only values BuildExportData stores.
                        if (_wellsErrorTypes[wellIndex] == 0)
                        {
                            // Error
                            Xlsxwrapper.SetValue(wellPlateCellInfo.SheetName, OpenXMLUtil.ColumnNumberToLabel(c + 1), gridRefRow, wellText, StyleMap["ERROR_GRID_CELL"]);
                        }
                        else if (_wellsErrorTypes[wellIndex] == 1)
                        {
                            // Error Calibration
                            Xlsxwrapper.SetValue(wellPlateCellInfo.SheetName, OpenXMLUtil.ColumnNumberToLabel(c + 1), gridRefRow, wellText, StyleMap["CALIBRATION_GRID_CELL"]);
                        }
                        else if (_wellsErrorTypes[wellIndex] == 2)
                        {
                            // Warning
                            Xlsxwrapper.SetValue(wellPlateCellInfo.SheetName, OpenXMLUtil.ColumnNumberToLabel(c + 1), gridRefRow, wellText, StyleMap["WARNING_GRID_CELL"]);
                        }
                    }
                    wellIndex++;
                }
                gridRefRow++;
            }

            //Write All the Infomation 
            string sheetName = startCellInfo.SheetName;
            uint refRow = UInt32.Parse(startCellInfo.StartRow);
            // The count excludes temperature results, because those are recorded against no well,
            // so the temperature flag is checked as well.
            if (numWellsWithErrorsOrWarnings != 0 || _hasTemperatureError)
            {
                refRow = WriteData(sheetName, refRow, Assay);
            }
            else
            {
                // With nothing flagged, one bold line replaces the whole result table.
                Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(1), refRow, "ALL TESTS PASSED", StyleMap["BOLD_STYLE"]);
                refRow++;
            }

            // refRow is the next free row after WriteData or the pass line, so two blank rows are
            // left before the notes: a last result on row 20 gives 21, and the notes start on 23.
            refRow += 2;
            WriteNotes(sheetName, (int)refRow, ((XFE.Client.Domain.Assay.XfeAssay)Assay).DataQCNotes);

        }
        /// <summary>
        /// Writes a bold Notes label in column 1 and then the note text below it, one line per row.
        /// Null or empty notes write nothing, not even the label.
        /// </summary>
        protected void WriteNotes(string sheetName, int StartRow, string Notes)
        {
            if ((Notes == null) || (Notes.Length == 0)) return;
            int startColumn = 1;
            Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(startColumn), UInt32.Parse(StartRow.ToString()), "Notes", (UInt32Value)StyleMap["BOLD_STYLE"]);
            StartRow++;
            // The RichTextBox only converts RTF to plain text. If the notes are not valid RTF,
            // setting Rtf throws and the raw string is used instead.
            System.Windows.Forms.RichTextBox richNotes = new System.Windows.Forms.RichTextBox();
            string text;
            try
            {
                richNotes.Rtf = Notes;
                text = richNotes.Text;
            }
            catch (Exception ex) 
            {
                text = Notes;
            }
            
            if (text.Length > 0)
            {
                // Splitting on newline and then removing control characters also strips the
                // carriage return of CRLF endings, and any tabs; "a\r\nb" becomes the rows "a" and
                // "b". Empty lines still take a row.
                string [] texts = text.Split('\n');
                for (int i = 0; i < texts.Length; i++)
                {
                    string txt = new string(texts[i].Where(c => !char.IsControl(c)).ToArray());
                    Xlsxwrapper.SetValue(sheetName, OpenXMLUtil.ColumnNumberToLabel(startColumn), UInt32.Parse((StartRow + i).ToString()), txt, null);
                }
            }

        }

        /// <summary>
        /// Writes one 13-column row per message starting at refrow and returns the next free row.
        /// Temperature rows come first, then wells in row-major order. Columns: 1 well, 2 and 3
        /// names, 4 subtest, 5 Error or Warning, 6 measurement, 7 to 12 one merged cell holding the
        /// message, 13 the well action from DataQCWellActions, which is Ignore when none is stored.
        /// </summary>
        private uint WriteData(string sheetname, uint refrow, IXfeAssay Assay)
        {
            int colstart = 1;
            // Well Index Start from 0
            int wellNum = 0;

            //Temperature Error
            if (_reportData.ContainsKey("Temperature") == true)
            {
                // Temperature rows show N/A for the well, the group and the measurement, and only
                // the ErrorList entries of temperature data become rows in this section.
                List<QCReportData> reportDataList = _reportData["Temperature"];
                //Output Full Test 
                string tempWellText = "N/A";
                string tempGroupName = "N/A";
                string tempTestName = "";
                string tempSubTestName = "";

                //Need to get well color AbortAction
                DataQCWellAction wellAction = DataQCWellAction.Ignore;

                if (((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions.ContainsKey("Temperature"))
                {
                    wellAction = ((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions["Temperature"];
                }

                foreach (QCReportData reportData in reportDataList)
                {
                    tempTestName = reportData.TestName;
                    // Loop list: sub test warning results
                    foreach (string subtest in reportData.SubTestList)
                    {
                        tempSubTestName = subtest;
                        //Error
                        if (reportData.ErrorList.ContainsKey(subtest) == true)
                        {
                            int index = 0;
                            // Loop list: sub test warning results details
                            foreach (string errString in reportData.ErrorList[subtest])
                            {
                                // ErrorMeasList[subtest] is read in step with ErrorList[subtest],
                                // so both lists need the same length. A shorter measurement list
                                // throws here, and in this section nothing catches it before
                                // ExportDataQC.
                                int num = reportData.ErrorMeasList[subtest][index];
                                index++;
                                colstart = 1;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempWellText, StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 2;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempGroupName, StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 3;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempTestName, StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 4;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempSubTestName, StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 5;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "Error", StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 6;
                                // Error It is always all well. No measurement stored in error lsit.
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                                colstart = 7;
                                //Merge Col then do styles          
                                Xlsxwrapper.MergeCells(sheetname, (int)refrow, colstart, (int)refrow, colstart + 5);
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, errString, StyleMap["GRID_STYLE"]);
                                for (int i = 0; i < 5; i++)
                                {
                                    colstart++;
                                    Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "", StyleMap["GRID_STYLE"]);
                                }
                                colstart = 13;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, wellAction.ToString(), StyleMap["CENTER_GRID_STYLE"]);
                                refrow++;
                            }
                        }
                    }
                }
            }

            // This accounts for Error and Warnings Summary Page.
            for (uint r = 1; r <= ((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.RowCount; r++)
            {
                for (int c = 1; c <= ((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.ColumnCount; c++)
                {
                    // Each well has errors or warnings show the reports
                    String wellText = AssayHelper.GetWellText((XFE.Client.Domain.Assay.XfeAssay)Assay, wellNum);
                    String tempWellText = wellText;
                    String tempGroupName = "";
                    String tempSubTestName = "";

                    if (_reportData.ContainsKey(wellText) == true)
                    {
                        List<QCReportData> reportDataList = _reportData[wellText];

                        //Need to get well color AbortAction
                        DataQCWellAction wellColor = DataQCWellAction.Ignore;
                        if (((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions.ContainsKey(tempWellText))
                        {
                            wellColor = ((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions[tempWellText];
                        }

                        foreach (QCReportData reportData in reportDataList)
                        {
                            tempGroupName = reportData.TestName;
                            // tempTestName holds the well's group name, or Background, and goes to
                            // column 2; tempGroupName holds reportData.TestName and goes to column
                            // 3.
                            string tempTestName = "N/A";

                            if (((XFE.Client.Domain.Assay.XfeAssay)Assay).Plate.Wells[wellNum].IsBackground == true)
                            {
                                tempTestName = "Background";
                            }
                            else
                            {
                                tempTestName = AssayHelper.GetGroupForWell((XFE.Client.Domain.Assay.XfeAssay)Assay, reportData.WellIndex).GroupName;
                            }

                            // An exception in this block, such as a measurement list shorter than
                            // its message list, is logged and ends processing of this QCReportData
                            // only. Rows already written stay, and the next report data continues
                            // on the following row.
                            try
                            {
                                // Loop list: sub test warning results
                                foreach (string subtest in reportData.SubTestList)
                                {
                                    tempSubTestName = subtest;
                                    int num = -1;
                                    //Error
                                    if (reportData.ErrorList.ContainsKey(subtest) == true)
                                    {
                                        int index = 0;
                                        // Loop list: sub test warning results details
                                        foreach (string errString in reportData.ErrorList[subtest])
                                        {
                                            num = reportData.ErrorMeasList[subtest][index];
                                            index++;
                                            colstart = 1;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempWellText, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 2;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempTestName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 3;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempGroupName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 4;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempSubTestName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 5;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "Error", StyleMap["CENTER_GRID_STYLE"]);
                                            // A negative stored measurement shows N/A. num starts
                                            // at -1 but is read from the list before each row, so
                                            // N/A appears only for negative values in that list.
                                            colstart = 6;
                                            // Error may be all wells. No measurement stored in error list. N/A
                                            if (num < 0)
                                            {
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                                            }
                                            else
                                            {
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, num, StyleMap["CENTER_GRID_STYLE"]);
                                            }
                                            colstart = 7;
                                            //Merge Col then do styles      
                                            try
                                            {
                                                // A merge or write failure is printed and rethrown;
                                                // the outer catch then logs it and drops the rest of
                                                // this report data.
                                                Xlsxwrapper.MergeCells(sheetname, (int)refrow, colstart, (int)refrow, colstart + 5);
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, errString, StyleMap["GRID_STYLE"]);
                                                for (int i = 0; i < 5; i++)
                                                {
                                                    colstart++;
                                                    Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "", StyleMap["GRID_STYLE"]);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex);
                                                throw;
                                            }
                                            colstart = 13;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, wellColor.ToString(), StyleMap["CENTER_GRID_STYLE"]);
                                            refrow++;
                                        }
                                    }

                                    //Warning
                                    if (reportData.WarningList.ContainsKey(subtest) == true)
                                    {
                                        // Warnings of a subtest follow its errors, with the same
                                        // layout and Warning in column 5.
                                        int index = 0;
                                        // Loop list: sub test warning results details
                                        foreach (string warningString in reportData.WarningList[subtest])
                                        {
                                            num = reportData.WarningMeasList[subtest][index];
                                            index++;
                                            colstart = 1;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempWellText, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 2;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempTestName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 3;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempGroupName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 4;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempSubTestName, StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 5;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "Warning", StyleMap["CENTER_GRID_STYLE"]);
                                            colstart = 6;
                                            // warning it is always all well. No measurement stored in error list. N/A
                                            if (num < 0)
                                            {
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                                            }
                                            else
                                            {
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, num, StyleMap["CENTER_GRID_STYLE"]);
                                            }
                                            colstart = 7;
                                            Xlsxwrapper.MergeCells(sheetname, (int)refrow, colstart, (int)refrow, colstart + 5);
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, warningString, StyleMap["GRID_STYLE"]);
                                            for (int i = 0; i < 5; i++)
                                            {
                                                colstart++;
                                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "", StyleMap["GRID_STYLE"]);
                                            }
                                            colstart = 13;
                                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, wellColor.ToString(), StyleMap["CENTER_GRID_STYLE"]);
                                            refrow++;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                TraceHelper.WriteInfo(ex.Message);
                            }
                        }

                    }
                    // Each well is pass. Show the well pass.
                    else
                    {
                        // A well with no findings gets a row only if an action is stored for it;
                        // then every column except the well and the action shows N/A.
                        if (((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions.ContainsKey(tempWellText) == true)
                        {
                            DataQCWellAction wellColor = ((XFE.Client.Domain.Assay.XfeAssay)Assay).AssayDataSet.DataQCWellActions[tempWellText];
                            colstart = 1;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, tempWellText, StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 2;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 3;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 4;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 5;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 6;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["CENTER_GRID_STYLE"]);
                            colstart = 7;
                            //Merge Col then do styles          
                            Xlsxwrapper.MergeCells(sheetname, (int)refrow, colstart, (int)refrow, colstart + 5);
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "N/A", StyleMap["GRID_STYLE"]);
                            for (int i = 0; i < 5; i++)
                            {
                                colstart++;
                                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, "", StyleMap["GRID_STYLE"]);
                            }
                            colstart = 13;
                            Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(colstart), refrow, wellColor.ToString(), StyleMap["CENTER_GRID_STYLE"]);
                            refrow++;
                        }
                    }
                    // wellNum advances for every well, whether or not it produced rows, so it
                    // stays equal to the row-major index.
                    wellNum++;
                }
            }
            // The next free row, which DoReport uses to place the notes.
            return refrow;
        }





        /// <summary>
        /// Manifest resource names take the form default namespace plus file name, so this gives
        /// DataQCTestBase.DataQCExportTemplate.xlsx.
        /// </summary>
        public string GetExportTemplate()
        {
            return String.Format("DataQCTestBase.{0}", ASSAY_TEMPLATE_FILE);
        }
        /// <summary>
        /// Fills the header named ranges with the assay file name, today's date in the current
        /// culture's short format, and numErrors, which counts flagged wells rather than messages.
        /// With normalization on, a bold note goes in column 1 two rows below the count cell.
        /// </summary>
        void WriteTestGeneralInfo(int numErrors, bool UseNormalization)
        {
            _xlsxwrapper.SetValueForNamedRange("ASSAY_FILE_NAME_CELL", _currentAssayName);
            _xlsxwrapper.SetValueForNamedRange("TEST_DATE_CELL", (object)DateTime.Now.ToShortDateString());
            _xlsxwrapper.SetValueForNamedRange("NUM_ERROR_CELL", numErrors);
            DefinedNameVal v = (DefinedNameVal)Xlsxwrapper.GetDefinedNameByKey("NUM_ERROR_CELL");
            // StartRow of a defined name is held as text, hence the parse before the offset is
            // added.
            uint refrow = UInt32.Parse(v.StartRow) + 2;
            if (UseNormalization == true)
            {
                Xlsxwrapper.SetValue(v.SheetName, OpenXMLUtil.ColumnNumberToLabel(1), refrow, "Using Normalization", (UInt32Value)StyleMap["BOLD_STYLE"]);
            }
        }

        /// <summary>
        /// Writes the column numbers 1 to cols on the named cell's row, to the right of it, and the
        /// row letters down its column starting one row below. Letters come from 64 + r, so 1 gives
        /// A and 8 gives H; past 26 rows they run beyond Z into other characters.
        /// </summary>
        protected void DrawWellplateHeadersAt(string sheetname, string columnName, uint rowIndex, int rows, int cols)
        {

            // Do column headers
            for (int c = 1; c <= cols; c++)
            {
                Xlsxwrapper.SetValue(sheetname, OpenXMLUtil.ColumnNumberToLabel(OpenXMLUtil.ColumnLabelToNumber(columnName) + c),
                    rowIndex, c, StyleMap["CENTER_BOLD_STYLE"]);
            }
            // Do row headers 
            for (uint r = 1; r <= rows; r++)
            {
                Xlsxwrapper.SetValue(sheetname, columnName, rowIndex + r, Convert.ToChar(64 + r), StyleMap["RIGHT_JUSTIFY_BOLD_STYLE"]);
            }
        }

        /// <summary>
        /// Rebuilds _reportData, _wellsErrorTypes and _hasTemperatureError from TestResults and
        /// returns how many distinct wells any non-temperature test flagged. Results are matched to
        /// tests by name through GetAvailableTests, so this also reinitializes the tests and
        /// reloads and rewrites the configuration file. A result whose test is not available for
        /// the assay is skipped.
        /// </summary>
        private int BuildExportData(IXfeAssay Assay, Dictionary<string, IDataQCTestResult> TestResults)
        {
            _reportData.Clear();
            _wellsErrorTypes.Clear();
            _hasTemperatureError = false;

            // Create A list of WellIndex of the wells That have a warning or Error

            Dictionary<int, bool> wellsWithErrorsOrWarnings = new Dictionary<int, bool>();

            // Get the name of the tests that were ran in this assay (Note IDataQCTestInterface has too much stuff).
            List<IDataQCTestInterface> TestsInList = GetAvailableTests(Assay);

            foreach (KeyValuePair<string, IDataQCTestResult> testResult in TestResults)
            {
                // Test with a warning or Error

                if ((testResult.Value.NumBadWells != 0) || (testResult.Value.NumWarningWells != 0))
                {
                    // Results with neither bad nor warning wells were skipped by the check above.
                    string TestName = testResult.Key;
                    IDataQCTestResult TestResult = testResult.Value;
                    // Each matching test is cast to DataQCTestBaseClass below, so a test with this
                    // name must derive from it or the cast throws.
                    foreach (IDataQCTestInterface test in TestsInList.Where(test => (test.TestName == TestName)))
                    {
                        // Temperature is on Well 0. It also applies to all wells
                        if (TestName == "Temperature")
                        {
                            // Temperature results live on well 0 and are stored under the key
                            // Temperature with well index -1. The continue below skips the
                            // per-well loop, so they never count toward the wells or the grid
                            // colors.
                            int _numErrors = TestResult.GetWellNumErrors(0);
                            int _numWarnings = TestResult.GetWellNumWarnings(0);
                            if ((_numWarnings != 0) || (_numErrors != 0))
                            {
                                _hasTemperatureError = true;
                                QCReportData data = new QCReportData(TestName, -1);
                                // For Every SubTest, the test fails on one of it's result values. Add the test, subtest, value, and message
                                foreach (KeyValuePair<string, SubtestInfo> subTestPair in ((DataQCTestBaseClass)test).SubTestsInfoList)
                                {
                                    Dictionary<string, List<string>> errorTypesToURLList = new Dictionary<string, List<string>>();
                                    Dictionary<string, List<string>> warningTypesToURLList = new Dictionary<string, List<string>>();
                                    foreach (string subTestResultTypeString in subTestPair.Value.ResultKeys)
                                    {
                                        // Record the sub test result errors
                                        List<string> errorList = ((DataQCTestBaseClass)test).GetWellSubTestErrorDetails(subTestPair.Key, subTestResultTypeString, 0, TestResult);
                                        List<int> errorMeasList = ((DataQCTestBaseClass)test).GetWellSubTestMeasErrorList(subTestPair.Key, subTestResultTypeString, 0, TestResult);
                                        if (errorList.Count > 0)
                                        {
                                            errorTypesToURLList.Add(subTestResultTypeString, errorList);
                                            data.AddErrors(
                                                    subTestPair.Key,
                                                    errorList,
                                                    errorMeasList
                                                );
                                        }
                                        // Record the sub test result warnings
                                        List<string> warningList = ((DataQCTestBaseClass)test).GetWellSubTestWarningDetails(subTestPair.Key, subTestResultTypeString, 0, TestResult);
                                        List<int> warningMeasList = ((DataQCTestBaseClass)test).GetWellSubTestMeasWarningList(subTestPair.Key, subTestResultTypeString, 0, TestResult);

                                        if (warningList.Count > 0)
                                        {
                                            warningTypesToURLList.Add(subTestResultTypeString, warningList);
                                            data.AddWarnings(
                                                "",
                                                warningList,
                                                warningMeasList
                                            );
                                        }
                                    }
                                }
                                if (_reportData.ContainsKey("Temperature") == false)
                                {
                                    _reportData.Add("Temperature", new List<QCReportData>());
                                }
                                _reportData["Temperature"].Add(data);
                            }
                            continue;
                        }
                        // For Each Well. Find Out if the well has warnings/errors
                        int WellIndex = 0;
                        // Plate size comes from the test's own Assay rather than the Assay
                        // argument. WellIndex runs row-major from 0, matching DoReport and
                        // WriteData.
                        for (int r = 0; r < ((DataQCTestBaseClass)test).Assay.Plate.RowCount; r++)
                        {
                            for (int c = 0; c < ((DataQCTestBaseClass)test).Assay.Plate.ColumnCount; c++)
                            {

                                int numErrors = TestResult.GetWellNumErrors(WellIndex);
                                int numWarnings = TestResult.GetWellNumWarnings(WellIndex);

                                // A well is counted once however many tests flag it; the
                                // dictionary serves only as a set.
                                if ((numErrors > 0) || (numWarnings > 0))
                                {
                                    if (wellsWithErrorsOrWarnings.Keys.Contains(WellIndex) == false)
                                    {
                                        wellsWithErrorsOrWarnings.Add(WellIndex, true);
                                    }
                                }

                                // No well errors continue
                                if (numWarnings + numErrors == 0)
                                {
                                    WellIndex++;
                                    continue;
                                }

                                // Created with the test name and well index, and stored under the
                                // well text after all subtests are processed, even if every detail
                                // list turned out empty.
                                QCReportData data = new QCReportData(TestName, WellIndex);

                                // For Every Subtest, the test fails on one of it's result values. Add the test, subtest, value, and message
                                foreach (KeyValuePair<string, SubtestInfo> subTestPair in ((DataQCTestBaseClass)test).SubTestsInfoList)
                                {
                                    // Warnings
                                    Dictionary<string, List<string>> errorTypesToDiscriptionList = new Dictionary<string, List<string>>();
                                    Dictionary<string, List<string>> warningTypesToDiscriptionList = new Dictionary<string, List<string>>();
                                    foreach (string subTestResultTypeString in subTestPair.Value.ResultKeys)
                                    {
                                        // Record the sub test result errors

                                        // Error well results. Remove the same results.
                                        List<string> errorListFull = ((DataQCTestBaseClass)test).GetWellSubTestErrorDetails(subTestPair.Key, subTestResultTypeString, WellIndex, TestResult);
                                        List<int> errorMeasListFull = ((DataQCTestBaseClass)test).GetWellSubTestMeasErrorList(subTestPair.Key, subTestResultTypeString, WellIndex, TestResult);

                                        List<string> errorList = new List<string>();
                                        List<int> errorMeasList = new List<int>();

                                        // First Error.
                                        if (errorListFull.Count > 0)
                                        {
                                            // Duplicate measurements are removed, keeping the
                                            // first message for each: measurements [3, 3, 5] with
                                            // messages [a, b, c] become [3, 5] and [a, c].
                                            // errorListFull is indexed in step with the
                                            // measurement list, so it must be at least as long.
                                            int i = 0;
                                            foreach (int m in errorMeasListFull)
                                            {
                                                if (errorMeasList.Contains(m) == false)
                                                {
                                                    errorMeasList.Add(m);
                                                    errorList.Add(errorListFull[i]);
                                                }
                                                i++;
                                            }

                                            errorTypesToDiscriptionList.Add(subTestResultTypeString, errorList);
                                            data.AddErrors(
                                                    subTestPair.Key,
                                                    errorList,
                                                    errorMeasList
                                                );
                                            // Calibration errors, from a test or subtest named
                                            // Calibration, get code 1 and other errors get 0, but
                                            // only if the well has no code yet. A warning recorded
                                            // first as 2 stays 2 even when a later test reports an
                                            // error for the same well; the order follows
                                            // TestResults and SubTestsInfoList.
                                            if (TestName == "Calibration" || subTestPair.Key == "Calibration")
                                            {
                                                if (_wellsErrorTypes.ContainsKey(WellIndex) == false)
                                                {
                                                    _wellsErrorTypes.Add(WellIndex, 1);
                                                }
                                            }
                                            else if (_wellsErrorTypes.ContainsKey(WellIndex) == false)
                                            {
                                                _wellsErrorTypes.Add(WellIndex, 0);
                                            }

                                        }

                                        // Warning well results. Remove the same results.
                                        List<string> warningListFull = ((DataQCTestBaseClass)test).GetWellSubTestWarningDetails(subTestPair.Key, subTestResultTypeString, WellIndex, TestResult);
                                        List<int> warningMeasListFull = ((DataQCTestBaseClass)test).GetWellSubTestMeasWarningList(subTestPair.Key, subTestResultTypeString, WellIndex, TestResult);

                                        List<string> warningList = new List<string>();
                                        List<int> warningMeasList = new List<int>();

                                        // First warnings.
                                        if (warningListFull.Count > 0)
                                        {
                                            int i = 0;
                                            foreach (int m in warningMeasListFull)
                                            {
                                                if (warningMeasList.Contains(m) == false)
                                                {
                                                    warningMeasList.Add(m);
                                                    warningList.Add(warningListFull[i]);
                                                }
                                                i++;
                                            }

                                            warningTypesToDiscriptionList.Add(subTestResultTypeString, warningList);
                                            data.AddWarnings(
                                                subTestPair.Key,
                                                warningList,
                                                warningMeasList
                                            );

                                            // Within one result key errors are handled before
                                            // warnings, so a well with both gets its error code
                                            // there; the warning code goes only to wells that are
                                            // still uncoded.
                                            if (_wellsErrorTypes.ContainsKey(WellIndex) == false)
                                            {
                                                _wellsErrorTypes.Add(WellIndex, 2);
                                            }
                                        }
                                    }

                                }
                                // A well flagged by several tests ends up with one entry per test
                                // under the same text.
                                string wellText = AssayHelper.GetWellText(((DataQCTestBaseClass)test).Assay, WellIndex);
                                // Output each well caption
                                if (_reportData.ContainsKey(wellText) == false)
                                {
                                    _reportData.Add(wellText, new List<QCReportData>());
                                }
                                _reportData[wellText].Add(data);
                                WellIndex++;
                            }
                        }

                    }
                }
            }




            // Temperature results are not included in this count, which is why DoReport also
            // checks _hasTemperatureError.
            return wellsWithErrorsOrWarnings.Count;
        }
    }
}
