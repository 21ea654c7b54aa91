using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The QC readings of one well, by tick or rate, with the lowest confidence among them.</summary>
    public interface IQCWellResult
    {
        string WellID { get; }
        int WellIndex { get; }
        int GroupIndex { get; }
        double MinimumConfidence { get; }
        int MinimumConfidenceKey { get; }
        Dictionary<int, QCResult> QCResults { get; }

        void AddResult(int key, QCResult res);
        void Dispose();
    }
}
