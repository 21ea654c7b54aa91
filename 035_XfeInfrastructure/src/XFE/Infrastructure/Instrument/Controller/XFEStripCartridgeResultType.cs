namespace XFE.Infrastructure.Instrument.Controller
{
    public enum XFEStripCartridgeResultType
    {
        Success,
        CartridgeExpired,
        CartridgeFinishedCause,
        CartridgeIDNotMatchItem,
        CartridgeIDNotMatchSerial,
        CartridgeReadError,
        CartridgeSerialNotFound,
        XFEStripCartridgeAborted,
        XFEStripCartridgeCalibrationError,
        XFEStripCartridgeCartridgeNotRemoved,
        XFEStripCartridgeCommunicationError,
        XFEStripCartridgeDriveError,
        XFEStripCartridgeHomingError,
        XFEStripCartridgeMoveError,
        XFEStripCartridgeUnexpectedError
    }
}
