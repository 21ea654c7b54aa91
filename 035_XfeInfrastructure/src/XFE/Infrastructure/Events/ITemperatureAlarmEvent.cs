namespace XFE.Infrastructure.Events
{
    public interface ITemperatureAlarmEvent
    {
    }
}
