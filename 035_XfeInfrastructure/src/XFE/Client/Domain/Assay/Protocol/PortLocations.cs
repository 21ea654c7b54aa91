namespace XFE.Client.Domain.Assay.Protocol
{
    /// <summary>
    /// The injection ports of a cartridge well.
    /// </summary>
    public enum PortLocations
    {
        A = 1,
        B,
        C,
        D
    }
}
