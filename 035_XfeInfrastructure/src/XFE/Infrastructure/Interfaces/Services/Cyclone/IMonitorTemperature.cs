using XFE.Infrastructure.Events.Cyclone;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// The reader's incubator temperature as last measured.
    /// </summary>
    public interface IMonitorTemperature
    {
        double CurrentTemperature { get; }

        TemperatureStatus TemperatureStatus { get; }
    }
}
