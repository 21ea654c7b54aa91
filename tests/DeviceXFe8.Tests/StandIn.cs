using System;
using System.Diagnostics;
using System.IO;

namespace DeviceXFe8.Tests
{
    /// <summary>
    /// The instrument stand-in (out/InstrumentStandIn.exe) on a pseudo-terminal of its own, for one test: started
    /// before, killed after; operator actions go to its standard input. The test process opens the port with
    /// out/libxfeserial.so preloaded (.ci/run exports LD_PRELOAD).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process process;
        public readonly string Port = Path.Combine(Path.GetTempPath(), "xfe-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public StandIn(bool xfe24 = false)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(DeviceHost.Out, "InstrumentStandIn.exe") + " --port " + Port + (xfe24 ? " --xfe24" : ""))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("ready"))
                throw new InvalidOperationException("stand-in did not start: " + line);
        }

        /// <summary>An operator action ("door open", "cartridge in", ...); returns the instrument's state line.</summary>
        public string Operator(string action)
        {
            lock (process)
            {
                process.StandardInput.WriteLine(action);
                return process.StandardOutput.ReadLine();
            }
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>The Windows 10 scanner's labels (the scanner stand-in's file, SNAPI_SCANNER_FILE) for one test.</summary>
    public sealed class ScannerFile : IDisposable
    {
        private readonly string file = Path.GetTempFileName();

        public ScannerFile(string labels)
        {
            File.WriteAllText(file, labels + "\n");
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", file);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SNAPI_SCANNER_FILE", null);
            File.Delete(file);
        }
    }
}
