using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a RateRangeEventData.</summary>
    public class NewRateRangeEvent_BG : CompositePresentationEvent<RateRangeEventData>
    {
    }
}
