namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The device an instrument type describes.</summary>
    public enum InstrumentTypeID
    {
        xfe24,
        xfe24E,
        xfe8,
        xfe8E,
        alretor,
        xfe96,
        xfe96Multi,
        plate96
    }
}
