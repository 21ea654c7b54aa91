/*
 * Lists the outcomes a move can end in. Members take implicit values in declaration order, so
 * Success is 0 and is also the default of an unset field. Inserting a member renumbers every later
 * one, which matters wherever the number is stored.
 */
namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>How a move ended.</summary>
    public enum XFEMoveResultType
    {
        Success,
        ActionCanceled,
        BlankingError,
        BlockedDevice,
        CartridgeAlreadyLoaded,
        CartridgeBarcodeNotRead,
        DoorOpen,
        DoorOpened,
        DriveOvertQuadRails,
        ErrorIncompatiblePlate,
        ErrorTrayObstacleDetected,
        ErrorTrayStallDetected,
        ErrorUnknown,
        ErrorXMotorObstacleDetected,
        ErrorXMotorStallDetected,
        Failed,
        MotorErrorHomePosition,
        MoveAborted,
        MoveYtoMidPositionError,
        NoStripError,
        PlateTypeCouldNotBeFound,
        StripIsNotBack,
        WaitForSystemToSettleIsAborted,
        XInvalidDevice,
        XMotorErrorTryAgain,
        XProbesJammed,
        XProbesMotorNoResponse,
        XTrayJammed,
        XTrayMotorNoResponse
    }
}
