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
        MiscellaneousException,
        MixFailure,
        MixFailureEndLoader,
        MotionError,
        MotorStall,
        MotorStatus,
        MotorTypeError,
        NoConnection,
        PreLoadCartridgeFailure,
        TestFailure,
        Timeout,
        WaitFailure,
        WrongPlateForCartridge
    }
}
