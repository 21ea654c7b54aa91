using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.AutomationService
{
    /// <summary>Prism event carrying an AutomationStateChangeEventArgs.</summary>
    public class AutomationStateChangeEvent : CompositePresentationEvent<AutomationStateChangeEventArgs>
    {
    }
}
