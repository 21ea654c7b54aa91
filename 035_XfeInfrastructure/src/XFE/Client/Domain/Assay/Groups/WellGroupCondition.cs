namespace XFE.Client.Domain.Assay.Groups
{
    /// <summary>A condition of a group's wells (its injection, biomaterial, running media or pretreatment), by name.</summary>
    public class WellGroupCondition
    {
        public string ConditionName { get; set; }
    }
}
