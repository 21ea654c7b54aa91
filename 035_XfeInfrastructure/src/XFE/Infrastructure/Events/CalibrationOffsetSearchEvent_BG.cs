using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class CalibrationOffsetSearchEvent_BG : CompositePresentationEvent<CalibrationOffsetSearchEventData>
    {
    }
}
