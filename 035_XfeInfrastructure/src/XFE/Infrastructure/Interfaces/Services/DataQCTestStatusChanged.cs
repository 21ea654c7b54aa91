using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Prism event carrying a DataQCTestStatusChange.</summary>
    public class DataQCTestStatusChanged : CompositePresentationEvent<DataQCTestStatusChange>
    {
    }
}
