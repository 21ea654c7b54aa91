using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FirmwareLoader.Tests
{
    /// <summary>The program's jobs, run as the README starts it: a firmware file loaded onto the board line by line,
    /// and each way it fails with exit code 1.</summary>
    public class ProgramTests
    {
        [Fact]
        public void WithoutAFileTheUsageIsAnError()
        {
            using (var install = new Installation("/nonexistent"))
            {
                // "-v" without "-lb filename" stops the program at the usage check, which exits
                // with 1.
                Assert.Equal(1, install.Run(out string output, "-v"));
                Assert.Contains("Error in command usage: -lb filename", output);
            }
        }

        [Fact]
        public void AMissingPlugInFolderIsReported()
        {
            // Built with without: "Tests". The run must fail with 1, and the output must name both
            // the exception type and the folder that was not found.
            using (var install = new Installation("/nonexistent", without: "Tests"))
            {
                Assert.Equal(1, install.Run(out string output, "-lb", install.Firmware(), "-v"));
                Assert.Contains("XfeInstallationException", output);
                Assert.Contains("Tests was not found", output);
            }
        }

        [Fact]
        public void TheFirmwareIsLoadedOntoTheInstrument()
        {
            using (var instrument = new StandIn())
            using (var install = new Installation(instrument.Port))
            {
                string file = install.Firmware();
                Assert.Equal(0, install.Run(out string output, "-lb", file, "-v"));
                Assert.Contains("Instrument is : xfe8", output);
                Assert.Contains("Upload completed.", output);
                // Trim drops trailing whitespace, so EndsWith proves the completion message is the
                // last thing printed.
                Assert.EndsWith("Firmware Update complete.", output.Trim());
                // Every record but the header went to the main board's loader as a firmware-line frame (FB).
                lock (instrument.Received)
                    Assert.Equal(5, instrument.Received.Count(f => Regex.IsMatch(f, "^E3-05-..-FB-")));
            }
        }

        [Fact]
        public void ARecordTheBoardRefusesFailsTheUpdate()
        {
            using (var instrument = new StandIn())
            using (var install = new Installation(instrument.Port))
            {
                Assert.Equal(1, install.Run(out string output, "-lb", install.Firmware(corrupt: true), "-v"));
                Assert.Contains("Error : Unspecified", output);
                Assert.Contains("Error during load of firmware", output);
                Assert.DoesNotContain("Firmware Update complete.", output);
            }
        }

        [Fact]
        public void WithoutAnInstrumentTheUpdateFails()
        {
            using (var install = new Installation("/nonexistent"))
            {
                Assert.Equal(1, install.Run(out string output, "-lb", install.Firmware(), "-v"));
                // With no port to open, the instrument type resolves to "noInstrument" and the
                // update stops with a connection error.
                Assert.Contains("Instrument is : noInstrument", output);
                Assert.Contains("Error cannot connect to instrument", output);
            }
        }
    }
}
