using XFE.Client.Domain;

namespace XFE.Infrastructure.Events
{
    /// <summary>A new status of the tray or the probes.</summary>
    public class DeviceStatusChange
    {
        public DeviceStatusChange(MotorAxis axis, DeviceStatusChangeEventType status)
        {
            Axis = axis;
            Status = status;
        }

        public MotorAxis Axis { get; private set; }

        public DeviceStatusChangeEventType Status { get; private set; }

        /// <summary>What the device said with the status; empty when nothing.</summary>
        public string Message { get; set; } = string.Empty;
    }
}
