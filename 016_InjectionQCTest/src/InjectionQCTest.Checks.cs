using System.Collections.Generic;
using System.Linq;
using DataQCTestBase;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;

namespace InjectionQCTest
{
    /// <summary>
    /// The checks of the injection test. Measurement periods are numbered from 1 over the measured cycles of the
    /// protocol (measurement instructions, and injections that measure after injecting), as WellData numbers them.
    /// A well is compared with the other wells of its group (groups of more than three wells, not background).
    /// </summary>
    public partial class InjectionQCTest
    {
        /// <summary>
        /// Injection failure: fills, per injection (0-based, in protocol order), the periods before it (since the
        /// previous injection), the first period after it and all periods after it (up to the next injection).
        /// In every period after an injection, a well's rate change from its last period before the injection,
        /// relative to that rate, is compared with the mean change of the other wells of its group: a difference
        /// above HighPostInjection is an error, from LowPostInjection a warning, up to it a pass.
        /// </summary>
        private void DoPostInjectionTest4(Dictionary<int, List<int>> preInjectionRates, Dictionary<int, List<int>> earlyInjectionRates, Dictionary<int, List<int>> postInjectionRates)
        {
            double lowPost = (double)TestParameters[2].Value;
            double highPost = (double)TestParameters[3].Value;

            // Measured periods of each protocol segment; a segment ends at an injection.
            var segments = new List<List<int>> { new List<int>() };
            int period = 0;
            foreach (InstructionBase instruction in Assay.Protocol.Instructions)
            {
                if (instruction is InjectionInstruction)
                    segments.Add(new List<int>());
                var injection = instruction as InjectionInstruction;
                if (!(instruction is MeasurementInstruction) && (injection == null || !injection.MeasureAfterInjection))
                    continue;
                for (int cycle = 0; cycle < ((MeasurementPeriod)instruction).LoopCount; cycle++)
                    segments[segments.Count - 1].Add(++period);
            }
            for (int injection = 0; injection < segments.Count - 1; injection++)
            {
                preInjectionRates.Add(injection, segments[injection]);
                postInjectionRates.Add(injection, segments[injection + 1]);
                earlyInjectionRates.Add(injection, segments[injection + 1].Take(1).ToList());
            }

            foreach (List<int> wells in GetTestedGroups())
            {
                foreach (KeyValuePair<int, List<int>> injection in postInjectionRates)
                {
                    if (preInjectionRates[injection.Key].Count == 0)
                        continue;
                    int basePeriod = preInjectionRates[injection.Key].Last();
                    foreach (int postPeriod in injection.Value)
                    {
                        foreach (bool isECAR in new[] { false, true })
                        {
                            List<double> changes = wells.Select(w =>
                            {
                                double baseRate = GetRate(w, basePeriod, isECAR);
                                return (GetRate(w, postPeriod, isECAR) - baseRate) / System.Math.Abs(baseRate);
                            }).ToList();
                            List<double> othersMean = TestCalculator.GetAverages(changes);
                            for (int i = 0; i < wells.Count; i++)
                            {
                                double difference = System.Math.Abs(changes[i] - othersMean[i]);
                                SetRangeResult("Injection Failure", isECAR, wells[i], postPeriod, difference, lowPost, highPost);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Injection leak: a compound that leaks in before its injection makes the well's rate stray from its group
        /// in the periods before the injection. In each such period, a well whose rate lies more than
        /// HighPreInjection standard deviations of the other wells' rates from their mean is an error, from
        /// LowPreInjection a warning, up to it a pass.
        /// </summary>
        private void DoEarlyInjectionTest2(Dictionary<int, List<int>> preInjectionRates)
        {
            double lowPre = (double)TestParameters[0].Value;
            double highPre = (double)TestParameters[1].Value;

            foreach (List<int> wells in GetTestedGroups())
            {
                foreach (int prePeriod in preInjectionRates.Values.SelectMany(p => p))
                {
                    foreach (bool isECAR in new[] { false, true })
                    {
                        List<double> zScores = GetCombinedZScores(wells, prePeriod, prePeriod + 1, isECAR);
                        for (int i = 0; i < zScores.Count; i++)
                            SetRangeResult("Injection Leak", isECAR, wells[i], prePeriod, zScores[i], lowPre, highPre);
                    }
                }
            }
        }

        /// <summary>The well indexes of each group the test compares wells in.</summary>
        private List<List<int>> GetTestedGroups()
        {
            var groups = new List<List<int>>();
            foreach (WellGroup group in AssayHelper.OrderGroup(Assay.Groups))
            {
                List<int> wells = AssayHelper.GetWellsForGroup(Assay, group.Ordinal)
                    .Select(w => w.RowIndex * Assay.Plate.ColumnCount + w.ColumnIndex)
                    .Where(w => !_backgroundWells.Contains(w)).ToList();
                if (!group.IsBackground && wells.Count > 3)
                    groups.Add(wells);
            }
            return groups;
        }

        private double GetRate(int wellIndex, int measurementPeriod, bool isECAR)
        {
            WellData data = TestCalculator.WellData.First(d => d.WellIndex == wellIndex && d.MeasurementPeriod == measurementPeriod);
            return isECAR ? data.ECAR : data.OCR;
        }

        /// <summary>Above high an error (0), above low a warning falling linearly from 1 to 0, up to low a pass (1).</summary>
        private void SetRangeResult(string subTest, bool isECAR, int wellIndex, int measurementPeriod, double value, double low, double high)
        {
            double confidence = 1;
            if (value > high)
                confidence = 0;
            else if (value >= low)
                confidence = 1 - (value - low) / (high - low);
            Results.SetTestValue(subTest, isECAR ? "ECAR" : "OCR", wellIndex, measurementPeriod, value, confidence);
        }
    }
}
