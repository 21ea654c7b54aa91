namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The read status of a plate. Its values are those of the reader program's read status, which the plate
    /// monitor casts to this type.
    /// </summary>
    public enum PlateReadStatus
    {
        NotStarted,
        InProgress,
        Complete,
        Abort,
        Error
    }
}
