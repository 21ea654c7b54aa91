namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The instrument model a controller reports.</summary>
    public enum InstrumentDescriptor
    {
        noInstrument,
        xfe24,
        xfe24c,
        xfe8,
        xfe8Back,
        xfe8E,
        xfe96,
        xfe96p
    }
}
