namespace XFE.Client.Domain.Assay.Data
{
    /// <summary>Well numbers of the level data that stand for a plate-wide reading rather than a well.</summary>
    public enum AssayLogWell
    {
        WellTemperature = -1
    }
}
