using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a DeviceStatusChange.</summary>
    public class DeviceStatusChangeEvent_BG : CompositePresentationEvent<DeviceStatusChange>
    {
    }
}
