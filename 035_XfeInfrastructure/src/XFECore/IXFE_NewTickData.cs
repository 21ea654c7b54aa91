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
        List<int> Emission_OFF { get; set; }
        List<int> Reference_ON { get; }
        List<int> Reference_OFF { get; set; }
        List<double> CorrectedEmission { get; }
        /// <summary>The LED drive each well was measured with (calibration ticks).</summary>
        List<int> LEDUsed { get; }
        /// <summary>Emission with the LED on less emission with it off.</summary>
        int EmissionDelta(int Well);
        /// <summary>Reference with the LED on less reference with it off.</summary>
        int ReferenceDelta(int Well);
    }
}
