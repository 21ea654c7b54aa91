using System;
using System.Collections.Generic;

namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// An instruction that runs LoopCount cycles of mix, wait and measure. A cycle whose 0-based
    /// index is in PauseBeforeCycles is followed by a pause; EquilibrateAfterPauses and PauseTimes
    /// (seconds) hold, pause by pause, what the run did there.
    /// </summary>
    public abstract class MeasurementPeriod : InstructionBase
    {
        protected MeasurementPeriod()
        {
            PauseBeforeCycles = new List<int>();
            EquilibrateAfterPauses = new List<bool>();
            PauseTimes = new List<int>();
        }

        protected MeasurementPeriod(MeasurementPeriod source) : base(source)
        {
            LoopCount = source.LoopCount;
            MixTime = source.MixTime;
            WaitTime = source.WaitTime;
            MeasureTime = source.MeasureTime;
            PauseBeforeCycles = new List<int>(source.PauseBeforeCycles);
            EquilibrateAfterPauses = new List<bool>(source.EquilibrateAfterPauses);
            PauseTimes = new List<int>(source.PauseTimes);
        }

        public int LoopCount { get; set; }
        public TimeSpan MixTime { get; set; }
        public TimeSpan WaitTime { get; set; }
        public TimeSpan MeasureTime { get; set; }
        public List<int> PauseBeforeCycles { get; set; }
        public List<bool> EquilibrateAfterPauses { get; set; }
        public List<int> PauseTimes { get; set; }
    }
}
