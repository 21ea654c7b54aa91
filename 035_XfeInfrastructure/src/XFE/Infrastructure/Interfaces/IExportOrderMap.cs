namespace XFE.Infrastructure.Interfaces
{
    /// <summary>The metadata view of ExportOrderMapAttribute.</summary>
    public interface IExportOrderMap
    {
        string ID { get; }
    }
}
