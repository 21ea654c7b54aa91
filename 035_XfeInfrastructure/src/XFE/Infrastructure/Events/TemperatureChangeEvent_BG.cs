using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a double.</summary>
    public class TemperatureChangeEvent_BG : CompositePresentationEvent<double>
    {
    }
}
