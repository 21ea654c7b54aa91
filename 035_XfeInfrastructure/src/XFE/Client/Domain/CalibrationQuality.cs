namespace XFE.Client.Domain
{
    public enum CalibrationQuality
    {
        NotExecuted,
        Ok,
        Good,
        Bad,
        Fail,
        Calibrated,
        Saturated
    }
}
