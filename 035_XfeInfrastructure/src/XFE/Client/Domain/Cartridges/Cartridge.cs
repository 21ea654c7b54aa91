using System.Collections.Generic;
namespace XFE.Client.Domain.Cartridges
{
    /// <summary>
    /// The sensor cartridge of an assay and the barcode read from it.
    /// </summary>
    public class Cartridge
    {
        public string Barcode { get; set; }

        /// <summary>The cartridge's injection ports.</summary>
        public List<PortInfo> Ports { get; set; } = new List<PortInfo>();

        public void SetBarcode(string barcode)
        {
            Barcode = barcode;
        }
    }
}
