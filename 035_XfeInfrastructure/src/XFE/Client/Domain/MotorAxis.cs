namespace XFE.Client.Domain
{
    /// <summary>The motor axes: X moves the tray, Z the probes.</summary>
    public enum MotorAxis
    {
        X,
        Z
    }
}
