using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a bool.</summary>
    public class RuntimeCalculationSettingsChangeEvent : CompositePresentationEvent<bool>
    {
    }
}
