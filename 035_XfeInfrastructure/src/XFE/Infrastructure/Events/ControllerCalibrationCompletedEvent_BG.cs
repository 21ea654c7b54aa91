using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class ControllerCalibrationCompletedEvent_BG : CompositePresentationEvent<CalibrationCompletedEventData>
    {
    }
}
