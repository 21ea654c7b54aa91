/*
 * Builds a test host around the automation service, with a MEF container and test doubles for the
 * controller, the configuration and the two logs. Tests drive the service by publishing the events
 * the real program would publish (system status, attention requests, protocol steps) through
 * Events. They read the service's answers back through the WCF client, the static state machine
 * read by reflection, and the doubles' recorded lists. One Host is made per test and must be
 * disposed, so the service stops and its port is free before the next host opens it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Events.AutomationService;
using XFE.Infrastructure.Interfaces.Services;
using XFeAutomationService;
using Xunit;

namespace AutomationService.Tests
{
    /// <summary>
    /// Does the host program's part: composes the service with the event aggregator and the services it imports, sets
    /// the service locator, and talks to the running service through a WCF client on this machine's name (loopback
    /// here), the port from the test's .config. The controller is a test double of IXFEServiceProxy.
    /// </summary>
    internal class Host : IDisposable
    {
        public readonly IXfeAutomationService Service;
        public readonly IEventAggregator Events;
        public readonly Proxy Proxy = new Proxy();
        public readonly Logs Logs = new Logs();
        /// <summary>
        /// Every AutomationStateChangeEvent the service publishes, in publishing order; tests read
        /// the newest with Last.
        /// </summary>
        public readonly List<AutomationStateChangeEventArgs> Requests = new List<AutomationStateChangeEventArgs>();
        private readonly CompositionContainer container;
        /// <summary>
        /// Created on the first Client call and then kept, so all clients of one host share it; it
        /// stays null if Client is never called, which Dispose checks.
        /// </summary>
        private ChannelFactory<IAutomationService> factory;

        /// <summary>
        /// Order matters: the static flag is reset and the doubles are exported before any import
        /// is resolved, and Requests is subscribed before the service is created so nothing it
        /// publishes afterwards is missed. With controller false no IXFEServiceProxy is exported,
        /// which is how HostTests makes Start fail.
        /// </summary>
        public Host(bool controller = true)
        {
            // Attention requests count only after a Ready status; each test starts as a freshly started program.
            typeof(XFeAutomationService.AutomationService).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(MefEventAggregator).Assembly),
                new AssemblyCatalog(typeof(XfeAutomationService).Assembly)));
            if (controller)
                container.ComposeExportedValue<IXFEServiceProxy>(Proxy);
            container.ComposeExportedValue<IConfigurationService>(new Settings());
            container.ComposeExportedValue<IXfeMetricsLogService>(Logs);
            container.ComposeExportedValue<IAuditLogFileManager>(Logs);
            // Code that resolves through ServiceLocator gets its parts from this same container,
            // so it sees these doubles.
            ServiceLocator.SetLocatorProvider(() => new MefServiceLocatorAdapter(container));
            Events = container.GetExportedValue<IEventAggregator>();
            // The true argument keeps a strong reference to the Requests.Add delegate for the
            // aggregator's lifetime.
            Events.GetEvent<AutomationStateChangeEvent>().Subscribe(Requests.Add, true);
            Service = container.GetExportedValue<IXfeAutomationService>();
        }

        public static string Address
        {
            get { return string.Format("http://{0}:{1}/CellAnalysisServices/AutomationService", Environment.MachineName, XfeSettings.AutomationServicePort); }
        }

        public IAutomationService Client()
        {
            // WSHttpBinding with SecurityMode.None sends plain HTTP without credentials; each call
            // returns a new channel from the one factory.
            factory = factory ?? new ChannelFactory<IAutomationService>(new WSHttpBinding(SecurityMode.None), Address);
            return factory.CreateChannel();
        }

        /// <summary>The running service's state machine.</summary>
        public static AutomationStateMachine Machine
        {
            // The field is static, so every Host and every test in the process reads the same
            // machine; OperationTests sets its state directly through this.
            get { return (AutomationStateMachine)typeof(XFeAutomationService.AutomationService).GetField("stateMachine", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public void SystemReady()
        {
            // Before a Ready status the service ignores attention requests
            // (RequestsCountOnlyOnceTheSystemIsReady shows it), so tests publish this first.
            Events.GetEvent<SystemStatusSendEvent>().Publish(SystemStatusChangeEventType.Ready);
        }

        public void Attention(ClientAttentionRequest request, string text = "")
        {
            Events.GetEvent<ClientAttentionRequestedEvent_BG>().Publish(new ClientAttentionRequestedEventArgs(request, text));
        }

        /// <summary>A protocol step; the service takes these on a background thread, so this waits for the status to change.</summary>
        public void Protocol(ProtocolSubInstruction step)
        {
            string before = Machine.Status;
            // The protocol name is fixed; only ProtocolIndex varies between steps.
            Events.GetEvent<ProtocolItemChangeEvent_BG>().Publish(new ProtocolItemChange("run.asyr") { ProtocolIndex = step });
            // Polls at most 100 times, 50 ms apart, so it gives up after about 5 seconds without
            // failing; the caller's status check then reports where the machine stayed. A step
            // that leaves the status unchanged always costs the full 5 seconds.
            for (int i = 0; i < 100 && Machine.Status == before; i++)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            // Abort rather than Close: Abort does not throw on a faulted factory, and it drops the
            // channels the test opened.
            if (factory != null)
                factory.Abort();
            // The service stops before the container that supplied its imports is disposed.
            Service.Stop();
            container.Dispose();
        }
    }

    /// <summary>The controller as the service sees it: the tray and the continued steps.</summary>
    internal class Proxy : IXFEServiceProxy
    {
        public bool IsTrayOpen { get; set; }
        /// <summary>
        /// The argument of each ContinueAssay call, in order; tests compare it with arrays such as
        /// { 0 } to count the continues.
        /// </summary>
        public readonly List<int> Continued = new List<int>();
        public void ContinueAssay(int ContinueCondition) { Continued.Add(ContinueCondition); }
        /// <summary>
        /// Members the service is not expected to use throw NotSupportedException, so a test that
        /// reaches one fails instead of getting a made-up answer.
        /// </summary>
        public bool IsConnectedToInstrument => throw new NotSupportedException();
        public bool IsProtocolRunning => throw new NotSupportedException();
        public bool IsEOFirmwareValid => throw new NotSupportedException();
        public bool PauseMonitoring { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public IXFeVersionInfo XFEVersionInfo => throw new NotSupportedException();
        public double CurrentTrayTemperature => throw new NotSupportedException();
        public bool TempOORAlarmStatus => throw new NotSupportedException();
        public bool CanTrayGoIn => throw new NotSupportedException();
        public bool CanTrayGoOut => throw new NotSupportedException();
        public bool CanLowerProbes => throw new NotSupportedException();
        public bool CanRaiseProbes => throw new NotSupportedException();
        public bool CanStripCartridge => throw new NotSupportedException();
        public bool CanLoadCartridge => throw new NotSupportedException();
        public void ResetTempOORAlarm() { throw new NotSupportedException(); }
        public void TurnOffHeater() { throw new NotSupportedException(); }
        public void TrayIn() { throw new NotSupportedException(); }
        public void TrayOut() { throw new NotSupportedException(); }
        public void LowerProbes() { throw new NotSupportedException(); }
        public void RaiseProbes() { throw new NotSupportedException(); }
        public void StopProbes() { throw new NotSupportedException(); }
        public void StripCartridge() { throw new NotSupportedException(); }
        public void LoadCartridge() { throw new NotSupportedException(); }
        public bool OpenTrayForBarcode(bool open) { throw new NotSupportedException(); }
        public bool SetBarcodeAndContinue(string barcode) { throw new NotSupportedException(); }
        public void Start() { throw new NotSupportedException(); }
        public bool IsInitializing => throw new NotSupportedException();
        public void StartAssay(XFE.Infrastructure.Interfaces.IXfeAssay assay) { throw new NotSupportedException(); }
        public void CancelAssay() { throw new NotSupportedException(); }
        public bool ModifyInstructionNumCycles(int position, int newNumCycles) { throw new NotSupportedException(); }
        public void CloseController() { throw new NotSupportedException(); }
        public void Dispose() { }
    }

    internal class Settings : IConfigurationService
    {
        public T Get<T>(ConfigurationSetting setting)
        {
            // UseSSL gives "false" and every other setting the empty string, both through
            // Convert.ChangeType: Get<bool>(UseSSL) is false and Get<string> of any other setting
            // is "", while another setting read as bool or int throws FormatException, since the
            // empty string does not convert.
            return (T)Convert.ChangeType(setting == ConfigurationSetting.UseSSL ? "false" : "", typeof(T));
        }
        public T Get<T>(string key) { throw new NotSupportedException(); }
        public void Set(ConfigurationSetting setting, string value, string description = "") { throw new NotSupportedException(); }
        public void Set(string key, string value, string description) { throw new NotSupportedException(); }
        public string GetDefault(string key) { throw new NotSupportedException(); }
        public object InstrumentConfigurationData { get { throw new NotSupportedException(); } }
        public void SaveInstrumentConfigurationData() { throw new NotSupportedException(); }
        public void ReloadInstrumentConfigurationData() { throw new NotSupportedException(); }
        public void Reload() { throw new NotSupportedException(); }
    }

    /// <summary>The metrics log's service record and the audit log.</summary>
    internal class Logs : IXfeMetricsLogService, IAuditLogFileManager
    {
        /// <summary>
        /// The Service text of each metrics entry, in order; HostTests expects exactly the started
        /// and stopped messages.
        /// </summary>
        public readonly List<string> Service = new List<string>();
        /// <summary>
        /// Every audit entry; the start-failure tests check its type and details.
        /// </summary>
        public readonly List<AuditLogEntry> Audit = new List<AuditLogEntry>();
        public void WriteFSEEntry(ServiceLogEntry entry) { Service.Add(entry.Service); }
        public void AddAuditLogEntry(AuditLogEntry entry) { Audit.Add(entry); }
        public IXfeMetricsLogService MetricsLogService { get; set; }
        /// <summary>
        /// The remaining members throw NotSupportedException, as in Proxy.
        /// </summary>
        public TimeSpan TimeSinceLastBoot { get { throw new NotSupportedException(); } }
        public TimeSpan TimeSinceLastService { get { throw new NotSupportedException(); } }
        public void StartService(bool barcodeConnected, bool initialAutozeroValid, DateTime lastBootTime) { throw new NotSupportedException(); }
        public void CloseService() { throw new NotSupportedException(); }
        public void StartRun() { throw new NotSupportedException(); }
        public void EndRun(bool standardDataRun, string plateBarcode, string cartridgeBarcode, AnalyteCalibration o2Calibration, AnalyteCalibration pHCalibration,
            double temperature, double calibrationStartTemperature, double calibrationEndTemperature) { throw new NotSupportedException(); }
        public void WriteIdleTime(double idleHours) { throw new NotSupportedException(); }
        public void WriteRebootWarning(DateTime time, string answer) { throw new NotSupportedException(); }
    }
}
