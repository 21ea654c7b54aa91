/*
 * Carries five integer settings for the steps before calibration: two waits after loading, a
 * mix/wait cycle count, and mix and wait times. The constructor stores each argument unchanged,
 * and every property stays settable afterwards.
 */
#region Namespaces

using XFE.Infrastructure.Instrument.Controller;

#endregion

namespace XFECore
{
    public class CXFECalibrationPreSteps : IXFECalibrationPreSteps
    {
        public CXFECalibrationPreSteps(int WaitAfterLoading, int NumMixWaitCycles, int MixTime, int WaitTime, int WaitAfterLoadingTempAdjustment)
        {
            this.WaitAfterLoading = WaitAfterLoading;
            this.NumMixWaitCycles = NumMixWaitCycles;
            this.MixTime = MixTime;
            this.WaitTime = WaitTime;
            this.WaitAfterLoadingTempAdjustment = WaitAfterLoadingTempAdjustment;
        }

        public int WaitAfterLoading { get; set; }

        public int WaitAfterLoadingTempAdjustment { get; set; }

        public int NumMixWaitCycles { get; set; }


        public int MixTime { get; set; }

        public int WaitTime { get; set; }


    }
}
