namespace XFE.Client.Domain
{
    /// <summary>The states a motor reports.</summary>
    public enum MotorStatus
    {
        Aborted,
        Arrived,
        Blocked,
        BoardNotInitialized,
        Disconnected,
        DoorClosed,
        EnableHomeFailure,
        Failed,
        HomeStopped,
        InFinalPosition,
        InterlockError,
        Locked,
        MotorError,
        MotorNoResponse,
        MotorOff,
        ObstacleDetected,
        OutsideFinalPositionAtEnd,
        RunAwayDetected,
        StallDetected,
        Stalled,
        Stopped,
        TimedOut,
        UnConditionedError,
        WillNotRun,
        XCartridgeDetected,
        XCenter,
        XHome,
        XInTransit
    }
}
