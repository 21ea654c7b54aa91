namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>What the automation service asks of the program that hosts it.</summary>
    public enum AutomationStateChangeEventType
    {
        LoadProtocol,
        StartAssay,
        RequestSystemStatus
    }
}
