/*
 * Whether a drive is being queried for adding or for removal.
 */
namespace XFE.Infrastructure.Events
{
    public enum DriveEventType
    {
        QueryAdd,
        QueryRemove
    }
}
