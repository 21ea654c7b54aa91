namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Runs the data-QC tests on an assay.</summary>
    public interface IDataQCTestServiceProviderInterface
    {
    }
}
