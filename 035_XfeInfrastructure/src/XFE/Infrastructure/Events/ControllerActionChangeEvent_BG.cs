using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class ControllerActionChangeEvent_BG : CompositePresentationEvent<ControllerActionData>
    {
    }
}
