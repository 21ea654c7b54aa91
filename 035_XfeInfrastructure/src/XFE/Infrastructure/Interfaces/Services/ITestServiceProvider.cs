using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Runs the diagnostic tests on the controller.</summary>
    public interface ITestServiceProvider
    {
        bool RunningTests { get; }

        /// <summary>Set by the engineering program, which runs the tests it is asked for.</summary>
        bool RunFromUtility { get; set; }

        /// <summary>Whether the mandatory tests are added to every run.</summary>
        bool AddMandatoryTests { get; set; }

        void InitializeTests(IInstrumentController controller);

        void ResendLastTestRequest();
    }
}
