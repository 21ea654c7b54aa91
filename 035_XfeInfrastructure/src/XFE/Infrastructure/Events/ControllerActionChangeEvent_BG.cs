using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a ControllerActionData.</summary>
    public class ControllerActionChangeEvent_BG : CompositePresentationEvent<ControllerActionData>
    {
    }
}
