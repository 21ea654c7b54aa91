using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace XFE.Infrastructure
{
    /// <summary>
    /// Fills an .xlsx workbook (a report template) through the Open XML SDK: cells by sheet, column and row or by
    /// defined name, merged ranges, and the style of a template cell.
    /// </summary>
    public class OpenXMLUtil : IDisposable
    {
        public OpenXMLUtil(Stream stream)
        {
            Document = SpreadsheetDocument.Open(stream, true);
        }

        public SpreadsheetDocument Document { get; private set; }

        public void Dispose()
        {
            if (Document != null)
                Document.Dispose();
            Document = null;
        }

        /// <summary>The sheet and first cell a defined name points at; null when the workbook has no such name.</summary>
        public DefinedNameVal GetDefinedNameByKey(string key)
        {
            DefinedName definedName = Document.WorkbookPart.Workbook.DefinedNames?.Elements<DefinedName>()
                .FirstOrDefault(d => d.Name == key);
            if (definedName == null)
                return null;
            // e.g. 'Data QC'!$B$3 or Sheet1!$A$1:$C$2
            string text = definedName.Text;
            int bang = text.LastIndexOf('!');
            string[] cells = text.Substring(bang + 1).Replace("$", "").Split(':');
            var value = new DefinedNameVal { SheetName = text.Substring(0, bang).Trim('\'') };
            value.StartColumn = new string(cells[0].TakeWhile(char.IsLetter).ToArray());
            value.StartRow = cells[0].Substring(value.StartColumn.Length);
            string last = cells[cells.Length - 1];
            value.EndColumn = new string(last.TakeWhile(char.IsLetter).ToArray());
            value.EndRow = last.Substring(value.EndColumn.Length);
            return value;
        }

        /// <summary>The cell a defined name points at, made when it does not exist and create is set.</summary>
        public Cell GetCell(string definedName, bool create)
        {
            var place = GetDefinedNameByKey(definedName);
            if (place == null)
                return null;
            return GetCell(place.SheetName, place.StartColumn, uint.Parse(place.StartRow), create);
        }

        public WorksheetPart GetWorksheetPart(string sheetName)
        {
            Sheet sheet = Document.WorkbookPart.Workbook.Sheets.Elements<Sheet>().First(s => s.Name == sheetName);
            return (WorksheetPart)Document.WorkbookPart.GetPartById(sheet.Id);
        }

        /// <summary>Writes a value into a cell, numbers as numbers and anything else as text; a null style keeps the cell's.</summary>
        public void SetValue(string sheetName, string column, uint row, object value, UInt32Value style)
        {
            Cell cell = GetCell(sheetName, column, row, true);
            if (value == null)
            {
                cell.CellValue = null;
                cell.DataType = null;
            }
            else if (value is int || value is uint || value is long || value is short || value is double || value is float || value is decimal)
            {
                cell.InlineString = null;
                cell.DataType = null;
                cell.CellValue = new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                cell.CellValue = null;
                cell.DataType = CellValues.InlineString;
                cell.InlineString = new InlineString(new Text(value.ToString()) { Space = SpaceProcessingModeValues.Preserve });
            }
            if (style != null)
                cell.StyleIndex = style;
        }

        public void SetValueForNamedRange(string name, object value, UInt32Value style = null)
        {
            var place = GetDefinedNameByKey(name);
            SetValue(place.SheetName, place.StartColumn, uint.Parse(place.StartRow), value, style);
        }

        /// <summary>Merges the cells from (row1, column1) to (row2, column2), numbered from 1.</summary>
        public void MergeCells(string sheetName, int row1, int column1, int row2, int column2)
        {
            Worksheet worksheet = GetWorksheetPart(sheetName).Worksheet;
            MergeCells mergeCells = worksheet.GetFirstChild<MergeCells>();
            if (mergeCells == null)
                mergeCells = worksheet.InsertAfter(new MergeCells(), worksheet.GetFirstChild<SheetData>());
            string reference = ColumnNumberToLabel(column1) + row1 + ":" + ColumnNumberToLabel(column2) + row2;
            mergeCells.Append(new MergeCell { Reference = reference });
        }

        /// <summary>1 is "A", 27 is "AA".</summary>
        public static string ColumnNumberToLabel(int column)
        {
            string label = "";
            for (; column > 0; column = (column - 1) / 26)
                label = (char)('A' + (column - 1) % 26) + label;
            return label;
        }

        /// <summary>The column number of a cell reference: "B3" is 2.</summary>
        public static int GetColumnNumberFromCoordinate(string coordinate)
        {
            return ColumnLabelToNumber(new string(coordinate.TakeWhile(char.IsLetter).ToArray()));
        }

        /// <summary>"A" is 1, "AA" is 27.</summary>
        public static int ColumnLabelToNumber(string label)
        {
            int column = 0;
            foreach (char c in label.ToUpperInvariant())
                column = column * 26 + (c - 'A' + 1);
            return column;
        }

        /// <summary>The cell at the column and row, made (rows and cells kept in order) when it does not exist and create is set.</summary>
        private Cell GetCell(string sheetName, string column, uint row, bool create)
        {
            SheetData sheetData = GetWorksheetPart(sheetName).Worksheet.GetFirstChild<SheetData>();
            string reference = column + row;
            Row sheetRow = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex == row);
            if (sheetRow == null)
            {
                if (!create)
                    return null;
                sheetRow = new Row { RowIndex = row };
                Row next = sheetData.Elements<Row>().FirstOrDefault(r => r.RowIndex > row);
                if (next == null)
                    sheetData.Append(sheetRow);
                else
                    sheetData.InsertBefore(sheetRow, next);
            }
            Cell cell = sheetRow.Elements<Cell>().FirstOrDefault(c => c.CellReference == reference);
            if (cell == null && create)
            {
                cell = new Cell { CellReference = reference };
                int number = ColumnLabelToNumber(column);
                Cell nextCell = sheetRow.Elements<Cell>().FirstOrDefault(c =>
                    ColumnLabelToNumber(new string(c.CellReference.Value.TakeWhile(char.IsLetter).ToArray())) > number);
                if (nextCell == null)
                    sheetRow.Append(cell);
                else
                    sheetRow.InsertBefore(cell, nextCell);
            }
            return cell;
        }
    }
}
