using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// The per-well results of one data-QC test, held under "key:subTest" names plus "GlobalResults"; a confidence
    /// of 1 passes, 0 is an error and anything between is a warning.
    /// </summary>
    public interface IDataQCTestResult
    {
        string TestName { get; set; }
        Dictionary<int, List<int>> BadWells { get; }
        Dictionary<int, List<int>> WarningWells { get; }
        int NumBadWells { get; }
        int NumWarningWells { get; }
        List<int> ErrorWellsList { get; }
        List<int> WarningWellsList { get; }

        void AddEntry(string testName, List<IQCWellResult> wellResults);
        List<IQCWellResult> GetWellsResults(string TestName);
        double GetWellConfidence(string TestName, int WellIndex);
        double GetWellConfidence(string TestName, int WellIndex, int tickOrRate);
        int GetWellNumErrors(int WellIndex);
        int GetWellNumWarnings(int WellIndex);
        void SetTestValue(string TestName, int WellIndex, int RateOrTick, double TestValue, double Confidence, string Text = "");
        void SetTestValue(string TestName, string Key, int WellIndex, int RateOrTick, double TestValue, double Confidence, string Text = "");
        void Dispose();
    }
}
