/*
 * Stands in for the instrument's status board in simulation: door, cover, stripper and gripper
 * states are plain in-memory values that callers set. The status bytes and voltage checks are
 * built from those values or returned empty. Only Busy and action changes reach listeners, Busy as
 * a C# event raised on a real change and action changes as an aggregator event. Subclasses can
 * override the cover, gripper and voltage members to simulate more.
 */
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
    /// <summary>
    /// Simulated status sub-controller: busy flag, door, cover and gripper held in memory, no board traffic. Busy
    /// changes are raised as C# events and action changes through the event aggregator, as the real base does.
    /// </summary>
    public abstract class ControllerMonitoringSimulationBase : IControllerMonitoring
    {
        public event ControllerMonitoringBase.ControllerBusyStatusChangedEventHandler ControllerBusyStatusChangedEvent;

        IControllerCommunication _controllerCommunication;
        /// <summary>
        /// Three bytes, all zero at start; GetBoardStatus only ever rewrites byte 0.
        /// </summary>
        byte[] _currentStatus;
        bool _Busy;
        bool _doorStatus;
        bool _coverStatus;

        public IEventAggregator EventAggregator { get; private set; }

        protected ControllerMonitoringSimulationBase(IControllerCommunication InstComm, IEventAggregator eventAggregator)
        {
            _controllerCommunication = InstComm;
            _currentStatus = new byte[3];
            EventAggregator = eventAggregator;
        }

        public double MinimumFirmware { get; set; }

        public IControllerCommunication XFECommunication
        {
            get => _controllerCommunication;
            set => _controllerCommunication = value;
        }

        public bool Busy
        {
            get => _Busy;
            set
            {
                // Setting the same value again raises nothing, so listeners see only real
                // transitions.
                if (_Busy != value)
                {
                    _Busy = value;
                    doControllerBusyStatusChanged(_Busy);
                }
            }
        }

        /// <summary>The door is open while set; bit 5 of the first status byte follows it, as on the reporting board.</summary>
        public bool DoorStatus
        {
            get => _doorStatus;
            set => _doorStatus = value;
        }

        public virtual bool CoverStatus
        {
            get => _coverStatus;
            set => _coverStatus = value;
        }

        /// <summary>The simulated instrument has one cover, which both cover sensors report.</summary>
        public virtual bool CoverStatus1 => _coverStatus;

        public virtual bool CoverStatus2 => _coverStatus;

        public virtual bool StripperStatus { get; set; }

        public virtual bool GripperStatus { get; set; }

        public virtual bool GripperOverload => false;

        public bool BitStatus(int BitIndex, byte StatusByte)
        {
            // Shifts the byte right by the index and tests the low bit. For example, BitStatus(5,
            // 0x20) is true and BitStatus(4, 0x20) is false.
            return (StatusByte >> BitIndex & 1) == 1;
        }

        public byte[] GetBoardStatus()
        {
            // The same array is returned on every call. Byte 0 is 0x20 with the door open and 0
            // otherwise, so BitStatus(5, GetBoardStatus()[0]) matches DoorStatus.
            _currentStatus[0] = (byte)(_doorStatus ? 0x20 : 0x00);
            return _currentStatus;
        }

        public virtual object GetSpecialProperty(string PropertyName)
        {
            // Every special property reads as 0 and writes are ignored unless a subclass overrides
            // these.
            return 0;
        }

        public virtual void SetSpecialProperty(string PropertyName, object Value)
        {
        }

        public virtual bool[] CheckUnderVoltageStatus()
        {
            // Six under-voltage flags, all false, so no channel reports a low voltage.
            return new bool[6];
        }

        public virtual bool[] CheckOverloadVoltageStatus()
        {
            // Three overload flags, all false.
            return new bool[3];
        }

        public virtual string GetUnderVoltageDescription(int channel)
        {
            return "";
        }

        public virtual string GetOverloadDescription(int channel)
        {
            return "";
        }

        public virtual double GetVoltage(int Channel)
        {
            return 0.0d;
        }

        public virtual string GetVoltageDescription(int channel)
        {
            return "";
        }

        public void doControllerBusyStatusChanged(bool NewStatus)
        {
            ControllerBusyStatusChangedEvent?.Invoke(this, new ControllerBusyStatusChangedEventArgs(NewStatus));
        }

        public void doControllerActionActionChange(ControllerActionStatusType Type, string description, int data)
        {
            // Subscribers are reached through the aggregator's ControllerActionChangeEvent_BG, not
            // through a C# event, so a non-null aggregator must have been passed in.
            EventAggregator.GetEvent<ControllerActionChangeEvent_BG>().Publish(new ControllerActionData()
            {
                ActionType = Type,
                Description = description,
                Data = data
            });
        }
    }
}
