using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;

namespace DataQCTestBase
{
    /// <summary>
    /// The data of an assay that the data-QC tests check: its levels tick by tick (LevelData; the plate temperature
    /// under well AssayLogWell.WellTemperature), its rates by measurement period (WellData) and the normalization
    /// value of each well, with the group statistics the tests compare a well against.
    /// </summary>
    public class DataQCCalculator : IDataQCCalculator
    {
        public DataQCCalculator(XfeAssay assay, List<LevelData> levelData, List<WellData> wellData, List<double> normalizationValues)
        {
            Assay = assay;
            Leveldata = levelData;
            WellData = wellData;
            NormalizationValues = normalizationValues;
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
