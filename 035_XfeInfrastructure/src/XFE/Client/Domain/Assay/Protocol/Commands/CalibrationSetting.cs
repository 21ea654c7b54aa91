namespace XFE.Client.Domain.Assay.Protocol.Commands
{
    /// <summary>The calibration settings a ChangeCalibrationSettingCommand changes: an analyte's LED intensity targets.</summary>
    public enum CalibrationSetting
    {
        IndividualIntensity,
        DefaultIntensity
    }
}
