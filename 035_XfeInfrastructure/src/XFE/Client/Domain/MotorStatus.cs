namespace XFE.Client.Domain
{
    /// <summary>The states a motor reports.</summary>
    public enum MotorStatus
    {
        Aborted,
        Arrived,
        BLOCKED,
        Disconnected,
        DOOR_OPEN,
        DoorClosed,
        Failed,
        Fault,
        HomeStopped,
        IDLE,
        Idle,
        InterlockError,
        LimitError,
        Locked,
        MotorError,
        MotorNoResponse,
        NotHomed,
        ObstacleDetected,
        StallDetected,
        STALLED,
        Stalled,
        Stopped,
        TimedOut,
        Timeout,
        Unknown,
        XCartridgeDetected,
        XCenter,
        XHome,
        XInTransit
    }
}
