using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>What the run-time calculator fills in: one series of points per well or group.</summary>
    public interface ICalculatedResult
    {
        List<List<DataPoint>> DataMatrix { get; }
    }
}
