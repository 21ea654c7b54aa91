namespace XFE.Infrastructure.Events
{
    /// <summary>A temperature read from the thermal tray.</summary>
    public interface ITemperatureReadEvent
    {
    }
}
