/*
 * Carries the settings a calibration run reads: analyte names, LED and dark targets, autozero
 * bounds and default, validity percentages, point count and method switch; only the name, analyte
 * count and Descriptors are read-only.
 */
using System.Collections.Generic;

namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The parameters of a sensor calibration: analytes, LED and dark targets, autozero limits, validity.</summary>
    public interface IXFECalibrationConfiguration
    {
        string CalibrationConfigurationName { get; }

        int NumberOfAnalytes { get; }

        IList<string> Descriptors { get; }

        /// <summary>
        /// Stored as long, unlike the int EmissionTarget of CXFECalibrationData.
        /// </summary>
        IList<long> LEDTargets { get; set; }

        long DarkTarget { get; set; }

        long AutozeroMin { get; set; }

        long AutozeroMax { get; set; }

        long AutozeroDefault { get; set; }

        double ValidityPercentage { get; set; }

        int MaximumLED { get; set; }

        bool CreateDebugFile { get; set; }

        double FinalValidityPercentage { get; set; }

        int NumCalibrationPoints { get; set; }

        bool UseNewCalibrationMethod { get; set; }
    }
}
