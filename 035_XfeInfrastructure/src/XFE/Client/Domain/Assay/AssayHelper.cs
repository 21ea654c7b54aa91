using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Domain.Assay
{
    /// <summary>
    /// Operations on an assay's recorded data.
    /// </summary>
    public static class AssayHelper
    {
        /// <summary>
        /// Drops what a run recorded (ticks, rate spans, command history, analyte calibrations and
        /// calibration temperatures), so a new calibration starts from an empty data set. The
        /// protocol, plate, cartridge and data modifiers stay; clearProtocol also drops the instructions, and clearData
        /// false keeps the data.
        /// </summary>
        public static void ClearAssay(XfeAssay assay, bool clearProtocol = false, bool clearData = true)
        {
            if (clearProtocol)
                assay.Protocol.Instructions.Clear();
            if (!clearData)
                return;
            AssayDataSet data = assay.AssayDataSet;
            data.PlateTickDataSets.Clear();
            data.RateSpans.Clear();
            data.CommandHistory.Clear();
            data.AnalyteCalibrationsByAnalyteName.Clear();
            data.CalibrationStartTemperature = 0;
            data.CalibrationEndTemperature = 0;
        }

        /// <summary>
        /// Checks that the recorded data hangs together: every rate span lies inside the stored
        /// ticks and every analyte data set still matches its hash. The data check of ValidateData
        /// is included. Returns false with the findings in warningMessage.
        /// </summary>
        public static bool ValidateAssay(IAppAndInstrumentLocator locator, XfeAssay assay, out string warningMessage)
        {
            var warnings = new List<string>();
            AssayDataSet data = assay.AssayDataSet;

            for (int i = 0; i < data.RateSpans.Count; i++)
            {
                RateSpan span = data.RateSpans[i];
                if (span.StartTickIndex < 0 || span.StartTickIndex > span.EndTickIndex || span.EndTickIndex >= data.PlateTickDataSets.Count)
                    warnings.Add(string.Format(CultureInfo.InvariantCulture, "Rate {0} spans ticks {1} to {2}, but {3} ticks are stored.",
                        i + 1, span.StartTickIndex, span.EndTickIndex, data.PlateTickDataSets.Count));
            }

            for (int tick = 0; tick < data.PlateTickDataSets.Count; tick++)
            {
                var analytes = data.PlateTickDataSets[tick].AnalyteDataSetsByAnalyteName;
                if (analytes == null)
                    continue;
                foreach (var pair in analytes)
                {
                    if (pair.Value.Hash != pair.Value.ComputeHash())
                        warnings.Add(string.Format(CultureInfo.InvariantCulture, "Tick {0}: the {1} data does not match its hash.", tick, pair.Key));
                }
            }

            string dataWarning;
            if (!ValidateData(locator, assay, out dataWarning))
                warnings.Add(dataWarning);

            warningMessage = string.Join("\n", warnings);
            return warnings.Count == 0;
        }

        /// <summary>
        /// Checks the tray temperature of the measured ticks (from the first visible rate span to
        /// the last valid one) against the set temperature plus or minus the tolerance; a reading
        /// on a limit passes. Without a set temperature or measured ticks there is nothing to
        /// check. Returns false with the out-of-range readings in warningMessage.
        /// </summary>
        public static bool ValidateData(IAppAndInstrumentLocator locator, XfeAssay assay, out string warningMessage)
        {
            warningMessage = "";
            AssayDataSet data = assay.AssayDataSet;
            double setTemperature = data.EnvironmentDataModifiers.Temperature;
            double tolerance = data.EnvironmentDataModifiers.TemperatureTolerance;

            RateSpan first = data.RateSpans.FirstOrDefault(span => span.VisibleRate);
            RateSpan last = data.RateSpans.LastOrDefault(span => span.ValideRate);
            if (setTemperature <= 0 || first == null || last == null)
                return true;

            double low = setTemperature - tolerance;
            double high = setTemperature + tolerance;
            int outOfRange = 0;
            double lowest = double.MaxValue;
            double highest = double.MinValue;
            for (int tick = first.StartTickIndex; tick <= last.EndTickIndex && tick < data.PlateTickDataSets.Count; tick++)
            {
                double temperature = data.PlateTickDataSets[tick].TrayTemperature;
                if (temperature < low || temperature > high)
                {
                    outOfRange++;
                    lowest = System.Math.Min(lowest, temperature);
                    highest = System.Math.Max(highest, temperature);
                }
            }
            if (outOfRange == 0)
                return true;

            warningMessage = string.Format(CultureInfo.InvariantCulture,
                "The temperature of {0} measurement(s) was outside {1:F1} to {2:F1} °C (readings from {3:F1} to {4:F1} °C).",
                outOfRange, low, high, lowest, highest);
            return false;
        }

        /// <summary>The text of a well from its index (row-major): row letter and 2-digit column, e.g. 16 on a 12-column plate is "B05".</summary>
        public static string GetWellText(XfeAssay assay, int wellIndex)
        {
            int row = RowIndexFromWellIndex(assay, wellIndex);
            int column = ColumnIndexFromWellIndex(assay, wellIndex);
            return string.Format("{0}{1:00}", (char)('A' + row), column + 1);
        }

        public static int RowIndexFromWellIndex(XfeAssay assay, int wellIndex)
        {
            return wellIndex / assay.Plate.ColumnCount;
        }

        public static int ColumnIndexFromWellIndex(XfeAssay assay, int wellIndex)
        {
            return wellIndex % assay.Plate.ColumnCount;
        }

        /// <summary>Removes the instruction at that (0-based) index; the ones after it move up a position.</summary>
        public static void RemoveInstruction(XfeAssay assay, int index)
        {
            var instructions = assay.Protocol.Instructions;
            instructions.RemoveAt(index);
            for (int i = 0; i < instructions.Count; i++)
                instructions[i].Position = i + 1;
        }

        /// <summary>
        /// Adds a group of the wells at those (row-major) indexes; the wells leave the group they were in. The description,
        /// colour, treatment and conditions are optional.
        /// </summary>
        public static WellGroup AddGroup(XfeAssay assay, string name, string description, object color, object treatment,
            object conditions, List<int> wells)
        {
            var group = new WellGroup { GroupName = name, Ordinal = assay.Groups.Count + 1 };
            assay.Groups.Add(group);
            foreach (int index in wells)
                assay.Plate.Wells[index].ParentGroup = group;
            return group;
        }

        /// <summary>The group of the well at that index, or null when it belongs to none.</summary>
        public static WellGroup GetGroupForWell(XfeAssay assay, int wellIndex)
        {
            return assay.Plate.Wells[wellIndex].ParentGroup;
        }

        /// <summary>The wells of the group with that ordinal, in plate order.</summary>
        public static List<Well> GetWellsForGroup(XfeAssay assay, int groupOrdinal)
        {
            return assay.Plate.Wells.Where(w => w.ParentGroup != null && w.ParentGroup.Ordinal == groupOrdinal).ToList();
        }

        /// <summary>The indexes of the background wells, less those listed in excludedWells.</summary>
        public static List<int> GetBackgroundWells(XfeAssay assay, List<int> excludedWells = null)
        {
            var wells = new List<int>();
            for (int i = 0; i < assay.Plate.Wells.Count; i++)
            {
                if (assay.Plate.Wells[i].IsBackground && (excludedWells == null || !excludedWells.Contains(i)))
                    wells.Add(i);
            }
            return wells;
        }

        /// <summary>The groups by ordinal.</summary>
        public static List<WellGroup> OrderGroup(List<WellGroup> groups)
        {
            return groups.OrderBy(g => g.Ordinal).ToList();
        }

        /// <summary>
        /// True for a hypoxia assay: its protocol recalculates the data of a hypoxia group, through the calculation
        /// command of a custom cycle (see HypoxiaSettingPayload).
        /// </summary>
        public static bool IsHypoxiaAssay(XfeAssay assay)
        {
            return assay.Protocol.Instructions.OfType<CustomCycleInstruction>()
                .Any(instruction => instruction.InstrumentCommands.Any(command => command is CalculationCommand));
        }

        /// <summary>How long the step runs: its cycles times mix, wait and measure; a custom cycle's commands added up.</summary>
        public static TimeSpan GetTotalDuration(InstructionBase instruction)
        {
            var period = instruction as MeasurementPeriod;
            if (period != null)
                return TimeSpan.FromTicks((period.MixTime + period.WaitTime + period.MeasureTime).Ticks * period.LoopCount);
            var custom = instruction as CustomCycleInstruction;
            if (custom != null && custom.InstrumentCommands != null)
                return TimeSpan.FromTicks(custom.InstrumentCommands.Sum(c => c.Duration.Ticks));
            return TimeSpan.Zero;
        }

        /// <summary>How long the protocol's enabled steps run.</summary>
        public static TimeSpan GetAssayTotalTimeDuration(XfeAssay assay)
        {
            return TimeSpan.FromTicks(assay.Protocol.Instructions.Where(i => i.IsEnabled).Sum(i => GetTotalDuration(i).Ticks));
        }

        /// <summary>Takes the steps the run leaves out (disabled) out of the protocol and numbers the rest from 1.</summary>
        public static void CleanupAssay(XfeAssay assay)
        {
            assay.Protocol.Instructions.RemoveAll(i => !i.IsEnabled);
            for (int i = 0; i < assay.Protocol.Instructions.Count; i++)
                assay.Protocol.Instructions[i].Position = i + 1;
        }

        /// <summary>
        /// Checks that the assay can run on the instrument: its instrument type is installed and fits the plate, the
        /// protocol measures, every injection has a port and no port is injected twice.
        /// </summary>
        public static void VerifyAssay(IAppAndInstrumentLocator locator, IXFEServiceProxy proxy, XfeAssay assay, out List<string> errors, out List<string> warnings)
        {
            errors = new List<string>();
            warnings = new List<string>();
            IInstrumentType instrument = locator.GetInstrument(assay.Instrument);
            if (instrument == null)
                errors.Add("The instrument type of the assay is not installed.");
            else if (assay.Plate.Wells.Count != instrument.NumberOfWells)
                errors.Add(string.Format(CultureInfo.InvariantCulture, "The plate has {0} wells; the {1} reads {2}.", assay.Plate.Wells.Count, instrument.Name, instrument.NumberOfWells));
            List<InstructionBase> steps = assay.Protocol.Instructions.Where(i => i.IsEnabled).ToList();
            if (!steps.OfType<MeasurementPeriod>().Any(p => !(p is CalibrationInstruction) && p.LoopCount > 0))
                errors.Add("The protocol has no measurement.");
            var ports = new HashSet<PortLocations>();
            foreach (InjectionInstruction injection in steps.OfType<InjectionInstruction>())
            {
                if (injection.AssociatedPorts.Count == 0)
                    errors.Add(string.Format(CultureInfo.InvariantCulture, "Injection {0} has no port.", injection.InstructionName));
                foreach (PortLocations port in injection.AssociatedPorts)
                    if (!ports.Add(port))
                        errors.Add(string.Format(CultureInfo.InvariantCulture, "Port {0} is injected twice.", port));
            }
        }
    }
}
