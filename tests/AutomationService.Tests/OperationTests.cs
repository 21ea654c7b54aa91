/*
 * Tests each WCF operation of the automation service against a running service. Each test gets a
 * fresh Host, starts the service and opens a client. It then publishes instrument events through
 * the host, or forces the static state machine into a state with Enter, and checks the client's
 * answers. Refusals show up as the newest line of GetErrors, and continues show up in the Proxy's
 * recorded list.
 */
using System;
using System.Linq;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Events.AutomationService;
using XFeAutomationService;
using Xunit;

namespace AutomationService.Tests
{
    /// <summary>Each operation of IAutomationService through a WCF client against the running service.</summary>
    public class OperationTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test and disposes it afterwards, so
        /// each test has its own container and a freshly reset service.
        /// </summary>
        private readonly Host host = new Host();
        private readonly IAutomationService client;

        public OperationTests()
        {
            // If the service does not start, the constructor fails and so does the test, before
            // any client is made.
            Assert.True(host.Service.Start());
            client = host.Client();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Replaces the current state directly, without a transition, so a test can begin where a
        /// run would otherwise have to lead; the factory receives the machine so the new state
        /// belongs to it.
        /// </summary>
        private static void Enter(Func<AutomationStateMachine, IXFeStateBase> state)
        {
            Host.Machine.SwitchState(state(Host.Machine));
        }

        [Fact]
        public void GetDataEchoes()
        {
            Assert.Equal("You entered: 42", client.GetData(42));
        }

        [Fact]
        public void LoadTemplatePublishesTheLoadRequest()
        {
            Assert.True(client.LoadTemplate("Mito Stress"));
            // Last, because the list keeps every request published since the host was built.
            AutomationStateChangeEventArgs request = host.Requests.Last();
            Assert.Equal(AutomationStateChangeEventType.LoadProtocol, request.Type);
            Assert.Equal("Mito Stress", request.Name);
        }

        [Fact]
        public void GetStatusReportsTheState()
        {
            Assert.Equal("Ready", client.GetStatus());
            // The status text follows the state: RunningCalibrationState reads Calibrating.
            Enter(m => new RunningCalibrationState(m));
            Assert.Equal("Calibrating", client.GetStatus());
        }

        [Fact]
        public void GetTrayStatusReportsTheTrackedTray()
        {
            Assert.Equal("Closed", client.GetTrayStatus());
            // Without this Ready status the PlateRequest below would be ignored and the tray would
            // stay Closed.
            host.SystemReady();
            host.Attention(ClientAttentionRequest.PlateRequest);
            Assert.Equal("Open", client.GetTrayStatus());
        }

        [Fact]
        public void GetErrorsReportsTheInstrumentsErrors()
        {
            // The error status is recorded even before SystemReady; only the attention request
            // needs the Ready status.
            host.Events.GetEvent<SystemStatusChangeEvent>().Publish(new SystemStatusChange(SystemStatusChangeEventType.Error, "E-417"));
            host.SystemReady();
            host.Attention(ClientAttentionRequest.CouldNotMoveTray, "Tray jammed");
            // GetErrors joins all error lines with newlines, so the split gives one entry per
            // error.
            string[] errors = client.GetErrors().Split('\n');
            Assert.Contains("System Status Changed to ERROR! Error Code: E-417", errors);
            Assert.Contains("Error: Tray jammed", errors);
        }

        [Fact]
        public void RunStartsTheAssayOnlyWhenReady()
        {
            Assert.True(client.Run());
            Assert.Equal(AutomationStateChangeEventType.StartAssay, host.Requests.Last().Type);
            int published = host.Requests.Count;
            Enter(m => new RunningState(m));
            // In Running, Run still answers true but publishes nothing and only adds an Illegal
            // Transition line naming the state and the tray.
            Assert.True(client.Run());
            Assert.Equal(published, host.Requests.Count);
            Assert.EndsWith("Run Request Error!!! Illegal Transition: Current State: Running, Tray Status: Closed.\n", client.GetErrors());
        }

        [Fact]
        public void OpenTrayContinuesTheAssayWhereTheTrayIsToOpen()
        {
            Enter(m => new RunningWaitingForReadyToLoadCellPlateState(m));
            // While the machine waits for the cell plate, OpenTray continues the assay once with
            // condition 0.
            Assert.True(client.OpenTray());
            Assert.Equal(new[] { 0 }, host.Proxy.Continued);
            host.SystemReady();
            host.Attention(ClientAttentionRequest.PlateRequest);
            Enter(m => new RunningWaitingForReadyToStripCartridgeState(m));
            // With the tray already open from the PlateRequest, OpenTray is refused in the
            // cartridge-strip wait and logs the state and tray.
            Assert.False(client.OpenTray());
            Assert.EndsWith("Open Tray Error!!! Illegal Transition: Current State: WaitingForReadyToStripCartridge, Tray Status: Open.\n", client.GetErrors());
            Enter(m => new ReadyState(m));
            // Refused in Ready as well; Continued still holds only the first continue.
            Assert.False(client.OpenTray());
            Assert.Single(host.Proxy.Continued);
        }

        [Fact]
        public void LoadCartridgeConfirmsTheInsertWhileTheInstrumentWaitsForIt()
        {
            ConfirmsWhileWaiting(m => new RunningWaitingForReadyToLoadCartridgeAndCalibrantPlateState(m), ClientAttentionRequest.AttentionRequestMotorPosAlert,
                client.LoadCartridge, "Load Cartridge", "Loading Cartridge and Plate");
        }

        [Fact]
        public void LoadCellPlateConfirmsTheInsertWhileTheInstrumentWaitsForIt()
        {
            ConfirmsWhileWaiting(m => new RunningWaitingForReadyToLoadCellPlateState(m), ClientAttentionRequest.PlateRequest,
                client.LoadCellPlate, "Load Cell Plate", "Running");
        }

        [Fact]
        public void UnloadCartridgeConfirmsTheRemovalWhileTheInstrumentWaitsForIt()
        {
            ConfirmsWhileWaiting(m => new RunningWaitingForReadyToStripCartridgeState(m), ClientAttentionRequest.REMOVE_CARTRIDGE_AND_PLATE,
                client.UnloadCartridge, "Unload Cartridge", "Unloading Cartridge and Plate");
        }

        /// <summary>Refused in Ready; after the instrument's request (which opens the tray) it continues the assay, moves on and closes the tray.</summary>
        private void ConfirmsWhileWaiting(Func<AutomationStateMachine, IXFeStateBase> before, ClientAttentionRequest request, Func<bool> confirm, string name, string after)
        {
            // In Ready the confirm is refused, and unlike Run's error line this one names no tray
            // status.
            Assert.False(confirm());
            Assert.EndsWith(name + " Error!!! Illegal Transition: Current State: Ready\n", client.GetErrors());
            Enter(before);
            host.SystemReady();
            // The instrument's request after Ready opens the tray, which the confirm needs.
            host.Attention(request);
            Assert.Equal("Open", client.GetTrayStatus());
            // For LoadCellPlate, for example: the confirm returns true, calls ContinueAssay(0)
            // once, moves the status to Running and marks the tray Closed again.
            Assert.True(confirm());
            Assert.Equal(new[] { 0 }, host.Proxy.Continued);
            Assert.Equal(after, client.GetStatus());
            Assert.Equal("Closed", client.GetTrayStatus());
        }
    }
}
