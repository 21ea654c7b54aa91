namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Finds content packages (export formats and the like) the program can take in.</summary>
    public interface IXfeContentService
    {
    }
}
