namespace XFE.Infrastructure.Update
{
    /// <summary>The file formats of the export packages.</summary>
    public enum ExportType
    {
        Excel,
        GraphPadPrism
    }
}
