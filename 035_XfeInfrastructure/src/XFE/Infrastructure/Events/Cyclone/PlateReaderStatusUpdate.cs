using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The plate reader's state, polled while it is connected.
    /// </summary>
    public class PlateReaderStatusUpdate : CompositePresentationEvent<PlateReaderStatusEventArgs>
    {
    }
}
