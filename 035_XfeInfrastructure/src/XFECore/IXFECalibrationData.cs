using System;
using System.Collections.Generic;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;

namespace XFECore
{
    /// <summary>
    /// The calibration results of one analyte. Well lists hold one entry per well, Offsets,
    /// DarkEmissions and ValidOffsetCalibrations one per channel.
    /// </summary>
    public interface IXFECalibrationData
    {
        DateTime CalibrationDate { get; set; }
        double Temperature { get; set; }
        int EmissionTarget { get; set; }
        int DarkEmissionTarget { get; set; }
        bool LEDCalibrationDone { get; set; }
        bool DarkCalibrationDone { get; set; }
        GainEquation GainEquation { get; }

        List<int> Offsets { get; }
        List<int> DarkEmissions { get; }
        List<bool> ValidOffsetCalibrations { get; }

        List<int> LEDValues { get; }
        List<int> Emissions { get; }
        List<CalibrationQuality> LEDCalibrationQuality { get; }
        List<int> InitialReferenceDeltas { get; }
        List<int> GainValues { get; }
        List<double> Slopes { get; }
        List<double> SlopeOffsets { get; }
    }
}
