namespace XFE.Infrastructure.Interfaces.Services
{
    /// <summary>Watches the drives: publishes LogicalDriveAdded and LogicalDriveRemoved when a removable or network drive comes or goes.</summary>
    public interface IXfeDriveListener
    {
    }
}
