namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>The touchscreen program's notification service.</summary>
    public interface IXfeService
    {
    }
}
