using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>A removable or network drive was added.</summary>
    public class LogicalDriveAdded : CompositePresentationEvent<XfeDriveEventArgs>
    {
    }
}
