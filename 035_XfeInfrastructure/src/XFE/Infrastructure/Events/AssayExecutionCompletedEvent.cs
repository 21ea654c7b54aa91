using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>The running assay's protocol ended (its name).</summary>
    public class AssayExecutionCompletedEvent : CompositePresentationEvent<string>
    {
    }
}
