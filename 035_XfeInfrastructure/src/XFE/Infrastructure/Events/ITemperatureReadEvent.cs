namespace XFE.Infrastructure.Events
{
    public interface ITemperatureReadEvent
    {
    }
}
