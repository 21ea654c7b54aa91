namespace XFE.Infrastructure.Instrument.Controller
{
    public enum ControllerActionStatusType
    {
        StartAction,
        ProgressAction,
        EndAction
    }
}
