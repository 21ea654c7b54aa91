namespace XFE.Client.Domain
{
    /// <summary>The configuration code an EO board reports (the last byte of its answer); no code is named.</summary>
    public enum EOConfiguration
    {
    }
}
