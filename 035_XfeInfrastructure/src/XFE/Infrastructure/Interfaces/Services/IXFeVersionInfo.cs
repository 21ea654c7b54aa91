namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The versions of the instrument's firmware and software.</summary>
    public interface IXFeVersionInfo
    {
    }
}
