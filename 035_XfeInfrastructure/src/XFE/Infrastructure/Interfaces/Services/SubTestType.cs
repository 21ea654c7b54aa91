namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>How a data-QC sub-test reports: one value per well, implied by others, wells only, per data type, or errors only.</summary>
    public enum SubTestType
    {
        SingleValue,
        Implicit,
        OnlyWells,
        DataTypeSubtest,
        Error
    }
}
