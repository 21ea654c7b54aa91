/*
 * Collects the messages one test produced for one well, keyed by sub-test. Errors and warnings are
 * kept apart but stored the same way through one shared Add. Each kind has two dictionaries with
 * the same keys, one holding the messages and the other the matching measurement numbers, appended
 * in the same order.
 */
using System.Collections.Generic;

namespace DataQCTestBase
{
    /// <summary>
    /// The errors and warnings one test found in one well (well -1: plate-wide), by sub-test, with the measurement
    /// period of each message (-1: the whole well); one row each in the QC report.
    /// </summary>
    public class QCReportData
    {
        public QCReportData(string testName, int wellIndex)
        {
            TestName = testName;
            WellIndex = wellIndex;
            SubTestList = new List<string>();
            ErrorList = new Dictionary<string, List<string>>();
            ErrorMeasList = new Dictionary<string, List<int>>();
            WarningList = new Dictionary<string, List<string>>();
            WarningMeasList = new Dictionary<string, List<int>>();
        }

        public string TestName { get; private set; }
        public int WellIndex { get; private set; }
        public List<string> SubTestList { get; private set; }
        public Dictionary<string, List<string>> ErrorList { get; private set; }
        public Dictionary<string, List<int>> ErrorMeasList { get; private set; }
        public Dictionary<string, List<string>> WarningList { get; private set; }
        public Dictionary<string, List<int>> WarningMeasList { get; private set; }

        public void AddErrors(string subTest, List<string> messages, List<int> measurements)
        {
            Add(subTest, messages, measurements, ErrorList, ErrorMeasList);
        }

        public void AddWarnings(string subTest, List<string> messages, List<int> measurements)
        {
            Add(subTest, messages, measurements, WarningList, WarningMeasList);
        }

        private void Add(string subTest, List<string> messages, List<int> measurements,
            Dictionary<string, List<string>> messageLists, Dictionary<string, List<int>> measurementLists)
        {
            // SubTestList keeps first-seen order across errors and warnings, with no duplicates.
            // For example, AddErrors("A") followed by AddWarnings("A") lists "A" once.
            if (!SubTestList.Contains(subTest))
                SubTestList.Add(subTest);
            if (!messageLists.ContainsKey(subTest))
            {
                messageLists.Add(subTest, new List<string>());
                measurementLists.Add(subTest, new List<int>());
            }
            messageLists[subTest].AddRange(messages);
            measurementLists[subTest].AddRange(measurements);
        }
    }
}
