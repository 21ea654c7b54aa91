using XFE.Client.Domain.Assay.Protocol;

namespace XFE.Client.Domain
{
    /// <summary>An injection port of the cartridge.</summary>
    public class PortInfo
    {
        public PortLocations PortLocation { get; set; }
    }
}
