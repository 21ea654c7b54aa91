namespace XFE.Infrastructure.Events
{
    public enum LoadFirmwareChangeType
    {
        Count,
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
