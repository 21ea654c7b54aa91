using XFE.Infrastructure.Events;

namespace ControllerBase
{
    /// <summary>Base of the injection sub-controllers: the new-injection event XFeControllerBase records injections from.</summary>
    public abstract class ControllerInjectionBase
    {
        public delegate void ControllerNewInjectionHandler(object sender, ControllerNewInjectionEventArgs args);
        public event ControllerNewInjectionHandler ControllerNewInjectionEvent;
    }
}
