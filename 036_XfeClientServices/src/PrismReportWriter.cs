/*
 * Writes only the report's rates, never its levels. Write builds one table per entry of Rates,
 * lists their ids in a sequence and saves the file. Table turns one well-by-measurement matrix
 * into an X column of mean times and one Y column per well.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Client.Services
{
    /// <summary>
    /// Writes a report as a GraphPad Prism XML file (.pzfx): one XY table per rate (OCR, ECAR, PER), X the
    /// measurement's mean time in minutes, one Y column per well with the rate and its error beside it.
    /// </summary>
    public static class PrismReportWriter
    {
        public static void Write(AssayReport report, string fileName)
        {
            var tables = new List<XElement>();
            for (int i = 0; i < report.Rates.Count; i++)
                tables.Add(Table("Table" + i, report, report.Rates[i]));

            var document = new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement("GraphPadPrismFile", new XAttribute("PrismXMLVersion", "5.00"),
                    new XElement("Created", new XElement("OriginalVersion",
                        new XAttribute("CreatedByProgram", "XFE.Client.Services"),
                        new XAttribute("CreatedByVersion", typeof(PrismReportWriter).Assembly.GetName().Version.ToString()),
                        new XAttribute("DateTime", DateTime.Now.ToString("s", CultureInfo.InvariantCulture)))),
                    new XElement("TableSequence", tables.Select(t => new XElement("Ref", new XAttribute("ID", (string)t.Attribute("ID"))))),
                    tables));
            document.Save(fileName);
        }

        private static XElement Table(string id, AssayReport report, ICalculatedData rate)
        {
            List<List<DataPoint>> matrix = rate.DataMatrix;
            // The row count is that of the longest well series, so wells with fewer measurements
            // give shorter columns.
            int measurements = matrix.Count == 0 ? 0 : matrix.Max(series => series.Count);
            // Each measurement's time is the mean of Data1 over the wells that have that
            // measurement and a time that is not NaN. With none, it is NaN and written blank.
            // Example: 10, 12 and NaN give 11.
            var times = Enumerable.Range(0, measurements)
                .Select(m => matrix.Where(series => m < series.Count && !double.IsNaN(series[m].Data1)).Select(series => series[m].Data1).DefaultIfEmpty(double.NaN).Average());

            var table = new XElement("Table", new XAttribute("ID", id), new XAttribute("XFormat", "numbers"),
                new XAttribute("YFormat", "SE"), new XAttribute("TableType", "XY"),
                new XElement("Title", report.RateTitle(rate.DataType)),
                new XElement("XColumn", new XAttribute("Subcolumns", "1"), new XElement("Title", "Time (min)"),
                    new XElement("Subcolumn", times.Select(Value))));
            for (int well = 0; well < matrix.Count; well++)
            {
                List<DataPoint> series = matrix[well];
                // Each well gets two subcolumns, Data2 then DataError2, titled by WellName from
                // the well's index.
                table.Add(new XElement("YColumn", new XAttribute("Subcolumns", "2"), new XElement("Title", report.WellName(well)),
                    new XElement("Subcolumn", series.Select(p => Value(p.Data2))),
                    new XElement("Subcolumn", series.Select(p => Value(p.DataError2)))));
            }
            return table;
        }

        private static XElement Value(double value)
        {
            // NaN and infinities become empty cells; "R" with invariant culture writes a double
            // that reads back exactly.
            return new XElement("d", double.IsNaN(value) || double.IsInfinity(value) ? "" : value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
