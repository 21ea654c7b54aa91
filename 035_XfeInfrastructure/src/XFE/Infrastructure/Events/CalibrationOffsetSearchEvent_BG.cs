using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a CalibrationOffsetSearchEventData.</summary>
    public class CalibrationOffsetSearchEvent_BG : CompositePresentationEvent<CalibrationOffsetSearchEventData>
    {
    }
}
