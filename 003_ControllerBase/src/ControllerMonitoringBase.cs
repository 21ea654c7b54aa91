/*
 * Wraps status queries to the Reporting board. Each query checks that the link is connected, sends
 * a 4-byte command through SendAndGet and picks bytes out of the 4-byte reply. Board and auxiliary
 * status replies are cached in two 3-byte arrays that the Last... methods read back without I/O,
 * and DoorStatus refreshes the board cache before testing a bit. Busy changes raise a .NET event,
 * while action changes are published through the Prism event aggregator. The virtual members
 * return false, zero, empty strings or all-false arrays, and their setters and SetSpecialProperty
 * do nothing.
 */
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Instrument.Controller;

namespace ControllerBase
{
    public abstract class ControllerMonitoringBase : IControllerMonitoring
    {
        public delegate void ControllerBusyStatusChangedEventHandler(object sender, ControllerBusyStatusChangedEventArgs args);
        public event ControllerBusyStatusChangedEventHandler ControllerBusyStatusChangedEvent;

        double _minimumFirmware;
        IControllerCommunication _controllerCommunication;
        /// <summary>
        /// Caches bytes 1 to 3 of the last board status reply. GetBoardStatus returns this same
        /// array instance, so callers share it and see it change on the next query.
        /// </summary>
        byte[] _currentStatus;
        /// <summary>
        /// Caches bytes 1 to 3 of the last auxiliary status reply; GetAuxilaryStatus returns this
        /// same instance.
        /// </summary>
        byte[] _auxStatus;
        bool _Busy;

        public IEventAggregator EventAggregator { get; private set; }

        protected ControllerMonitoringBase(IControllerCommunication InstComm, IEventAggregator eventAggregator)
        {
            _controllerCommunication = InstComm;
            _currentStatus = new byte[3];
            _auxStatus = new byte[3];
            _Busy = false;
            EventAggregator = eventAggregator;
        }
        public double MinimumFirmware
        {
            get => _minimumFirmware;
            set => _minimumFirmware = value;
        }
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
                // The event fires only on an actual change, so setting the same value twice raises
                // it once.
                if (_Busy != value)
                {
                    _Busy = value;
                    doControllerBusyStatusChanged(_Busy);
                }
            }
        }

        /// <summary>
        /// Reads the cached byte without querying the board; index must be 0 to 2.
        /// </summary>
        public byte LastBoardStatus(int index)
        {
            return _currentStatus[index];
        }

        public byte StatusSensors
        {
            get
            {
                // Throws when disconnected. A failed exchange returns 0 instead of throwing, so it
                // looks the same as a reply whose byte 1 is 0.
                if (_controllerCommunication.Connected == false)
                {
                    throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (Get StatusSensors)", Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication);
                }
                else
                {
                    byte[] Send = new byte[] { 0x84, 0x00, 0x00, 0x00 };
                    byte[] Receive = new byte[4];
                    try
                    {
                        _controllerCommunication.SendAndGet(BoardAddress.Reporting, Send, Receive, true);
                        // Byte 0 of the reply is not used; byte 1 is the value returned.
                        return Receive[1];
                    }
                    catch
                    {
                        return 0x00;
                    }
                }
            }
        }


        public byte[] GetBoardStatus()
        {
            if (_controllerCommunication.Connected == false)
            {
                throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (GetBoardStatus)", Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication);
            }
            else
            {
                // The cache is zeroed before the exchange, so a failed exchange returns all zeros
                // rather than the previous status.
                _currentStatus[0] = 0x00;
                _currentStatus[1] = 0x00;
                _currentStatus[2] = 0x00;
                byte[] Send = new byte[] { 0x81, 0x00, 0x00, 0x00 };
                byte[] Receive = new byte[4];
                try
                {
                    _controllerCommunication.SendAndGet(BoardAddress.Reporting, Send, Receive, true);
                    _currentStatus[0] = Receive[1];
                    _currentStatus[1] = Receive[2];
                    _currentStatus[2] = Receive[3];
                }
                catch
                {
                    return _currentStatus;
                }
                return _currentStatus;
            }
        }

        public byte LastAuxilaryStatus(int index)
        {
            return _auxStatus[index];
        }

        ///<summary>
        ///  Gets the status for the AUX tag sensor conditions
        ///</summary>
        ///<returns>An array of 3 bytes indicating the status of the 24 sensors</returns>
        public byte[] GetAuxilaryStatus()
        {
            if (_controllerCommunication.Connected == false)
            {
                throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (GetAuxilaryStatus)", Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication);
            }
            else
            {
                byte[] Send = new byte[] { 0x96, 0x00, 0x00, 0x00 };
                byte[] Receive = new byte[4];
                // Unlike the board status, the auxiliary cache is not cleared first, so a failed
                // exchange returns the previous values.
                try
                {
                    _controllerCommunication.SendAndGet(BoardAddress.Reporting, Send, Receive, true);
                    _auxStatus[0] = Receive[1];
                    _auxStatus[1] = Receive[2];
                    _auxStatus[2] = Receive[3];
                }
                catch
                {
                    return _auxStatus;
                }
                return _auxStatus;
            }
        }

        public bool DoorStatus
        {
            get
            {
                if (XFECommunication.Connected == false)
                {
                    throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (Get DoorStatus)", Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication);
                }
                else
                {
                    // Byte(1) = Sensor Status
                    // Bit = 0 is not Opened
                    // Bit = 1 is Opened
                    // Bit Position is 5.
                    GetBoardStatus();
                    // Tests bit 5 of byte 0 from the fresh query: 0x20 gives true and 0x1F gives
                    // false.
                    return BitStatus(5, LastBoardStatus(0));
                }
            }

            set
            {
            }
        }

        public virtual bool CoverStatus
        {
            get
            {
                return false;
            }
        }

        public virtual bool CoverStatus1
        {
            get
            {
                return false;
            }
        }

        public virtual bool CoverStatus2
        {
            get
            {
                return false;
            }
        }

        public virtual bool StripperStatus
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        public virtual bool GripperStatus
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        public virtual bool GripperOverload
        {
            get
            {
                return false;
            }
        }

        public bool BitStatus(int BitIndex, byte StatusByte)
        {
            bool result = false;
            // Shifts the byte right by BitIndex and tests the low bit, so BitIndex 3 with 0x08
            // gives true. Indexes 8 to 31 always give false for a byte value.
            if ((StatusByte >> BitIndex & 1) == 1)
                result = true;
            return result;
        }

        public bool IsNACK(byte StatusByte)
        {
            byte NACK = 0xff;
            bool result = false;
            // Only 0xFF counts as a NACK.
            if (StatusByte.Equals(NACK))
                result = true;
            return result;
        }

        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }

        public virtual void SetSpecialProperty(string PropertyName, object Value)
        {
        }

        public short GetVoltageCount(int Channel)
        {
            short VoltageCount = 0;
            // Check that communication is open.
            if (_controllerCommunication.Connected == false)
            {
                throw new Xfe.Instrument.Controller.Exceptions.XFEInstrumentControllerException("Lost communication (GetVoltage)", Xfe.Instrument.Controller.Enums.XFEInstrumentControllerExceptionType.LostCommunication);
            }

            byte[] Buffer = new byte[] { 0x85, 0x00, 0x00, 0x00 };
            byte[] Received = new byte[4];
            // The channel is cast to a byte, so only its low 8 bits are sent; for example, channel
            // 257 is sent as 1.
            Buffer[3] = (byte)Channel;
            try
            {
                // A true result from SendAndGet returns 0 without reading the reply, and so does
                // any exception.
                if (_controllerCommunication.SendAndGet(BoardAddress.Reporting, Buffer, Received, false))
                    return VoltageCount;
                // The count is built from reply bytes 3 and 2 through MakeWord; bytes 0 and 1 are
                // not used.
                VoltageCount = ElvaVio.Util.BitHelper.MakeWord(Received[3], Received[2]);
            }
            catch
            {
                return VoltageCount;
            }
            return VoltageCount;
        }

        public virtual bool[] CheckUnderVoltageStatus()
        {
            // By default returns six entries, all false.
            return new bool[6];
        }

        public virtual bool[] CheckOverloadVoltageStatus()
        {
            // By default returns three entries, all false.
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

        /// <summary>
        /// Raised synchronously on the caller's thread, and only when a handler is attached.
        /// </summary>
        public void doControllerBusyStatusChanged(bool NewStatus)
        {
            if (ControllerBusyStatusChangedEvent != null)
            {
                ControllerBusyStatusChangedEventArgs args = new ControllerBusyStatusChangedEventArgs(NewStatus);
                ControllerBusyStatusChangedEvent.Invoke(this, args);
            }
        }
        /// <summary>
        /// Publishes ControllerActionChangeEvent_BG through the aggregator passed to the
        /// constructor; if that aggregator is null, this call throws.
        /// </summary>
        public void doControllerActionActionChange(ControllerActionStatusType Type, string description, int data)
        {
            EventAggregator.GetEvent<ControllerActionChangeEvent_BG>().Publish(new ControllerActionData()
            {
                ActionType = Type,
                Description = description,
                Data = data
            });
        }
    }

    /// <summary>
    /// Carries the new Busy value to ControllerBusyStatusChangedEvent handlers.
    /// </summary>
    public class ControllerBusyStatusChangedEventArgs : System.EventArgs, IControllerBusyStatusChangedEvent
    {
        private bool _NewStatus;

        public ControllerBusyStatusChangedEventArgs(bool NewStatus)
        {
            _NewStatus = NewStatus;
        }
        public bool NewStatus => _NewStatus;

    }

}
