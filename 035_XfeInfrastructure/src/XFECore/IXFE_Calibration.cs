namespace XFECore
{
    /// <summary>The calibration data of each analyte.</summary>
    public interface IXFE_Calibration
    {
        IXFECalibrationData GetCalibrationData(string AnalyteName);
    }
}
