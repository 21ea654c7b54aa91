namespace XFE.Infrastructure.Events
{
    /// <summary>The kinds of system status changes.</summary>
    public enum SystemStatusChangeEventType
    {
        Aborting,
        ActionEnd,
        ActionStart,
        AssayCancelled,
        AssayStarted,
        BarcodeConnected,
        BarcodeNotConnectedAtStartup,
        Barcode_NotConnected,
        Busy,
        BusyError,
        BusyInfo,
        BusySuccessInfo,
        BusyWarning,
        DisconnectAndReconnect,
        EndActionNotification,
        Error,
        ErrorOccurred,
        Information,
        InformationWithId,
        InstrumentConnectFailedAtStartup,
        InstrumentConnected,
        NotConnected,
        Offline,
        Ready,
        ReceivedBarcode,
        SucessInfo,
        SystemAbort,
        Warning
    }
}
