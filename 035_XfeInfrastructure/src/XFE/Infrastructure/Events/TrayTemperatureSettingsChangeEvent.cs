using Microsoft.Practices.Prism.Events;
using System;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a DateTime.</summary>
    public class TrayTemperatureSettingsChangeEvent : CompositePresentationEvent<DateTime>
    {
    }
}
