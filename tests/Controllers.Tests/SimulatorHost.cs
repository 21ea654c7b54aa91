using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace Controllers.Tests
{
    /// <summary>
    /// A host as 013's ModuleHandler builds one: the framework assemblies and the plug-in folders of out/ in a MEF
    /// container, the controller got through the locator by name, the instrument type picked by its device, then
    /// InitController and Connect. The user's answers to the controller's prompts are given by Answer.
    /// </summary>
    public sealed class SimulatorHost : IDisposable
    {
        public static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        private readonly AggregateCatalog catalog = new AggregateCatalog();
        public readonly CompositionContainer Container;
        public readonly IAppAndInstrumentLocator Locator;
        public readonly IInstrumentController Controller;
        public readonly IInstrumentType Instrument;
        public readonly IEventAggregator Events;
        public readonly IConfigurationService Settings;
        public readonly List<ClientAttentionRequest> Requests = new List<ClientAttentionRequest>();
        public readonly List<TickEventData> Ticks = new List<TickEventData>();

        /// <summary>Answers a prompt: true continues, false aborts, null leaves it waiting.</summary>
        public Func<ClientAttentionRequest, bool?> Answer = r => true;

        static SimulatorHost()
        {
            // The programs run in out/: what a plug-in names is found there.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Out, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        public SimulatorHost(string controllerName = "ControllerXFe_96Sim", InstrumentTypeID device = InstrumentTypeID.xfe96)
        {
            Container = new CompositionContainer(catalog);
            Container.ComposeExportedValue<IServiceLocator>(new MefServiceLocatorAdapter(Container));
            var locator = Container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => locator);
            foreach (Type t in new[] { typeof(XfeAssay), typeof(EventAggregator), typeof(Microsoft.Practices.Prism.MefExtensions.Events.MefEventAggregator), typeof(IServiceLocator) })
                Add(new AssemblyCatalog(t.Assembly));
            foreach (string folder in new[] { "Services", "Modules", "Instruments", "Controllers", "DataQCTests", "Tests" })
                if (Directory.Exists(Path.Combine(Out, folder)))
                    foreach (string file in Directory.GetFiles(Path.Combine(Out, folder), "*.dll"))
                        Add(new AssemblyCatalog(Assembly.LoadFrom(file)));

            Settings = Service<IConfigurationService>(new Configuration(Container));
            Service<IRunTimeCalculator>(new RunTimeCalculator());
            Events = Container.GetExportedValue<IEventAggregator>();
            Locator = Container.GetExportedValue<IAppAndInstrumentLocator>();

            Controller = Locator.GetController(controllerName);
            Instrument = Locator.Instruments.First(i => i.Device == device);
            Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnRequest, ThreadOption.BackgroundThread);
            Events.GetEvent<NewTickEvent_BG>().Subscribe(t => { lock (Ticks) Ticks.Add(t); }, ThreadOption.PublisherThread);

            Controller.InitController(Instrument.CalibrationConfiguration, Settings, Service<IXfeCartridgeService>(new Consumables()),
                Service<IXfePlateService>(new Consumables()), Service<ICartridgeBarcodeCacheProvider>(new Consumables()),
                Service<IPlateBarcodeCacheProvider>(new Consumables()), Locator, Service<ICalibrationDataFileManager>(new Files()),
                Events, Service<IXfeFileManager>(new Files()), Service<IAuditLogFileManager>(new Files()), Service<ITestServiceProvider>(new Files()));
        }

        private void Add(AssemblyCatalog assembly)
        {
            if (!catalog.Catalogs.Any(c => c.ToString() == assembly.ToString()))
                catalog.Catalogs.Add(assembly);
        }

        /// <summary>The host's service of that contract; the given stand-in, composed in, while out/Services has none.</summary>
        private T Service<T>(T standIn)
        {
            var found = Container.GetExports<T>().FirstOrDefault();
            if (found != null)
                return found.Value;
            Container.ComposeExportedValue(standIn);
            return standIn;
        }

        private void OnRequest(ClientAttentionRequestedEventArgs args)
        {
            lock (Requests)
                Requests.Add(args.ClientAttentionRequest);
            bool? answer = Answer(args.ClientAttentionRequest);
            if (answer == null)
                return;
            // A user answers after reading the prompt: the controller is waiting by then.
            Thread.Sleep(200);
            Controller.ContinueAction(!answer.Value);
        }

        /// <summary>The audit log entries written so far, as "type: details".</summary>
        public IEnumerable<string> AuditLog
        {
            get
            {
                var files = Container.GetExportedValue<IAuditLogFileManager>() as Files;
                lock (files.Entries)
                    return files.Entries.OfType<AuditLogEntry>().Select(e => e.LogType + ": " + e.Details).ToList();
            }
        }

        public bool Asked(ClientAttentionRequest request)
        {
            lock (Requests)
                return Requests.Contains(request);
        }

        /// <summary>Waits until the controller's action thread has ended (RunningProtocol and the busy flag clear).</summary>
        public void WaitIdle(int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            Thread.Sleep(300);
            while ((Controller.RunningProtocol || Controller.ControllerMonitoring.Busy) && DateTime.Now < end)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            Controller.Close();
            Container.Dispose();
        }

        /// <summary>Stand-in for the configuration service (036): settings by key, a key's default from the
        /// configuration parts, the instrument's configuration data.</summary>
        public class Configuration : IConfigurationService
        {
            private readonly Dictionary<string, string> values = new Dictionary<string, string>();
            private readonly Dictionary<string, ConfigDefault> defaults = new Dictionary<string, ConfigDefault>();
            public int Saves;

            public Configuration(CompositionContainer container)
            {
                foreach (var part in container.GetExportedValues<IConfigurationServicePart>())
                    part.LoadDefaults(defaults);
            }

            public object InstrumentConfigurationData { get; } = new XfeConfigurationData();
            public T Get<T>(ConfigurationSetting setting) => Get<T>(setting.ToString());
            public T Get<T>(string key)
            {
                string value = values.TryGetValue(key, out string v) ? v : GetDefault(key);
                return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            public void Set(ConfigurationSetting setting, string value, string description = "") => Set(setting.ToString(), value, description);
            public void Set(string key, string value, string description) => values[key] = value;
            public string GetDefault(string key) => defaults.TryGetValue(key, out ConfigDefault d) ? d.DefaultValue : null;
            public void SaveInstrumentConfigurationData() => Saves++;
            public void ReloadInstrumentConfigurationData() { }
            public void Reload() { }
        }

        public class RunTimeCalculator : IRunTimeCalculator { }

        /// <summary>Stand-in for the cartridge and plate services and barcode caches (036): every type known, no reuse.</summary>
        public class Consumables : IXfeCartridgeService, IXfePlateService, ICartridgeBarcodeCacheProvider, IPlateBarcodeCacheProvider
        {
            public bool IsCartridgeTypeAvailable(string cartridgeType) => true;
            public int NumProbesFromCartridgeType(string cartridgeType) => 96;
            public int NumPortsFromCartridgeType(string cartridgeType) => 4;
            public double DefaultKsvFromCartridgeType(string cartridgeType) => 0.02;
            public int OffsetFromCartridgeType(string cartridgeType) => 0;
            public bool IsPlateTypeAvailable(string plateType) => true;
            public int NumberOfWellFromPlateType(string plateType) => 96;
            public double VolumeFromPlateType(string plateType) => 2.28;
            public double KVolumeFromPlateType(string plateType) => 1;
            public int OffsetFromPlateType(string plateType) => 0;
            public int MixSpeedFromPlateType(string plateType) => 0;
            public int MixStrokeLengthFromPlateType(string plateType) => 0;
            public O2CalculationMethod O2CalcMethodFromPlateType(string plateType) => O2CalculationMethod.AKOS;
            public bool HasLeapParameters(string plateType) => false;
            public IO2PlateCorrectionData AKOSPlateInfoFromPlateType(string plateType) => null;
            public IO2TaberPlateCorrectionData TaberPlateInfoFromPlateType(string plateType) => null;
            public void AddBarcode(string barcode, bool manual) { }
            public int GetCartridgeUsgaeCount(string cartridgeSerial, string cartridgeLot) => 0;
            public void IncrementUsageCount(string cartridgeSerial, string cartridgeLot, string plateSerial, PlateBarcodeInfo plate) { }
            public CartridgePlatePairingResult CanPairCartridgeAndPlate(string cartridgeLot, string cartridgeSerial, string plateLot, string plateSerial,
                bool userEntered, PlateOrientation orientation) => default(CartridgePlatePairingResult);
            public void Add(string barcode) { }
        }

        /// <summary>Stand-in for the file managers, the audit log and the test service (036, 029): entries kept in memory.</summary>
        public class Files : ICalibrationDataFileManager, IXfeFileManager, IAuditLogFileManager, ITestServiceProvider
        {
            public readonly List<object> Entries = new List<object>();
            public void AddCalibrationDataEntry(CalibrationData entry) { lock (Entries) Entries.Add(entry); }
            public void SaveRuntimeFile(IXfeAssay assay) { lock (Entries) Entries.Add(assay); }
            public string ConvertRuntimeFileToAnalysisFileAndSaveToAssaysDirectory(IXfeAssay assay) => "";
            public IXfeMetricsLogService MetricsLogService { get; set; }
            public void AddAuditLogEntry(AuditLogEntry entry) { lock (Entries) Entries.Add(entry); }
            public bool RunningTests => false;
            public void InitializeTests(IInstrumentController controller) { }
            public void ResendLastTestRequest() { }
        }
    }
}
