/*
 * Provides the shared machinery for data QC tests that run against an assay: named parameters,
 * sub-test descriptors, a choice of calculators, and a result object. InitializeTest checks the
 * assay's version stamp against the test's minimum version and, on reset, has ResetTest register
 * one result key per "resultKey:subTestName" pair plus "GlobalResults". StartTest runs the virtual
 * DoTest on a worker thread. That method brackets its work with BeginTest and CompleteTest, which
 * publish Started and then Completed, Aborted or Error events through the injected event
 * aggregator. AbortTest raises a flag that the running test consumes through CheckAbort. Query
 * helpers rank wells, analytes and sub-tests by the confidences stored in the results, and
 * QCWellResult keeps the lowest-confidence result for each key of a single well.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Threading;
using Microsoft.Practices.Prism.Mvvm;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using System.Xml;
using Microsoft.Practices.Prism.Events;
using System.Reflection;

namespace DataQCTestBase {
	/// <summary>
	/// Describes one sub-test by its name, type and result keys, with error and warning texts keyed
	/// by those same keys and seeded with "Not defined". The text maps are filled only in the
	/// constructor, so assigning ResultKeys later adds no text entries.
	/// </summary>
	public class SubtestInfo{

		private String _subTestName;
		private SubTestType _type;
		List<string> _resultKeys;
		Dictionary<string, string> _subTestsErrorText;
		Dictionary<string, string> _subTestsWarningText;

		public SubtestInfo( string name, SubTestType type, List<string> keys)
		{
			_subTestName = name;
			_type = type;
			_resultKeys = keys;

			_subTestsErrorText = new Dictionary<string, string>();
			_subTestsWarningText = new Dictionary<string, string>();

			// A key that appears twice in the list makes Dictionary.Add throw ArgumentException,
			// so result keys must be distinct.
			foreach (string key in _resultKeys)
			{
				_subTestsErrorText.Add(key, "Not defined");
				_subTestsWarningText.Add(key, "Not defined");
			}
		}


		public string Name { get { return _subTestName; } set{ _subTestName = value; } }
		public SubTestType Type { get { return _type; } set { _type = value; } }
		public List<string> ResultKeys {  get { return _resultKeys; } set { _resultKeys = value; } }

		/// <summary>
		/// The dictionary reference is read-only, but its entries can be changed;
		/// SetSubTestErrorDescription rewrites only keys that already exist.
		/// </summary>
		public Dictionary<string, string> SubTestsErrorText  {  get { return _subTestsErrorText;} }
		public Dictionary<string, string> SubTestsWarningText { get { return _subTestsWarningText; } }
	};


    public abstract class DataQCTestBaseClass : IDataQCTestInterface, IDisposable 
	{
		private string _name;
		private string _description;

		/// <summary>
		/// Static, so every test instance shares this one event; AbortTest on any test signals it
		/// for all waiters, and a ManualResetEvent stays signaled until Reset is called.
		/// </summary>
		public volatile static ManualResetEvent requestPauseCompletedManualResetEvent = new ManualResetEvent(false);


		private DataQCTestResult _results;
		private volatile bool _running;
		private XfeAssay _Assay;
		private List<TestParameter> _parameters;

		// Thread for running the test
		private Thread _RunThreadProtocol;
		/// <summary>
		/// Set by AbortTest; cleared both by BeginTest at the start of a run and by CheckAbort when
		/// the abort is acted on.
		/// </summary>
		private bool _needToAbort;

		private Guid _id;
		private bool _initialized;
		private double _version;

		/// <summary>
		/// Starts with "GlobalResults" and grows only through AddSubTest(string); it is separate
		/// from _subTestsInfoList, which is what ResetTest and the worst-result queries read.
		/// </summary>
		private List<string> _subTestsNames;
		private Dictionary<string, SubtestInfo> _subTestsInfoList;

		/// <summary>
		/// Three injected calculators: TestCalculator picks this one or _calculatorNoCor by
		/// UseBackgroundCorrection, and NormalizedTestCalculator picks _calculatorNorm or
		/// _calculatorNoCor the same way.
		/// </summary>
		private IDataQCCalculator _calculator;
		private IDataQCCalculator _calculatorNorm;
		private IDataQCCalculator _calculatorNoCor;

		/// <summary>
		/// Exposed as TestAssayVersion; InitializeTest rejects any assay whose parsed version stamp
		/// is lower than this.
		/// </summary>
		private double _minimumAssayVersion;

		private bool _useBackgroundCorrection;

		/// <summary>
		/// BeginTest zeroes these counters, while the NumBadWells and NumWarningWells properties
		/// read their counts from Results instead.
		/// </summary>
		private int _numBadWells;
		private int _numWarningWells;

		bool _useNormalization;



		/// <summary>
		/// Filled in by MEF composition; BeginTest and CompleteTest publish through it without a
		/// null check, so the test must be composed before it runs.
		/// </summary>
		[Import]
		public IEventAggregator EventAggregator { get; private set; }

		/// <summary>
		/// Clears parameters and results and aborts the worker thread if it is still alive,
		/// dropping the reference either way.
		/// </summary>
		public virtual void Dispose()
		{
			_initialized = false;
			_parameters.Clear();
			_results.Clear();

			if (_RunThreadProtocol != null)
			{
				if (_RunThreadProtocol.IsAlive)
				{
					_RunThreadProtocol.Abort();
				}
				_RunThreadProtocol = null;
			}
		}

		/// <summary>
		/// The finalizer calls Dispose only while Initialized is true.
		/// </summary>
		~DataQCTestBaseClass()
		{
			if (Initialized)
				Dispose();
		}


		/// <summary>
		/// Defaults are background correction on, normalization off and an empty Guid, with
		/// "GlobalResults" as the first sub-test name.
		/// </summary>
		public DataQCTestBaseClass()
		{
			_name = "";
			_description = "";
			_parameters = new List<TestParameter>();

			_RunThreadProtocol = null; ;
			_needToAbort = false;

			_id = Guid.Empty;
			_initialized = false;
			_running = false;

			_results = new DataQCTestResult();

			_subTestsNames = new List<string>();
			_subTestsInfoList = new Dictionary<string, SubtestInfo>();

			_useBackgroundCorrection = true;

			_subTestsNames.Add("GlobalResults");

			_numBadWells = 0;
			_numWarningWells = 0;

			_useNormalization = false;
		}

		/// <summary>
		/// Write-only; the calculators are supplied from outside and read back only through
		/// TestCalculator and NormalizedTestCalculator.
		/// </summary>
		public IDataQCCalculator Calculator
		{
			set { _calculator = value; }
		}

		public IDataQCCalculator CalculatorNorm
		{
			set { _calculatorNorm = value; }
		}

		public IDataQCCalculator CalculatorNoCorr
		{
			set { _calculatorNoCor = value; }
		}


		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public bool Running
		{
			get { return _running; }
			set { _running = value; } // note: this variable is volatile, so no lock is required
		}

		public bool NeedToAbort
		{
			get { return _needToAbort; }
		}

		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public bool Initialized
		{
			get { return _initialized; }
		}

		public double Version
		{
			get { return _version; }
			set { _version = value; }
		}

		public IDataQCTestResult Results
		{
			get { return _results; }
		}

		public bool UseNormalization
		{
			get { return _useNormalization; }
			set { _useNormalization = value; }
		}

		public bool UseBackgroundCorrection
		{
			get { return _useBackgroundCorrection; }
			set { _useBackgroundCorrection = value; }
		}

		public double TestAssayVersion
		{
			get { return _minimumAssayVersion; }
			set { _minimumAssayVersion = value; }
		}

		public XfeAssay Assay
		{
			get { return _Assay; }
			set { _Assay = value; }
		}

		public string Info
        {
			// Concatenates the name and the version formatted in the current culture; for example,
			// name "X" with version 2 gives "X Version: 2".
			get { return TestName + " Version: " + Version.ToString(); }
		}

		/// <summary>
		/// The "as" cast yields null when the stored calculator is not a DataQCCalculator.
		/// </summary>
		public DataQCCalculator TestCalculator
        {
			get
			{
				if (UseBackgroundCorrection)
					return _calculator as DataQCCalculator;
				else
					return _calculatorNoCor as DataQCCalculator;
			}
        }

		public DataQCCalculator NormalizedTestCalculator
		{
			get
			{
				if (UseBackgroundCorrection)
					return _calculatorNorm as DataQCCalculator;
				else
					return _calculatorNoCor as DataQCCalculator;
			}
		}

       
		/// <summary>
		/// Parameter names are unique regardless of case, compared after ToLower: adding "Gain"
		/// when "GAIN" exists returns false and leaves the existing entry unchanged.
		/// </summary>
		public bool AddParameter(string Name, object Current, object Default, object Min, object Max, string Unit = "", bool Locked = false)
		{
			//Check if this parameter already exists
			foreach (var param in _parameters)
			{
				if (String.Equals(Name.ToLower(), param.Name.ToLower()))
					return false;
			}

			TestParameter newParam = new TestParameter(Name, Current, Default, Min, Max, Unit, Locked);
			_parameters.Add(newParam);

			return true;
		}

		/// <summary>
		/// Overload for parameters chosen from a list of values; it shares the same list and
		/// duplicate-name rule as the range overload.
		/// </summary>
		public bool AddParameter(string Name, object Current, object Default, List<Object> List, bool Locked = false)
		{
			//Check if this parameter already exists
			foreach (var param in _parameters)
			{
				if (String.Equals(Name.ToLower(), param.Name.ToLower()))
					return false;
			}

			TestParameter newParam = new TestParameter(Name, Current, Default, List, Locked);
			_parameters.Add(newParam);

			return true;
		}



        public string TestName
        {
            get { return this.Name; }
        }

        public string TestDescription
        {
            get { return this.Description; }
        }

		public bool TestIsRunning
        {
            get { return _running; }
        }

		public IDataQCTestResult CurrentTestResult
        {
            get { return this.Results; }
        }

		public Guid TestId
        {
            get { return this.Id; }
        }

		/// <summary>
		/// Returns the live list, so changes made by callers affect what SaveParameters writes and
		/// what GetParameter finds.
		/// </summary>
		public List<TestParameter> TestParameters 
        {
            get { return this._parameters; }
        }

		public string TestInfo
        {
            get { return this.Info; }
        }

		public double TestVersion
		{
			get { return this.Version; }
		}

		public double TestMinimumAssayVersion
		{
			get { return this.TestAssayVersion; }
		}

		public List<string> SubTestsNames
		{
			get { return _subTestsNames; }
		}

		public Dictionary<string, SubtestInfo> SubTestsInfoList
		{
			get { return _subTestsInfoList; }
		}

		/// <summary>
		/// Dictionary.Add throws on a duplicate sub-test name; the sub-test's keys reach the
		/// results only on the next ResetTest.
		/// </summary>
		public void AddSubTest(string name, SubTestType type, List<string> resultKeys)
		{
			SubtestInfo info = new SubtestInfo(name, type, resultKeys);
			SubTestsInfoList.Add(name, info);
		}

		/// <summary>
		/// An unknown sub-test or key is ignored silently, because only keys seeded by the
		/// SubtestInfo constructor can be described.
		/// </summary>
		public void SetSubTestErrorDescription(string subTestName, string key, string description)
		{
			if (!SubTestsInfoList.ContainsKey(subTestName))
				return;

			if (!SubTestsInfoList[subTestName].SubTestsErrorText.ContainsKey(key))
				return;

			SubTestsInfoList[subTestName].SubTestsErrorText[key] = description;
		}

		public void SetSubTestWarningDescription(string subTestName, string key, string description)
		{
			if (!SubTestsInfoList.ContainsKey(subTestName))
				return;

			if (!SubTestsInfoList[subTestName].SubTestsWarningText.ContainsKey(key))
				return;

			SubTestsInfoList[subTestName].SubTestsWarningText[key] = description;
		}

		/// <summary>
		/// Returns a new empty list; nothing is gathered at this level.
		/// </summary>
		public List<string> GetWellSubTestDetails(string SubTestName, int WellIndex)
		{
			List<string> retVal = new List<string>();

			return retVal;
		}

		public virtual string GetWellSubTestTextDetails(string SubTestName, int WellIndex)
		{
			return "";
		}


		/// <summary>
		/// Builds the composite key in the form ResetTest registers, so key "A" and sub-test "B"
		/// give "A:B", then defers to the virtual overload, which returns an empty list unless a
		/// derived test overrides it.
		/// </summary>
		public List<string> GetWellSubTestErrorDetails(string SubTestName, string key, int WellIndex, IDataQCTestResult results = null)
		{
			string subTestKey = key + ":" + SubTestName;

			return GetWellSubTestErrorDetails(subTestKey, WellIndex, results);
		}

		public virtual List<string> GetWellSubTestErrorDetails(string SubTestName, int WellIndex, IDataQCTestResult results = null)
		{
			return new List<string>();
		}

		/// <summary>
		/// Same composite-key forwarding as GetWellSubTestErrorDetails, here for the indices of
		/// measurements in error.
		/// </summary>
		public List<int> GetWellSubTestMeasErrorList(string SubTestName, string key, int WellIndex, IDataQCTestResult results = null)
		{
			string subTestKey = key + ":" + SubTestName;

			return GetWellSubTestMeasErrorList(subTestKey, WellIndex, results);
		}

		public virtual List<int> GetWellSubTestMeasErrorList(string SubTestName, int WellIndex, IDataQCTestResult results = null)
		{
			return new List<int>();
		}


		/// <summary>
		/// Same composite-key forwarding for warning texts; the default overload below returns an
		/// empty list.
		/// </summary>
		public List<string> GetWellSubTestWarningDetails(string SubTestName, string key, int WellIndex, IDataQCTestResult results = null)
		{
			string subTestKey = key + ":" + SubTestName;

			return GetWellSubTestWarningDetails(subTestKey, WellIndex, results);
		}

		public List<int> GetWellSubTestMeasWarningList(string SubTestName, string key, int WellIndex, IDataQCTestResult results = null)
		{
			string subTestKey = key + ":" + SubTestName;

			return GetWellSubTestMeasWarningList(subTestKey, WellIndex, results);
		}

		public virtual List<string> GetWellSubTestWarningDetails(string SubTestName, int WellIndex, IDataQCTestResult results = null)
		{
			return new List<string>();
		}
		public virtual List<int> GetWellSubTestMeasWarningList(string SubTestName, int WellIndex, IDataQCTestResult results = null)
		{
			return new List<int>();
		}

        public bool TestUseBackgroundCorrection
        {
			get { return UseBackgroundCorrection; }
        }
		/// <summary>
		/// The normalized calculator is usable only when its normalization values exist and are not
		/// empty.
		/// </summary>
		public bool CanUseNormalizedCalculator
		{
			get
			{
				if (NormalizedTestCalculator.NormalizationValues == null)
					return false;
                if (NormalizedTestCalculator.NormalizationValues.Count == 0)
					return false;

				return true;
			}
		}

        /// <summary>
        /// Every well counts as valid when normalization is off or unavailable; otherwise the
        /// well's normalization value must be positive, so a value of 0 or -1 makes it invalid.
        /// </summary>
        public bool IsWellValidForNormalization(int wellIndex)
        {
			if (!UseNormalization)
				return true;

			if (!CanUseNormalizedCalculator)
				return true;

			if (NormalizedTestCalculator.NormalizationValues[wellIndex] <= 0)
				return false;

			return true;
        }
        /// <summary>
        /// Case-insensitive lookup that returns null when no parameter matches; LoadConfiguration
        /// relies on that null to skip unknown names.
        /// </summary>
        public TestParameter GetParameter(string name)
        {
			if (TestParameters.Count == 0)
				return null;

			foreach (TestParameter param in TestParameters)
			{
				if (String.Equals(name.ToLower(), param.Name.ToLower()))
					return param;
			}
			return null;
		}

		/// <summary>
		/// Default run that only publishes Started and then Completed with "Test passed". StartTest
		/// calls Thread.Start with no argument, so Data arrives as null.
		/// </summary>
		public virtual void DoTest(Object Data)
        {
			BeginTest(true);
			CompleteTest(TestResult.Passed, "Test passed");
		}

		/// <summary>
		/// Like CanStartTest, this depends only on the Running flag.
		/// </summary>
		public bool CanStartNextTest()
		{
			if (Running)
				return false;

			return true;
		}

		public bool CanStartTest()
		{
			if (Running)
				return false;

			return true;
		}

        /// <summary>
        /// Running is set before waiting, so CanStartTest reports busy at once. The caller then
        /// blocks, polling every 2 seconds, until any previous worker thread has ended, and only
        /// then starts a new thread on DoTest. The result is always true.
        /// </summary>
        public bool StartTest()
		{
			Running = true;
			while ((_RunThreadProtocol != null) && _RunThreadProtocol.IsAlive)
			{
				Thread.Sleep(2000);
			}
			_RunThreadProtocol = new Thread(DoTest);
			_RunThreadProtocol.Name = "RunProtocolThread";
			_RunThreadProtocol.Start();

			return true;
		}

		/// <summary>
		/// Only requests an abort: DoTest has to call CheckAbort to notice the flag, and setting
		/// the static event wakes anything waiting on it.
		/// </summary>
		public virtual void AbortTest()
		{
			_needToAbort = true;
			requestPauseCompletedManualResetEvent.Set();
		}

        public bool ModifyParameter(string Name, object NewValue)
        {
			foreach (var param in _parameters)
			{
				if (String.Equals(Name.ToLower(), param.Name.ToLower()))
					return param.Modify(NewValue);
			}
			return false;
		}

        /// <summary>
        /// Consumes the abort request by clearing the flag and publishing Aborted, and returns true
        /// so the running test can stop; a second call returns false.
        /// </summary>
        public bool CheckAbort()
		{
			if (NeedToAbort)
			{
				_needToAbort = false;
				CompleteTest(TestResult.Aborted, "Test Aborted");
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Returns false for a null assay, an empty version stamp, or a version below
		/// TestAssayVersion. Only after these checks is ResetTest run, and only when reset is true.
		/// </summary>
		public virtual bool InitializeTest(IXfeAssay assay, bool reset = true)
        {
            if (assay == null)
                return false;
            
			_Assay = assay as XfeAssay;

			if (_Assay.VersionStamp == "")
				return false;

			if (GetAssayVersionStamp() < TestAssayVersion)
				return false;


			if (reset)
				ResetTest();
			return true;
        }

        public double GetAssayVersionStamp()
        {
			int numChars = 0;
			string asayVer = "";
			string verStamp = _Assay.VersionStamp;

			foreach (var c in verStamp)
			{
				if (c == '.')
					numChars++;

				if (numChars > 1)
					break;

				asayVer += c.ToString();
			}
			return Convert.ToDouble(asayVer, System.Globalization.CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Rebuilds the result layout from "GlobalResults" followed by "resultKey:subTestName" for
        /// every key of every sub-test, in dictionary enumeration order. It needs _Assay, which
        /// InitializeTest sets first.
        /// </summary>
        public virtual void ResetTest()
        {
			// Create an array list of the sub test names for initialization

			List<string> subTestList = new List<string>();
			subTestList.Add("GlobalResults");

			foreach (KeyValuePair<string, SubtestInfo> entry in _subTestsInfoList)
            {
				foreach (string key in entry.Value.ResultKeys)
                {
					string subTestKey = key + ":" + entry.Key;
					subTestList.Add(subTestKey);
				}
            }

			_results.InitResults(_Assay, TestName, subTestList);



		}



		/// <summary>
		/// Clears any pending abort and the well counters, then publishes Started with only the
		/// file name of the assay path; the return value is always false.
		/// </summary>
		public bool BeginTest(bool DoWait = true)
		{
			_needToAbort = false;
			_numBadWells = 0;
			_numWarningWells = 0;
			EventAggregator.GetEvent<DataQCTestStatusChanged>()
				.Publish(new DataQCTestStatusChange(Id, System.IO.Path.GetFileName(Assay.FileName),
				DataQCTestStatusChangeEventType.Started, null, ""));
			return false;

		}

		/// <summary>
		/// Only the Passed result publishes Completed, and it is the only event that carries
		/// _results. Aborted publishes Aborted, and any other TestResult publishes Error, both with
		/// null results.
		/// </summary>
		public virtual void CompleteTest(TestResult TResult = TestResult.Passed, string RDescription = "")
		{
			TraceHelper.WriteInfo("COMPLETEST " + RDescription);


			if (TResult == TestResult.Aborted)
                EventAggregator.GetEvent<DataQCTestStatusChanged>()
					.Publish(new DataQCTestStatusChange(_id, System.IO.Path.GetFileName(Assay.FileName), 
				DataQCTestStatusChangeEventType.Aborted, null, RDescription));
			else if (TResult == TestResult.Passed)
				EventAggregator.GetEvent<DataQCTestStatusChanged>()
					.Publish(new DataQCTestStatusChange(_id, System.IO.Path.GetFileName(Assay.FileName),
				DataQCTestStatusChangeEventType.Completed, _results, RDescription));
			else
				EventAggregator.GetEvent<DataQCTestStatusChanged>()
					.Publish(new DataQCTestStatusChange(_id, System.IO.Path.GetFileName(Assay.FileName), 
				DataQCTestStatusChangeEventType.Error, null, RDescription));

		}

		public int NumBadWells
        {
			get { return Results.NumBadWells; }
        }

		public int NumWarningWells
		{
			get { return Results.NumWarningWells; }
		}

		/// <summary>
		/// A warning well counts unless its well text, as produced by AssayHelper.GetWellText, is a
		/// key in the assay's DataQCIgnoreWellFlags.
		/// </summary>
		public int NumWarningWellsNotIgnored
		{
			get
			{
				int count = 0;

				foreach (int badWellIndex in Results.WarningWellsList)
				{
					string wellID = AssayHelper.GetWellText(Assay, badWellIndex);
					if (!Assay.AssayDataSet.DataQCIgnoreWellFlags.ContainsKey(wellID))
						count++;
				}
				return count;
			}
		}
		/// <summary>
		/// Same counting as NumWarningWellsNotIgnored, applied to the error wells; it is virtual so
		/// a derived test can count differently.
		/// </summary>
		public virtual int NumErrorWellsNotIgnored
		{
			get
			{
				int count = 0;

				foreach (int badWellIndex in Results.ErrorWellsList)
				{
					string wellID = AssayHelper.GetWellText(Assay, badWellIndex);
					if (!Assay.AssayDataSet.DataQCIgnoreWellFlags.ContainsKey(wellID))
						count++;
				}
				return count;
			}
		}

		/// <summary>
		/// Creates an element named after TestName, so the name must be a valid XML element name or
		/// CreateElement throws XmlException.
		/// </summary>
		public void SaveConfiguration(XmlDocument xmlDoc, XmlNode rootNode)
		{
			XmlNode testNode = xmlDoc.CreateElement(TestName);
			SaveParameters(xmlDoc, testNode);
			rootNode.AppendChild(testNode);
		}


		/// <summary>
		/// Writes each parameter as a Parameter element with Name, Minimum, Maximum, Editable and
		/// Default attributes and its current value as inner text. Minimum and Maximum are left as
		/// empty attributes when they are null.
		/// </summary>
		public void SaveParameters(XmlDocument xmlDoc, XmlNode testNode)
		{
			foreach (TestParameter parameter in _parameters)
			{
				XmlNode paramNode = xmlDoc.CreateElement("Parameter");

				XmlAttribute nameAtt = xmlDoc.CreateAttribute("Name");
				nameAtt.Value = parameter.Name;
				paramNode.Attributes.Append(nameAtt);

				XmlAttribute minAtt = xmlDoc.CreateAttribute("Minimum");
				if (parameter.Minimum != null)
					minAtt.Value = parameter.Minimum.ToString();
				paramNode.Attributes.Append(minAtt);

				XmlAttribute maxAtt = xmlDoc.CreateAttribute("Maximum");
				if (parameter.Maximum != null)
					maxAtt.Value = parameter.Maximum.ToString();
				paramNode.Attributes.Append(maxAtt);

				XmlAttribute editAtt = xmlDoc.CreateAttribute("Editable");
				editAtt.Value = parameter.Editable.ToString();
				paramNode.Attributes.Append(editAtt);

				XmlAttribute defAtt = xmlDoc.CreateAttribute("Default");
				defAtt.Value = parameter.Default.ToString();
				paramNode.Attributes.Append(defAtt);

				paramNode.InnerText = parameter.Value.ToString();

				testNode.AppendChild(paramNode);
			}
		}

		public void LoadConfiguration(XmlNodeList testNodes)
		{
			// The leading "//" makes each SelectNodes search the whole owning document for
			// Tests/<TestName>/Parameter, whichever node item is.
			string paramNodeString = "//Tests/" + TestName;
			paramNodeString += "/Parameter";

			foreach (var item in testNodes)
			{
				XmlNodeList paramNodes = ((XmlNode)item).SelectNodes(paramNodeString);
				foreach (XmlNode paramNode in paramNodes)
				{
					// A Parameter node without a Name attribute makes this line throw
					// NullReferenceException.
					string paramName = paramNode.Attributes["Name"].Value;
					TraceHelper.WriteInfo("Param Name. " + paramName);
					TestParameter param = GetParameter(paramName);

					if (param != null)
					{
						// Only double and bool parameters are restored, and parameters of any
						// other type keep their current values. Doubles parse in the current
						// culture, matching the ToString used by SaveParameters.
						if (param.Value is double)
						{
							Double doubleVal = Convert.ToDouble(paramNode.InnerText);
							param.Modify(doubleVal);
						}
						else if (param.Value is Boolean)
						{
							bool boolVal = false;
							// Only the exact text "True", which is what Boolean.ToString writes,
							// restores true; any other text sets false.
							if (string.Equals(paramNode.InnerText, "True"))
								boolVal = true;
							param.Modify(boolVal);
						}
					}
				}
			}
		}




		/// <summary>
		/// Only appends a name to SubTestsNames; no SubtestInfo is created, so the name adds no
		/// result keys in ResetTest and is not searched by the worst-result queries.
		/// </summary>
		public void AddSubTest(string TestName)
		{
			SubTestsNames.Add(TestName);
		}

        /// <summary>
        /// Default returns an empty dictionary; derived tests override it to supply plot data per
        /// group.
        /// </summary>
        public virtual Dictionary<int, List<DataPoint>> GetDataFromTest(int GroupID, int SelectedWellIndex, string dataType, string subTestName, IDataQCTestResult results = null)
        {
			var dict = new Dictionary<int, List<DataPoint>>();
			return dict;
        }

        /// <summary>
        /// The search starts at 2.0 so that any lower confidence replaces it, and ties keep the
        /// earlier key. With A 0.9, B 0.4 and C 0.4 the result is "B", and with no keys it is "".
        /// An unknown subTestName throws KeyNotFoundException. The results argument, when given, is
        /// used in place of this test's own Results.
        /// </summary>
        public string GetWorstAnalyte(int wellIndex, string subTestName, IDataQCTestResult results = null)
		{
			string worstAnalyte = "";
			double worstConfidence = 2.0;

			foreach (var key in SubTestsInfoList[subTestName].ResultKeys)
            {
				string subTestKey = key + ":" + subTestName;
				double confidence = 0.0;
				if (results == null)
					confidence = Results.GetWellConfidence(subTestKey, wellIndex);
                else
					confidence = results.GetWellConfidence(subTestKey, wellIndex);
				if (confidence < worstConfidence)
                {
					worstConfidence = confidence;
					worstAnalyte = key;
                }
            }
			return worstAnalyte;
 		}

		/// <summary>
		/// Well index is row times ColumnCount plus column, so row 2, column 3 on a 12-column plate
		/// gives 27. The strict &gt; comparison keeps the first well with the highest error count,
		/// and the result is -1 when no considered well has any error or warning.
		/// </summary>
		public int GetWorstWell(bool BackgroundOnly = false)
        {
			int worstWellIndex = -1;
			int numErrors = 0;

			foreach (Well well in TestCalculator.Assay.Plate.Wells)
			{
				if (BackgroundOnly && !well.IsBackground)
					continue;

				int wellIndex = well.RowIndex * TestCalculator.Assay.Plate.ColumnCount + well.ColumnIndex;
				int wellErrors = Results.GetWellNumErrors(wellIndex);
				if (wellErrors > numErrors)
				{
					numErrors = wellErrors;
					worstWellIndex = wellIndex;
				}
			}

			// The warning pass runs only when no well has an error, so errors always outrank
			// warnings. This pass applies the same BackgroundOnly filter. It starts from
			// numErrors, which is still 0 at this point, so a well needs at least one warning to
			// be picked.
			if (worstWellIndex == -1)
			{

				foreach (Well well in TestCalculator.Assay.Plate.Wells)
				{
					if (BackgroundOnly && !well.IsBackground)
						continue;

					int wellIndex = well.RowIndex * TestCalculator.Assay.Plate.ColumnCount + well.ColumnIndex;
					int wellWarnings = Results.GetWellNumWarnings(wellIndex);
					if (wellWarnings > numErrors)
					{
						numErrors = wellWarnings;
						worstWellIndex = wellIndex;
					}
				}
			}

			return worstWellIndex;
        }

		//get the subtest with the worst result
		public string GetWorstSubTestForWell(int wellIndex)
        {
			// A negative index, such as the -1 from GetWorstWell, returns "" without reading
			// results.
			if(wellIndex < 0)
				return "";
			string maxResultSubTestName = "";
			double minConfidence = 2.0;
			// Scans every key of every sub-test and returns the name of the sub-test that owns the
			// single lowest confidence; the 2.0 start and the tie rule work as in GetWorstAnalyte.
			foreach (string subTestName in SubTestsInfoList.Keys)
			{
				foreach (var key in SubTestsInfoList[subTestName].ResultKeys)
				{
				    string subTestKey = key + ":" + subTestName;
					double confidence = Results.GetWellConfidence(subTestKey, wellIndex);
					if (confidence < minConfidence)
					{
						minConfidence = confidence;
						maxResultSubTestName = subTestName;
					}
				}
			}
			return maxResultSubTestName;
        }
	}

	/// <summary>
	/// Holds one well's QC results by integer key, keeping only the lowest-confidence result for
	/// each key. It also tracks the overall minimum and the key that holds it; these start at 1.0
	/// and -1, so results with confidence of 1.0 or more never set the key.
	/// </summary>
	public class QCWellResult : IQCWellResult, IDisposable
	{
		private string _wellID;
		private double _minimumConfidence;
		private int _minimumConfidenceKey;
		private int _wellIndex;
		private int _groupIndex;
		private Dictionary <int, QCResult> _results;

		public string WellID
		{
			get { return _wellID; }
		}

		public int WellIndex
		{
			get { return _wellIndex; }
		}

		public int GroupIndex
		{
			get { return _groupIndex; }
		}

		public double MinimumConfidence
        {
			get { return _minimumConfidence; }
        }

		public int MinimumConfidenceKey
		{
			get { return _minimumConfidenceKey; }
		}

		public Dictionary<int, QCResult> QCResults
        {
			get { return _results; }
        }

		public QCWellResult(string wellID, int wellIndex, int groupIndex)
        {
			_wellID = wellID;
			_wellIndex = wellIndex;
			_groupIndex = groupIndex;

			_results = new Dictionary<int, QCResult>();

			_minimumConfidence = 1.0;
			_minimumConfidenceKey = -1;
		}

		public void Dispose()
		{
			_results.Clear();
		}

		/// <summary>
		/// For example, key 3 holding 0.8 is replaced by a new 0.5, which also lowers the minimum
		/// from 1.0 to 0.5 with key 3. A later 0.9 for key 3 is dropped, so the minimum can only go
		/// down.
		/// </summary>
		public void AddResult(int key, QCResult res)
        {
			if (QCResults.ContainsKey(key))
			{
                if (res.Confidence < QCResults[key].Confidence)
                {
					QCResults[key] = res;
					if (res.Confidence < _minimumConfidence)
                    {
						_minimumConfidence = res.Confidence;
						_minimumConfidenceKey = key;
					}
				}
			}
            else
            {
				QCResults.Add(key, res);
				if (res.Confidence < _minimumConfidence)
				{
					_minimumConfidence = res.Confidence;
					_minimumConfidenceKey = key;
				}
			}
		}
	}
}
