namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>Whether the tray temperature is in its range.</summary>
    public enum TemperatureStatus
    {
        BackInRange,
        OutOfRange
    }
}
