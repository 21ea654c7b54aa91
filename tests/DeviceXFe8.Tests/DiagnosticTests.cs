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

        /// <summary>The probe cleaner, run as the engineering program runs it, asks for the cleaning plate with the tray
        /// out at Load, reads its label (D) with the tray at Barcode and the probes up, and soaks it with the tray at
        /// Measure and the probes down at Measure.</summary>
        [Fact]
        public void ProbesCleanerSoaksWithTheTrayAndTheProbesAtMeasure()
        {
            using (new ScannerFile("plate=D4545678901B"))
            using (var device = new DeviceHost())
            {
                Assert.True(device.Controller.Connect(device.Type));
                ITestInterface test = device.Container.GetExportedValue<IAppAndInstrumentLocator>().Tests.Single(t => t.GetType().Name == "ProbesCleaner");
                var ended = new ManualResetEvent(false);
                device.Events.GetEvent<TestStatusChangedEventBackground>().Subscribe(s => ended.Set(), ThreadOption.PublisherThread, true,
                    s => s.Status == TestStatusChangeEventType.TestListCompleted);
                string atPrompt = null;
                device.Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(a => atPrompt = atPrompt ?? device.Instrument.Operator("state"),
                    ThreadOption.PublisherThread, true, a => a.ClientAttentionRequest == ClientAttentionRequest.LoadPlate);
                var provider = device.Container.GetExportedValue<ITestServiceProvider>();
                provider.StartMultipleTest(device.Controller, new List<ITestInterface> { test });
                var states = new List<string> { "" };
                for (DateTime end = DateTime.Now.AddMinutes(2); !states.Last().Contains("Z=13000") && DateTime.Now < end; Thread.Sleep(20))
                    states.Add(device.Instrument.Operator("state"));
                // The probes' move ends and the soak begins; the test is aborted while it soaks.
                Thread.Sleep(3000);
                states.Add(device.Instrument.Operator("state"));
                provider.AbortMultipleTest(true);
                Assert.True(ended.WaitOne(TimeSpan.FromMinutes(2)));
                Assert.Contains("X=12000 Z=0 ", atPrompt);
                Assert.Contains(states, s => s.Contains("X=3000 Z=0 "));
                Assert.Contains("X=6000 Z=13000", states.Last());
            }
        }
    }
}
