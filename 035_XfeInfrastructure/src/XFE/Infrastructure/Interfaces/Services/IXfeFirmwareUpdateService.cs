namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Updates the instrument's firmware.</summary>
    public interface IXfeFirmwareUpdateService
    {
    }
}
