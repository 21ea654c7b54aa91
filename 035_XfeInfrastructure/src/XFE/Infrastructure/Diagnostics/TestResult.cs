namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>The outcome of a test.</summary>
    public enum TestResult
    {
        Unknown,
        Passed,
        Failed,
        Aborted,
        NotStarted,
        Inconclusive
    }
}
