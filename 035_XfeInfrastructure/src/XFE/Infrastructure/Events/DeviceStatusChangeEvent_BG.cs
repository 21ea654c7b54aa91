using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class DeviceStatusChangeEvent_BG : CompositePresentationEvent<DeviceStatusChange>
    {
    }
}
