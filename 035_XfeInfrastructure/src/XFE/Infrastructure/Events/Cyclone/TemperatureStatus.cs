namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The state of the reader's incubator, as the reader's status code.
    /// </summary>
    public enum TemperatureStatus
    {
        Off,
        Heating,
        AtSetPoint
    }
}
