namespace XFE.Client.Domain.Instrument
{
    /// <summary>The calibration's start LED values, atmospheric pressure (hundredths of mmHg) and pre-calibration timings.</summary>
    public class CalibrationSettings
    {
        public int O2StartLEDValue { get; set; }

        public int pHStartLEDValue { get; set; }

        public int atmPressure { get; set; }

        public int waitAfterLoadingInSeconds { get; set; }

        public int waitAfterLoadingTempAdjustmentInSeconds { get; set; }

        public int numberOfMixWaitCycles { get; set; }

        public int mixTimeInSeconds { get; set; }

        public int waitTimeInSeconds { get; set; }
    }
}
