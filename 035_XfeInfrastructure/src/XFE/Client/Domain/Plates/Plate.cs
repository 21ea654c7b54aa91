using System.Collections.Generic;
using XFE.Client.Domain.Assay;

namespace XFE.Client.Domain.Plates
{
    /// <summary>
    /// The cell plate of an assay: its well grid and the barcode read from it.
    /// </summary>
    public class Plate
    {
        public Plate()
        {
            Wells = new List<Well>();
        }

        /// <summary>A plate of that name with its grid of wells, numbered row by row.</summary>
        public Plate(string name, int rowCount, int columnCount)
            : this()
        {
            Name = name;
            RowCount = rowCount;
            ColumnCount = columnCount;
            for (int row = 0; row < rowCount; row++)
                for (int column = 0; column < columnCount; column++)
                    Wells.Add(new Well(row, column));
        }

        public string Name { get; set; }

        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public string Barcode { get; set; }
        /// <summary>The wells row by row (index = row * ColumnCount + column).</summary>
        public List<Well> Wells { get; set; }

        public void SetBarcode(string barcode)
        {
            Barcode = barcode;
        }
    }
}
