/*
 * Runs as a Windows service that switches the machine between kiosk and maintenance mode on custom
 * control commands. The constructor re-registers its event log source and builds the task list by
 * reflection: ILockKiosks types carrying KioskServiceTaskAttribute, sorted by Order. The kiosk
 * command runs Lock on each task not marked Disable, writes the semaphore file and calls reboot;
 * the maintenance command runs Unlock in reverse order, deletes the file and calls reboot. The
 * file's presence is the recorded mode that OnStart reports. A three-hour timer and a third
 * command trigger logged garbage collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Timers;
using XFE.Infrastructure;
using XFE.Infrastructure.Helpers;

namespace Xfe.Services.Kiosk
{
    /// <summary>
    /// Implements service for running XF software inside of kiosk mode.
    /// </summary>
    public class TalnoZaKioskService : ServiceBase
    {
        /// <summary>
        /// Custom command codes sent through the service controller; Windows only delivers values
        /// 128 to 255 to OnCustomCommand, and these three fall in that range.
        /// </summary>
        public const int MaintenanceMode = 142;
        public const int KioskMode = 184;
        public const int TakeOutTheTrash = 200;
        public const string KioskServiceName = "SymeNo";
        private const string Logsource = KioskServiceName;
        private const string Logname = "Syvaren Bioscience";

        /// <summary>
        /// SemaphoreFilename is a const, so referring to it before its declaration is fine.
        /// </summary>
        public static readonly string SemaphoreFilePath = Path.Combine(XfeSettings.DataDirectory, SemaphoreFilename);
        private const string SemaphoreFilename = "semaphore.lck";

        private bool TestMode;
        readonly IList<ILockKiosks> _tumblers;
        private Timer _gcTimer;
        private bool disposed;
        private IContainer components;
        private EventLog eventLog;

        #region Mode Control

        /// <summary>
        /// Locks down the computer into kiosk mode by running each enabled lockdown task in order,
        /// writing the semaphore and rebooting.
        /// </summary>
        private void LockEnvironment()
        {
            // Each task runs in its own try block, so one failing task is logged and the rest
            // still run.
            foreach (var task in _tumblers)
            {
                var typeName = task.GetType().Name;
                var disabled = false;
                try
                {
                    var attr = task.GetType().GetCustomAttributes(typeof(KioskServiceTaskAttribute), true).FirstOrDefault(x => x is KioskServiceTaskAttribute);
                    if (attr != null) disabled = ((KioskServiceTaskAttribute)attr).Disable;
                    if (!disabled)
                    {
                        // TestMode only suppresses task.Lock; the semaphore write and the reboot
                        // below still happen.
                        if (TestMode)
                            eventLog.WriteEntry("Skipping execution of " + typeName + " lock for simulation mode");
                        else
                        {
                            eventLog.WriteEntry("Executing " + typeName + " lock");
                            task.Lock();
                        }
                    }
                    else
                    {
                        eventLog.WriteEntry("Task " + typeName + " disabled");
                    }
                }
                catch (Exception e)
                {
                    eventLog.WriteEntry(string.Format("Error while executing task {0}: {1}. Kiosk not completely locked", typeName, e));
                }
            }
            // The semaphore is written even if some tasks failed, so the machine reboots marked as
            // kiosk mode.
            WriteSemaphore();

            eventLog.WriteEntry("Locked. Rebooting.");
            XfeHelper.Reboot(0);
        }

        private void UnlockEnvironment()
        {
            // _tumblers is typed IList, so Reverse here is the LINQ extension that yields a
            // reversed sequence without reordering the list; tasks unlock highest Order first.
            foreach (var task in _tumblers.Reverse())
            {
                var typeName = task.GetType().Name;
                var disabled = false;
               
                try
                {
                    var attr = task.GetType().GetCustomAttributes(typeof(KioskServiceTaskAttribute), true).FirstOrDefault(x => x is KioskServiceTaskAttribute);
                    if (attr != null) disabled = ((KioskServiceTaskAttribute)attr).Disable;
                    if (!disabled)
                    {
                        if (TestMode)
                            eventLog.WriteEntry("Skipping execution of " + typeName + " unlock for simulation mode");
                        else
                        {
                            eventLog.WriteEntry("Executing " + typeName + " unlock");
                            task.Unlock();
                        }
                    }
                    else
                        eventLog.WriteEntry("Task " + typeName + " disabled");
                }
                catch (Exception e)
                {
                    eventLog.WriteEntry(string.Format("Error while executing task {0}: {1}", typeName, e));
                }
            }

            DeleteSemaphore();
            eventLog.WriteEntry("Unlocked. Rebooting.");
            XfeHelper.Reboot(0);
        }

        #endregion

        #region ServiceBase Members

        protected override void OnStart(string[] args)
        {
            // The timer is created in the constructor; OnStart only attaches the handler and
            // starts it, and OnStop reverses both.
            _gcTimer.Elapsed += Elapsed;
            _gcTimer.Start();
            
            // The mode is only reported here, read from whether the semaphore file exists; no task
            // is run at start.
            var desiredMode = CheckForSemaphore() ? "Kiosk" : "Maintenance";
            var testMode = TestMode ? "(Test)" : "";
            eventLog.WriteEntry("SymeNo Started in " + desiredMode + " mode " + testMode);
        }

        protected override void OnStop()
        {
            _gcTimer.Stop();
            _gcTimer.Elapsed -= Elapsed;
            eventLog.WriteEntry("Kiosk Service Stopped");
        }

        protected override void OnCustomCommand(int command)
        {
            switch (command)
            {
                case MaintenanceMode:
                    eventLog.WriteEntry("Received Maintenance Mode command.");
                    UnlockEnvironment();
                    break;
                case KioskMode:
                    eventLog.WriteEntry("Received Kiosk Mode command.");
                    LockEnvironment();
                    break;
                case TakeOutTheTrash:
                    CollectGarbage(false);
                    break;
                default:
                    eventLog.WriteEntry(string.Format("Received unknown command {0}", command));
                    break;
            }
        }
        /// <summary>
        /// Raised by the timer every three hours on a thread-pool thread; it runs the same logged
        /// collection as the TakeOutTheTrash command.
        /// </summary>
        void Elapsed(object sender, ElapsedEventArgs e)
        {
            CollectGarbage(true);
        }
        private void CollectGarbage(bool auto)
        {
            try
            {
                var message = auto ? "Scheduled GC" : "Received GC command";
                // The first reading passes false and does not force a collection; the second
                // passes true and waits for collection before reporting. N0 adds group separators,
                // for example 12345678 as 12,345,678 in en-US.
                eventLog.WriteEntry(string.Format("{0}. Total memory allocated: {1:N0}", message, GC.GetTotalMemory(false)));
                GC.Collect();
                eventLog.WriteEntry(string.Format("GC Complete. Total memory allocated: {0:N0}", GC.GetTotalMemory(true)));
            }
            catch (Exception ex)
            {
                eventLog.WriteEntry(string.Format("Error during GC: {0}", ex));
            }
        }
        #endregion

        #region Semaphore

        /// <summary>
        /// During kiosk mode it's likely that unlocking will not be allowed. In the event this service image
        /// must be unlocked in a controlled environment we can write a file to a preconditioned place we can
        /// dynamically check prior to unlocking.
        /// </summary>
        private void WriteSemaphore()
        {
            // Returning when the file already exists keeps File.Create from truncating it; the
            // using disposes the returned stream at once, leaving an empty file whose presence is
            // the whole signal.
            if (CheckForSemaphore()) return;
            using (File.Create(SemaphoreFilePath));
        }

        private void DeleteSemaphore()
        {
            if (!CheckForSemaphore()) return;
            File.Delete(SemaphoreFilePath);
        }

        private bool CheckForSemaphore()
        {
            return File.Exists(SemaphoreFilePath);
        }
        #endregion
        
        #region Constructor and Dispose

        public TalnoZaKioskService()
        {
            InitializeComponent();

            // Deleting an existing source first lets CreateEventSource register it fresh under
            // Logname; both calls require administrative rights.
            if (EventLog.SourceExists(Logsource))
            {
                EventLog.DeleteEventSource(Logsource);
            }

            EventLog.CreateEventSource(Logsource, Logname);
            eventLog.Source = Logsource;
            eventLog.Log = Logname;
            eventLog.WriteEntry("Log Source Created");

            _tumblers = new List<ILockKiosks>();
            // Reflection collects every type in this assembly carrying KioskServiceTaskAttribute;
            // since the attribute disallows multiples, each such type yields one pair.
            var impls = from type in Assembly.GetExecutingAssembly().GetTypes()
                where type.GetCustomAttributes(typeof (KioskServiceTaskAttribute), true).Length > 0
                from attr in type.GetCustomAttributes(typeof (KioskServiceTaskAttribute), true)
                select new {type, attr};

            // OrderBy is a stable sort, so tasks with equal Order keep the order GetTypes
            // returned, which is not fixed.
            foreach (var impl in impls.OrderBy(e => ((KioskServiceTaskAttribute) e.attr).Order).Select(e => e.type))
            {
                // Only types implementing ILockKiosks, matched by interface name, with a public
                // parameterless constructor are instantiated; others are silently skipped.
                if (impl.GetInterface(typeof (ILockKiosks).Name) != null)
                {
                    var constructor = impl.GetConstructor(Type.EmptyTypes);
                    if (constructor != null)
                    {
                        _tumblers.Add((ILockKiosks) constructor.Invoke(new object[0]));
                    }
                }
            }
            
            eventLog.WriteEntry("Tasks loaded");

            // AutoReset makes the timer fire repeatedly; three hours is 10,800,000 milliseconds.
            _gcTimer = new Timer
            {
                AutoReset = true,
                Interval = TimeSpan.FromHours(3).TotalMilliseconds
            };
            // Any non-empty SIMULATEKIOSK environment variable, as seen by the service process,
            // turns on test mode.
            TestMode = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SIMULATEKIOSK"));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls no-ops, so the event log and timer are
            // disposed at most once.
            if (!disposed)
            {
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();

                    eventLog.Dispose();
                    _gcTimer.Dispose();
                }
                base.Dispose(disposing);
                disposed = true;
            }
        }

        /// <summary>
        /// Creates the event log component and sets ServiceName inside its BeginInit/EndInit pair;
        /// the constructor must call this before using eventLog.
        /// </summary>
        private void InitializeComponent()
        {
            eventLog = new EventLog();
            ((ISupportInitialize) (eventLog)).BeginInit();
            ServiceName = KioskServiceName;
            ((ISupportInitialize) (eventLog)).EndInit();
        }

        #endregion
    }
}
