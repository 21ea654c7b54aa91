namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The instrument types written to the InstrumentType setting.</summary>
    public enum InstrumentTypes
    {
        XFe24
    }
}
