namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>The user's answer to a test's prompt (ITestInterface.ContinueTest); Abort ends the test.</summary>
    public enum TestAnswer
    {
        Ok,
        Yes,
        No,
        Cancel,
        Abort
    }
}
