namespace XFE.Infrastructure.Interfaces.Assay
{
    /// <summary>The view model of a protocol command.</summary>
    public interface ICommandViewModelBase
    {
    }
}
