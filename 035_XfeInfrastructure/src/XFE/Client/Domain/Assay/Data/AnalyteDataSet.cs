/*
 * Holds one analyte's readings for a single time stamp and can seal them with a hash. The
 * constructor keeps references to the given lists, and every property stays settable. A later
 * change to any field or list element therefore makes ComputeHash differ from the stored Hash.
 * SetHash stores the current hash, and comparing ComputeHash with Hash shows whether the readings
 * have changed since.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>
    /// The readings of one analyte in one tick, well by well. SetHash seals the readings so that
    /// a later change to them can be found (AssayHelper.ValidateAssay).
    /// </summary>
    public class AnalyteDataSet
    {
        public AnalyteDataSet(string analyteName, TimeSpan timeStamp, List<TimeSpan> wellTimeStamps, int numberOfWells,
            double temperature, bool isValid, List<int> emissionOnValues, List<int> emissionOffValues,
            List<int> referenceOnValues, List<int> referenceOffValues, List<double> deltaValues,
            List<double> correctedEmissionValues)
        {
            AnalyteName = analyteName;
            TimeStamp = timeStamp;
            WellTimeStamps = wellTimeStamps;
            NumberOfWells = numberOfWells;
            Temperature = temperature;
            IsValid = isValid;
            EmissionOnValues = emissionOnValues;
            EmissionOffValues = emissionOffValues;
            ReferenceOnValues = referenceOnValues;
            ReferenceOffValues = referenceOffValues;
            DeltaValues = deltaValues;
            CorrectedEmissionValues = correctedEmissionValues;
        }

        public string AnalyteName { get; set; }
        public TimeSpan TimeStamp { get; set; }
        public List<TimeSpan> WellTimeStamps { get; set; }
        public int NumberOfWells { get; set; }
        public double Temperature { get; set; }
        public bool IsValid { get; set; }
        public List<int> EmissionOnValues { get; set; }
        public List<int> EmissionOffValues { get; set; }
        public List<int> ReferenceOnValues { get; set; }
        public List<int> ReferenceOffValues { get; set; }
        public List<double> DeltaValues { get; set; }
        public List<double> CorrectedEmissionValues { get; set; }
        /// <summary>
        /// This is null until SetHash runs, and it is not part of the hashed text.
        /// </summary>
        public string Hash { get; set; }

        public void SetHash()
        {
            Hash = ComputeHash();
        }

        /// <summary>
        /// SHA-256, in Base64, of the readings written out invariantly in a fixed order.
        /// </summary>
        internal string ComputeHash()
        {
            var text = new StringBuilder();
            // The scalars are joined with '|' in this fixed order. IsValid is written as True or
            // False.
            text.Append(AnalyteName).Append('|')
                .Append(TimeStamp.Ticks).Append('|')
                .Append(NumberOfWells).Append('|')
                .Append(Temperature.ToString("R", CultureInfo.InvariantCulture)).Append('|')
                .Append(IsValid);
            // Each list adds a '|' and then each value followed by ','. For example,
            // EmissionOnValues 5 and 7 give "|5,7,". A null list gives only "|", the same as an
            // empty list, so the two hash alike.
            Append(text, WellTimeStamps, t => t.Ticks.ToString(CultureInfo.InvariantCulture));
            Append(text, EmissionOnValues, v => v.ToString(CultureInfo.InvariantCulture));
            Append(text, EmissionOffValues, v => v.ToString(CultureInfo.InvariantCulture));
            Append(text, ReferenceOnValues, v => v.ToString(CultureInfo.InvariantCulture));
            Append(text, ReferenceOffValues, v => v.ToString(CultureInfo.InvariantCulture));
            Append(text, DeltaValues, v => v.ToString("R", CultureInfo.InvariantCulture));
            Append(text, CorrectedEmissionValues, v => v.ToString("R", CultureInfo.InvariantCulture));

            using (var sha = SHA256.Create())
            {
                // The text is hashed as UTF-8, and the 32-byte SHA-256 digest becomes a
                // 44-character Base64 string.
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())));
            }
        }

        private static void Append<T>(StringBuilder text, List<T> values, Func<T, string> format)
        {
            text.Append('|');
            if (values == null)
                return;
            foreach (T value in values)
                text.Append(format(value)).Append(',');
        }
    }
}
