namespace XFE.Client.Domain.Assay
{
    /// <summary>What the user chose to do with a well the data QC flagged.</summary>
    public enum DataQCWellAction
    {
        Ignore
    }
}
