using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a LoadFirmwareChange.</summary>
    public class FirmwareLoadEvent : CompositePresentationEvent<LoadFirmwareChange>
    {
    }
}
