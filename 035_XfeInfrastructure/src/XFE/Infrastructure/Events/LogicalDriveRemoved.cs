using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>A removable or network drive is being removed.</summary>
    public class LogicalDriveRemoved : CompositePresentationEvent<XfeDriveEventArgs>
    {
    }
}
