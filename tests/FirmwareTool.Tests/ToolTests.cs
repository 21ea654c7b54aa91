using System.Linq;
using FirmwareLoader.Tests;
using Xunit;

namespace FirmwareTool.Tests
{
    /// <summary>
    /// The tool's connect, as ShellViewModel drives it through InstrumentManager, behind its licence check (the
    /// controller's upload is tested in DeviceXFe8.Tests). The XFe8 is the stand-in.
    /// </summary>
    public class ToolTests
    {
        static ToolTests()
        {
            // Installation resolves FirmwareTool.exe and what it names in out/.
            string unused = Installation.Out;
        }

        /// <summary>The tool loads the instrument types only beside their licence files (none here): the controller
        /// named in the settings is chosen for the instrument found, yet the connect fails, and ShellViewModel shows
        /// "No Connection" (it showed "Ready" whenever a controller had been chosen).</summary>
        [Fact]
        public void WithoutTheInstrumentLicenceTheToolDoesNotConnect()
        {
            using (var instrument = new StandIn())
            {
                var tool = new Tool();
                var loaded = tool.Catalog.Catalogs.Select(c => c.ToString()).ToList();
                Assert.DoesNotContain(loaded, c => c.Contains("XfeInstruments"));
                Assert.Contains(loaded, c => c.Contains("ControllerXFe_8"));
                Assert.DoesNotContain(loaded, c => c.Contains("ControllerXFe_24"));
                InstrumentManager manager = tool.Manager(instrument.Port);
                Assert.False(manager.InitializeInstrument());
                Assert.NotNull(manager.GetController());
            }
        }
    }
}
