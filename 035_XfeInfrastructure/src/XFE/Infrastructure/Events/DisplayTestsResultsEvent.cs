using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>A check run ended; true when a test failed.</summary>
    public class DisplayTestsResultsEvent : CompositePresentationEvent<bool>
    {
    }
}
