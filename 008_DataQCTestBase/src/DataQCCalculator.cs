using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;

namespace DataQCTestBase
{
    /// <summary>
    /// The data of an assay that the data-QC tests check: its levels tick by tick (LevelData; the plate temperature
    /// under well AssayLogWell.WellTemperature), its rates by measurement period (WellData, one per well of each
    /// period, in well order) and the normalization value of each well, with the group statistics the tests compare
    /// a well against. Levels and rates come from the assay calculation service, corrected against the background
    /// wells or not, and the rates normalized when normalization values are given.
    /// </summary>
    public class DataQCCalculator : IDataQCCalculator
    {
        public DataQCCalculator(IAssayCalculationService calculationService, XfeAssay assay, bool backgroundCorrection, List<double> normalizationValues)
        {
            Assay = assay;
            NormalizationValues = normalizationValues;
            calculationService.LoadAssay(assay);
            List<int> backgroundWells = AssayHelper.GetBackgroundWells(assay);
            Func<CalculationType, List<List<DataPoint>>> calculate = type =>
            {
                IAssayCalculator calculator = calculationService.GetCalculator();
                calculator.DataType = type;
                calculator.SetBackgroundWells(backgroundCorrection, backgroundWells);
                calculator.SetNormalizationRates(1, type == CalculationType.O2Level || type == CalculationType.pHLevel ? null : normalizationValues);
                List<List<DataPoint>> matrix = null;
                calculator.GetData((data, exception) =>
                {
                    if (exception != null)
                        throw exception;
                    matrix = data.DataMatrix;
                });
                return matrix;
            };

            List<List<DataPoint>> o2 = calculate(CalculationType.O2Level), ph = calculate(CalculationType.pHLevel);
            Leveldata = new List<LevelData>();
            for (int tick = 0; tick < assay.AssayDataSet.PlateTickDataSets.Count; tick++)
            {
                PlateTickDataSet tickData = assay.AssayDataSet.PlateTickDataSets[tick];
                for (int well = 0; well < o2.Count; well++)
                    Leveldata.Add(new LevelData { Tick = tick, Well = well, TimeStamp = tickData.TimeStamp, O2 = o2[well][tick].Data2, Ph = ph[well][tick].Data2 });
                Leveldata.Add(new LevelData { Tick = tick, Well = (int)AssayLogWell.WellTemperature, TimeStamp = tickData.TimeStamp, WellTemperature = tickData.TrayTemperature });
            }

            List<List<DataPoint>> ocr = calculate(CalculationType.OCR), ecar = calculate(CalculationType.ECAR), per = calculate(CalculationType.Proton);
            WellData = new List<WellData>();
            for (int measurement = 0; ocr.Count > 0 && measurement < ocr[0].Count; measurement++)
                for (int well = 0; well < ocr.Count; well++)
                    WellData.Add(new WellData { WellIndex = well, MeasurementPeriod = ocr[well][measurement].MeasurementPeriod, OCR = ocr[well][measurement].Data2, ECAR = ecar[well][measurement].Data2, Per = per[well][measurement].Data2 });
        }

        public XfeAssay Assay { get; private set; }
        public List<LevelData> Leveldata { get; private set; }
        public List<WellData> WellData { get; private set; }
        public List<double> NormalizationValues { get; private set; }

        /// <summary>For each value, the mean of the other values: what the rest of the group did.</summary>
        public List<double> GetAverages(List<double> values)
        {
            return values.Select((v, i) => Others(values, i).Average()).ToList();
        }

        /// <summary>For each value, the standard deviation of the other values.</summary>
        public List<double> GetStdDevs(List<double> values)
        {
            return values.Select((v, i) => Others(values, i).StandardDeviation()).ToList();
        }

        /// <summary>For each value, how many standard deviations of the other values it lies from their mean.</summary>
        public List<double> GetAbsoluteZScores2(List<double> values)
        {
            List<double> averages = GetAverages(values);
            List<double> deviations = GetStdDevs(values);
            return values.Select((v, i) => Math.Abs(v - averages[i]) / deviations[i]).ToList();
        }

        private static List<double> Others(List<double> values, int index)
        {
            return values.Where((v, i) => i != index).ToList();
        }
    }
}
