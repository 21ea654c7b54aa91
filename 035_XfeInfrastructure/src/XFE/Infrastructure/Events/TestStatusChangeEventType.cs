namespace XFE.Infrastructure.Events
{
    /// <summary>
    /// What a TestStatusChange reports: a test's own states (running, waiting, mixing, a new loop, and its end as
    /// completed, aborted or stopped without starting), the start and end of a list of tests, and changes inside a
    /// sequence that do not move the list on.
    /// </summary>
    public enum TestStatusChangeEventType
    {
        TestStatusRunning,
        TestStatusWaiting,
        TestStatusMixing,
        TestStatusNewLoop,
        TestStatusCompleted,
        TestStatusAborted,
        TestStatusStopped,
        TestListStarted,
        TestListCompleted,
        SequenceInternalStatusChanged
    }
}
