namespace XFE.Infrastructure.Events
{
    /// <summary>A change of the instrument's busy state.</summary>
    public interface IControllerBusyStatusChangedEvent
    {
    }
}
