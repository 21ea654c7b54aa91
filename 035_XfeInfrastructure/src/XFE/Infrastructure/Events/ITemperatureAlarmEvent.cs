namespace XFE.Infrastructure.Events
{
    /// <summary>A temperature alarm of the thermal tray.</summary>
    public interface ITemperatureAlarmEvent
    {
    }
}
