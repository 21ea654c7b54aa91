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
        private readonly int auditLogStart;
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
            // The services keep their files in the test's data directory (App.config): start it empty.
            if (Directory.Exists(XfeSettings.DataDirectory))
                Directory.Delete(XfeSettings.DataDirectory, true);
            // The programs run in out/: what a plug-in names is found there.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Out, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        public SimulatorHost(string controllerName = "ControllerXFe_96Sim", InstrumentTypeID device = InstrumentTypeID.xfe96)
        {
            string log = Path.Combine(XfeSettings.DataDirectory, "AuditLog.txt");
            auditLogStart = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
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

            Settings = Container.GetExportedValue<IConfigurationService>();
            // The calibration settings of an installed instrument (Config.xml): dark target, LED targets and limits.
            foreach (var setting in new[] { "DarkTarget=1000", "O2Target=15000", "pHTarget=30000", "MaximumLED=4000",
                "CalibrationValidityPercentage=10", "CalibrationFinalValidityPercentage=5", "NumCalibrationPoints=1", "InjectSecondsOpen=1" })
                Settings.Set(setting.Split('=')[0] + "96", setting.Split('=')[1], "");
            Events = Container.GetExportedValue<IEventAggregator>();
            Locator = Container.GetExportedValue<IAppAndInstrumentLocator>();

            Controller = Locator.GetController(controllerName);
            Instrument = Locator.Instruments.First(i => i.Device == device);
            Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnRequest, ThreadOption.BackgroundThread);
            Events.GetEvent<NewTickEvent_BG>().Subscribe(OnTick, ThreadOption.PublisherThread);

            Controller.InitController(Instrument.CalibrationConfiguration, Settings, Container.GetExportedValue<IXfeCartridgeService>(),
                Container.GetExportedValue<IXfePlateService>(), Container.GetExportedValue<ICartridgeBarcodeCacheProvider>(),
                Container.GetExportedValue<IPlateBarcodeCacheProvider>(), Locator, Container.GetExportedValue<ICalibrationDataFileManager>(),
                Events, Container.GetExportedValue<IXfeFileManager>(), Container.GetExportedValue<IAuditLogFileManager>(), Container.GetExportedValue<ITestServiceProvider>());
        }

        private void Add(AssemblyCatalog assembly)
        {
            if (!catalog.Catalogs.Any(c => c.ToString() == assembly.ToString()))
                catalog.Catalogs.Add(assembly);
        }

        private void OnTick(TickEventData tick)
        {
            lock (Ticks)
                Ticks.Add(tick);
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
                string log = Path.Combine(XfeSettings.DataDirectory, "AuditLog.txt");
                return File.Exists(log) ? File.ReadAllLines(log).Skip(auditLogStart).Select(l => l.Split('\t')).Select(f => f[1] + ": " + f[3]).ToList()
                    : new List<string>();
            }
        }

        /// <summary>Whether the controller asked this of the user (prompts arrive on background threads: waits a little).</summary>
        public bool Asked(ClientAttentionRequest request)
        {
            for (int i = 0; i < 40; i++, Thread.Sleep(50))
                lock (Requests)
                    if (Requests.Contains(request))
                        return true;
            return false;
        }

        public void Dispose()
        {
            Controller.Close();
            Container.Dispose();
        }
    }
}
