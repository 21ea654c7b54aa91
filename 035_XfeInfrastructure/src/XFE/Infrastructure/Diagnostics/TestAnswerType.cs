namespace XFE.Infrastructure.Diagnostics
{
    /// <summary>The buttons a test's prompt offers.</summary>
    public enum TestAnswerType
    {
        Information,
        OkCancel,
        YesNo,
        YesNoCancel
    }
}
