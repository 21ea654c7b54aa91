/*
 * Exercises the kiosk service by calling its protected service-manager entry points through
 * reflection, then reading back what it left behind: event log messages, registry values, the
 * semaphore file and the arguments passed to shutdown.exe. The static constructor builds a private
 * environment once per process: a registry folder, the Windows keys the tasks expect, and a script
 * on PATH named shutdown.exe. Each test instance then gets its own event log folder and starts
 * with no semaphore, no shutdown record and simulation off. The registry persists across tests in
 * the process, so each test asserts only values its own command writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using Microsoft.Win32;
using Xfe.Services.Kiosk;
using Xunit;

namespace Kiosk.Tests
{
    /// <summary>
    /// Drives the kiosk service as the service manager does (OnStart, OnCustomCommand), with Mono's event log,
    /// registry and a recording shutdown.exe in private folders, so no run touches the machine.
    /// </summary>
    public class KioskServiceTests : IDisposable
    {
        /// <summary>
        /// One folder per test process, so separate runs on one machine never share a registry, log
        /// or shutdown record.
        /// </summary>
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "kiosk-tests-" + Process.GetCurrentProcess().Id);
        private static readonly string ShutdownRecord = Path.Combine(Root, "shutdown.args");

        static KioskServiceTests()
        {
            Directory.CreateDirectory(Path.Combine(Root, "bin"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            string fake = Path.Combine(Root, "bin", "shutdown.exe");
            // The script appends its arguments as one line, so a reboot request is read back from
            // ShutdownRecord instead of restarting the machine.
            File.WriteAllText(fake, "#!/bin/sh\necho \"$@\" >> '" + ShutdownRecord + "'\n");
            // The script must be executable for the service's call to run it. WaitForExit ensures
            // chmod has finished before any test starts.
            Process.Start("chmod", "+x '" + fake + "'").WaitForExit();
            // Prepending the folder makes this shutdown.exe the first one found on PATH.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
            // The keys a Windows machine already holds, which the tasks open and do not create.
            foreach (var key in new[] { @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon", @"SYSTEM\CurrentControlSet\Control\Terminal Server",
                                        @"SYSTEM\CurrentControlSet\Control\Error Message Instrument", @"SOFTWARE\Microsoft\Windows Embedded\KeyboardFilter\CustomFilters",
                                        @"SOFTWARE\Microsoft\Windows Embedded\KeyboardFilter\CustomScancodes" })
                Registry.LocalMachine.CreateSubKey(key).Dispose();
        }

        /// <summary>
        /// A new folder for every instance, and xunit makes one instance per test, so Log() sees
        /// only the messages written during the current test.
        /// </summary>
        private readonly string logDir = Path.Combine(Root, "eventlog-" + Guid.NewGuid().ToString("N"));

        public KioskServiceTests()
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + logDir);
            // Clears the simulation flag that TestModeOnlyLogsTheTasks sets, since environment
            // variables are shared by the whole process.
            Environment.SetEnvironmentVariable("SIMULATEKIOSK", null);
            // With no semaphore file the service starts in Maintenance mode. Tests that need Kiosk
            // mode create the file themselves.
            File.Delete(TalnoZaKioskService.SemaphoreFilePath);
            File.Delete(ShutdownRecord);
        }

        public void Dispose()
        {
            File.Delete(TalnoZaKioskService.SemaphoreFilePath);
        }

        private static void Call(ServiceBase service, string method, params object[] args)
        {
            // OnStart, OnStop and OnCustomCommand are protected on ServiceBase. Invoking the base
            // MethodInfo still dispatches to the service's override, as the service manager would.
            typeof(ServiceBase).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, args);
        }

        private string[] Log()
        {
            // Entries come from the folder MONO_EVENTLOG_TYPE names for this test. Messages are
            // trimmed so that equality checks ignore trailing whitespace.
            using (var log = new EventLog("Syvaren Bioscience"))
                return log.Entries.Cast<EventLogEntry>().Select(e => e.Message.Trim()).ToArray();
        }

        [Fact]
        public void StartReportsTheModeTheSemaphoreGives()
        {
            using (var service = new TalnoZaKioskService())
            {
                // The string[] is wrapped in an object[] because a string[] passed straight to
                // params object[] would be taken as the argument array itself, calling OnStart
                // with no arguments.
                Call(service, "OnStart", new object[] { new string[0] });
                Call(service, "OnStop");
            }
            // Creating the semaphore before the second start switches the reported mode from
            // Maintenance to Kiosk.
            File.Create(TalnoZaKioskService.SemaphoreFilePath).Dispose();
            using (var service = new TalnoZaKioskService())
                Call(service, "OnStart", new object[] { new string[0] });

            var started = Log().Where(m => m.StartsWith("SymeNo Started")).ToArray();
            // Both services log to the same folder, so the two start messages appear in start
            // order.
            Assert.Equal(new[] { "SymeNo Started in Maintenance mode", "SymeNo Started in Kiosk mode" }, started);
        }

        [Fact]
        public void KioskCommandLocksInOrderWritesTheSemaphoreAndReboots()
        {
            using (var service = new TalnoZaKioskService())
                Call(service, "OnCustomCommand", TalnoZaKioskService.KioskMode);

            // Keeps only task progress lines in logged order: "Executing" for a task that runs,
            // "Task" for a disabled one, "Error" for a failed one.
            var steps = Log().Where(m => m.StartsWith("Executing") || m.StartsWith("Task ") || m.StartsWith("Error")).ToArray();
            Assert.StartsWith("Executing SetExplorerProcess lock", steps[0]);
            Assert.Equal("Executing DisableRemoteDesktopTask lock", steps[1]);
            Assert.Equal("Task EnableWindowsFirewallTask disabled", steps[2]);
            Assert.Equal("Executing DisableLogoutTask lock", steps.Last());
            // A failing task is logged and the sequence carries on: the last task still runs, and
            // the semaphore and reboot still follow.
            Assert.Contains(steps, m => m.StartsWith("Error while executing task DisableAutoPlayTask"));
            Assert.True(File.Exists(TalnoZaKioskService.SemaphoreFilePath));
            Assert.Equal("/r /t 0", File.ReadAllText(ShutdownRecord).Trim());
            using (var winlogon = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon"))
            {
                Assert.EndsWith("AlreTor.exe", (string)winlogon.GetValue("Shell"));
                // Compared through ToString, so the check passes whether the value was stored as
                // text or as a number.
                Assert.Equal("1", winlogon.GetValue("ForceAutoLogon").ToString());
            }
        }

        [Fact]
        public void MaintenanceCommandUnlocksInReverseAndDeletesTheSemaphore()
        {
            File.Create(TalnoZaKioskService.SemaphoreFilePath).Dispose();
            using (var service = new TalnoZaKioskService())
                Call(service, "OnCustomCommand", TalnoZaKioskService.MaintenanceMode);

            // Unlocking walks the tasks backwards, so the task locked last is unlocked first.
            var steps = Log().Where(m => m.StartsWith("Executing")).ToArray();
            Assert.Equal("Executing DisableLogoutTask unlock", steps[0]);
            Assert.Equal("Executing SetExplorerProcess unlock", steps.Last());
            // With the semaphore gone, the next start reports Maintenance mode.
            Assert.False(File.Exists(TalnoZaKioskService.SemaphoreFilePath));
            Assert.Equal("/r /t 0", File.ReadAllText(ShutdownRecord).Trim());
            using (var winlogon = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon"))
                Assert.Equal("explorer.exe", winlogon.GetValue("Shell"));
        }

        [Fact]
        public void TestModeOnlyLogsTheTasks()
        {
            // Reset again by the next test's constructor.
            Environment.SetEnvironmentVariable("SIMULATEKIOSK", "1");
            using (var service = new TalnoZaKioskService())
                Call(service, "OnCustomCommand", TalnoZaKioskService.KioskMode);

            var log = Log();
            Assert.Contains("Skipping execution of LockKeyboardTask lock for simulation mode", log);
            // In simulation no task runs, yet the semaphore is still written.
            Assert.DoesNotContain(log, m => m.StartsWith("Executing"));
            Assert.True(File.Exists(TalnoZaKioskService.SemaphoreFilePath));
        }

        [Fact]
        public void GarbageCommandLogsTheMemoryFigures()
        {
            using (var service = new TalnoZaKioskService())
                Call(service, "OnCustomCommand", TalnoZaKioskService.TakeOutTheTrash);

            var log = Log();
            // Only the prefixes are checked, since the memory figures change from run to run.
            Assert.Contains(log, m => m.StartsWith("Received GC command. Total memory allocated:"));
            Assert.Contains(log, m => m.StartsWith("GC Complete. Total memory allocated:"));
        }
    }
}
