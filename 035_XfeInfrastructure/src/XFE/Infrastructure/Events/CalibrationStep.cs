namespace XFE.Infrastructure.Events
{
    /// <summary>The step of a calibration a result belongs to.</summary>
    public enum CalibrationStep
    {
        AutoZeroOffset,
        FoundLED,
        LEDCalibration,
        ReferenceGain,
        CalibratingChannel,
        CalibratingChannelFinished,
        CalibratingLED,
        CalibratingTSensor
    }
}
