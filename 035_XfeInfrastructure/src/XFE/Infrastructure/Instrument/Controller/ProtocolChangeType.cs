namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The kinds of changes to a running protocol.</summary>
    public enum ProtocolChangeType
    {
        Insert,
        Delete,
        Modify
    }
}
