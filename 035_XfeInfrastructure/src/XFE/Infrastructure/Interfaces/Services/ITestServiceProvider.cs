using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Runs the diagnostic tests on the controller.</summary>
    public interface ITestServiceProvider
    {
        bool RunningTests { get; }

        void InitializeTests(IInstrumentController controller);

        void ResendLastTestRequest();
    }
}
