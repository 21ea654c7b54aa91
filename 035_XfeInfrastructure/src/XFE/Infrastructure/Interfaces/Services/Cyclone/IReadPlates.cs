using XFE.Infrastructure.Events.Cyclone;

namespace XFE.Infrastructure.Interfaces.Services.Cyclone
{
    /// <summary>
    /// The plate reader of cell imaging: connection, carrier, incubator and protocol reads. Results and state changes
    /// are published as events (XFE.Infrastructure.Events.Cyclone).
    /// </summary>
    public interface IReadPlates
    {
        /// <summary>Starts the protocol on the given wells, or on the wells the protocol names when none are given.</summary>
        void Run(IPlateReaderFile norveNoFile, string[] desiredWells = null);

        void OpenTray();

        void CloseTray();

        void CloseTrayPlateType(string platetype);

        void Connect();

        void Disconnect();

        void SetTemp(double setpoint);

        double GetTempSetPoint();

        void TurnHeaterOn(double lastsetpoint);

        void TurnHeaterOff();

        void AbortRead();

        PlateReaderStatusEventType GetStatus();
    }
}
