namespace ControllerBase
{
    /// <summary>Base of the simulated monitoring sub-controllers: the busy-status event XFeControllerBase listens to.</summary>
    public abstract class ControllerMonitoringSimulationBase
    {
        public event ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler ControllerBusyStatusChangedEvent;
    }
}
