namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>What a change of a running protocol modifies.</summary>
    public enum ModificationType
    {
        ChangePorts,
        DeleteCommand,
        DoMeasure,
        Equilibrate,
        InsertCommand,
        InsertPause,
        MeasureDuration,
        MixDuration,
        ModifyCommand,
        MoveCommand,
        Name,
        NumCycle,
        WaitDuration
    }
}
