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
                string atPrompt = null;
                device.Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(a => atPrompt = atPrompt ?? device.Instrument.Operator("state"),
                    ThreadOption.PublisherThread, true, a => a.ClientAttentionRequest == ClientAttentionRequest.LoadPlate);
                ManualResetEvent ended = StartProbesCleaner(device);
                var provider = device.Container.GetExportedValue<ITestServiceProvider>();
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

        /// <summary>The probe cleaner aborted while the probes go down to the plate: the probes go up and the tray
        /// home within a few seconds (the home's own move closer had asked for another home, again and again).</summary>
        [Fact]
        public void ProbesCleanerAbortedWhileTheProbesGoDownEndsAtHome()
        {
            using (new ScannerFile("plate=D4545678901B"))
            using (var device = new DeviceHost())
            {
                ManualResetEvent ended = StartProbesCleaner(device);
                string state = "";
                for (DateTime end = DateTime.Now.AddMinutes(2); !state.Contains("X=6000 Z=1") && DateTime.Now < end; Thread.Sleep(20))
                    state = device.Instrument.Operator("state");
                Assert.Matches("X=6000 Z=1[0-9]{0,3} ", state);
                device.Container.GetExportedValue<ITestServiceProvider>().AbortMultipleTest(true);
                for (DateTime end = DateTime.Now.AddSeconds(10); !state.Contains("X=0 Z=0 ") && DateTime.Now < end; Thread.Sleep(100))
                    state = device.Instrument.Operator("state");
                Assert.Contains("X=0 Z=0 ", state);
                Assert.True(ended.WaitOne(TimeSpan.FromSeconds(10)));
            }
        }

        /// <summary>Connects, and starts the probe cleaner as the engineering program runs it; the event is set when
        /// the test list has ended.</summary>
        private static ManualResetEvent StartProbesCleaner(DeviceHost device)
        {
            Assert.True(device.Controller.Connect(device.Type));
            ITestInterface test = device.Container.GetExportedValue<IAppAndInstrumentLocator>().Tests.Single(t => t.GetType().Name == "ProbesCleaner");
            var ended = new ManualResetEvent(false);
            device.Events.GetEvent<TestStatusChangedEventBackground>().Subscribe(s => ended.Set(), ThreadOption.PublisherThread, true,
                s => s.Status == TestStatusChangeEventType.TestListCompleted);
            device.Container.GetExportedValue<ITestServiceProvider>().StartMultipleTest(device.Controller, new List<ITestInterface> { test });
            return ended;
        }
    }
}
