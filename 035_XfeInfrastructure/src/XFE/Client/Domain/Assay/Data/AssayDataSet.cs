using System.Collections.Generic;
using XFE.Infrastructure;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// Everything an assay run records: the plate ticks, the rate spans over them, the command
    /// history, the calibration of each analyte and the modifiers the data is read with.
    /// </summary>
    public class AssayDataSet
    {
        public AssayDataSet()
        {
            PlateTickDataSets = new List<PlateTickDataSet>();
            RateSpans = new List<RateSpan>();
            CommandHistory = new List<CommandHistory>();
            AnalyteCalibrationsByAnalyteName = new SerializableDictionary<string, AnalyteCalibration>();
            O2DataModifiers = new O2DataModifiers();
            pHDataModifiers = new pHDataModifiers();
            EnvironmentDataModifiers = new EnvironmentDataModifiers();
            DataQCWellActions = new SerializableDictionary<string, DataQCWellAction>();
            DataQCIgnoreWellFlags = new SerializableDictionary<string, bool>();
        }

        public List<PlateTickDataSet> PlateTickDataSets { get; set; }
        public List<RateSpan> RateSpans { get; set; }
        public List<CommandHistory> CommandHistory { get; set; }
        public SerializableDictionary<string, AnalyteCalibration> AnalyteCalibrationsByAnalyteName { get; set; }

        public O2DataModifiers O2DataModifiers { get; set; }
        public pHDataModifiers pHDataModifiers { get; set; }
        public EnvironmentDataModifiers EnvironmentDataModifiers { get; set; }

        public double CalibrationStartTemperature { get; set; }
        public double CalibrationEndTemperature { get; set; }
        public double CalibrationValidityPercentage { get; set; }
        public double CalibrationFinalValidityPercentage { get; set; }
        public int CalibrationNumPoints { get; set; }
        /// <summary>1 for the classic calibration, 2 for the new one.</summary>
        public int CalibrationMethod { get; set; }

        /// <summary>What the user chose to do with each well the data QC flagged, by well text ("A01") or "Temperature".</summary>
        public SerializableDictionary<string, DataQCWellAction> DataQCWellActions { get; set; }
        /// <summary>The wells (by well text, or "Temperature") whose data-QC flags the user ignores.</summary>
        public SerializableDictionary<string, bool> DataQCIgnoreWellFlags { get; set; }

        /// <summary>Finds the rate span that holds the tick; false, with index -1, when none does.</summary>
        public bool GetRateSpanIndexByTickIndex(int tickIndex, out int rateSpanIndex)
        {
            rateSpanIndex = RateSpans.FindIndex(span => tickIndex >= span.StartTickIndex && tickIndex <= span.EndTickIndex);
            return rateSpanIndex >= 0;
        }
    }
}
