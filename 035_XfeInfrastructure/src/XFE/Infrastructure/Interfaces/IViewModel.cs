namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A view model the screens host.</summary>
    public interface IViewModel
    {
    }
}
