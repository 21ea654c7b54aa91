using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// A reading of the reader's incubator temperature.
    /// </summary>
    public class TemperatureReadingEvent : CompositePresentationEvent<TemperatureReadingEventArgs>
    {
    }
}
