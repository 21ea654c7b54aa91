/*
 * Plays the host program for the plate reader plug-in. Run starts each test in a fresh application
 * domain with the private registry in place. Inside that domain a Host composes the plug-in and
 * the event aggregator in one MEF container, exporting itself as the dialog service. Tests then
 * drive Reader, listen through Record and wait with Until, while every dialog the plug-in shows is
 * queued as text in Dialogs. ProtocolFile is the plain protocol description the reader's Run
 * takes.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using Cyclone.Services.PlateReader.Gen5;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Win32;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Interfaces.Services.Cyclone;
using Xunit;

namespace PlateReaderGen5.Tests
{
    /// <summary>
    /// Does the host program's part: registers (or not) the Gen5 program in Mono's registry, composes the plug-in with
    /// the event aggregator and a dialog service that records what it shows. Each test runs in an application domain
    /// of its own, as in a program of its own, since the plug-in's proxy and runner are one per process.
    /// </summary>
    internal class Host : IDialogService
    {
        /// <summary>
        /// Class key of the reader program. Its absence is all that separates the not-installed
        /// host from the installed one.
        /// </summary>
        private const string Gen5Class = @"SOFTWARE\Classes\CLSID\{9B3B05F7-143C-4DAF-93D8-726A7BA3321A}";
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "gen5-tests-" + Process.GetCurrentProcess().Id);

        public readonly IReadPlates Reader;
        public readonly IEventAggregator Events;
        /// <summary>
        /// Concurrent, because the plug-in may show dialogs from its own threads while the test
        /// thread polls the queue through Until.
        /// </summary>
        public readonly ConcurrentQueue<string> Dialogs = new ConcurrentQueue<string>();
        /// <summary>
        /// A fresh folder per Host, so one test's protocol files and exports never meet another's.
        /// </summary>
        public readonly string Folder = Path.Combine(Root, Guid.NewGuid().ToString("N"));

        public static void Run(CrossAppDomainDelegate test)
        {
            // Set before the domain is created. Environment variables are process-wide, so the new
            // domain's registry also lives under Root.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            // Same setup information as the current domain, so the test assemblies and their
            // dependencies resolve from the same base folder.
            AppDomain domain = AppDomain.CreateDomain("host", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Guarded is serializable, so it is copied into the new domain and the test runs
                // there. Any failure comes back as text in the domain's "failure" data.
                domain.DoCallBack(new Guarded { Test = test }.Run);
                var failure = (string)domain.GetData("failure");
                // null means the test passed; otherwise the assertion message carries the full
                // exception text from inside the domain.
                Assert.True(failure == null, failure);
            }
            finally
            {
                // Unloaded even after a failure, which drops the plug-in's one-per-process state
                // before the next test.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Runs the test in its domain and hands a failure out as text (xunit's exceptions do not cross domains).</summary>
        [Serializable]
        private class Guarded
        {
            public CrossAppDomainDelegate Test;

            public void Run()
            {
                try
                {
                    Test();
                }
                catch (Exception e)
                {
                    // Only the text is handed out; the exception object itself stays inside the
                    // domain.
                    AppDomain.CurrentDomain.SetData("failure", e.ToString());
                }
            }
        }

        public Host(bool installed = true)
        {
            // The value with an empty name is the key's default value. Deleting with false ignores
            // a key that is already missing, so a not-installed host can come first.
            if (installed)
                Registry.LocalMachine.CreateSubKey(Gen5Class + @"\LocalServer32").SetValue("", "Gen5.exe");
            else
                Registry.LocalMachine.DeleteSubKeyTree(Gen5Class, false);
            Directory.CreateDirectory(Folder);
            var container = new CompositionContainer(new AggregateCatalog(new AssemblyCatalog(typeof(MefEventAggregator).Assembly),
                new AssemblyCatalog(typeof(Gen5PlateReader).Assembly)));
            container.ComposeExportedValue<IDialogService>(this);
            // Set before Reader is taken from the container, so anything the plug-in resolves
            // through the service locator while it is built comes from this same container.
            ServiceLocator.SetLocatorProvider(() => new MefServiceLocatorAdapter(container));
            Reader = container.GetExportedValue<IReadPlates>();
            Events = container.GetExportedValue<IEventAggregator>();
        }

        /// <summary>Writes a protocol for the Gen5 stand-in and describes it as the host does.</summary>
        public ProtocolFile Protocol(string text, bool fluorescent = true)
        {
            string path = Path.Combine(Folder, "Assay.prt");
            File.WriteAllText(path, text);
            // The file name is always Assay.prt, so a second call overwrites the first. IsClumpy
            // stays false.
            return new ProtocolFile { FilePath = path, Name = "Assay", IsFluorescent = fluorescent };
        }

        public ConcurrentQueue<T> Record<TEvent, T>() where TEvent : CompositePresentationEvent<T>, new()
        {
            var seen = new ConcurrentQueue<T>();
            // Handled on the publishing thread, since no dispatcher runs here. The strong
            // reference keeps alive a subscription whose only owner is the returned queue.
            Events.GetEvent<TEvent>().Subscribe(seen.Enqueue, ThreadOption.PublisherThread, true);
            return seen;
        }

        public static void Until(Func<bool> condition, int seconds = 30)
        {
            // Polls every 50 ms against wall-clock time. With the default 30 s, a condition that
            // never holds fails with "timed out".
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The dialogs the plug-in is expected to show are queued as "title: message". The others
        /// throw NotSupportedException, so an unexpected dialog surfaces as a failure.
        /// </summary>
        public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image) => Dialogs.Enqueue(title + ": " + message);

        public void ShowMessage(string message, string caption) => Dialogs.Enqueue(message);
        public bool? Question(string title, string text, string yesText, string noText, string cancelText) { throw new NotSupportedException(); }
        public void Show(string title, string message) { throw new NotSupportedException(); }
        public MessageBoxResult Show(string title, string message, MessageBoxButton buttons) { throw new NotSupportedException(); }
        public bool WarningQuestion(string title, string text, string yesText, string noText) { throw new NotSupportedException(); }
        public void ShowWarning(string title, string message, string okText) { throw new NotSupportedException(); }
        public void ShowSuccess(string title, string message, string okText) { throw new NotSupportedException(); }
        public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable) { throw new NotSupportedException(); }
        public void CloseDialog<T>(object window) { throw new NotSupportedException(); }

        public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            Dialogs.Enqueue(title + ": " + message);
            // Always answers OK, so a desktop dialog never holds up the plug-in.
            return MessageBoxResult.OK;
        }

        public bool Question(string title, string text, string yesText, string noText)
        {
            Dialogs.Enqueue(title + ": " + text);
            // Always answers no.
            return false;
        }
    }

    internal class ProtocolFile : IPlateReaderFile
    {
        public string FilePath { get; set; }
        public string Name { get; set; }
        public bool IsClumpy { get; set; }
        public bool IsFluorescent { get; set; }
    }
}
