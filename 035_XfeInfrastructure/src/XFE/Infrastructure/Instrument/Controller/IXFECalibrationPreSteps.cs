namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The timings of the wait and mix cycles that run before a sensor calibration.</summary>
    public interface IXFECalibrationPreSteps
    {
        int WaitAfterLoading { get; set; }

        int WaitAfterLoadingTempAdjustment { get; set; }

        int NumMixWaitCycles { get; set; }

        int MixTime { get; set; }

        int WaitTime { get; set; }
    }
}
