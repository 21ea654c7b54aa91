namespace XFE.Infrastructure.Events
{
    /// <summary>The error a firmware download ends with, carried in LoadFirmwareChange.Info.</summary>
    public enum LoadFirmwareErrors
    {
        None,
        Unspecified
    }
}
