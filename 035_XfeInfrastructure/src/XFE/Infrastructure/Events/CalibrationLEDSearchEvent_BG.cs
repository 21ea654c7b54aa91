using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class CalibrationLEDSearchEvent_BG : CompositePresentationEvent<CalibrationLEDSearchEventData>
    {
    }
}
