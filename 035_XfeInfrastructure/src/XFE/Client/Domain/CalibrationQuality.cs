namespace XFE.Client.Domain
{
    /// <summary>
    /// How the LED calibration of a well came out. Good is the default (0): the calibration QC (002) flags a well
    /// whose status is not the default, and the touchscreen program shows quality 0 as "Pass".
    /// </summary>
    public enum CalibrationQuality
    {
        Good,
        NotExecuted,
        Ok,
        Bad,
        Fail,
        Calibrated,
        Saturated
    }
}
