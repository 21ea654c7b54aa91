/*
 * Appends metrics events as an invariant timestamp, an event kind and name=value fields, each
 * flattened by OneLine. Engineer service entries go to a second file the same way. Boot time and
 * run start are held in memory, so TimeSinceLastBoot and the run length depend on StartService and
 * StartRun having been called on this shared instance. One lock serializes all reads and appends.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using XFE.Client.Domain.Assay.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services
{
    /// <summary>
    /// The instrument's usage metrics, one tab-separated line per event in MetricsLog.txt under the data directory
    /// (service start and stop, run start and end, idle time, reboot warnings), and the service log, ServiceLog.txt
    /// (date, engineer, service done). The time since the last service counts from the newest service log entry, or
    /// from the first metrics entry when there is none.
    /// </summary>
    [Export(typeof(IXfeMetricsLogService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class XfeMetricsLogService : IXfeMetricsLogService
    {
        private readonly object _lock = new object();
        /// <summary>
        /// Until StartService sets it, the boot time is the moment this instance was created.
        /// </summary>
        private DateTime _lastBootTime = DateTime.Now;
        /// <summary>
        /// Stays at its default until the first StartRun; EndRun reads that default as an unknown
        /// run length.
        /// </summary>
        private DateTime _runStarted;

        public static string LogFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "MetricsLog.txt"); }
        }

        public static string ServiceLogFile
        {
            get { return Path.Combine(XfeSettings.DataDirectory, "ServiceLog.txt"); }
        }

        public TimeSpan TimeSinceLastBoot
        {
            get { return DateTime.Now - _lastBootTime; }
        }

        public TimeSpan TimeSinceLastService
        {
            get
            {
                DateTime? last = null;
                lock (_lock)
                {
                    if (File.Exists(ServiceLogFile))
                        last = File.ReadAllLines(ServiceLogFile).Select(line => ParseDate(line.Split('\t')[0])).Where(d => d.HasValue).Max();
                    if (!last.HasValue && File.Exists(LogFile))
                        last = File.ReadAllLines(LogFile).Select(line => ParseDate(line.Split('\t')[0])).FirstOrDefault(d => d.HasValue);
                }
                // No date from either file gives zero. Example: a newest service date ten days
                // back gives about ten days.
                return last.HasValue ? DateTime.Now - last.Value : TimeSpan.Zero;
            }
        }

        public void StartService(bool barcodeConnected, bool initialAutozeroValid, DateTime lastBootTime)
        {
            _lastBootTime = lastBootTime;
            // Bools are written as True or False.
            Write("ServiceStart", "Barcode=" + barcodeConnected, "AutozeroValid=" + initialAutozeroValid,
                "LastBoot=" + lastBootTime.ToString("s", CultureInfo.InvariantCulture));
        }

        public void CloseService()
        {
            Write("ServiceStop");
        }

        public void StartRun()
        {
            _runStarted = DateTime.Now;
            Write("RunStart");
        }

        public void EndRun(bool standardDataRun, string plateBarcode, string cartridgeBarcode, AnalyteCalibration o2Calibration,
            AnalyteCalibration pHCalibration, double temperature, double calibrationStartTemperature, double calibrationEndTemperature)
        {
            // Minutes take one decimal (95 s gives 1.6) and are blank without StartRun. The start
            // is never reset, so a second EndRun measures from the same start.
            Write("RunEnd", "StandardData=" + standardDataRun, "Plate=" + plateBarcode, "Cartridge=" + cartridgeBarcode,
                "O2Target=" + (o2Calibration == null ? "" : o2Calibration.TargetEmissionValue.ToString(CultureInfo.InvariantCulture)),
                "pHTarget=" + (pHCalibration == null ? "" : pHCalibration.TargetEmissionValue.ToString(CultureInfo.InvariantCulture)),
                "Temperature=" + temperature.ToString(CultureInfo.InvariantCulture),
                "CalibrationTemperatures=" + calibrationStartTemperature.ToString(CultureInfo.InvariantCulture) + "-" + calibrationEndTemperature.ToString(CultureInfo.InvariantCulture),
                "RunMinutes=" + (_runStarted == default(DateTime) ? "" : (DateTime.Now - _runStarted).TotalMinutes.ToString("F1", CultureInfo.InvariantCulture)));
        }

        public void WriteIdleTime(double idleHours)
        {
            Write("Idle", "Hours=" + idleHours.ToString(CultureInfo.InvariantCulture));
        }

        public void WriteRebootWarning(DateTime time, string answer)
        {
            Write("RebootWarning", "Time=" + time.ToString("s", CultureInfo.InvariantCulture), "Answer=" + answer);
        }

        public void WriteFSEEntry(ServiceLogEntry entry)
        {
            lock (_lock)
                File.AppendAllText(ServiceLogFile, string.Join("\t", AuditLogFileManager.OneLine(entry.Date), AuditLogFileManager.OneLine(entry.FSE),
                    AuditLogFileManager.OneLine(entry.Service)) + Environment.NewLine);
        }

        private void Write(string kind, params string[] values)
        {
            string line = DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + "\t" + kind
                + string.Concat(values.Select(v => "\t" + AuditLogFileManager.OneLine(v)));
            lock (_lock)
                File.AppendAllText(LogFile, line + Environment.NewLine);
        }

        /// <summary>A service log date as the callers write it (the short date of the machine), or an invariant one.</summary>
        private static DateTime? ParseDate(string text)
        {
            DateTime date;
            // The machine culture is tried first, so text with the day and month in either order
            // is read the way that culture orders them.
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            return null;
        }
    }
}
