namespace XFE.Infrastructure.Events
{
    public enum CalibrationStep
    {
        AutoZeroOffset,
        FoundLED,
        LEDCalibration,
        ReferenceGain
    }
}
