namespace XFE.Infrastructure.Helpers
{
    /// <summary>The metadata view of ExportOrderMapAttribute.</summary>
    public interface IExportOrderMap
    {
        string ID { get; }
    }
}
