namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>What happened to a data-QC test, or to the run of all of them.</summary>
    public enum DataQCTestStatusChangeEventType
    {
        Started,
        Completed,
        Aborted,
        Error,
        AllTestStarted,
        AllTestFinished
    }
}
