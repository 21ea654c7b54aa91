namespace ControllerBase
{
    /// <summary>
    /// Base of the simulated injection sub-controllers: the new-injection event XFeControllerBase records injections
    /// from.
    /// </summary>
    public abstract class ControllerInjectionSimulationBase
    {
        public event ControllerInjectionBase.ControllerNewInjectionHandler ControllerNewInjectionEvent;
    }
}
