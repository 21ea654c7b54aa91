using System;

namespace BarcodeUtility
{
    /// <summary>One QC read as it is logged: the label type, when it was read, the barcode, whether it was read and the
    /// picture taken of a failed read.</summary>
    public struct BarcodeData
    {
        public string Type;
        public DateTime DataTime;
        public string Barcode;
        public bool Success;
        public string ImageFile;
    }
}
