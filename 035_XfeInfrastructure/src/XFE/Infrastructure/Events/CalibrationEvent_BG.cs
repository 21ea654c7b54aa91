using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a CalibrationEventData.</summary>
    public class CalibrationEvent_BG : CompositePresentationEvent<CalibrationEventData>
    {
    }
}
