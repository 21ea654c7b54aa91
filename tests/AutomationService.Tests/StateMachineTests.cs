/*
 * Checks how the service's state machine moves. Each test gets a fresh Host with a started service
 * and a client. The test drives the machine with the host's status, attention and protocol events
 * and the client's calls, and reads the status back through the client. A machine built directly
 * tests the analysis-error path, and HostTests checks Start, Stop and the audit entry of a failed
 * start.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Events.AutomationService;
using XFeAutomationService;
using Xunit;
using R = XFE.Infrastructure.Events.ClientAttentionRequest;

namespace AutomationService.Tests
{
    /// <summary>How the instrument's requests, the protocol steps and the client's calls move the state machine.</summary>
    public class StateMachineTests : IDisposable
    {
        private readonly Host host = new Host();
        private readonly IAutomationService client;

        public StateMachineTests()
        {
            Assert.True(host.Service.Start());
            client = host.Client();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Protocol steps already wait for a change inside Host.Protocol; other actions are checked
        /// as soon as they return.
        /// </summary>
        private void Step(Action action, string status)
        {
            action();
            Assert.Equal(status, client.GetStatus());
        }

        [Fact]
        public void ARunGoesFromReadyThroughItsStatesBackToReady()
        {
            // Needed first: before a Ready status every attention request below would be ignored.
            host.SystemReady();
            Assert.True(client.Run());
            // Each state moves to the next on whatever transition it accepts.
            Step(() => host.Attention(R.InstrumentBusy), "Running");
            Step(() => host.Attention(R.AttentionRequestMessageLog), "Ready to Load Cartridge and Plate");
            Assert.True(client.OpenTray());
            Step(() => host.Attention(R.AttentionRequestMotorPosAlert), "Waiting for Cartridge and Plate");
            Step(() => client.LoadCartridge(), "Loading Cartridge and Plate");
            // Protocol steps reach the service on a background thread, which is why Host.Protocol
            // waits for the status to change.
            Step(() => host.Protocol(ProtocolSubInstruction.CalibrateSensors), "Calibrating");
            Step(() => host.Protocol(ProtocolSubInstruction.ActualCalibrationIsDone), "Finished Calibration");
            Step(() => host.Attention(R.PlateRequest_Event), "Ready to Load Cell Plate");
            Assert.True(client.OpenTray());
            Step(() => host.Attention(R.PlateRequest), "Waiting for Cell Plate");
            Step(() => client.LoadCellPlate(), "Running");
            Step(() => host.Attention(R.AssayEndedWithSuccess), "Assay Finished");
            Step(() => host.Attention(R.CARTRIDGE_UNLOAD), "Ready to Unload Cartridge");
            Assert.True(client.OpenTray());
            Step(() => host.Attention(R.REMOVE_CARTRIDGE_AND_PLATE), "Waiting for Unload Cartridge");
            Step(() => client.UnloadCartridge(), "Unloading Cartridge and Plate");
            Step(() => host.Attention(R.InstrumentReady), "Assay Completed!");
            Step(() => host.Attention(R.AssayComplete), "Ready");
            // Six continues, each with condition 0: one for each of the three OpenTray calls and
            // one for each of the three confirms.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, host.Proxy.Continued);
        }

        [Fact]
        public void RequestsCountOnlyOnceTheSystemIsReady()
        {
            // Baseline of the error text, so the check below shows the InstrumentError and its
            // text added nothing.
            string errors = client.GetErrors();
            host.Attention(R.InstrumentBusy);
            host.Attention(R.InstrumentError, "ignored");
            Assert.Equal("Ready", client.GetStatus());
            Assert.Equal(errors, client.GetErrors());
            host.SystemReady();
            Step(() => host.Attention(R.InstrumentBusy), "Running");
        }

        [Fact]
        public void ReadyTakesOnlyTheStartOfARun()
        {
            host.SystemReady();
            // CARTRIDGE_UNLOAD asks for the AssayDone transition, which Ready refuses: the status
            // stays Ready and an error line is added.
            Step(() => host.Attention(R.CARTRIDGE_UNLOAD), "Ready");
            Assert.EndsWith("ERROR!!! Illegal Transition: Current State: Ready, Requested Action: AssayDone.\n", client.GetErrors());
        }

        [Fact]
        public void ExpiryAndCalibrationErrorsContinueTheAssay()
        {
            host.SystemReady();
            // After Ready, PlateRequest opens the tray; the cassette error then leaves it Closed
            // and continues the assay.
            host.Attention(R.PlateRequest);
            host.Attention(R.AttentionRequestCassetteError, "lot 0111");
            Assert.Equal("Closed", client.GetTrayStatus());
            host.Attention(R.XFlashCalibrationErrors, "well C4");
            // Two continues, one for the cassette error and one for the calibration errors, whose
            // text ends the error list.
            Assert.Equal(new[] { 0, 0 }, host.Proxy.Continued);
            Assert.EndsWith("Calibration Errors: well C4\n", client.GetErrors());
        }

        [Fact]
        public void AnAnalysisErrorCancelsFromAnyStateAndRetryOrCancelLeavesIt()
        {
            // A machine of its own, not the service's static one, so no events or client are
            // involved.
            var machine = new AutomationStateMachine();
            machine.Start();
            machine.Request(AutomationTransition.AssayStarted);
            Assert.True(machine.Request(AutomationTransition.OL_Error));
            Assert.Equal("Assay Cancelled!", machine.Status);
            // Retry leaves the cancelled state for the cartridge unload; after a second OL_Error,
            // Cancelled returns the machine to Ready.
            machine.Request(AutomationTransition.Retry);
            Assert.Equal("Ready to Unload Cartridge", machine.Status);
            machine.Request(AutomationTransition.OL_Error);
            machine.Request(AutomationTransition.Cancelled);
            Assert.Equal(XFeState.Ready, machine.State);
        }
    }

    /// <summary>The host's control of the service: Start, Stop, and a start that fails.</summary>
    public class HostTests
    {
        [Fact]
        public void StartOpensTheServiceOnceAndStopClosesIt()
        {
            using (var host = new Host())
            {
                Assert.True(host.Service.Start());
                // A second Start while the service runs returns false.
                Assert.False(host.Service.Start());
                Assert.Equal("You entered: 1", host.Client().GetData(1));
                Assert.True(host.Service.Stop());
                Assert.False(host.Service.IsRunning);
                // After Stop the endpoint is closed, so a call on a new channel throws a
                // CommunicationException.
                Assert.ThrowsAny<CommunicationException>(() => host.Client().GetData(2));
                // Start and Stop each write one service record, in that order.
                Assert.Equal(new[] { "Automation Service Started.", "Automation Service Stopped." }, host.Logs.Service);
            }
        }

        [Fact]
        public void AStartWithoutTheControllerIsAudited()
        {
            using (var host = new Host(controller: false))
            {
                // Without the controller export Start returns false and writes exactly one audit
                // entry.
                Assert.False(host.Service.Start());
                Assert.StartsWith("Automation Service Did not start.", Assert.Single(host.Logs.Audit).Details);
            }
        }

        [Fact]
        public void AStartThatCannotOpenIsAudited()
        {
            // Holds the service's port on every local address so the service's open is expected to
            // fail; the finally releases it for the other tests.
            var taken = new TcpListener(IPAddress.Any, XfeSettings.AutomationServicePort);
            taken.Start();
            try
            {
                using (var host = new Host())
                {
                    Assert.False(host.Service.Start());
                    Assert.False(host.Service.IsRunning);
                    Assert.Equal(AuditLogEntryType.Error, Assert.Single(host.Logs.Audit).LogType);
                    Assert.StartsWith("Automation Service Did not start.", host.Logs.Audit[0].Details);
                }
            }
            finally
            {
                taken.Stop();
            }
        }
    }
}
