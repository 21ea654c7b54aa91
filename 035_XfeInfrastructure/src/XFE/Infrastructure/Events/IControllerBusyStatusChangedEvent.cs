namespace XFE.Infrastructure.Events
{
    public interface IControllerBusyStatusChangedEvent
    {
    }
}
