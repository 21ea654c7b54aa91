using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class TemperatureChangeEvent_BG : CompositePresentationEvent<double>
    {
    }
}
