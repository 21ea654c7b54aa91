using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a TestStatusChange.</summary>
    public class TestStatusChangedEventBackground : CompositePresentationEvent<TestStatusChange>
    {
    }
}
