namespace XFE.Infrastructure.Interfaces.Options
{
    /// <summary>A system-preferences page in Settings, exported with its place (ExportOrderMap).</summary>
    public interface IXfeMinotaurSystemPreferencesPart
    {
    }
}
