namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// Where the reader's plate carrier is.
    /// </summary>
    public enum TrayStatus
    {
        TrayMoving,
        TrayOut,
        TrayIn,
        TrayNotDetected
    }
}
