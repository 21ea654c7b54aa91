using XFE.Client.Domain;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>
    /// Plate details kept with a cartridge usage count.
    /// </summary>
    public class PlateBarcodeInfo
    {
        public string LotNumber { get; set; }
        public PlateOrientation Orientation { get; set; }
        public string Type { get; set; }
        public bool IsUserEntered { get; set; }
    }
}
