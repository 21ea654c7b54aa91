namespace XFE.Infrastructure.Instrument.Controller
{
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
