using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Client.Services
{
    /// <summary>
    /// Writes a report as an Excel workbook: a Calibration sheet (per well, each analyte's LED status, LED value, emission
    /// and initial reference delta), a Levels sheet (measurement, well, time in minutes, then O2 and pH) and a Rates sheet
    /// (measurement, well, time, then OCR, ECAR, PER), one row per well and tick or measurement.
    /// </summary>
    public static class XlsxReportWriter
    {
        public static void Write(AssayReport report, string fileName)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook(new Sheets());
                AddSheet(workbookPart, "Calibration", Calibration(report));
                AddSheet(workbookPart, "Levels", Table(report, report.Levels, t => AssayReport.Title(t)));
                AddSheet(workbookPart, "Rates", Table(report, report.Rates, report.RateTitle));
                workbookPart.Workbook.Save();
            }
        }

        /// <summary>The assay's calibration as View Data's Calibration page shows it: a row per well, four columns per analyte.</summary>
        private static List<List<object>> Calibration(AssayReport report)
        {
            var calibrations = report.Assay.AssayDataSet.AnalyteCalibrationsByAnalyteName;
            var header = new List<object> { "Well" };
            foreach (string analyte in calibrations.Keys)
                header.AddRange(new object[] { analyte + " Status", analyte + " LED Value", analyte + " Emission", analyte + " Ref. Delta" });
            var rows = new List<List<object>> { header };
            int columns = report.Assay.Plate.ColumnCount;
            for (int i = 0; i < report.Assay.Plate.RowCount; i++)
                for (int j = 0; j < columns; j++)
                {
                    var row = new List<object> { report.WellName(i * columns + j) };
                    foreach (AnalyteCalibration calibration in calibrations.Values)
                        row.AddRange(new object[] { calibration.LedStatusValues[i][j].ToString(), (double)calibration.LedValues[i][j],
                            calibration.CalibrationEmissionValues[i][j], (double)calibration.IntialReferenceDeltaValues[i][j] });
                    rows.Add(row);
                }
            return rows;
        }

        /// <summary>The header and rows of one sheet; the quantities' series are joined point by point.</summary>
        private static List<List<object>> Table(AssayReport report, List<ICalculatedData> quantities,
            System.Func<XFE.Client.Domain.CalculationType, string> title)
        {
            var rows = new List<List<object>>();
            var header = new List<object> { "Measurement", "Well", "Time (min)" };
            header.AddRange(quantities.Select(q => (object)title(q.DataType)));
            rows.Add(header);
            if (quantities.Count == 0)
                return rows;
            List<List<DataPoint>> first = quantities[0].DataMatrix;
            int points = first.Count == 0 ? 0 : first.Max(series => series.Count);
            for (int point = 0; point < points; point++)
            {
                for (int well = 0; well < first.Count; well++)
                {
                    if (point >= first[well].Count)
                        continue;
                    DataPoint p = first[well][point];
                    var row = new List<object> { (double)p.MeasurementPeriod, report.WellName(well), p.Data1 };
                    foreach (ICalculatedData quantity in quantities)
                    {
                        List<List<DataPoint>> matrix = quantity.DataMatrix;
                        row.Add(well < matrix.Count && point < matrix[well].Count ? (object)matrix[well][point].Data2 : null);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static void AddSheet(WorkbookPart workbookPart, string name, List<List<object>> rows)
        {
            WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
            var sheetData = new SheetData();
            foreach (List<object> values in rows)
            {
                var row = new Row();
                foreach (object value in values)
                    row.Append(Cell(value));
                sheetData.Append(row);
            }
            worksheetPart.Worksheet = new Worksheet(sheetData);
            Sheets sheets = workbookPart.Workbook.Sheets;
            sheets.Append(new Sheet
            {
                Id = workbookPart.GetIdOfPart(worksheetPart),
                SheetId = (uint)sheets.Count() + 1,
                Name = name
            });
        }

        /// <summary>A number cell, a text cell, or an empty cell for a missing or not computable value.</summary>
        private static Cell Cell(object value)
        {
            if (value is double number)
            {
                if (double.IsNaN(number) || double.IsInfinity(number))
                    return new Cell();
                return new Cell { DataType = CellValues.Number, CellValue = new CellValue(number.ToString("R", CultureInfo.InvariantCulture)) };
            }
            if (value == null)
                return new Cell();
            return new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(value.ToString())) };
        }
    }
}
