using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Exceptions;

namespace XFE.Client.Services
{
    /// <summary>
    /// The levels and rates of an assay, from its ticks and the calibration it recorded. Wells are row-major indexes;
    /// the measurements are the visible rate spans, numbered from 1.
    /// <para>O2 (mmHg), Stern-Volmer: a well's calibration emission CE was read at the calibrant's pO2
    /// (0.2095 × (atmospheric pressure − water vapour pressure at the calibration temperature)), so
    /// F0 = CE × (1 + Ksv × pO2cal) and O2 = (F0 / F − 1) / Ksv for the corrected emission F of a tick.</para>
    /// <para>pH: the well gain is the calibration's cubic in CE (times the temperature gain correction when set), in
    /// counts per pH unit from the calibrant's pH 7.4: pH = 7.4 + (F − CE) / gain.</para>
    /// <para>Rates, from the least-squares slope of a well's levels over a measurement (per minute):
    /// OCR (pmol/min) = −slope × 1.33 pmol/µL/mmHg (O2 solubility at 37 °C) × volume (µL);
    /// ECAR (mpH/min) = −slope × 1000; PER (pmol H+/min) = ECAR × buffer factor (mM/pH) × volume (µL); the volume
    /// is the plate's effective (K) volume, else its chamber volume. Each rate's error is its slope's standard error,
    /// scaled alike.</para>
    /// </summary>
    public static class AssayCalculations
    {
        public const double O2Fraction = 0.2095;
        public const double CalibrantpH = 7.4;
        public const double O2Solubility = 1.33;

        /// <summary>The level of each well at each tick, [tick][well]; NaN where it cannot be computed.</summary>
        public static double[][] Levels(XfeAssay assay, CalculationType type)
        {
            string analyte = AnalyteOf(type);
            AssayDataSet data = assay.AssayDataSet;
            AnalyteCalibration calibration;
            if (!data.AnalyteCalibrationsByAnalyteName.TryGetValue(analyte, out calibration))
                throw new CalculationWarningException("The assay has no " + analyte + " calibration.");

            var levels = new double[data.PlateTickDataSets.Count][];
            for (int tick = 0; tick < levels.Length; tick++)
            {
                AnalyteDataSet readings = Readings(data.PlateTickDataSets[tick], analyte);
                int wells = readings == null ? 0 : readings.CorrectedEmissionValues.Count;
                levels[tick] = new double[wells];
                for (int well = 0; well < wells; well++)
                {
                    double emission = readings.CorrectedEmissionValues[well];
                    double calibrationEmission = CalibrationEmission(calibration, well);
                    levels[tick][well] = type == CalculationType.O2Level
                        ? O2Level(assay, emission, calibrationEmission)
                        : pHLevel(assay, calibration, emission, calibrationEmission);
                }
            }
            return levels;
        }

        public static double O2Level(XfeAssay assay, double emission, double calibrationEmission)
        {
            double ksv = assay.AssayDataSet.O2DataModifiers.Ksv;
            if (ksv <= 0 || emission <= 0 || calibrationEmission <= 0)
                return double.NaN;
            double f0 = calibrationEmission * (1 + ksv * CalibrantpO2(assay));
            return (f0 / emission - 1) / ksv;
        }

        public static double pHLevel(XfeAssay assay, AnalyteCalibration calibration, double emission, double calibrationEmission)
        {
            if (emission <= 0 || calibrationEmission <= 0)
                return double.NaN;
            GainEquation g = calibration.GainEquation;
            double gain = g.C1 * Math.Pow(calibrationEmission, 3) + g.C2 * Math.Pow(calibrationEmission, 2) + g.C3 * calibrationEmission + g.C4;
            if (assay.AssayDataSet.pHDataModifiers.DoTemperatureGainCorrection)
                gain *= assay.AssayDataSet.pHDataModifiers.TemperatureGainCorrection;
            if (gain == 0)
                return double.NaN;
            return CalibrantpH + (emission - calibrationEmission) / gain;
        }

        /// <summary>The calibrant's O2 partial pressure (mmHg) at the calibration's end temperature (37 °C when unknown).</summary>
        public static double CalibrantpO2(XfeAssay assay)
        {
            AssayDataSet data = assay.AssayDataSet;
            double pressure = data.EnvironmentDataModifiers.AtmosphericPressure > 0 ? data.EnvironmentDataModifiers.AtmosphericPressure
                : assay.AtmosphericPressure > 0 ? assay.AtmosphericPressure : 760;
            double temperature = data.CalibrationEndTemperature > 0 ? data.CalibrationEndTemperature : 37;
            double waterVapour = Math.Pow(10, 8.07131 - 1730.63 / (233.426 + temperature));
            return O2Fraction * (pressure - waterVapour);
        }

        /// <summary>Minutes from the assay start to the well's reading at the tick.</summary>
        public static double Minutes(XfeAssay assay, int tick, int well, string analyte)
        {
            PlateTickDataSet tickData = assay.AssayDataSet.PlateTickDataSets[tick];
            AnalyteDataSet readings = Readings(tickData, analyte);
            if (readings != null && readings.WellTimeStamps != null && well < readings.WellTimeStamps.Count)
                return readings.WellTimeStamps[well].TotalMinutes;
            return tickData.TimeStamp.TotalMinutes;
        }

        /// <summary>The visible rate spans, in order: measurement n is item n − 1.</summary>
        public static List<RateSpan> Measurements(XfeAssay assay)
        {
            return assay.AssayDataSet.RateSpans.Where(span => span.VisibleRate).ToList();
        }

        /// <summary>The measurement (1-based) a tick belongs to; 0 when none.</summary>
        public static int MeasurementOf(List<RateSpan> measurements, int tick)
        {
            int index = measurements.FindIndex(span => tick >= span.StartTickIndex && tick <= span.EndTickIndex);
            return index + 1;
        }

        /// <summary>
        /// The rate of each well in each measurement, [measurement − 1][well], with its error and time (the mean time of
        /// the readings, minutes). NaN where fewer than two levels are usable.
        /// </summary>
        public static void Rates(XfeAssay assay, CalculationType type, double bufferFactor,
            out double[][] rates, out double[][] errors, out double[][] times)
        {
            CalculationType levelType = type == CalculationType.OCR ? CalculationType.O2Level : CalculationType.pHLevel;
            string analyte = AnalyteOf(levelType);
            double[][] levels = Levels(assay, levelType);
            List<RateSpan> measurements = Measurements(assay);
            double factor = RateFactor(assay, type, bufferFactor);
            int wells = levels.Length == 0 ? 0 : levels.Max(row => row.Length);

            rates = new double[measurements.Count][];
            errors = new double[measurements.Count][];
            times = new double[measurements.Count][];
            for (int m = 0; m < measurements.Count; m++)
            {
                rates[m] = new double[wells];
                errors[m] = new double[wells];
                times[m] = new double[wells];
                for (int well = 0; well < wells; well++)
                {
                    var x = new List<double>();
                    var y = new List<double>();
                    for (int tick = measurements[m].StartTickIndex; tick <= measurements[m].EndTickIndex && tick < levels.Length; tick++)
                    {
                        if (well < levels[tick].Length && !double.IsNaN(levels[tick][well]))
                        {
                            x.Add(Minutes(assay, tick, well, analyte));
                            y.Add(levels[tick][well]);
                        }
                    }
                    double slope, slopeError;
                    Fit(x, y, out slope, out slopeError);
                    rates[m][well] = -slope * factor;
                    errors[m][well] = Math.Abs(slopeError * factor);
                    times[m][well] = x.Count > 0 ? x.Average() : double.NaN;
                }
            }
        }

        /// <summary>The factor from a level slope per minute to the rate.</summary>
        public static double RateFactor(XfeAssay assay, CalculationType type, double bufferFactor)
        {
            O2DataModifiers plate = assay.AssayDataSet.O2DataModifiers;
            double volume = plate.KVolume > 0 ? plate.KVolume : plate.PlateVolume;
            switch (type)
            {
                case CalculationType.OCR:
                    return O2Solubility * volume;
                case CalculationType.ECAR:
                    return 1000;
                case CalculationType.Proton:
                    return 1000 * bufferFactor * volume;
                default:
                    throw new ArgumentException("Not a rate: " + type);
            }
        }

        /// <summary>Least-squares slope and its standard error (0 for two points); NaN for fewer than two.</summary>
        public static void Fit(List<double> x, List<double> y, out double slope, out double slopeError)
        {
            int n = x.Count;
            slope = slopeError = double.NaN;
            if (n < 2)
                return;
            double meanX = x.Average(), meanY = y.Average();
            double sxx = 0, sxy = 0;
            for (int i = 0; i < n; i++)
            {
                sxx += (x[i] - meanX) * (x[i] - meanX);
                sxy += (x[i] - meanX) * (y[i] - meanY);
            }
            if (sxx == 0)
                return;
            slope = sxy / sxx;
            if (n == 2)
            {
                slopeError = 0;
                return;
            }
            double residuals = 0;
            for (int i = 0; i < n; i++)
            {
                double r = y[i] - (meanY + slope * (x[i] - meanX));
                residuals += r * r;
            }
            slopeError = Math.Sqrt(residuals / (n - 2) / sxx);
        }

        public static string AnalyteOf(CalculationType type)
        {
            return type == CalculationType.O2Level || type == CalculationType.OCR ? "O2" : "pH";
        }

        private static AnalyteDataSet Readings(PlateTickDataSet tick, string analyte)
        {
            AnalyteDataSet readings = null;
            if (tick.AnalyteDataSetsByAnalyteName != null)
                tick.AnalyteDataSetsByAnalyteName.TryGetValue(analyte, out readings);
            return readings != null && readings.CorrectedEmissionValues != null ? readings : null;
        }

        /// <summary>The well's calibration emission; the calibration holds its wells row by row.</summary>
        private static double CalibrationEmission(AnalyteCalibration calibration, int well)
        {
            List<List<double>> rows = calibration.CalibrationEmissionValues;
            if (rows.Count == 0 || rows[0].Count == 0)
                return double.NaN;
            int columns = rows[0].Count;
            int row = well / columns, column = well % columns;
            return row < rows.Count && column < rows[row].Count ? rows[row][column] : double.NaN;
        }
    }
}
