namespace XFE.Client.Domain.Cartridges
{
    /// <summary>
    /// The sensor cartridge of an assay and the barcode read from it.
    /// </summary>
    public class Cartridge
    {
        public string Barcode { get; set; }

        public void SetBarcode(string barcode)
        {
            Barcode = barcode;
        }
    }
}
