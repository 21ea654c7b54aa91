using System.Linq;
using Test.TestBase;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DiagnosticTests.Tests
{
    /// <summary>The test service provider's jobs on the XFe96 simulator.</summary>
    public class ProviderTests
    {
        [Fact]
        public void VoltageTestRunsToPassAndWritesItsReport()
        {
            using (var host = new Host())
            {
                ITestInterface test = host.Test("VoltageTest");
                Assert.Equal(0, host.Run(test));
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                System.Console.WriteLine(test.TestResultDescription);
                Assert.True(System.IO.File.Exists(host.ReportOf(test)));
            }
        }
    }
}
