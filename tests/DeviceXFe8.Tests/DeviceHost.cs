/*
 * Composes a MEF container from two framework assemblies and every DLL in the Services,
 * Instruments, Controllers and Tests folders under Out, registers a dialog service that accepts
 * every prompt, and makes the container Prism's service locator. The constructor clears the data
 * directory, writes the port and calibrated settings, resolves the named controller and the
 * instrument type for the device, subscribes to attention requests and ticks, and only then calls
 * InitController with services from the container. Dispose closes the controller before disposing
 * the StandIn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace DeviceXFe8.Tests
{
    /// <summary>
    /// The instrument stand-in, and a host composed as 013's ModuleHandler composes one: the framework assemblies and
    /// the plug-in folders of out/ (the 036 services and 029's test provider among them) in a MEF container, the controller got from the
    /// locator by name, the instrument type by its device, the settings of an installed instrument in a fresh data
    /// folder, then InitController. The user answers every prompt with OK; the messages the tests show are dropped.
    /// </summary>
    public sealed class DeviceHost : IDisposable
    {
        /// <summary>
        /// Three levels above the base directory; from C:\r\tests\bin\Debug\ this gives C:\r\out.
        /// </summary>
        public static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        public readonly StandIn Instrument;
        public readonly CompositionContainer Container;
        public readonly IInstrumentController Controller;
        public readonly IInstrumentType Type;
        public readonly IConfigurationService Settings;
        public readonly IEventAggregator Events;
        /// <summary>
        /// Filled on the publishing thread, so readers should lock it too.
        /// </summary>
        public readonly List<TickEventData> Ticks = new List<TickEventData>();

        static DeviceHost()
        {
            // Any assembly the runtime fails to find is looked up by simple name in Out; returning
            // null lets the failure stand.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Out, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
        }

        public DeviceHost(string controller = "ControllerXFe_8", InstrumentTypeID device = InstrumentTypeID.xfe8, string suffix = "8")
        {
            // The StandIn is built with true only for the xfe24 device.
            Instrument = new StandIn(device == InstrumentTypeID.xfe24);
            // Removes files only; subfolders of the data directory stay.
            foreach (string file in Directory.GetFiles(XfeSettings.DataDirectory))
                File.Delete(file);
            var catalog = new AggregateCatalog();
            foreach (Assembly framework in new[] { typeof(XfeAssay).Assembly, typeof(EventAggregator).Assembly })
                catalog.Catalogs.Add(new AssemblyCatalog(framework));
            foreach (string folder in new[] { "Services", "Instruments", "Controllers", "Tests" })
                foreach (string file in Directory.GetFiles(Path.Combine(Out, folder), "*.dll"))
                    catalog.Catalogs.Add(new AssemblyCatalog(Assembly.LoadFrom(file)));
            Container = new CompositionContainer(catalog);
            // Registered before any part is pulled, so parts that import a dialog service get this
            // one.
            Container.ComposeExportedValue<IDialogService>(new Dialogs());
            var serviceLocator = new MefServiceLocatorAdapter(Container);
            // Code that asks the static ServiceLocator now resolves from this container.
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            Settings = Container.GetExportedValue<IConfigurationService>();
            // Settings are written before the controller is resolved or initialized, so it reads
            // the configured port and positions.
            Configure(suffix);
            Events = Container.GetExportedValue<IEventAggregator>();
            var locator = Container.GetExportedValue<IAppAndInstrumentLocator>();
            Controller = locator.GetController(controller);
            // First throws if no located instrument matches the device.
            Type = locator.Instruments.First(i => i.Device == device);
            // On a background thread, each attention request waits 200 ms and then continues the
            // action with false.
            Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(a => { Thread.Sleep(200); Controller.ContinueAction(false); }, ThreadOption.BackgroundThread, true);
            Events.GetEvent<NewTickEvent_BG>().Subscribe(t => { lock (Ticks) Ticks.Add(t); }, ThreadOption.PublisherThread, true);
            // Called last, once settings and subscriptions are in place, so the earliest attention
            // requests and ticks are already handled.
            Controller.InitController(Type.CalibrationConfiguration, Settings, Get<IXfeCartridgeService>(), Get<IXfePlateService>(),
                Get<ICartridgeBarcodeCacheProvider>(), Get<IPlateBarcodeCacheProvider>(), locator, Get<ICalibrationDataFileManager>(),
                Events, Get<IXfeFileManager>(), Get<IAuditLogFileManager>(), Get<ITestServiceProvider>());
        }

        private T Get<T>()
        {
            return Container.GetExportedValue<T>();
        }

        /// <summary>The port the controller tries first, and this instrument's calibrated settings: motor positions and
        /// currents, the optics' targets, the tray target.</summary>
        private void Configure(string suffix)
        {
            Settings.Set(ConfigurationSetting.INSTRUMENT_PORT, Instrument.Port);
            Settings.Set(ConfigurationSetting.SampleTrayTemperature, "37");
            // Each space-separated Name=Value pair becomes a setting whose key carries the suffix,
            // e.g. "XLoad=12000" with suffix "8" sets "XLoad8" to "12000".
            foreach (string setting in ("XLoad=12000 XMeasure=6000 XCalibrate=6000 XBarcode=3000 ZLoad=6000 ZMeasure=13000 ZCalibrate=13000 " +
                "ZBarcode=2000 ZStrip=8000 ZInject=9000 ZWait=10000 ZTopMix=11000 ZBottomMix=13000 ZCalibrate2=12000 XStallCurrent=300 " +
                "ZStallCurrent=200 XOperationCurrent=600 ZOperationCurrent=500 AgitatorSpeed=2 AgitatorStrokeLength=500 DarkTarget=1000 " +
                "AutozeroMin=40000 AutozeroMax=50000 AutozeroDefault=45000 O2Target=8000 pHTarget=8000 MaximumLED=10000 " +
                "CalibrationValidityPercentage=10 CalibrationFinalValidityPercentage=10 NumCalibrationPoints=1").Split(' '))
                Settings.Set(setting.Split('=')[0] + suffix, setting.Split('=')[1], "");
        }

        /// <summary>Closes the controller and stops the stand-in; the parts stay (a test never initialized is not made to dispose).</summary>
        public void Dispose()
        {
            // The controller is closed before the StandIn it talks to is disposed.
            Controller.Close();
            Instrument.Dispose();
        }

        /// <summary>
        /// Every question answers true or OK and every notice is discarded, so no run waits on a
        /// user.
        /// </summary>
        private class Dialogs : IDialogService
        {
            public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { }
            public void ShowMessage(string message, string caption) { }
            public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image) => MessageBoxResult.OK;
            public bool Question(string title, string text, string yesText, string noText) => true;
            public bool? Question(string title, string text, string yesText, string noText, string cancelText) => true;
            public void Show(string title, string message) { }
            public MessageBoxResult Show(string title, string message, MessageBoxButton buttons) => MessageBoxResult.OK;
            public bool WarningQuestion(string title, string text, string yesText, string noText) => true;
            public void ShowWarning(string title, string message, string okText) { }
            public void ShowSuccess(string title, string message, string okText) { }
            /// <summary>
            /// Returns five false flags.
            /// </summary>
            public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable) => new bool[5];
            public void CloseDialog<T>(object window) { }
        }
    }
}
