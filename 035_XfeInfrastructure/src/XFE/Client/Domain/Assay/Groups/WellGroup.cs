namespace XFE.Client.Domain.Assay.Groups
{
    /// <summary>A group of wells that get the same treatment; Ordinal numbers the groups of an assay.</summary>
    public class WellGroup
    {
        public int Ordinal { get; set; }
        public string GroupName { get; set; }
        /// <summary>True for the group of background wells (no cells), which the data is corrected against.</summary>
        public bool IsBackground { get; set; }
    }
}
