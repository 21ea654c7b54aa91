/*
 * Builds, for each test, a full host around the XFe96 simulator: a MEF container over the
 * framework assemblies and the out/ plug-in folders, calibration settings, a controller that is
 * initialized and connected, and each diagnostic test pointed at its own report file. Event
 * handlers record status, progress, prompts and controller requests into lists under locks. They
 * answer prompts through Answer on separate threads and continue every controller request, so
 * tests run unattended. Run and WaitForList pair a reset of listCompleted with starting the
 * provider and waiting for its TestListCompleted status, whose Value is the failure count. Dispose
 * closes the controller and deletes the report folder.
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
using TestBase;
using Test.TestBase;
using XFE.Client.Domain.Assay;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace DiagnosticTests.Tests
{
    /// <summary>
    /// A host as the programs build one: the framework assemblies and the plug-in folders of out/ (services,
    /// instruments, controllers, tests) in a MEF container; the XFe96 simulator connected; the test service provider
    /// and the tests taken from the container. The user is played by Answer (the tests' prompts, answered through
    /// ContinueTest) and by the controller's prompts being continued.
    /// </summary>
    public sealed class Host : IDisposable
    {
        /// <summary>
        /// Three levels above the test binaries' folder, then out. Every plug-in folder and the
        /// assembly resolver work relative to it.
        /// </summary>
        public static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        public readonly CompositionContainer Container;
        public readonly IAppAndInstrumentLocator Locator;
        public readonly IInstrumentController Controller;
        public readonly IEventAggregator Events;
        public readonly TestServiceProvider Provider;
        public readonly Dialogs Dialog = new Dialogs();
        /// <summary>
        /// Status, Progress and Prompts are appended from event threads under a lock on the list
        /// itself.
        /// </summary>
        public readonly List<TestStatusChange> Status = new List<TestStatusChange>();
        public readonly List<TestProgressChange> Progress = new List<TestProgressChange>();
        public readonly List<TestNeedUserAction> Prompts = new List<TestNeedUserAction>();
        private readonly List<ClientAttentionRequest> Requests = new List<ClientAttentionRequest>();
        public readonly string Reports = Path.Combine(Path.GetTempPath(), "diagnostic-reports-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A manual reset event: once TestListCompleted sets it, it stays set until Run resets it.
        /// </summary>
        private readonly ManualResetEvent listCompleted = new ManualResetEvent(false);

        /// <summary>The user's answer to a test's prompt; null leaves it unanswered.</summary>
        public Func<TestNeedUserAction, TestAnswer?> Answer = p => TestAnswer.Yes;

        static Host()
        {
            // Assemblies loaded with LoadFrom from the plug-in folders refer to one another. This
            // resolver looks for the requested name in out/ and then in each plug-in folder; the
            // first match wins, and null lets the load fail. Being static, it is registered once
            // for the whole domain.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                foreach (string folder in new[] { "", "Tests", "Controllers", "Services", "Instruments" })
                {
                    string file = Path.Combine(Out, folder, new AssemblyName(e.Name).Name + ".dll");
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
                return null;
            };
        }

        public Host()
        {
            Directory.CreateDirectory(Reports);
            var catalog = new AggregateCatalog();
            Container = new CompositionContainer(catalog);
            // The service locator is exported before any catalog is added and installed as the
            // global ServiceLocator provider, so parts that resolve through ServiceLocator find
            // this container. Each new Host replaces that global provider.
            Container.ComposeExportedValue<IServiceLocator>(new MefServiceLocatorAdapter(Container));
            var serviceLocator = Container.GetExportedValue<IServiceLocator>();
            ServiceLocator.SetLocatorProvider(() => serviceLocator);
            // Messages that parts show go to Dialogs and are recorded instead of opening message
            // boxes.
            Container.ComposeExportedValue<IDialogService>(Dialog);
            foreach (Assembly framework in new[] { typeof(XfeAssay).Assembly, typeof(EventAggregator).Assembly })
                catalog.Catalogs.Add(new AssemblyCatalog(framework));
            // Every DLL in the four plug-in folders becomes a catalog, except files whose names
            // start with DocumentFormat, which are not scanned for parts.
            foreach (string folder in new[] { "Services", "Instruments", "Controllers", "Tests" })
                foreach (string file in Directory.GetFiles(Path.Combine(Out, folder), "*.dll").Where(f => !Path.GetFileName(f).StartsWith("DocumentFormat")))
                    catalog.Catalogs.Add(new AssemblyCatalog(Assembly.LoadFrom(file)));

            // The calibration settings of an installed instrument (Config.xml): dark target, LED targets and limits.
            foreach (var setting in new[] { "DarkTarget=1000", "O2Target=15000", "pHTarget=30000", "MaximumLED=4000",
                "CalibrationValidityPercentage=10", "CalibrationFinalValidityPercentage=5", "NumCalibrationPoints=1", "InjectSecondsOpen=1" })
                Get<IConfigurationService>().Set(setting.Split('=')[0] + "96", setting.Split('=')[1], "");
            // The loop above stores each setting under its name with 96 appended, so
            // DarkTarget=1000 becomes DarkTarget96 with value 1000. The event aggregator, locator
            // and provider below come from the composed plug-ins.
            Events = Container.GetExportedValue<IEventAggregator>();
            Locator = Container.GetExportedValue<IAppAndInstrumentLocator>();
            // The cast throws unless the exported ITestServiceProvider is a TestServiceProvider.
            Provider = (TestServiceProvider)Container.GetExportedValue<ITestServiceProvider>();
            // The controller is looked up by name. The instrument is the first xfe96 instrument
            // type; its calibration configuration and assay factory are used below.
            Controller = Locator.GetController("ControllerXFe_96Sim");
            IInstrumentType instrument = Locator.Instruments.First(i => i.Device == InstrumentTypeID.xfe96);

            Events.GetEvent<TestStatusChangedEventBackground>().Subscribe(OnStatus, ThreadOption.PublisherThread, true);
            Events.GetEvent<TestProgressEventBackground>().Subscribe(p => { lock (Progress) Progress.Add(p); }, ThreadOption.PublisherThread, true);
            // Each prompt is answered on a new thread, so the publishing test is not held inside
            // Publish while OnPrompt sleeps and calls ContinueTest.
            Events.GetEvent<TestNeedUserActionEvent>().Subscribe(p => new Thread(() => OnPrompt(p)).Start(), ThreadOption.PublisherThread, true);
            // Every controller request is recorded. Then, on its own thread after 100 ms, it is
            // continued with ContinueAction(false), so a controller waiting on the user does not
            // stay waiting.
            Events.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(r =>
            {
                lock (Requests)
                    Requests.Add(r.ClientAttentionRequest);
                new Thread(() => { Thread.Sleep(100); Controller.ContinueAction(false); }).Start();
            }, ThreadOption.PublisherThread, true);

            // InitController runs before Connect and receives every service the controller reads
            // from or writes through.
            Controller.InitController(instrument.CalibrationConfiguration, Get<IConfigurationService>(), Get<IXfeCartridgeService>(), Get<IXfePlateService>(),
                Get<ICartridgeBarcodeCacheProvider>(), Get<IPlateBarcodeCacheProvider>(), Locator, Get<ICalibrationDataFileManager>(), Events,
                Get<IXfeFileManager>(), Get<IAuditLogFileManager>(), Provider);
            // Connect returns false when the simulator cannot be reached. The host throws rather
            // than let tests run unconnected.
            if (!Controller.Connect(instrument))
                throw new InvalidOperationException("The simulator did not connect.");
            // As the engineering program does once connected: the controller records into a new assay.
            Controller.CurrentAssay = instrument.CreateAssay();
            // Redirecting every test's report into Reports lets ReportOf find it and Dispose
            // remove it.
            foreach (ITestInterface test in Locator.Tests)
            {
                // Each test's report goes to a file of its own in the run's folder.
                test.TestUseDefaultResultFileName = false;
                test.TestOutputFileName = ReportOf(test);
            }
        }

        private T Get<T>() => Container.GetExportedValue<T>();

        /// <summary>
        /// Single throws unless exactly one loaded test has that class name.
        /// </summary>
        public ITestInterface Test(string name) => Locator.Tests.Single(t => t.GetType().Name == name);

        public string ReportOf(ITestInterface test) => Path.Combine(Reports, test.GetType().Name + ".xlsx");

        private void OnStatus(TestStatusChange change)
        {
            lock (Status)
                Status.Add(change);
            if (change.Status == TestStatusChangeEventType.TestListCompleted)
                listCompleted.Set();
        }

        private void OnPrompt(TestNeedUserAction prompt)
        {
            lock (Prompts)
                Prompts.Add(prompt);
            // The test that raised the prompt is found through the prompt's Id.
            TestAnswer? answer = Answer(prompt);
            if (answer == null)
                return;
            // A user answers after reading the prompt.
            Thread.Sleep(100);
            Locator.GetTest(prompt.Id).ContinueTest(answer.Value);
        }

        /// <summary>Runs the tests through the provider as a host does and waits for the end of the list; the failure count.</summary>
        public int Run(params ITestInterface[] tests)
        {
            // Reset before starting, so a completion left set by an earlier list cannot end the
            // wait at once.
            listCompleted.Reset();
            Provider.StartMultipleTest(Controller, tests.ToList());
            return WaitForList();
        }

        /// <summary>
        /// Returns the Value of the latest TestListCompleted, which is the number of tests in the
        /// list that did not pass. Throws if none arrives within the given number of seconds.
        /// </summary>
        public int WaitForList(int seconds = 400)
        {
            if (!listCompleted.WaitOne(TimeSpan.FromSeconds(seconds)))
                throw new TimeoutException("The test list did not complete.");
            lock (Status)
                return Status.Last(s => s.Status == TestStatusChangeEventType.TestListCompleted).Value;
        }

        /// <summary>Whether the controller has asked the user for that.</summary>
        public bool Seen(ClientAttentionRequest request)
        {
            lock (Requests)
                return Requests.Contains(request);
        }

        /// <summary>Waits until a test has published that status.</summary>
        public void WaitFor(ITestInterface test, TestStatusChangeEventType status, int seconds = 60)
        {
            // Polls the recorded statuses every 50 ms until the deadline. Has matches on the
            // test's TestId, so a status from an earlier run of the same test also counts.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Has(test, status))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException(test.TestName + " did not publish " + status);
                Thread.Sleep(50);
            }
        }

        public bool Has(ITestInterface test, TestStatusChangeEventType status)
        {
            lock (Status)
                return Status.Any(s => s.Id == test.TestId && s.Status == status);
        }

        /// <summary>Closes the controller and removes the reports; the parts stay (a test never initialized is not made to dispose).</summary>
        public void Dispose()
        {
            // The controller is closed first, then the folder is deleted with everything the tests
            // wrote into it.
            Controller.Close();
            Directory.Delete(Reports, true);
        }

        /// <summary>Stand-in for the host program's message boxes: the messages shown, and yes to questions.</summary>
        public class Dialogs : IDialogService
        {
            /// <summary>
            /// Every message shown is kept here in order, under a lock.
            /// </summary>
            public readonly List<string> Shown = new List<string>();
            public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { lock (Shown) Shown.Add(message); }
            public void ShowMessage(string message, string caption) { lock (Shown) Shown.Add(message); }
            public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image) { lock (Shown) Shown.Add(message); return MessageBoxResult.OK; }
            /// <summary>
            /// Two-button questions are always answered yes, and ShowOnDesktop reports OK. The
            /// members that throw make any path that reaches them fail the test visibly.
            /// </summary>
            public bool Question(string title, string text, string yesText, string noText) => true;
            public bool? Question(string title, string text, string yesText, string noText, string cancelText) { throw new NotSupportedException(); }
            public void Show(string title, string message) { throw new NotSupportedException(); }
            public MessageBoxResult Show(string title, string message, MessageBoxButton buttons) { throw new NotSupportedException(); }
            public bool WarningQuestion(string title, string text, string yesText, string noText) { throw new NotSupportedException(); }
            public void ShowWarning(string title, string message, string okText) { throw new NotSupportedException(); }
            public void ShowSuccess(string title, string message, string okText) { throw new NotSupportedException(); }
            public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable) { throw new NotSupportedException(); }
            public void CloseDialog<T>(object window) { throw new NotSupportedException(); }
        }
    }
}
