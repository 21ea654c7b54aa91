using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a CalibrationLEDSearchEventData.</summary>
    public class CalibrationLEDSearchEvent_BG : CompositePresentationEvent<CalibrationLEDSearchEventData>
    {
    }
}
