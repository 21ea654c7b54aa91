namespace XFE.Infrastructure.Events
{
    /// <summary>The kinds of system status changes.</summary>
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
