namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// A monitor that polls a reader state and publishes it while started.
    /// </summary>
    public interface IMonitorStatus
    {
        void Start();

        void Stop();
    }
}
