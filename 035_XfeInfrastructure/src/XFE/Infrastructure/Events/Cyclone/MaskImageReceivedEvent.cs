using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The mask image exported after a fluorescence read.
    /// </summary>
    public class MaskImageReceivedEvent : CompositePresentationEvent<MaskImageReceivedEventArgs>
    {
    }
}
