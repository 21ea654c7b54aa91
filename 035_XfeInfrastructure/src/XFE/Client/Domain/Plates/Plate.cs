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

        public void SetBarcode(string barcode)
        {
            Barcode = barcode;
        }
    }
}
