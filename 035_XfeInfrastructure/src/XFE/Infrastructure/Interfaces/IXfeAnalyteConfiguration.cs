namespace XFE.Infrastructure.Interfaces
{
    public interface IXfeAnalyteConfiguration
    {
    }
}
