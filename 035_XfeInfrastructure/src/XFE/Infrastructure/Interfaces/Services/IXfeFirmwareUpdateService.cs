namespace XFE.Infrastructure.Interfaces.Services
{
    public interface IXfeFirmwareUpdateService
    {
    }
}
