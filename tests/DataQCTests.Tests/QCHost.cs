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
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace DataQCTests.Tests
{
    /// <summary>
    /// The host's part: composes the QC tests from out/DataQCTests with the provider, the event aggregator and a
    /// locator that lists the tests (the host program's AppAndInstrumentLocator).
    /// </summary>
    internal class QCHost
    {
        public static readonly string PluginFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out", "DataQCTests"));
        public readonly CompositionContainer Container;

        public QCHost()
        {
            var catalog = new AggregateCatalog(new DirectoryCatalog(PluginFolder), new TypeCatalog(typeof(Locator), typeof(MefEventAggregator)));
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
        }
    }

    /// <summary>
    /// A 24-well assay (4 x 6) after a run: background wells 0 and 23, group 1 (wells 1-10) and group 2 (11-22);
    /// 3 baseline periods, an injection, 3 periods after it; 3 ticks per period after one calibration tick; with
    /// the levels and rates of every well. Its faults: O2 level of well 5 jumps at tick 8 (spike), well 6 moves
    /// less at tick 11 (near-spike), well 12 reads O2 90 mmHg (range), well 13 too but its O2 calibration is bad,
    /// well 14's pH calibration saturated, well 3's OCR drops before the injection (leak), well 15 does not respond
    /// to it (failure), the tray reads 39.5 C at tick 8 and 35 C at tick 14 (set 37 +/- 1).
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

        /// <summary>The levels and rates of the assay, as the calculation service gives them.</summary>
        public static DataQCCalculator Calculator(XfeAssay assay)
        {
            var levels = new List<LevelData>();
            for (int t = 0; t < Ticks; t++)
            {
                int inPeriod = (t + 2) % 3;   // 0 on the first tick of a period
                TimeSpan time = assay.AssayDataSet.PlateTickDataSets[t].TimeStamp;
                for (int w = 0; w < Wells; w++)
                {
                    double o2 = 160 - 5 * inPeriod;
                    if (w == 5 && (t == 8 || t == 9)) o2 += 20;
                    if (w == 6 && t >= 11 && t <= 12) o2 += 4.5;
                    if (w == 12 || w == 13) o2 -= 70;
                    levels.Add(new LevelData { Tick = t, Well = w, TimeStamp = time, O2 = o2, Ph = 7.4 - 0.01 * inPeriod });
                }
                levels.Add(new LevelData { Tick = t, Well = (int)AssayLogWell.WellTemperature, TimeStamp = time, WellTemperature = assay.AssayDataSet.PlateTickDataSets[t].TrayTemperature });
            }

            var rates = new List<WellData>();
            for (int p = 1; p <= Periods; p++)
                for (int w = 0; w < Wells; w++)
                {
                    double noise = w % 2 == 0 ? 1 : -1;
                    bool responds = p > 3 && w != 15;
                    double ocr = (responds ? 50 : 100) + noise, ecar = (responds ? 45 : 30) + noise / 2;
                    if (w == 3 && (p == 2 || p == 3)) ocr = 60 + noise;
                    rates.Add(new WellData { WellIndex = w, MeasurementPeriod = p, OCR = ocr, ECAR = ecar });
                }
            return new DataQCCalculator(assay, levels, rates, null);
        }
    }
}
