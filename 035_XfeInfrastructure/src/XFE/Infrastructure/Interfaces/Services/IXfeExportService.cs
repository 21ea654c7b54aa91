namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Exports an assay's data to the formats of the registered export packages.</summary>
    public interface IXfeExportService
    {
    }
}
