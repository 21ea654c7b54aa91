namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The plate reader's state. Available to HeaterOnNotAtSpeed are the reader's status codes 0 to -3, negated.
    /// </summary>
    public enum PlateReaderStatusEventType
    {
        Available = 0,
        LidOpen = 1,
        PumpNotPrimed = 2,
        HeaterOnNotAtSpeed = 3,
        HardwareFailure,
        NotPresent
    }
}
