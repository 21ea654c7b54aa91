/*
 * Declares a disposable LED calibration engine that runs DoAutoLED over an untyped Boards object
 * and returns a completion code; its coarse and fine durations are settable and CreateDebugFile is
 * write-only.
 */
using System;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>Searches the LED drive of each well, coarse then fine.</summary>
    public interface IAutoLEDCalibrationEngine : IDisposable
    {
        TimeSpan CalibCoarseDuration { get; set; }

        TimeSpan CalibFineDuration { get; set; }

        int O2StartDefault { get; set; }

        int pHStartDefault { get; set; }

        bool CreateDebugFile { set; }

        void AbortCalibration();

        long GetLEDTarget(string AnalyteName);

        CalibrationCompletionCode DoAutoLED(object Boards, bool ManualCalibration = false, bool AcceptSaturation = false, bool NewCalibration = false);
    }
}
