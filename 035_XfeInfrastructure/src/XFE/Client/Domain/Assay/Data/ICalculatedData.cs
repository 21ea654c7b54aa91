using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// What an assay calculator gives: one series per well (row-major well index), each point a tick (levels) or a
    /// measurement (rates) with its time in minutes from the assay start.
    /// </summary>
    public interface ICalculatedData
    {
        CalculationType DataType { get; }

        List<List<DataPoint>> DataMatrix { get; }
    }
}
