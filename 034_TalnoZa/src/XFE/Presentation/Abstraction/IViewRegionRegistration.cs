namespace XFE.Presentation.Abstraction.Controller
{
    /// <summary>The metadata of an exported view: the region it is shown in.</summary>
    public interface IViewRegionRegistration
    {
        string RegionName { get; }
    }
}
