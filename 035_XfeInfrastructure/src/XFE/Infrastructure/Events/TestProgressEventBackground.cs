using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a TestProgressChange.</summary>
    public class TestProgressEventBackground : CompositePresentationEvent<TestProgressChange>
    {
    }
}
