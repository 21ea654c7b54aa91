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

        bool GripperStatus { get; set; }

        bool BitStatus(int BitIndex, byte StatusByte);

        byte[] GetBoardStatus();

        object GetSpecialProperty(string PropertyName);

        void doControllerActionActionChange(ControllerActionStatusType Type, string description, int data);
    }
}
