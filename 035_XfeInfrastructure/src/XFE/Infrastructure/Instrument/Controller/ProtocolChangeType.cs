namespace XFE.Infrastructure.Instrument.Controller
{
    public enum ProtocolChangeType
    {
        Insert,
        Delete,
        Modify
    }
}
