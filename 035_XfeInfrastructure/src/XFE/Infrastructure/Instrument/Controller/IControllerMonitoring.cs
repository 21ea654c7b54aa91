namespace XFE.Infrastructure.Instrument.Controller
{
    /// <summary>The status sub-controller: the link it talks over, busy flag, door, cover and gripper sensors, board status.</summary>
    public interface IControllerMonitoring
    {
        IControllerCommunication XFECommunication { get; set; }

        bool Busy { get; set; }

        double MinimumFirmware { get; }

        bool DoorStatus { get; }

        bool CoverStatus { get; }

        bool CoverStatus1 { get; }

        bool CoverStatus2 { get; }

        bool StripperStatus { get; }

        bool GripperStatus { get; set; }

        bool BitStatus(int BitIndex, byte StatusByte);

        byte[] GetBoardStatus();

        /// <summary>A sensor the board reports by name (e.g. "GripperSensor1").</summary>
        object GetSpecialProperty(string PropertyName);

        double GetVoltage(int Channel);

        string GetVoltageDescription(int channel);

        bool[] CheckUnderVoltageStatus();

        void doControllerActionActionChange(ControllerActionStatusType Type, string description, int data);
    }
}
