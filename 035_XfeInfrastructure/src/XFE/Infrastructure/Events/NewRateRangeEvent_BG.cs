using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    public class NewRateRangeEvent_BG : CompositePresentationEvent<RateRangeEventData>
    {
    }
}
