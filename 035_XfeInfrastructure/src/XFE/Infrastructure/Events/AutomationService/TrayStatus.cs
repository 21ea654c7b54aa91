namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>The instrument's tray as the automation service tracks it.</summary>
    public enum TrayStatus
    {
        Open,
        Closed
    }
}
