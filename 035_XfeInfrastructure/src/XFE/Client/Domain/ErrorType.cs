namespace XFE.Client.Domain
{
    /// <summary>
    /// The error a calculation gives with its values: the standard error of the mean over a group's wells, or the
    /// signal's own error (the standard error of a well's fit) for data shown well by well.
    /// </summary>
    public enum ErrorType
    {
        standardError,
        displaySignalData
    }
}
