using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>An update package was saved where the update service finds it (its file).</summary>
    public class UpdateSaved : CompositePresentationEvent<string>
    {
    }
}
