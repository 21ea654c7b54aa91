using Microsoft.Practices.Prism.Events;

namespace XFE.Infrastructure.Events
{
    /// <summary>Prism event carrying a TestNeedUserAction.</summary>
    public class TestNeedUserActionEvent : CompositePresentationEvent<TestNeedUserAction>
    {
    }
}
