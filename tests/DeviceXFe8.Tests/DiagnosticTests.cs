using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace DeviceXFe8.Tests
{
    public class DiagnosticTests
    {
        /// <summary>The motor test, run through the test service provider as the engineering program runs it, moves
        /// both axes to their positions and back home and passes.</summary>
        [Fact]
        public void MotorTestPasses()
        {
            using (var device = new DeviceHost())
            {
                Assert.True(device.Controller.Connect(device.Type));
                ITestInterface test = device.Container.GetExportedValue<IAppAndInstrumentLocator>().Tests.Single(t => t.GetType().Name == "MotorTest");
                test.TestUseDefaultResultFileName = false;
                test.TestOutputFileName = Path.Combine(Path.GetTempPath(), "xfe8-motor-" + Guid.NewGuid().ToString("N") + ".xlsx");
                var ended = new ManualResetEvent(false);
                device.Events.GetEvent<TestStatusChangedEventBackground>().Subscribe(s => ended.Set(), ThreadOption.PublisherThread, true,
                    s => s.Status == TestStatusChangeEventType.TestListCompleted);
                device.Container.GetExportedValue<ITestServiceProvider>().StartMultipleTest(device.Controller, new List<ITestInterface> { test });
                Assert.True(ended.WaitOne(TimeSpan.FromMinutes(3)));
                Assert.Equal(TestResult.Passed, test.CurrentTestResult);
                File.Delete(test.TestOutputFileName);
            }
        }
    }
}
