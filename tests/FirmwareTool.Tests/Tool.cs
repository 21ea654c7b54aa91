using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using FirmwareLoader.Tests;
using Microsoft.Practices.Prism.MefExtensions;
using Microsoft.Practices.Prism.MefExtensions.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Infrastructure.Interfaces.Services;

namespace FirmwareTool.Tests
{
    /// <summary>
    /// FirmwareTool composed as its ApplicationBootstrapper composes it, from out/ (FirmwareTool.exe beside its plug-in
    /// folders): the bootstrapper's own ConfigureAggregateCatalog builds the catalog, Prism's event aggregator is added
    /// and the service locator set over the container. Of the tool's own assembly only InstrumentManager goes in: the
    /// rest are WPF types (App, MainWindow), which Mono cannot load. The tool loads an instrument type only beside its
    /// licence file and the tests ship none: licensed, the test host itself adds out/Instruments.
    /// (Internal: the test discovery does not look into it, so FirmwareTool.exe is first loaded by a test, once
    /// ToolTests has Installation resolve it in out/.)
    /// </summary>
    internal sealed class Tool
    {
        public readonly AggregateCatalog Catalog = new AggregateCatalog();

        public Tool(bool licensed)
        {
            var bootstrapper = new ApplicationBootstrapper();
            typeof(MefBootstrapper).GetProperty("AggregateCatalog", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bootstrapper, Catalog);
            typeof(ApplicationBootstrapper).GetMethod("ConfigureAggregateCatalog", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bootstrapper, null);
            var composed = new AggregateCatalog(Catalog.Catalogs.Where(c => !(c is AssemblyCatalog a && a.Assembly == typeof(InstrumentManager).Assembly)));
            composed.Catalogs.Add(new TypeCatalog(typeof(InstrumentManager), typeof(MefEventAggregator)));
            if (licensed)
                composed.Catalogs.Add(new DirectoryCatalog(Path.Combine(Installation.Out, "Instruments")));
            var locator = new MefServiceLocatorAdapter(new CompositionContainer(composed));
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        /// <summary>The tool's InstrumentManager, the instrument's port in its settings (as the last one that worked).</summary>
        public InstrumentManager Manager(string port)
        {
            var manager = ServiceLocator.Current.GetInstance<InstrumentManager>();
            manager.ConfigurationService.Set(ConfigurationSetting.INSTRUMENT_PORT, port, "");
            return manager;
        }

        /// <summary>An S19 file of 64 data bytes in 16-byte S1 records named for the XFe8 main board (part 102276-251,
        /// revision 2.07), optionally with a record whose checksum is wrong.</summary>
        public static string Firmware(string dir, bool corrupt)
        {
            var lines = new List<string> { "S0030000FC" };
            for (int address = 0x4000; address < 0x4040; address += 16)
            {
                var record = new List<byte> { 19, (byte)(address >> 8), (byte)address };
                record.AddRange(Enumerable.Range(address, 16).Select(b => (byte)b));
                byte sum = (byte)~record.Sum(b => b);
                if (corrupt && address == 0x4020) sum++;
                lines.Add("S1" + string.Concat(record.Select(b => b.ToString("X2"))) + sum.ToString("X2"));
            }
            lines.Add("S9030000FC");
            string file = Path.Combine(Directory.CreateDirectory(dir).FullName, "102276-251_H2_S07.s19");
            File.WriteAllLines(file, lines);
            return file;
        }
    }
}
