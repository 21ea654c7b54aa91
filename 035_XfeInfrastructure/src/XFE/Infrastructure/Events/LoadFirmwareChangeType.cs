/*
 * Stages, results and prompts reported during a firmware load, including abort, cancel, not newer,
 * and a request for confirmation.
 */
namespace XFE.Infrastructure.Events
{
    /// <summary>The steps of a firmware load.</summary>
    public enum LoadFirmwareChangeType
    {
        Count,
        Completed,
        InProgress,
        Progress,
        Error,
        FirmwareUpdated,
        FwLoadAborted,
        FwLoadCancelled,
        FwNotNewer,
        AskForConfirmation,
        LoadingDefaultValues
    }
}
