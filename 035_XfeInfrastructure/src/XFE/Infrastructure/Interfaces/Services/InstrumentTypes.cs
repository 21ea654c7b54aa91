namespace XFE.Infrastructure.Interfaces.Services
{
    public enum InstrumentTypes
    {
        XFe24
    }
}
