using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using DataQCTestBase;
using Microsoft.Practices.Prism.MefExtensions.Events;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Services;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace DataQCTests.Tests
{
    /// <summary>
    /// The host's part: composes the QC tests from out/DataQCTests with the provider, the event aggregator, the
    /// client services (the assay calculation service) and a locator that lists the tests (the host program's
    /// AppAndInstrumentLocator).
    /// </summary>
    internal class QCHost
    {
        public static readonly string PluginFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "DataQCTests"));
        public readonly CompositionContainer Container;

        public QCHost()
        {
            var catalog = new AggregateCatalog(new DirectoryCatalog(PluginFolder), new TypeCatalog(typeof(Locator), typeof(MefEventAggregator)),
                new AssemblyCatalog(typeof(AssayCalculationService).Assembly));
            Container = new CompositionContainer(catalog);
        }

        public IDataQCTestServiceProviderInterface Provider => Container.GetExportedValue<IDataQCTestServiceProviderInterface>();
        public Locator Tests => (Locator)Container.GetExportedValue<IAppAndInstrumentLocator>();
        public DataQCTestBaseClass Test(string name) => Tests.DataQCTests.Cast<DataQCTestBaseClass>().Single(t => t.TestName == name);

        [Export(typeof(IAppAndInstrumentLocator))]
        public class Locator : IAppAndInstrumentLocator
        {
            [ImportMany]
            public IEnumerable<IDataQCTestInterface> DataQCTests { get; set; }
            public IDataQCTestInterface GetDataQCTest(Guid testId) => DataQCTests.Cast<DataQCTestBaseClass>().FirstOrDefault(t => t.Id == testId);
            public IEnumerable<IInstrumentType> Instruments => Enumerable.Empty<IInstrumentType>();
            public IInstrumentController GetController(string controllerName) => null;
            public IInstrumentType GetInstrument(Guid instrumentId) => null;
            public IEnumerable<ITestInterface> Tests => Enumerable.Empty<ITestInterface>();
            public ITestInterface GetTest(Guid testId) => null;
        }
    }

    /// <summary>
    /// A 24-well assay (4 x 6) after a run: background wells 0 and 23, group 1 (wells 1-10) and group 2 (11-22);
    /// 3 baseline periods, an injection, 3 periods after it; 3 ticks per period after one calibration tick; with
    /// the levels and rates of every well. Its faults: O2 level of well 5 jumps at tick 8 (spike), well 6 moves
    /// less at tick 11 (near-spike), well 12 reads O2 90 mmHg (range), well 13 too but its O2 calibration is bad,
    /// well 14's pH calibration saturated, well 3's OCR drops before the injection (leak), well 15 does not respond
    /// to it (failure), the tray reads 39.5 C at tick 8 and 35 C at tick 14 (set 37 +/- 1). The rule tests take
    /// these levels and rates as they are; AddReadings gives the assay the readings to compute the levels from.
    /// </summary>
    internal static class AssayMaker
    {
        public const int Rows = 4, Columns = 6, Wells = 24, Ticks = 19, Periods = 6;

        public static XfeAssay Make(string versionStamp = "5.0.1")
        {
            var assay = new XfeAssay { FileName = Path.Combine("assays", "qc-test.asyr"), VersionStamp = versionStamp, AtmosphericPressure = 760 };
            assay.Plate.RowCount = Rows;
            assay.Plate.ColumnCount = Columns;
            var background = new WellGroup { Ordinal = 0, GroupName = "Background", IsBackground = true };
            var group1 = new WellGroup { Ordinal = 1, GroupName = "Control" };
            var group2 = new WellGroup { Ordinal = 2, GroupName = "Treated" };
            assay.Groups.AddRange(new[] { background, group1, group2 });
            for (int w = 0; w < Wells; w++)
                assay.Plate.Wells.Add(new Well { RowIndex = w / Columns, ColumnIndex = w % Columns, ParentGroup = w == 0 || w == 23 ? background : w <= 10 ? group1 : group2 });

            assay.Protocol.Instructions.Add(new MeasurementInstruction { LoopCount = 3 });
            assay.Protocol.Instructions.Add(new InjectionInstruction { LoopCount = 3, MeasureAfterInjection = true });

            var data = assay.AssayDataSet;
            data.EnvironmentDataModifiers.Temperature = 37;
            data.EnvironmentDataModifiers.TemperatureTolerance = 1;
            for (int t = 0; t < Ticks; t++)
                data.PlateTickDataSets.Add(new PlateTickDataSet { TimeStamp = TimeSpan.FromMinutes(2 * t), TrayTemperature = t == 8 ? 39.5 : t == 14 ? 35 : 37 });
            data.RateSpans.Add(new RateSpan(0, 0, false, false));
            for (int p = 0; p < Periods; p++)
                data.RateSpans.Add(new RateSpan(1 + 3 * p, 3 + 3 * p, true, true));

            foreach (string analyte in new[] { "O2", "pH" })
            {
                var calibration = new AnalyteCalibration { AnalyteName = analyte };
                for (int r = 0; r < Rows; r++)
                    calibration.LedStatusValues.Add(Enumerable.Repeat(CalibrationQuality.Good, Columns).ToList());
                data.AnalyteCalibrationsByAnalyteName.Add(analyte, calibration);
            }
            Status(assay, "O2", 13, CalibrationQuality.Bad);
            Status(assay, "pH", 14, CalibrationQuality.Saturated);
            Status(assay, "pH", 0, CalibrationQuality.Bad);
            return assay;
        }

        public static void Status(XfeAssay assay, string analyte, int well, CalibrationQuality quality)
        {
            assay.AssayDataSet.AnalyteCalibrationsByAnalyteName[analyte].LedStatusValues[well / Columns][well % Columns] = quality;
        }

        /// <summary>A level of a well at a tick, or its rate in a measurement (1-based).</summary>
        public static double Value(CalculationType type, int w, int i)
        {
            int t = i, p = i, inPeriod = (t + 2) % 3;   // 0 on the first tick of a period
            double noise = w % 2 == 0 ? 1 : -1;
            bool responds = p > 3 && w != 15;
            switch (type)
            {
                case CalculationType.O2Level:
                    double o2 = 160 - 5 * inPeriod;
                    if (w == 5 && (t == 8 || t == 9)) o2 += 20;
                    if (w == 6 && t >= 11 && t <= 12) o2 += 4.5;
                    if (w == 12 || w == 13) o2 -= 70;
                    return o2;
                case CalculationType.pHLevel:
                    return 7.4 - 0.01 * inPeriod;
                case CalculationType.OCR:
                    return w == 3 && (p == 2 || p == 3) ? 60 + noise : (responds ? 50 : 100) + noise;
                case CalculationType.ECAR:
                    return (responds ? 45 : 30) + noise / 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The readings (corrected emissions) the calibration service computes the same levels from: O2 through the
        /// Stern-Volmer relation with Ksv 0.02 from a calibration emission of 20000 at the calibrant's pO2, pH through
        /// a gain of 1000 counts per pH unit from a calibration emission of 20000 at pH 7.4.
        /// </summary>
        public static void AddReadings(XfeAssay assay, double calibrantpO2)
        {
            const double ksv = 0.02, calibrationEmission = 20000, gain = 1000;
            AssayDataSet data = assay.AssayDataSet;
            data.O2DataModifiers.Ksv = ksv;
            data.O2DataModifiers.KVolume = 30;
            data.AnalyteCalibrationsByAnalyteName["pH"].GainEquation.C4 = gain;
            foreach (AnalyteCalibration calibration in data.AnalyteCalibrationsByAnalyteName.Values)
                for (int r = 0; r < Rows; r++)
                    calibration.CalibrationEmissionValues.Add(Enumerable.Repeat(calibrationEmission, Columns).ToList());
            for (int t = 0; t < Ticks; t++)
            {
                PlateTickDataSet tick = data.PlateTickDataSets[t];
                var o2 = Enumerable.Range(0, Wells).Select(w => calibrationEmission * (1 + ksv * calibrantpO2) / (1 + ksv * Value(CalculationType.O2Level, w, t))).ToList();
                var ph = Enumerable.Range(0, Wells).Select(w => calibrationEmission + (Value(CalculationType.pHLevel, w, t) - 7.4) * gain).ToList();
                tick.AnalyteDataSetsByAnalyteName = new XFE.Infrastructure.SerializableDictionary<string, AnalyteDataSet>
                {
                    { "O2", new AnalyteDataSet("O2", tick.TimeStamp, null, Wells, tick.TrayTemperature, true, null, null, null, null, null, o2) },
                    { "pH", new AnalyteDataSet("pH", tick.TimeStamp, null, Wells, tick.TrayTemperature, true, null, null, null, null, null, ph) }
                };
            }
        }

        /// <summary>The QC tests' view of the assay, its levels and rates from the calculation service.</summary>
        public static DataQCCalculator Calculator(XfeAssay assay)
        {
            return new DataQCCalculator(new Calculations(), assay, true, null);
        }

        /// <summary>
        /// Stands in for the assay calculation service (036): hands out the assay's levels (one point per tick) and
        /// rates (one point per measurement) well by well.
        /// </summary>
        private class Calculations : IAssayCalculationService, IAssayCalculator
        {
            public void LoadAssay(IXfeAssay assay) { }
            public IAssayCalculator GetCalculator() => new Calculations();
            public SourceType Source { get; set; }
            public CalculationType DataType { get; set; }
            public ErrorType ErrorType { get; set; }
            public int MeasurementPeriod { get; set; }
            public void SetBackgroundWells(bool doCorrection, List<int> wells) { }
            public void SetBaseLineRates(List<int> measurements) { }
            public void SetNormalizationRates(int scale, List<double> values) { }

            public void GetData(Action<ICalculatedData, Exception> callback)
            {
                bool level = DataType == CalculationType.O2Level || DataType == CalculationType.pHLevel;
                var matrix = Enumerable.Range(0, Wells).Select(w => Enumerable.Range(level ? 0 : 1, level ? Ticks : Periods)
                    .Select(i => new DataPoint(w, i, 0, Value(DataType, w, i), 0, 0, 1)).ToList()).ToList();
                callback(new Data { DataType = DataType, DataMatrix = matrix }, null);
            }
        }

        private class Data : ICalculatedData
        {
            public CalculationType DataType { get; set; }
            public List<List<DataPoint>> DataMatrix { get; set; }
        }
    }
}
