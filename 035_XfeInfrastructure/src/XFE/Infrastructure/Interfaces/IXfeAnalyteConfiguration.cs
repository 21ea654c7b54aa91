namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The analytes an instrument measures and their boards.</summary>
    public interface IXfeAnalyteConfiguration
    {
    }
}
