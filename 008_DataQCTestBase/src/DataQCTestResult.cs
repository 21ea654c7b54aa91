/*
 * Holds the QC outcome of each well on one assay plate for a set of named tests, plus which wells
 * failed or warned and at which rate or tick. InitResults must run first: it empties everything
 * and builds, for each test name, a list with one well result per plate well. SetTestValue then
 * records a result in both the named list and the "GlobalResults" list, and files the well as bad
 * or warning by its confidence. The getters read a well back through the result with the lowest
 * confidence. CopyResults rebuilds all of this inside another instance.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Modularity;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Logging;

namespace DataQCTestBase
{
    public class DataQCTestResult : IDataQCTestResult, IDisposable
    {
        public DataQCTestResult()
        {
            _results = new Dictionary<string, List<IQCWellResult>>();
            _badWells = new Dictionary<int, List<int>>();
            _warningWells = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Disposes every stored well result and empties all three dictionaries, but leaves them
        /// allocated, so the instance can be refilled by InitResults; _testName is kept.
        /// </summary>
        public void Dispose()
        {
            if (_badWells != null)
            {
                foreach (var item in _badWells)
                {
                    item.Value.Clear();
                }
                _badWells.Clear();
            }

            if (_warningWells != null)
            {
                foreach (var item in _warningWells)
                {
                    item.Value.Clear();
                }
                _warningWells.Clear();
            }
            if (_results != null)
            {
                foreach (var item in _results)
                {
                    foreach (var result in item.Value)
                    {
                        result.Dispose();
                    }
                    item.Value.Clear();
                }
                _results.Clear();
            }
        }

        public void CopyResults(IDataQCTestResult newResults)
        {
            // The name is set before the target's Dispose, which empties the target so the Add
            // calls below do not hit existing keys; Dictionary.Add throws on a duplicate key.
            newResults.TestName = this.TestName;
            newResults.Dispose();
            foreach (var item in _warningWells)
            {
                newResults.WarningWells.Add(item.Key, new List<int>());
                newResults.WarningWells[item.Key].AddRange(item.Value);
            }
            foreach (var item in _badWells)
            {
                newResults.BadWells.Add(item.Key, new List<int>());
                newResults.BadWells[item.Key].AddRange(item.Value);
            }

            foreach (var item in _results)
            {
                List<IQCWellResult> wellResults = new List<IQCWellResult>();
                foreach (var result in item.Value)
                {
                    // Each well result is rebuilt with the same ID, index and group, and each
                    // QCResult is copied field by field, so the copy shares no well result objects
                    // with this instance.
                    QCWellResult newResult = new QCWellResult(result.WellID, result.WellIndex, result.GroupIndex);
                    foreach (var qcResult in result.QCResults)
                    {
                        QCResult newQCResult; 
                        newQCResult.Confidence = qcResult.Value.Confidence;
                        newQCResult.RateOrTick = qcResult.Value.RateOrTick;
                        newQCResult.TestValue = qcResult.Value.TestValue;
                        newQCResult.TestText = qcResult.Value.TestText;
                        // The copied value is filed under its own RateOrTick field, not under the
                        // key it had in the source dictionary.
                        newResult.AddResult(newQCResult.RateOrTick, newQCResult);                        
                    }
                    wellResults.Add(newResult);
                }
                newResults.AddEntry(item.Key, wellResults);
            }

        }

        /// <summary>
        /// Dictionary.Add throws if testName is already present; the list is stored as given, not
        /// copied.
        /// </summary>
        public void AddEntry(string testName, List<XFE.Infrastructure.Interfaces.Services.IQCWellResult> wellResults)
        {
            _results.Add(testName, wellResults);
        }
        /// <summary>
        /// Assay must be an XfeAssay, since the cast result is used without a null check. TestNames
        /// should include "GlobalResults", because SetTestValue and NumberOfWells read that entry.
        /// </summary>
        public void InitResults(XFE.Infrastructure.Interfaces.IXfeAssay Assay, string TestName, List<string> TestNames)
        {
            foreach (var item in _results)
            {
                item.Value.Clear();
            }
            _results.Clear();
            _badWells.Clear();
            _warningWells.Clear();

            _testName = TestName;
            
            XFE.Client.Domain.Assay.XfeAssay assay = Assay as XFE.Client.Domain.Assay.XfeAssay;
            
            foreach (string testName in TestNames)
            {
                List<IQCWellResult> wellResults = new List<IQCWellResult>();
                // Each test name gets its own new set of well result objects, one per well in the
                // order the plate enumerates them.
                foreach (XFE.Client.Domain.Assay.Well well in assay.Plate.Wells)
                {                   
                    // Row letter is 'A' plus the row index, and the column is 1-based, padded to
                    // two digits: row 1, column 4 gives "B05".
                    string wellID = string.Format("{0}{1}{2}", System.Convert.ToChar(65 + well.RowIndex), (well.ColumnIndex + 1 < 10 ? "0" : string.Empty), well.ColumnIndex + 1);
                    // Row-major index: row 1, column 4 on a 12-column plate gives 1 * 12 + 4 = 16,
                    // the index SetTestValue and the getters use.
                    int wellIndex = (well.RowIndex * assay.Plate.ColumnCount + well.ColumnIndex);
                    XFE.Client.Domain.Assay.Groups.WellGroup wellGroup = XFE.Client.Domain.Assay.AssayHelper.GetGroupForWell(assay, wellIndex);
                    // -1 marks a well that belongs to no group.
                    int groupIndex = (wellGroup == null ? -1 : wellGroup.Ordinal);
                    QCWellResult Result = new QCWellResult(wellID, wellIndex, groupIndex);
                    wellResults.Add(Result);
                }
                _results.Add(testName, wellResults);
            }
        }

        /// <summary>
        /// Returns the live dictionary: well index to the rate/tick values that failed there, one
        /// entry per failing SetTestValue call, so repeats are possible.
        /// </summary>
        public Dictionary<int, List<int>> BadWells
        {
            get
            {
                return _badWells;
            }
        }

        public Dictionary<int, List<int>> WarningWells
        {
            get
            {
                return _warningWells;
            }
        }

        public int NumberOfTests
        {
            get
            {
                return _results.Keys.Count;
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException if "GlobalResults" was not among the names given to
        /// InitResults.
        /// </summary>
        public int NumberOfWells
        {
            get
            {
                return _results["GlobalResults"].Count;
            }
        }

        /// <summary>
        /// Counts wells, not individual failures.
        /// </summary>
        public int NumBadWells
        {
            get
            {
                return _badWells.Keys.Count;
            }
        }

        public int NumWarningWells
        {
            get
            {
                return _warningWells.Keys.Count;
            }
        }

        /// <summary>
        /// ToList returns a snapshot of the well indices, so later changes are not reflected.
        /// </summary>
        public List<int> WarningWellsList
        {
            get
            {
                return _warningWells.Keys.ToList();
            }
        }

        public List<int> ErrorWellsList
        {
            get
            {
                return _badWells.Keys.ToList();
            }
        }

        public string TestName
        {
            get
            {
                return _testName;
            }
            set
            {
                _testName = value;
            }
        }

        /// <summary>
        /// Returns -1 for an unknown test or an index past the last well, clamps a negative index
        /// to well 0, and returns 1 when the well has no results yet. Otherwise it returns the
        /// lowest confidence among the well's results.
        /// </summary>
        public double GetWellConfidence(string TestName, int WellIndex)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return -1;
            }

            if (WellIndex >= NumberOfWells)
            {
                return -1;
            }

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }
            
            if (_results[TestName][WellIndex].QCResults.Count == 0)
            {
                return 1d;
            }

            return _results[TestName][WellIndex].MinimumConfidence;
        }

        /// <summary>
        /// Same checks as the overload above, but reads only the result stored for tickOrRate, and
        /// returns 1 when that rate or tick has none.
        /// </summary>
        public double GetWellConfidence(string TestName, int WellIndex, int tickOrRate)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return -1;
            }

            if (WellIndex >= NumberOfWells)
            {
                return -1;
            }

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_results[TestName][WellIndex].QCResults.Count == 0)
            {
                return 1d;
            }

            if (!_results[TestName][WellIndex].QCResults.Keys.Contains(tickOrRate))
            {
                return 1d; //no results for this tickOrRate yet
            }
            return _results[TestName][WellIndex].QCResults[tickOrRate].Confidence;
        }

        /// <summary>
        /// Counts the failing rate/tick entries for the well, repeats included. A negative index
        /// reads well 0, and an index with no entry gives 0.
        /// </summary>
        public int GetWellNumErrors(int WellIndex)
        {
            int result = 0;

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_badWells.Keys.Contains(WellIndex))
            {
                result = _badWells[WellIndex].Count;
            }
            return result;
        }

        public int GetWellNumWarnings(int WellIndex)
        {
            int result = 0;
            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_warningWells.Keys.Contains(WellIndex))
            {
                result = _warningWells[WellIndex].Count;
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for a well with no results, and -1 only for an unknown test or out-of-range
        /// index. The value comes from the result under MinimumConfidenceKey, so value, text and
        /// rate/tick all describe the same lowest-confidence result.
        /// </summary>
        public double  GetWellValue(string TestName, int WellIndex)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return -1;
            }

            if (WellIndex >= NumberOfWells)
            {
                return -1;
            }

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_results[TestName][WellIndex].QCResults.Count == 0)
            {
                return 0;
            }

            return _results[TestName][WellIndex].QCResults[_results[TestName][WellIndex].MinimumConfidenceKey].TestValue;
        }

        /// <summary>
        /// Invalid input gives an empty string, while a well without results gives a fixed message.
        /// </summary>
        public string GetWellText(string TestName, int WellIndex)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return "";
            }

            if (WellIndex >= NumberOfWells)
            {
                return "";
            }

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_results[TestName][WellIndex].QCResults.Count == 0)
            {
                return "No Errors or Warnings";
            }

            return _results[TestName][WellIndex].QCResults[_results[TestName][WellIndex].MinimumConfidenceKey].TestText;
        }

        public int GetWellRateOrTick(string TestName, int WellIndex)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return -1;
            }

            if (WellIndex >= NumberOfWells)
            {
                return -1;
            }

            if (WellIndex < 0)
            {
                WellIndex = 0;
            }

            if (_results[TestName][WellIndex].QCResults.Count == 0)
            {
                return 0;
            }

            return _results[TestName][WellIndex].QCResults[_results[TestName][WellIndex].MinimumConfidenceKey].RateOrTick;
        }

        /// <summary>
        /// Returns the live list, or null for an unknown test name.
        /// </summary>
        public List<IQCWellResult> GetWellsResults(string TestName)
        {
            if (!_results.Keys.Contains(TestName))
            {
                return null;
            }

            return _results[TestName];
        }

        public List<string> GetTestsNames()
        {
             return _results.Keys.ToList();
        }


        /// <summary>
        /// Empties only the results; the bad and warning dictionaries and the name remain. Until
        /// InitResults runs again, NumberOfWells throws.
        /// </summary>
        public void Clear()
        {
            _results.Clear();
        }

        /// <summary>
        /// Both the named list and "GlobalResults" must exist and hold WellIndex, or the lookups
        /// throw. The result is stored in both, so the global list gathers every test's results for
        /// that well.
        /// </summary>
        public void SetTestValue(string TestName, int WellIndex, int RateOrTick, double TestValue, double Confidence, string Text = "")
        {
            QCResult Result;
            Result.Confidence = Confidence;
            Result.RateOrTick = RateOrTick;
            Result.TestValue = TestValue;
            Result.TestText = Text;
            
            _results[TestName][WellIndex].AddResult(RateOrTick, Result);

            _results["GlobalResults"][WellIndex].AddResult(RateOrTick, Result);

            // Exact comparisons: only a confidence of exactly 1 counts as clean and exactly 0 as
            // bad. Any other value, such as 0.4 or 1.5, is a warning: 0.4 at well 16, rate 3
            // appends 3 to _warningWells[16].
            if (Confidence == 1)
            {
                //No Error or warning good test
            }
            else if (Confidence == 0)
            {
                if (!_badWells.Keys.Contains(WellIndex))
                {
                    _badWells.Add(WellIndex, new List<int>());
                }
                _badWells[WellIndex].Add(RateOrTick);
            }
            else
            {
                if (!_warningWells.Keys.Contains(WellIndex))
                {
                    _warningWells.Add(WellIndex, new List<int>());
                }
                _warningWells[WellIndex].Add(RateOrTick);                
            }
        }

        public void SetTestValue(string TestName, string Key, int WellIndex, int RateOrTick, double TestValue, double Confidence, string Text = "")
        {
            QCResult Result;
            Result.Confidence = Confidence;
            Result.RateOrTick = RateOrTick;
            Result.TestValue = TestValue;
            Result.TestText = Text;
            // The per-test list is looked up under Key, a colon, then TestName: Key "K1" and
            // TestName "T" give "K1:T", so InitResults must have been given names in that form.
            string BubbleGapKey = Key + ":" + TestName;
            _results[BubbleGapKey][WellIndex].AddResult(RateOrTick, Result);

            _results["GlobalResults"][WellIndex].AddResult(RateOrTick, Result);

            if (Confidence == 1)
            {
                //No Error or warning good test
            }
            else if (Confidence == 0)
            {
                if (!_badWells.Keys.Contains(WellIndex))
                {
                    _badWells.Add(WellIndex, new List<int>());
                }
                _badWells[WellIndex].Add(RateOrTick);
            }
            else
            {
                if (!_warningWells.Keys.Contains(WellIndex))
                {
                    _warningWells.Add(WellIndex, new List<int>());
                }
                _warningWells[WellIndex].Add(RateOrTick);
            }
        }

        /// <summary>
        /// One list per test name, each indexed by well index, as InitResults built it.
        /// </summary>
        public Dictionary<string, List<IQCWellResult>> _results;
        private string _testName;
        /// <summary>
        /// Well index to the rate/tick values recorded with confidence 0.
        /// </summary>
        private Dictionary<int, List<int>> _badWells;
        /// <summary>
        /// Well index to the rate/tick values recorded with a confidence other than 0 or 1.
        /// </summary>
        private Dictionary<int, List<int>> _warningWells;
    }
}
