/*
 * Runs a whole short assay end to end against the real controller plug-ins on the simulator. The
 * test writes a calibration Config.xml and composes a container from the plug-in folders under
 * out. It subscribes a handler that gives the host program's answers to the service's requests,
 * starts the controller and the automation service, and saves a two-instruction template. A WCF
 * client then takes every step a robot would take, waiting for each status with Await, and the run
 * must end in Ready with the tray closed, no new errors and a successful end in the audit log.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Events.AutomationService;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFeAutomationService;
using Xunit;

namespace AutomationService.Tests
{
    /// <summary>
    /// A run driven by a WCF client, the host composed as the README's example does (the plug-in folders of out/, the
    /// service locator), with 003's service proxy started on the XFe96 simulator (the test's .config).
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// Three levels above the base directory, then out: a base of C:\r\t\bin\Debug\ gives
        /// C:\r\out.
        /// </summary>
        private static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));

        [Fact]
        public void ARunOnTheSimulatorMovesTheServiceWithTheControllersOwnRequests()
        {
            // Loads any assembly the runtime cannot find from out, by simple name plus .dll;
            // returning null when no such file exists lets the load fail as it would without the
            // handler. The handler stays attached for the rest of the process.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Out, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            // Resets the service's static start flag as Host does, since this test composes its
            // own container.
            typeof(XFeAutomationService.AutomationService).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            // An installed instrument's calibration settings, in a data directory of its own.
            if (Directory.Exists(XfeSettings.DataDirectory))
                Directory.Delete(XfeSettings.DataDirectory, true);
            // Each Name=Value pair becomes a Setting whose key gets the suffix 96: DarkTarget=1000
            // gives Key DarkTarget96 and Value 1000.
            new XElement("Configuration", new[] { "DarkTarget=1000", "O2Target=15000", "pHTarget=30000", "MaximumLED=4000", "NumCalibrationPoints=1",
                "CalibrationValidityPercentage=10", "CalibrationFinalValidityPercentage=5" }.Select(s => new XElement("Setting",
                new XAttribute("Key", s.Split('=')[0] + "96"), new XAttribute("Value", s.Split('=')[1]), new XAttribute("Description", ""))))
                .Save(Path.Combine(XfeSettings.DataDirectory, "Config.xml"));

            // The host's part.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(MefEventAggregator).Assembly), new AssemblyCatalog(typeof(IXFEServiceProxy).Assembly));
            // The plug-in folders of out, added beside the event aggregator's and the interfaces'
            // assemblies.
            foreach (string folder in new[] { "Services", "Controllers", "Tests", "DataQCTests", "Instruments" })
                catalog.Catalogs.Add(new DirectoryCatalog(Path.Combine(Out, folder)));
            using (var container = new CompositionContainer(catalog))
            {
                ServiceLocator.SetLocatorProvider(() => new MefServiceLocatorAdapter(container));
                var proxy = container.GetExportedValue<IXFEServiceProxy>();
                var files = container.GetExportedValue<IXfeFileManager>();
                // Shared by the handler's calls: the last LoadProtocol request sets it and the
                // next StartAssay passes it on; it is still null if StartAssay comes first.
                IXfeAssay assay = null;
                // LoadProtocol builds the assay from the named template (here the saved file's
                // full path), StartAssay starts the last one on the controller, and any other
                // request is answered with Ready or NotConnected depending on the controller's
                // connection. The true argument keeps a strong reference to this closure, which
                // nothing else holds.
                container.GetExportedValue<IEventAggregator>().GetEvent<AutomationStateChangeEvent>().Subscribe(request =>
                {
                    if (request.Type == AutomationStateChangeEventType.LoadProtocol)
                        assay = files.CreateAssayFromTemplate(request.Name);
                    else if (request.Type == AutomationStateChangeEventType.StartAssay)
                        proxy.StartAssay(assay);
                    else
                        container.GetExportedValue<IEventAggregator>().GetEvent<SystemStatusSendEvent>().Publish(
                            proxy.IsConnectedToInstrument ? SystemStatusChangeEventType.Ready : SystemStatusChangeEventType.NotConnected);
                }, true);
                proxy.Start();
                // Waits up to 300 × 100 ms, about 30 seconds, for the controller to finish
                // initializing, and goes on without failing if it has not.
                for (int i = 0; i < 300 && proxy.IsInitializing; i++)
                    Thread.Sleep(100);
                var automation = container.GetExportedValue<IXfeAutomationService>();
                Assert.True(automation.Start());

                // A short protocol with the calibrant and the cell plate: a calibration, then a measure instruction of two cycles.
                var template = (XfeAssay)container.GetExportedValue<IAppAndInstrumentLocator>().Instruments.First(i => i.Device == InstrumentTypeID.xfe96).CreateAssay();
                // The template starts as an empty assay of the XFe96 instrument; positions 1 and 2
                // put the calibration before the two-cycle measurement.
                template.Protocol.Instructions.Add(new CalibrationInstruction { Position = 1, InstructionName = "Calibrate", SkipPrecalibration = true, LoadPlateAfterCalibration = true });
                template.Protocol.Instructions.Add(new MeasurementInstruction { Position = 2, InstructionName = "Basal", LoopCount = 2, MixTime = TimeSpan.FromSeconds(1), MeasureTime = TimeSpan.FromSeconds(1) });
                string templateFile = Path.Combine(XfeSettings.DataDirectory, "Short.asyt");
                Assert.True(files.Save(template, templateFile, asTemplate: true));

                var factory = new ChannelFactory<IAutomationService>(new WSHttpBinding(SecurityMode.None), Host.Address);
                try
                {
                    IAutomationService client = factory.CreateChannel();
                    // Length of the error text already there, so the final check sees only text
                    // added during the run.
                    int errors = client.GetErrors().Length;
                    Assert.True(client.LoadTemplate(templateFile));
                    Assert.True(client.Run());
                    Await(client, "Ready to Load Cartridge and Plate", 30);
                    Assert.True(client.OpenTray());
                    Await(client, "Waiting for Cartridge and Plate", 30);
                    Assert.Equal("Open", client.GetTrayStatus());
                    Assert.True(client.LoadCartridge());
                    Await(client, "Calibrating", 30);
                    // Calibration on the simulator gets the longest wait, up to 400 seconds.
                    Await(client, "Ready to Load Cell Plate", 400);
                    Assert.True(client.OpenTray());
                    Await(client, "Waiting for Cell Plate", 30);
                    Assert.True(client.LoadCellPlate());
                    Await(client, "Ready to Unload Cartridge", 120);
                    Assert.True(client.OpenTray());
                    Await(client, "Waiting for Unload Cartridge", 30);
                    Assert.True(client.UnloadCartridge());
                    Await(client, "Ready", 60);
                    Assert.Equal("Closed", client.GetTrayStatus());
                    // Substring from the earlier length leaves only the errors this run added,
                    // which must be none.
                    Assert.Equal("", client.GetErrors().Substring(errors));
                    Assert.Contains(File.ReadAllLines(Path.Combine(XfeSettings.DataDirectory, "AuditLog.txt")), l => l.Contains("Ending Assay with success"));
                }
                finally
                {
                    // Runs even when an assertion fails: the channel is dropped, the service
                    // stops, and the controller is closed and disposed, in that order.
                    factory.Abort();
                    automation.Stop();
                    proxy.CloseController();
                    proxy.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the status, then rereads it every 100 ms until it matches or the deadline passes;
        /// the assertion uses the last status read, so a timeout reports where the run stopped.
        /// With 30 seconds that is about 300 polls.
        /// </summary>
        private static void Await(IAutomationService client, string status, int seconds)
        {
            string now = client.GetStatus();
            for (DateTime end = DateTime.Now.AddSeconds(seconds); now != status && DateTime.Now < end; now = client.GetStatus())
                Thread.Sleep(100);
            Assert.Equal(status, now);
        }
    }
}
