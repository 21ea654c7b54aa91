using System.Collections.Generic;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A cartridge barcode's content: lot, type and the calibration values of its analytes.</summary>
    public class CartridgeBarcodeInfo
    {
        public CartridgeBarcodeInfo()
        {
            Analytes = new List<AnalyteInfo>();
        }

        public bool IsUserEntered { get; set; }
        public string LotNumber { get; set; }
        public string Type { get; set; }
        public List<AnalyteInfo> Analytes { get; private set; }
    }
}
