using XFE.Infrastructure.Interfaces;

namespace Vortex.Client.Domain
{
    /// <summary>A cell plate as the Cyclone database returns it.</summary>
    public class Plate : ICyclonePlate
    {
        public string Assay { get; set; }
        public string Barcode { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
    }
}
