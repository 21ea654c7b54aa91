using System;
using System.Collections.Generic;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>
    /// A diagnostic test (MEF part in the Tests folder): its description, parameters and result; it is initialized
    /// on a controller, started on a thread of its own, answered through ContinueTest and aborted through AbortTest,
    /// and reports through the test events.
    /// </summary>
    public interface ITestInterface
    {
        string TestName { get; }

        Guid TestId { get; }

        string TestDescription { get; }

        string TestType { get; }

        string TestResultDescription { get; }

        TestResult CurrentTestResult { get; }

        TestStatus CurrentTestStatus { get; }

        double TestPriority { get; }

        bool TestNeedUser { get; }

        double TestVersion { get; }

        string TestOutputFileName { get; set; }

        bool TestUseDefaultResultFileName { get; set; }

        bool TestIsReleased { get; }

        List<TestParameter> TestParameters { get; }

        bool TestMandatorySuccess { get; }

        string TestInfo { get; }

        TimeSpan TestDuration { get; }

        TimeSpan TestMinimumConnectionTime { get; }

        /// <summary>The tests that must run before this one.</summary>
        List<Guid> MandatoryTests { get; }

        bool RunningFromUtility { get; }

        string Notes { get; set; }

        void InitializeTest(IInstrumentController Controller, bool FromUtility);

        bool IsTestCompatible();

        bool CanStartTest();

        bool CanStartNextTest();

        bool StartTest(bool FromUtility, bool NewLoop = false, int CurrentLoop = 0, int NumLoops = 0);

        void AbortTest();

        void ContinueTest(TestAnswer Answer);

        void CompleteTest(TestResult TResult, string RDescription);

        bool CreateReport();

        TestParameter GetParameter(string name);

        bool ModifyParameter(string Name, object NewValue);

        void ResendPreviousRequest();
    }
}
