using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class CalibrationEvent_BG : CompositePresentationEvent<CalibrationEventData>
    {
    }
}
