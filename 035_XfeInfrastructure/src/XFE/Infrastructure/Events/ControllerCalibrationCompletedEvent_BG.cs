using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a CalibrationCompletedEventData.</summary>
    public class ControllerCalibrationCompletedEvent_BG : CompositePresentationEvent<CalibrationCompletedEventData>
    {
    }
}
