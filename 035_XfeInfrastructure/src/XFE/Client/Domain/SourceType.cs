namespace XFE.Client.Domain
{
    /// <summary>Which calibration the levels are computed from: the one the assay recorded.</summary>
    public enum SourceType
    {
        OriginalCalibrationValue
    }
}
