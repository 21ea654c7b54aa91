namespace XFE.Client.Domain
{
    /// <summary>
    /// The states a motor reports. The motor board's names (the XFe8's motor controller) and the tests' and simulator's
    /// names of one state are one value: a stalled axis is BLOCKED (Stalled), one stopped away from home STALLED
    /// (Stopped), one stopped at home DOOR_OPEN (XHome).
    /// </summary>
    public enum MotorStatus
    {
        Aborted,
        Arrived,
        BLOCKED,
        BoardNotInitialized,
        Disconnected,
        DOOR_OPEN,
        DoorClosed,
        EnableHomeFailure,
        Failed,
        Fault,
        HomeStopped,
        IDLE,
        InterlockError,
        LimitError,
        Locked,
        MotorError,
        MotorNoResponse,
        MotorOff,
        NotHomed,
        ObstacleDetected,
        OutsideFinalPositionAtEnd,
        RunAwayDetected,
        StallDetected,
        STALLED,
        Stalled = BLOCKED,
        Stopped = STALLED,
        TimedOut,
        Timeout,
        UnConditionedError,
        Unknown,
        WillNotRun,
        XCartridgeDetected,
        XCenter,
        XInTransit,
        XHome = DOOR_OPEN
    }
}
