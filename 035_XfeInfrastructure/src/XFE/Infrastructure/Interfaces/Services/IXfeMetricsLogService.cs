using System;
using XFE.Infrastructure.Diagnostics;
using XFE.Client.Domain.Assay.Data;

namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Logs the instrument's usage metrics: service starts and stops, runs, idle time, reboot warnings.</summary>
    public interface IXfeMetricsLogService
    {
        TimeSpan TimeSinceLastBoot { get; }

        TimeSpan TimeSinceLastService { get; }

        void StartService(bool barcodeConnected, bool initialAutozeroValid, DateTime lastBootTime);

        void CloseService();

        void StartRun();

        void EndRun(bool standardDataRun, string plateBarcode, string cartridgeBarcode, AnalyteCalibration o2Calibration, AnalyteCalibration pHCalibration,
            double temperature, double calibrationStartTemperature, double calibrationEndTemperature);

        void WriteIdleTime(double idleHours);

        void WriteRebootWarning(DateTime time, string answer);

        /// <summary>Adds an entry to the service log; TimeSinceLastService counts from the last one.</summary>
        void WriteFSEEntry(ServiceLogEntry entry);
    }
}
