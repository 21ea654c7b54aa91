namespace XFE.Client.Domain
{
    /// <summary>The states a motor reports.</summary>
    public enum MotorStatus
    {
        Aborted,
        Arrived,
        Blocked,
        Disconnected,
        DoorClosed,
        Failed,
        HomeStopped,
        InterlockError,
        Locked,
        MotorError,
        MotorNoResponse,
        ObstacleDetected,
        StallDetected,
        Stalled,
        Stopped,
        TimedOut,
        XCartridgeDetected,
        XCenter,
        XHome,
        XInTransit
    }
}
