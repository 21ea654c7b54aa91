/*
 * Turns a loaded assay into per-well series of data points for one calculation type. The Set*
 * methods store the background, baseline and normalization choices that GetData reads later.
 * GetData sends the two level types down the level path and every other type down the rate path.
 * It then hands either the result or the exception to the callback once, on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// One calculation over an assay (see AssayCalculations). Background correction takes off every well the mean
    /// change of the background wells: for levels their mean level's drift from their first tick, for rates their
    /// mean rate. Then rates are given in percent of the mean of the baseline measurements, then multiplied by the
    /// normalization scale and divided by the well's normalization value.
    /// </summary>
    public class AssayCalculator : IAssayCalculator
    {
        private readonly XfeAssay _assay;
        /// <summary>
        /// Only the rate path uses this value, passing it to AssayCalculations.Rates.
        /// </summary>
        private readonly double _bufferFactor;
        private bool _doBackgroundCorrection;
        private List<int> _backgroundWells = new List<int>();
        private List<int> _baselineMeasurements = new List<int>();
        private int _normalizationScale = 1;
        private List<double> _normalizationValues;

        public AssayCalculator(XfeAssay assay, double bufferFactor)
        {
            _assay = assay;
            _bufferFactor = bufferFactor;
        }

        public SourceType Source { get; set; }

        public CalculationType DataType { get; set; }

        public ErrorType ErrorType { get; set; }

        public int MeasurementPeriod { get; set; }

        public void SetBackgroundWells(bool doCorrection, List<int> wells)
        {
            _doBackgroundCorrection = doCorrection;
            // A null list becomes empty, which makes BackgroundMean return NaN and so turns
            // correction off even when doCorrection is true.
            _backgroundWells = wells ?? new List<int>();
        }

        public void SetBaseLineRates(List<int> measurements)
        {
            // Entries are 1-based measurement numbers, and the rate path skips any outside the
            // range from 1 to the measurement count.
            _baselineMeasurements = measurements ?? new List<int>();
        }

        public void SetNormalizationRates(int scale, List<double> values)
        {
            _normalizationScale = scale;
            _normalizationValues = values;
        }

        public void GetData(Action<ICalculatedData, Exception> callback)
        {
            ICalculatedData data;
            try
            {
                if (_assay == null)
                    throw new InvalidOperationException("No assay is loaded.");
                data = DataType == CalculationType.O2Level || DataType == CalculationType.pHLevel ? LevelData() : RateData();
            }
            catch (Exception ex)
            {
                callback(null, ex);
                return;
            }
            // On success the callback runs outside the try, so an exception it throws reaches the
            // caller instead of being passed back to the same callback.
            callback(data, null);
        }

        private ICalculatedData LevelData()
        {
            double[][] levels = AssayCalculations.Levels(_assay, DataType);
            string analyte = AssayCalculations.AnalyteOf(DataType);
            List<RateSpan> measurements = AssayCalculations.Measurements(_assay);
            // Rows may differ in length; the widest row sets the well count, and a well missing
            // from a tick gets no point for it.
            int wells = levels.Length == 0 ? 0 : levels.Max(row => row.Length);
            double? firstBackground = null;
            var matrix = Enumerable.Range(0, wells).Select(w => new List<DataPoint>()).ToList();
            for (int tick = 0; tick < levels.Length; tick++)
            {
                double drift = 0;
                double background = BackgroundMean(levels[tick]);
                if (!double.IsNaN(background))
                {
                    // The first tick with a usable background becomes the reference. Example:
                    // background means of 150, 152 and 149 give drifts of 0, 2 and -1, so a
                    // reading of 160 at the second tick is stored as 158.
                    firstBackground = firstBackground ?? background;
                    drift = background - firstBackground.Value;
                }
                // Drift is worked out before this filter, so the reference is the first tick of
                // the whole run, not of the chosen period; a MeasurementPeriod of zero or less
                // keeps every tick.
                int measurement = AssayCalculations.MeasurementOf(measurements, tick);
                if (MeasurementPeriod > 0 && measurement != MeasurementPeriod)
                    continue;
                for (int well = 0; well < levels[tick].Length; well++)
                {
                    matrix[well].Add(new DataPoint(well, measurement, AssayCalculations.Minutes(_assay, tick, well, analyte),
                        levels[tick][well] - drift, 0, 0, 1));
                }
            }
            return new CalculatedData(DataType, matrix);
        }

        private ICalculatedData RateData()
        {
            double[][] rates, errors, times;
            AssayCalculations.Rates(_assay, DataType, _bufferFactor, out rates, out errors, out times);
            for (int m = 0; m < rates.Length; m++)
            {
                double background = BackgroundMean(rates[m]);
                if (!double.IsNaN(background))
                    for (int well = 0; well < rates[m].Length; well++)
                        rates[m][well] -= background;
            }
            // The well count comes from the first measurement, so every later row must be at least
            // that long.
            int wells = rates.Length == 0 ? 0 : rates[0].Length;
            var matrix = Enumerable.Range(0, wells).Select(w => new List<DataPoint>()).ToList();
            for (int well = 0; well < wells; well++)
            {
                double baseline = 1;
                if (_baselineMeasurements.Count > 0)
                    baseline = _baselineMeasurements.Where(m => m >= 1 && m <= rates.Length).Select(m => rates[m - 1][well]).DefaultIfEmpty(double.NaN).Average() / 100;
                double normalization = 1;
                if (_normalizationValues != null)
                    normalization = well < _normalizationValues.Count && _normalizationValues[well] > 0 ? _normalizationScale / _normalizationValues[well] : double.NaN;
                for (int m = 0; m < rates.Length; m++)
                {
                    if (MeasurementPeriod > 0 && m + 1 != MeasurementPeriod)
                        continue;
                    // Example: with a normalization of 0.05 and a baseline of 0.11, a rate of 5.5
                    // becomes 2.5. The error is scaled the same way, and Math.Abs keeps it
                    // positive when a negative baseline makes the scale negative.
                    double scale = normalization / baseline;
                    matrix[well].Add(new DataPoint(well, m + 1, times[m][well], rates[m][well] * scale, 0, Math.Abs(errors[m][well] * scale), 1));
                }
            }
            return new CalculatedData(DataType, matrix);
        }

        /// <summary>The mean of the background wells' values; NaN without correction or usable background values.</summary>
        private double BackgroundMean(double[] values)
        {
            if (!_doBackgroundCorrection)
                return double.NaN;
            // Skips indices outside the row and NaN values, and counts a repeated well twice.
            // Example: wells 0, 0 and 5 over the values 2, 4 and 6 give 2.
            var usable = _backgroundWells.Where(w => w >= 0 && w < values.Length && !double.IsNaN(values[w])).Select(w => values[w]).ToList();
            return usable.Count == 0 ? double.NaN : usable.Average();
        }
    }
}
