/*
 * Builds what an export writes from one assay. The constructor calls the supplied callback once
 * per level type and once per rate type, and keeps only the results that are not null. The writers
 * then read Levels and Rates, and use Title, RateTitle and WellName to name their tables and
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Client.Services
{
    /// <summary>The tables an export writes: levels by tick and well, rates by measurement and well.</summary>
    public class AssayReport
    {
        public static readonly CalculationType[] LevelTypes = { CalculationType.O2Level, CalculationType.pHLevel };
        public static readonly CalculationType[] RateTypes = { CalculationType.OCR, CalculationType.ECAR, CalculationType.Proton };

        public AssayReport(XfeAssay assay, Func<CalculationType, ICalculatedData> calculate, string normalizationUnit)
        {
            Assay = assay;
            // A type whose callback returns null is dropped, so an index into Levels or Rates need
            // not match the same index in LevelTypes or RateTypes.
            Levels = LevelTypes.Select(type => calculate(type)).Where(data => data != null).ToList();
            Rates = RateTypes.Select(type => calculate(type)).Where(data => data != null).ToList();
            // A null unit becomes empty, which RateTitle reads as no normalization.
            NormalizationUnit = normalizationUnit ?? "";
        }

        public XfeAssay Assay { get; private set; }

        public List<ICalculatedData> Levels { get; private set; }

        public List<ICalculatedData> Rates { get; private set; }

        public string NormalizationUnit { get; private set; }

        public static string Title(CalculationType type)
        {
            switch (type)
            {
                case CalculationType.O2Level: return "O2 (mmHg)";
                case CalculationType.pHLevel: return "pH";
                case CalculationType.OCR: return "OCR (pmol/min)";
                case CalculationType.ECAR: return "ECAR (mpH/min)";
                // Every type not named above, Proton among them, gets the PER title.
                default: return "PER (pmol/min)";
            }
        }

        /// <summary>The rate's title with the normalization unit, when there is one.</summary>
        public string RateTitle(CalculationType type)
        {
            string title = Title(type);
            // Example with unit "mg": "OCR (pmol/min)" loses its closing parenthesis, gains "/mg"
            // and gets it back, giving "OCR (pmol/min/mg)".
            return NormalizationUnit.Length == 0 ? title : title.TrimEnd(')') + "/" + NormalizationUnit + ")";
        }

        /// <summary>"A01" for well 0: the row letter and the two-digit column.</summary>
        public string WellName(int well)
        {
            // A plate that reports no columns is taken as 12 wide. Example with 12 columns: well
            // 13 is row 13/12 = 1 (B) and column 13%12+1 = 2, giving B02.
            int columns = Assay.Plate.ColumnCount > 0 ? Assay.Plate.ColumnCount : 12;
            return string.Format("{0}{1:00}", (char)('A' + well / columns), well % columns + 1);
        }
    }
}
