namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>Whether a diagnostic test is running or stopped.</summary>
    public enum TestStatus
    {
        Stoped,
        Running
    }
}
