namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// Finds the application's parts and instruments.
    /// </summary>
    public interface IAppAndInstrumentLocator
    {
    }
}
