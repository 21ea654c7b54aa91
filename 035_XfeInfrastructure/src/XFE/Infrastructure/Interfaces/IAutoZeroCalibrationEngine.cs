/*
 * Declares a disposable dark-offset engine whose DoAutozero takes the current temperature and the
 * analytes, with ChannelsToCalibrate defaulting to null; unlike the LED engine, its duration is
 * read-only.
 */
using System;
using System.Collections.Generic;
using XFE.Infrastructure.Instrument.Controller;

namespace XFE.Infrastructure.Interfaces
{
    /// <summary>Searches the dark offset (autozero) of each optical channel.</summary>
    public interface IAutoZeroCalibrationEngine : IDisposable
    {
        TimeSpan CalibDuration { get; }

        int DefaultOffset { get; set; }

        int TargetEmission { get; set; }

        bool CreateDebugFile { set; }

        void AbortCalibration();

        CalibrationCompletionCode DoAutozero(double CurrentTemperature, IList<string> AnalytesToCalibrate, bool ManualAutozero = false, IList<int> ChannelsToCalibrate = null, bool NewCalibration = false);
    }
}
