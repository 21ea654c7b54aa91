using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>The run of an assay changed state (calibrated, ended, aborted, failed).</summary>
    public class AssayStateChangeEvent : CompositePresentationEvent<AssayStateChangeEventArgs>
    {
    }
}
