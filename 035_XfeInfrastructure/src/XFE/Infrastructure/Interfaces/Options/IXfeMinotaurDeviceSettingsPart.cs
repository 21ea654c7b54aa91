namespace XFE.Infrastructure.Interfaces.Options
{
    /// <summary>A page of the device setup assistant in Settings, exported with its place (ExportOrderMap).</summary>
    public interface IXfeMinotaurDeviceSettingsPart
    {
    }
}
