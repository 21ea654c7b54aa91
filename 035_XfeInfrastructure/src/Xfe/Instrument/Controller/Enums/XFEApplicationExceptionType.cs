namespace Xfe.Instrument.Controller.Enums
{
    /// <summary>The kinds of application errors of the controller.</summary>
    public enum XFEApplicationExceptionType
    {
        AgitateFailure,
        AutoLEDFailure,
        AutoZeroFailure,
        BarcodeReaderNotConnected,
        CalibrationNotAcceptedByUser,
        CommunicationError,
        CommunicationException,
        InjectFailure,
        InjectionTimeout,
        InjectionZeroFailure,
        InterruptAborted,
        InvalidArgument,
        InvalidParameter,
        InvalidParameters,
        LoadCartridgeFailure,
        LoadPlateFailure,
        MaximumNumRunsReached,
        MeasureFailure,
        MixFailure,
        MixFailureEndLoader,
        PreLoadCartridgeFailure,
        MotorStatus,
        MoveError,
        NoConnection,
        Timeout,
        WaitFailure,
        WrongPlateForCartridge,
        WrongDoorStatus,
        XFE_INVALID_VALUE,
        InvalidPointer,
        PlateNotInLoadPosition
    }
}
