using System.Collections.Generic;

namespace XFE.Client.Domain.Plates
{
    /// <summary>
    /// The cell plate of an assay: its well grid and the barcode read from it.
    /// </summary>
    public class Plate
    {
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public string Barcode { get; set; }
        /// <summary>The wells, row by row.</summary>
        public List<XFE.Client.Domain.Assay.Well> Wells { get; } = new List<XFE.Client.Domain.Assay.Well>();

        public void SetBarcode(string barcode)
        {
            Barcode = barcode;
        }
    }
}
