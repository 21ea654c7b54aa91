using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The reader's read monitor: whether a read is in progress and the errors it gathered.
    /// </summary>
    public class PlateReadMonitorStatusUpdate : CompositePresentationEvent<PlateReadMonitorEventArgs>
    {
    }
}
