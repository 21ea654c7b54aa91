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

        object GetSpecialProperty(string PropertyName);

        void SetSpecialProperty(string PropertyName, object Value);

        /// <summary>One flag per supply channel, set when it is under its voltage.</summary>
        bool[] CheckUnderVoltageStatus();

        /// <summary>One flag per supply channel, set when it is overloaded.</summary>
        bool[] CheckOverloadVoltageStatus();

        string GetUnderVoltageDescription(int channel);

        string GetOverloadDescription(int channel);

        double GetVoltage(int Channel);

        string GetVoltageDescription(int channel);

        void doControllerActionActionChange(ControllerActionStatusType Type, string description, int data);
    }
}
