namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The steps of starting a remote-assistance session.</summary>
    public enum ProgressStep
    {
        Failed = -1,
        GetSoftware = 0,
        UpdateSoftware = 1,
        StartSoftware = 80,
        GetKey = 100
    }
}
