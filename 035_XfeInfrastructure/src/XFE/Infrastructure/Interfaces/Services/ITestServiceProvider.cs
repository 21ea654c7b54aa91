using System.Collections.Generic;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Runs the diagnostic tests on the controller.</summary>
    public interface ITestServiceProvider
    {
        bool RunningTests { get; }

        /// <summary>Set when the tests are run from the engineering utility.</summary>
        bool RunFromUtility { get; set; }

        /// <summary>Whether the tests a test needs first are added to a run.</summary>
        bool AddMandatoryTests { get; set; }

        void InitializeTests(IInstrumentController controller);

        /// <summary>The tests the controller can run, in run order: the released ones only when asked, of that type (any when empty).</summary>
        List<ITestInterface> GetAvailableTests(IInstrumentController Controller, bool OnlyReleasedTest = true, string TestType = "");

        /// <summary>Runs the tests one after another, NumLoops times, within the maximum duration (0: no limit).</summary>
        void StartMultipleTest(IInstrumentController Controller, List<ITestInterface> Tests, int NumLoops = 1, double MaximumDurationInHours = 0.0, bool OrderTestBeforeRun = true);

        /// <summary>Aborts the running test, and with AllTests the rest of the run.</summary>
        void AbortMultipleTest(bool AllTests = true);

        void ResendLastTestRequest();
    }
}
