using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events.Cyclone
{
    /// <summary>
    /// The reader's plate carrier moved or failed to.
    /// </summary>
    public class TrayStatusChange : CompositePresentationEvent<TrayMoveEventArgs>
    {
    }
}
