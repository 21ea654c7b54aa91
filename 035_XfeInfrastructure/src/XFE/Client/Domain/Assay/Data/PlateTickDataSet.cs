using System;
using XFE.Infrastructure;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// One tick of the plate: its offset from the assay start, the temperatures and the data of
    /// each analyte.
    /// </summary>
    public class PlateTickDataSet
    {
        public TimeSpan TimeStamp { get; set; }
        public double TrayTemperature { get; set; }
        public double EnvironmentalTemperature { get; set; }
        public SerializableDictionary<string, AnalyteDataSet> AnalyteDataSetsByAnalyteName { get; set; }
    }
}
