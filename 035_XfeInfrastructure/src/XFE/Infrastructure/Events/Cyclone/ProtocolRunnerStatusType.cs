namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The status of the protocol runner. Idle, Complete and Aborted allow a new run.
    /// </summary>
    public enum ProtocolRunnerStatusType
    {
        Idle,
        Running,
        Busy,
        Complete,
        Aborted,
        Pausing,
        Paused,
        Resuming
    }
}
