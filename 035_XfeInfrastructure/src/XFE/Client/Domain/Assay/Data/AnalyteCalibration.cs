using System;
using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The calibration of one analyte as the assay keeps it. The well values are held row by row
    /// ([row][column]); offsets and dark values are per channel.
    /// </summary>
    public class AnalyteCalibration
    {
        public AnalyteCalibration()
        {
            GainEquation = new GainEquation();
            CalibrationEmissionValues = new List<List<double>>();
            IntialReferenceDeltaValues = new List<List<int>>();
            LedValues = new List<List<int>>();
            GainValues = new List<List<int>>();
            LedStatusValues = new List<List<CalibrationQuality>>();
            OffsetValues = new List<int>();
            DarkValues = new List<int>();
        }

        public string AnalyteName { get; set; }
        public DateTime WhenCalibrated { get; set; }
        public int TargetEmissionValue { get; set; }
        public GainEquation GainEquation { get; set; }
        public List<List<double>> CalibrationEmissionValues { get; set; }
        public List<List<int>> IntialReferenceDeltaValues { get; set; }
        public List<List<int>> LedValues { get; set; }
        public List<List<int>> GainValues { get; set; }
        public List<List<CalibrationQuality>> LedStatusValues { get; set; }
        public List<int> OffsetValues { get; set; }
        public List<int> DarkValues { get; set; }
    }
}
