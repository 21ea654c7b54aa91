namespace XFE.Infrastructure.Interfaces
{
    /// <summary>A back/next navigation bar of a settings wizard.</summary>
    public interface IXfeMinotaurNavigationControl
    {
    }
}
