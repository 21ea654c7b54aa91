/*
 * Lists how a cartridge unload ends, from Success through connection, ID-matching and mechanical
 * failures; values follow declaration order, so Success is 0 and the default, and adding a member
 * shifts every later number.
 */
namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>How a cartridge unload ended.</summary>
    public enum XFEStripCartridgeResultType
    {
        Success,
        ExceptionCaught,
        GripperOpenFailure,
        MonitorFailure,
        NoConnection,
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
