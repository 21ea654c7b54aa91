namespace XFE.Infrastructure.Instrument.Controller
{
    public enum TemperatureStatus
    {
        BackInRange,
        OutOfRange
    }
}
