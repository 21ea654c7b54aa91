using System;
using System.Collections.Generic;

namespace XFECore
{
    /// <summary>
    /// The readings of one analyte in one plate tick, one entry per well.
    /// </summary>
    public interface IXFE_NewTickData
    {
        int NumWells { get; }
        List<DateTime> CreationTimes { get; }
        List<int> Emission_ON { get; }
        List<int> Emission_OFF { get; }
        List<int> Reference_ON { get; }
        List<int> Reference_OFF { get; }
        List<double> CorrectedEmission { get; }
    }
}
