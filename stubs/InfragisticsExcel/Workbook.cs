// Stand-in for Infragistics' Excel document classes (Infragistics.Documents.Excel): a workbook with named worksheets,
// cells addressed "A1", bold fonts and column widths, loaded from and saved to .xlsx files through ClosedXML.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat { Excel2007 }

    public enum ExcelDefaultableBoolean { Default, False, True }

    public enum WorksheetColumnWidthUnit { Pixel }

    public class Workbook
    {
        private readonly XLWorkbook book;

        public Workbook() : this(new XLWorkbook()) { }

        private Workbook(XLWorkbook book)
        {
            this.book = book;
            Worksheets = new WorksheetCollection(book);
        }

        public WorksheetCollection Worksheets { get; }

        private WorkbookFormat format = WorkbookFormat.Excel2007;

        public static Workbook Load(string fileName)
        {
            return new Workbook(new XLWorkbook(fileName));
        }

        public void SetCurrentFormat(WorkbookFormat format)
        {
            this.format = format;
        }

        /// <summary>Writes the workbook in its current format (Excel 2007: .xlsx).</summary>
        public void Save(string fileName)
        {
            book.SaveAs(fileName);
        }
    }

    public class WorksheetCollection
    {
        private readonly XLWorkbook book;

        internal WorksheetCollection(XLWorkbook book)
        {
            this.book = book;
        }

        /// <summary>The worksheet of that name; throws when the workbook has none.</summary>
        public Worksheet this[string name]
        {
            get { return new Worksheet(book.Worksheet(name)); }
        }

        public Worksheet Add(string name)
        {
            return new Worksheet(book.Worksheets.Add(name));
        }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
            Columns = new WorksheetColumnCollection(sheet);
        }

        public WorksheetColumnCollection Columns { get; }

        /// <summary>The rows that hold cells.</summary>
        public IEnumerable<WorksheetRow> Rows
        {
            // Each row here is an empty object without the Index or Cells of Infragistics'
            // WorksheetRow; only the number of used rows can be read.
            get { return sheet.RowsUsed().Select(r => new WorksheetRow()); }
        }

        public WorksheetCell GetCell(string address)
        {
            return new WorksheetCell(sheet.Cell(address));
        }
    }

    public class WorksheetRow
    {
    }

    public class WorksheetColumnCollection
    {
        private readonly IXLWorksheet sheet;

        internal WorksheetColumnCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public WorksheetColumn this[int index]
        {
            get { return new WorksheetColumn(sheet.Column(index + 1)); }
        }
    }

    public class WorksheetColumn
    {
        private readonly IXLColumn column;

        internal WorksheetColumn(IXLColumn column)
        {
            this.column = column;
        }

        /// <summary>Sets the width; Excel counts it in characters of the default font (7 pixels and 5 of padding).</summary>
        public void SetWidth(int value, WorksheetColumnWidthUnit units)
        {
            column.Width = Math.Max(0, value - 5) / 7.0;
        }
    }

    public class WorksheetCell
    {
        private readonly IXLCell cell;

        internal WorksheetCell(IXLCell cell)
        {
            this.cell = cell;
            CellFormat = new WorksheetCellFormat(cell);
        }

        /// <summary>The cell's value, kept as given (text stays text).</summary>
        public object Value
        {
            // Write-only here, whereas the Infragistics cell's Value can also be read back.
            set
            {
                if (value is string text)
                    cell.SetValue(text);
                else
                    cell.Value = value;
            }
        }

        public WorksheetCellFormat CellFormat { get; }
    }

    public class WorksheetCellFormat
    {
        internal WorksheetCellFormat(IXLCell cell)
        {
            Font = new WorkbookFont(cell);
        }

        public WorkbookFont Font { get; }
    }

    public class WorkbookFont
    {
        private readonly IXLCell cell;

        internal WorkbookFont(IXLCell cell)
        {
            this.cell = cell;
        }

        public ExcelDefaultableBoolean Bold
        {
            // Default clears bold here, where Infragistics leaves a Default font setting to be
            // resolved from the cell's style.
            set { cell.Style.Font.Bold = value == ExcelDefaultableBoolean.True; }
        }
    }
}
