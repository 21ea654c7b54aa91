namespace XFE.Client.Domain.Assay
{
    /// <summary>A group of wells treated alike; background wells carry no cells and are left out of the rates.</summary>
    public class WellGroup
    {
        public bool IsBackground { get; set; }
    }
}
