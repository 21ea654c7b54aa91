namespace XFE.Infrastructure.Events
{
    public enum SystemStatusChangeEventType
    {
        ActionEnd,
        ActionStart,
        AssayCancelled,
        AssayStarted,
        BarcodeConnected,
        BarcodeNotConnectedAtStartup,
        DisconnectAndReconnect,
        EndActionNotification,
        Error,
        ErrorOccurred,
        Information,
        InformationWithId,
        InstrumentConnectFailedAtStartup,
        InstrumentConnected,
        Offline,
        SystemAbort,
        Warning
    }
}
