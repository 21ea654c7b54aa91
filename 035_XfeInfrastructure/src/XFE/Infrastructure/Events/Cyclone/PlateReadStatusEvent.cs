using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The read status of the plate being read.
    /// </summary>
    public class PlateReadStatusEvent : CompositePresentationEvent<PlateReadStatusEventArgs>
    {
    }
}
