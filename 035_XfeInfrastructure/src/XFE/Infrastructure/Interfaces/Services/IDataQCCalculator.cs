namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The levels and rates of an assay that the data-QC tests read (DataQCTestBase.DataQCCalculator).</summary>
    public interface IDataQCCalculator
    {
    }
}
