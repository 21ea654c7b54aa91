using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>The touchscreen program's notification service: the shell imports it and calls nothing on it.</summary>
    [Export(typeof(IXfeService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeService : IXfeService
    {
    }
}
