namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Updates the instrument's baseboard firmware from a firmware file put in the update folder.</summary>
    public interface IXfeFirmwareUpdateService : IXfeUpdateService
    {
    }
}
