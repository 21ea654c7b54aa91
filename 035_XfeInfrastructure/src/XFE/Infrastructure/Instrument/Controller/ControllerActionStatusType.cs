namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The phases of a controller action.</summary>
    public enum ControllerActionStatusType
    {
        StartAction,
        ProgressAction,
        EndAction
    }
}
