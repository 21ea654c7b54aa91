using Microsoft.Practices.Prism.Events;
using System;

namespace XFE.Infrastructure.Events
{
    public class TrayTemperatureSettingsChangeEvent : CompositePresentationEvent<DateTime>
    {
    }
}
