using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace FirmwareLoader.Tests
{
    /// <summary>
    /// FirmwareLoader.exe installed in a folder of its own: a copy of the program beside links to everything else in
    /// out/ (one plug-in folder may be left out), its .config naming a data directory whose Config.xml names the
    /// instrument's port. The program runs there as the README starts it; out/libxfeserial.so is preloaded from the
    /// test process's environment (.ci/run exports LD_PRELOAD).
    /// </summary>
    public sealed class Installation : IDisposable
    {
        public static readonly string Out = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "out"));
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "fwl-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        static Installation()
        {
            // The program and what it names are found in out/ (FirmwareLoader.exe is not copied beside the tests).
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string name = new AssemblyName(e.Name).Name;
                string file = new[] { ".dll", ".exe" }.Select(x => Path.Combine(Out, name + x)).FirstOrDefault(File.Exists);
                return file == null ? null : Assembly.LoadFrom(file);
            };
        }

        public Installation(string port, string without = null)
        {
            string data = Path.Combine(Dir, "data");
            Directory.CreateDirectory(data);
            var links = Directory.GetFileSystemEntries(Out).Select(Path.GetFileName)
                .Where(n => n != "FirmwareLoader.exe" && n != "FirmwareLoader.exe.config" && n != without);
            Process.Start(new ProcessStartInfo("ln", "-s " + string.Join(" ", links.Select(n => "'" + Path.Combine(Out, n) + "'")) + " " + Dir)
                { UseShellExecute = false }).WaitForExit();
            File.Copy(Path.Combine(Out, "FirmwareLoader.exe"), Path.Combine(Dir, "FirmwareLoader.exe"));
            File.WriteAllText(Path.Combine(Dir, "FirmwareLoader.exe.config"),
                "<configuration><appSettings><add key=\"DataDirectory\" value=\"" + data + "\" /></appSettings></configuration>");
            File.WriteAllText(Path.Combine(data, "Config.xml"),
                "<Configuration><Setting Key=\"INSTRUMENT_PORT\" Value=\"" + port + "\" Description=\"\" /></Configuration>");
        }

        /// <summary>An S19 file of 64 data bytes in 16-byte S1 records named for the XFe8 main board (part 102276-251,
        /// revision 2.07), optionally with a record whose checksum is wrong.</summary>
        public string Firmware(bool corrupt = false)
        {
            return XfeTests.S19File.Write(Path.Combine(Dir, "102276-251_H2_S07.s19"), corrupt);
        }

        /// <summary>Runs the program to its end; returns its exit code, with what it printed.</summary>
        public int Run(out string output, params string[] args)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(Dir, "FirmwareLoader.exe") + " " + string.Join(" ", args))
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>The instrument stand-in (out/InstrumentStandIn.exe) on a pseudo-terminal of its own, tracing the frames
    /// it receives; killed at the end.</summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Process process;
        public readonly string Port = Path.Combine(Path.GetTempPath(), "xfe-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        public readonly List<string> Received = new List<string>();

        public StandIn(bool xfe24 = false)
        {
            var start = new ProcessStartInfo("mono", Path.Combine(Installation.Out, "InstrumentStandIn.exe") + " -v --port " + Port + (xfe24 ? " --xfe24" : ""))
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables.Remove("LD_PRELOAD");
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("<- ")) lock (Received) Received.Add(e.Data.Substring(3)); };
            process.BeginErrorReadLine();
            string line = process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("ready"))
                throw new InvalidOperationException("stand-in did not start: " + line);
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }
    }
}
