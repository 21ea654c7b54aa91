using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>A check page's select-all state changed.</summary>
    public class RefreshSelectAllEvent : CompositePresentationEvent<bool>
    {
    }
}
