/*
 * Builds the test services the way the hosts do: a MEF container over the client services assembly
 * plus one test configuration part. Get composes a new container on every call, so no two calls
 * share instances. State carries over only through files in the data directory, and Fresh deletes
 * those files. TestAssays builds a small in-memory assay whose O2 and pH readings follow exact
 * formulas, so the calculation tests can trace every expected value.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Services;
using XFE.Infrastructure;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace ClientServices.Tests
{
    /// <summary>The services as the hosts compose them, with one configuration part registering a default.</summary>
    public static class Services
    {
        public static CompositionContainer Compose()
        {
            // Adding the TypeCatalog makes TestInstrumentConfiguration one more exported
            // IConfigurationServicePart next to those in the services assembly.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(ConfigurationService).Assembly), new TypeCatalog(typeof(TestInstrumentConfiguration)));
            return new CompositionContainer(catalog);
        }

        public static T Get<T>()
        {
            // The container is not kept or disposed. Each result comes from its own new
            // composition.
            return Compose().GetExportedValue<T>();
        }

        /// <summary>Removes a file the data directory holds, so a test starts without it.</summary>
        public static string Fresh(string fileName)
        {
            // The path is returned even when no file existed, so a test can later write to or read
            // that location.
            string path = Path.Combine(XfeSettings.DataDirectory, fileName);
            if (File.Exists(path))
                File.Delete(path);
            return path;
        }
    }

    [Export(typeof(IConfigurationServicePart))]
    public class TestInstrumentConfiguration : IConfigurationServicePart
    {
        public void LoadDefaults(Dictionary<string, ConfigDefault> defaults)
        {
            // Dictionary.Add throws ArgumentException on a key already present, so these keys must
            // be new when this part runs.
            defaults.Add("EquilibrationCount_Test", new ConfigDefault { DefaultValue = "3", Decription = "" });
            // 2.5 is the buffer factor in the proton-rate check: 10 mpH/min x 2.5 x 2 = 50.
            defaults.Add(ConfigurationSetting.TabMultiplierComputation.ToString(), new ConfigDefault { DefaultValue = "2.5", Decription = "" });
        }

        public void FixDefaults(IConfigurationService configurationService)
        {
        }
    }

    /// <summary>
    /// A 2 x 2 well assay with O2 and pH calibrations (emission 1000 everywhere, Ksv 0.02, pH gain -100 counts per pH)
    /// and two measurements of three ticks a minute apart, whose levels fall linearly: O2 by o2Slope[well] mmHg/min
    /// from the calibrant's pO2, pH by 0.01 per minute from 7.4.
    /// </summary>
    public static class TestAssays
    {
        public const double CalibrationEmission = 1000, Ksv = 0.02, pHGain = -100, pHSlope = 0.01, KVolume = 2;
        /// <summary>
        /// Slopes in mmHg per minute for well indexes 0 to 3. Test expectations use this same
        /// order.
        /// </summary>
        public static readonly double[] O2Slope = { 2, 4, 1, 0 };

        public static XfeAssay Make()
        {
            var assay = new XfeAssay { FileName = "Test.asyr" };
            assay.Plate.RowCount = 2;
            assay.Plate.ColumnCount = 2;
            AssayDataSet data = assay.AssayDataSet;
            data.O2DataModifiers.Ksv = Ksv;
            data.O2DataModifiers.KVolume = KVolume;
            data.EnvironmentDataModifiers.AtmosphericPressure = 760;
            data.CalibrationEndTemperature = 37;
            data.AnalyteCalibrationsByAnalyteName.Add("O2", Calibration("O2", 0));
            data.AnalyteCalibrationsByAnalyteName.Add("pH", Calibration("pH", pHGain));
            assay.Protocol.Instructions.Add(new MeasurementInstruction { Position = 1, InstructionName = "Measure" });

            double pO2 = AssayCalculations.CalibrantpO2(assay);
            // By the Stern-Volmer form F = f0 / (1 + Ksv x pO2), choosing f0 this way makes the
            // tick-0 emission exactly 1000, equal to the calibration emission.
            double f0 = CalibrationEmission * (1 + Ksv * pO2);
            for (int tick = 0; tick < 6; tick++)
            {
                double minutes = tick;
                var o2 = new List<double>();
                var pH = new List<double>();
                for (int well = 0; well < 4; well++)
                {
                    // As pO2 falls, the denominator shrinks and the emission rises. For a well
                    // with slope 0 the emission stays at 1000.
                    o2.Add(f0 / (1 + Ksv * (pO2 - O2Slope[well] * minutes)));
                    // The pH emission is 1000 + (-0.01 x t) x (-100) = 1000 + t counts. At t = 5
                    // it is 1005, which the gain of -100 counts per pH reads as a fall of 0.05.
                    pH.Add(CalibrationEmission + (-pHSlope * minutes) * pHGain);
                }
                var analytes = new SerializableDictionary<string, AnalyteDataSet>();
                analytes.Add("O2", Readings("O2", minutes, o2));
                analytes.Add("pH", Readings("pH", minutes, pH));
                data.PlateTickDataSets.Add(new PlateTickDataSet
                {
                    TimeStamp = System.TimeSpan.FromMinutes(minutes),
                    TrayTemperature = 37,
                    AnalyteDataSetsByAnalyteName = analytes
                });
            }
            // Ticks 0 to 2 form measurement period 1 and ticks 3 to 5 form period 2.
            data.RateSpans.Add(new RateSpan(0, 2, true, true));
            data.RateSpans.Add(new RateSpan(3, 5, true, true));
            return assay;
        }

        private static AnalyteCalibration Calibration(string analyte, double gain)
        {
            // The 2 x 2 grid gives LED values 1 to 4. Statuses alternate Good and Saturated by
            // column, and every emission is 1000.
            var calibration = new AnalyteCalibration { AnalyteName = analyte, TargetEmissionValue = 1000 };
            calibration.GainEquation.C4 = gain;
            for (int row = 0; row < 2; row++)
            {
                calibration.CalibrationEmissionValues.Add(new List<double> { CalibrationEmission, CalibrationEmission });
                calibration.LedValues.Add(new List<int> { 2 * row + 1, 2 * row + 2 });
                calibration.LedStatusValues.Add(new List<CalibrationQuality> { CalibrationQuality.Good, CalibrationQuality.Saturated });
                calibration.IntialReferenceDeltaValues.Add(new List<int> { 50, 50 });
            }
            return calibration;
        }

        /// <summary>
        /// All wells share the tick's timestamp. The integer count lists hold the truncated values
        /// (1000.4 becomes 1000), while the corrected values pass through at full precision.
        /// </summary>
        private static AnalyteDataSet Readings(string analyte, double minutes, List<double> corrected)
        {
            var times = new List<System.TimeSpan>();
            var counts = new List<int>();
            foreach (double value in corrected)
            {
                times.Add(System.TimeSpan.FromMinutes(minutes));
                counts.Add((int)value);
            }
            return new AnalyteDataSet(analyte, System.TimeSpan.FromMinutes(minutes), times, corrected.Count, 37, true, counts, counts, counts, counts,
                new List<double> { 0, 0, 0, 0 }, corrected);
        }
    }
}
