/*
 * Tests the text and XML logs that the client services write to the data directory. Each test
 * deletes its files with Services.Fresh first, so the expected file holds only the lines written
 * here. The audit and test logs write one tab-separated line per entry. Calibration entries build
 * up in an XML file that CalibrationDataFileManager.Entries reads back. The metrics log records
 * service, run and service-visit events, and times are measured from those events.
 */
using System;
using System.IO;
using System.Linq;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Services;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using Xunit;

namespace ClientServices.Tests
{
    public class LogTests
    {
        [Fact]
        public void AuditAndTestLogEntriesAreWrittenAsLines()
        {
            string audit = Services.Fresh("AuditLog.txt");
            string tests = Services.Fresh("TestLog.txt");
            var container = Services.Compose();
            container.GetExportedValue<IAuditLogFileManager>().AddAuditLogEntry(new AuditLogEntry
            {
                TimeStamp = new DateTime(2024, 5, 6, 7, 8, 9), LogType = AuditLogEntryType.Error, ProcessItem = "Error", Details = "Motor stalled\nat home"
            });
            container.GetExportedValue<ITestLogFileManager>().AddTestLogEntry(new TestLogEntry
            {
                TimeStamp = new DateTime(2024, 5, 6, 7, 0, 0), EndTime = new DateTime(2024, 5, 6, 7, 5, 0), TestName = "Motor Test", Result = TestResult.Passed
            });

            // The fields are timestamp, type, process item and details. The newline in the details
            // becomes a space, so each entry stays on one line.
            Assert.Equal(new[] { "2024-05-06 07:08:09\tError\tError\tMotor stalled at home" }, File.ReadAllLines(audit));
            // The fields are start, end, test name and result, followed by an empty final field.
            Assert.Equal(new[] { "2024-05-06 07:00:00\t2024-05-06 07:05:00\tMotor Test\tPassed\t" }, File.ReadAllLines(tests));
        }

        [Fact]
        public void CalibrationEntriesAccumulate()
        {
            Services.Fresh("CalibrationData.xml");
            var calibrations = Services.Get<ICalibrationDataFileManager>();
            calibrations.AddCalibrationDataEntry(new CalibrationData { CartridgeSerial = "12345", CartridgeLot = "99121", O2Data = new AnalyteCalibration { AnalyteName = "O2" } });
            calibrations.AddCalibrationDataEntry(new CalibrationData { CartridgeSerial = "12346", CartridgeLot = "99121" });

            var entries = CalibrationDataFileManager.Entries();
            // Entries come back in the order they were added, and the second add does not replace
            // the first.
            Assert.Equal(new[] { "12345", "12346" }, entries.Select(e => e.CartridgeSerial));
            Assert.Equal("O2", entries[0].O2Data.AnalyteName);
        }

        [Fact]
        public void TheMetricsCountFromTheLastBootAndTheLastServiceEntry()
        {
            Services.Fresh("MetricsLog.txt");
            Services.Fresh("ServiceLog.txt");
            var metrics = Services.Get<IXfeMetricsLogService>();
            // The third argument sets the boot time 5 hours back, so TimeSinceLastBoot should be
            // close to 5 hours.
            metrics.StartService(true, false, DateTime.Now.AddHours(-5));
            metrics.StartRun();
            metrics.EndRun(true, "V0000199011B", "W12345", null, null, 37, 36.9, 37.1);
            // ToShortDateString drops the time of day, so the service time counts from midnight 40
            // days ago. That is why the allowed range runs from 40 to 41 days.
            metrics.WriteFSEEntry(new ServiceLogEntry { Date = DateTime.Now.AddDays(-40).ToShortDateString(), FSE = "FSE", Service = "Yearly service" });

            Assert.InRange(metrics.TimeSinceLastBoot.TotalHours, 4.99, 5.01);
            Assert.InRange(metrics.TimeSinceLastService.TotalDays, 40, 41);
            // The second tab-separated field of each line names the event, one line per call and
            // in call order. WriteFSEEntry adds no line to this file.
            Assert.Equal(new[] { "ServiceStart", "RunStart", "RunEnd" }, File.ReadAllLines(XfeMetricsLogService.LogFile).Select(l => l.Split('\t')[1]));
        }
    }
}
