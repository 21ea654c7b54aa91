using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>The content packages service: the software version page imports it and calls nothing on it.</summary>
    [Export(typeof(IXfeContentService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeContentService : IXfeContentService
    {
    }
}
