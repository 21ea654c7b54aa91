/*
 * Holds one analyte's calibration results in lists the constructor sizes once. Offsets, dark
 * emissions and offset validity are kept per channel. LED values, emissions, quality, reference
 * deltas, gains and slope data are kept per well. The lists themselves cannot be replaced, but
 * their items can, so calibration code fills them in by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay.Data;

namespace XFECore
{
    /// <summary>
    /// The calibration results of one analyte, sized for its wells and channels. Values start at
    /// 0, offsets as not valid and LED qualities as NotExecuted.
    /// </summary>
    public class CXFECalibrationData : IXFECalibrationData
    {
        public CXFECalibrationData(string AnalyteName, int NumWells, int NumChannelsPerAnalyte, int EmissionTarget, int DarkEmissionTarget)
        {
            this.AnalyteName = AnalyteName;
            this.EmissionTarget = EmissionTarget;
            this.DarkEmissionTarget = DarkEmissionTarget;
            GainEquation = new GainEquation();

            // Building each list from a zeroed array gives a Count that already equals the size,
            // so index writes work; new List<int>(n) would only reserve capacity, and the first
            // index write would throw.
            Offsets = new List<int>(new int[NumChannelsPerAnalyte]);
            DarkEmissions = new List<int>(new int[NumChannelsPerAnalyte]);
            ValidOffsetCalibrations = new List<bool>(new bool[NumChannelsPerAnalyte]);

            // Per-well lists are sized by NumWells. With zero wells they are all empty, and a
            // negative count throws when the first array is created.
            LEDValues = new List<int>(new int[NumWells]);
            Emissions = new List<int>(new int[NumWells]);
            LEDCalibrationQuality = Enumerable.Repeat(CalibrationQuality.NotExecuted, NumWells).ToList();
            InitialReferenceDeltas = new List<int>(new int[NumWells]);
            GainValues = new List<int>(new int[NumWells]);
            Slopes = new List<double>(new double[NumWells]);
            SlopeOffsets = new List<double>(new double[NumWells]);
        }

        public string AnalyteName { get; private set; }
        /// <summary>
        /// The constructor does not set this date, so it stays DateTime.MinValue, and both Done
        /// flags stay false, until a calibration writes them.
        /// </summary>
        public DateTime CalibrationDate { get; set; }
        public double Temperature { get; set; }
        public int EmissionTarget { get; set; }
        public int DarkEmissionTarget { get; set; }
        public bool LEDCalibrationDone { get; set; }
        public bool DarkCalibrationDone { get; set; }
        public GainEquation GainEquation { get; private set; }

        public List<int> Offsets { get; private set; }
        public List<int> DarkEmissions { get; private set; }
        public List<bool> ValidOffsetCalibrations { get; private set; }

        public List<int> LEDValues { get; private set; }
        public List<int> Emissions { get; private set; }
        public List<CalibrationQuality> LEDCalibrationQuality { get; private set; }
        public List<int> InitialReferenceDeltas { get; private set; }
        public List<int> GainValues { get; private set; }
        public List<double> Slopes { get; private set; }
        public List<double> SlopeOffsets { get; private set; }
    }
}
