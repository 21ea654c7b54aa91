namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Tells whether the user may do an action (named as the callers name it).</summary>
    public interface ISecurityService
    {
        bool CanDo(string action);
    }
}
