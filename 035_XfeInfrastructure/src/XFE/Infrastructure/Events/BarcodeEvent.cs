using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a BarcodeEventArgs.</summary>
    public class BarcodeEvent : CompositePresentationEvent<BarcodeEventArgs>
    {
    }
}
