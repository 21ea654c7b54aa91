namespace XFE.Client.Domain.Assay.Groups
{
    /// <summary>A group of wells that get the same treatment; Ordinal numbers the groups of an assay.</summary>
    public class WellGroup
    {
        public int Ordinal { get; set; }
        public string GroupName { get; set; }
        /// <summary>True for the group of background wells (no cells), which the data is corrected against.</summary>
        public bool IsBackground { get; set; }
        /// <summary>True when the group may not be changed.</summary>
        public bool IsLocked { get; set; }
        /// <summary>The group's colour, {R, G, B}.</summary>
        public byte[] GroupColor { get; set; } = new byte[] { 128, 128, 128 };
        public WellGroupCondition InjectionCondition { get; set; }
        public WellGroupCondition BioMaterialCondition { get; set; }
        public WellGroupCondition RunningMediaCondition { get; set; }
        public WellGroupCondition PretreatmentCondition { get; set; }
    }
}
