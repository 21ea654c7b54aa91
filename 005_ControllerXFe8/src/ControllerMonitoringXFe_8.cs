/*
 * Motor-board monitoring for this controller model: each public member checks that the link is
 * connected, sends a four-byte command to the motor board and decodes the reply bytes into flags,
 * versions or voltages. Status flags come from the base class's GetBoardStatus and
 * LastBoardStatus, so the getters refresh the status first and then test single bits. The gripper
 * setter and GetSpecialProperty share _GripperTime, which lets callers ask whether an actuation is
 * still running without another exchange on the link. Most send failures are swallowed and turned
 * into default values, and only GoOffline rethrows them as communication errors.
 */
using System;
using System.Linq;
using XFE.Client.Domain;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using System.ComponentModel.Composition;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;
using ControllerBase;

namespace Controller.XFe_8
{
    /// <summary>
    /// Exported through MEF for both the IControllerMonitoring contract and the XF board model, so
    /// this class is picked when the XF model is in use.
    /// </summary>
    [Export(typeof(IControllerMonitoring))]
    [Model(BoardAddress.XF, typeof(IControllerMonitoring))]
    public class ControllerMonitoringXFe_8 : ControllerBase.ControllerMonitoringBase
    {
        /// <summary>
        /// Nothing in this class sets this handle, so each Reset followed by WaitOne(500) below
        /// pauses the calling thread for up to 500 ms.
        /// </summary>
        private EventWaitHandle _waitHandle;

        // second board bit verifications
        byte[] _currentStatus2;
        /// <summary>
        /// Stamped each time the gripper setter sends a command; GetSpecialProperty treats the
        /// gripper as still actuating for 30 seconds after this time.
        /// </summary>
        DateTime _GripperTime;

        // Instrument Controller board communication and monitoring
        public ControllerMonitoringXFe_8(IControllerCommunication InstrComm, IEventAggregator eventAggregator)
            : base(InstrComm, eventAggregator)
        {
            // Holds the three bytes of the last 0x8b reply and is reused on every call.
            _currentStatus2 = new byte[3];

            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            MinimumFirmware = 0.4;

            _GripperTime = DateTime.Now;
        }

        /// <summary>
        /// Returns the same array instance each time, so a caller holding an earlier result sees it
        /// overwritten by the next call.
        /// </summary>
        public byte[] GetBoardStatus2()
        {
            if (!XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (GetBoardStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
            }

            // Cleared first so that a failed exchange returns all zeros rather than the previous
            // reading.
            _currentStatus2[0] = 0;
            _currentStatus2[1] = 0;
            _currentStatus2[2] = 0;


            byte[] ask_status = new byte[4] { 0x8b, 0, 0, 0 };
            byte[] Response = new byte[4];
            try
            {
                // Response[0] is not copied; only bytes 1 to 3 form the status.
                XFECommunication.SendAndGet(BoardAddress.MotorBoard, ask_status, Response, true);
                _currentStatus2[0] = (byte)Response[1];
                _currentStatus2[1] = (byte)Response[2];
                _currentStatus2[2] = (byte)Response[3];
            }
            catch
            {
                return _currentStatus2;
            }

            return _currentStatus2;
        }

        /// <summary>
        /// The getter is true only when reply byte 1 equals 1, and any exception reads as false;
        /// the setter puts 1 in byte 1 of command 0xf1 to switch on and ignores send failures.
        /// </summary>
        public bool HeartbeatLED
        {
            get
            {
                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (HeartbeatLED get)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                byte[] DataToSend = new byte[4] { 0xf2, 0, 0, 0 };
                byte[] Response = new byte[4];
                try
                {
                    XFECommunication.SendAndGet(BoardAddress.MotorBoard, DataToSend, Response, true);
                }
                catch
                {
                    return false;
                }
                if (Response[1] == 1)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (HeartbeatLED set)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                byte[] DataToSend = new byte[4] { 0xf1, 0, 0, 0 };
                if (value)
                {
                    DataToSend[1] = 1;
                }
                try
                {
                    XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Builds a version number from reply byte 2 as the whole part and byte 3 as the fraction,
        /// scaled by its count of decimal digits. Example: bytes 1 and 25 give 1 + 25/100 = 1.25,
        /// and 1 and 125 give 1.125. Because a byte is at most 255, one of the three branches
        /// always applies. A true return from SendAndGet, or an exception, yields 0.
        /// </summary>
        public double MainBootBlockRevision
        {
            get
            {
                double ReturnValue = 0;

                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (MotorBoardRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                byte[] DataToSend = new byte[4] { 0xfa, 0, 0, 0 };
                byte[] Response = new byte[4];
                try
                {
                    if (XFECommunication.SendAndGet(BoardAddress.MotorBoard, DataToSend, Response, false))
                    {
                        return ReturnValue;
                    }
                }
                catch
                {
                    return ReturnValue;
                }

                double i0 = Response[2];
                double i1 = (float)Response[3];

                if (i1 < 10)
                {
                    ReturnValue = i0 + i1 / 10;
                }
                else if (i1 >= 10 && i1 < 100)
                {
                    ReturnValue = i0 + i1 / 100;
                }
                else if (i1 >= 100 && i1 < 1000)
                {
                    ReturnValue = i0 + i1 / 1000;
                }

                return ReturnValue;
            }
        }

        /// <summary>
        /// Names are matched case-insensitively, and an unknown name returns a boxed integer 0
        /// rather than null.
        /// </summary>
        public override object GetSpecialProperty(string PropertyName)
        {
            switch (PropertyName.ToLower())
            {
                case "heartbeatled":
                    return HeartbeatLED;
                case "mainbootblockrevision":
                    return MainBootBlockRevision;
                // Answered from the clock alone: true within 30 seconds of the last gripper
                // command, even if that command failed.
                case "grippersactuated":
                    // gripper actuator times out after 30 seconds - don't tie up the communication link
                    // to find out it is finished!
                    if ((DateTime.Now - _GripperTime).TotalSeconds > 30)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                default:
                break;
            }
            return 0;
        }

        /// <summary>
        /// Only "heartbeatled" is handled and other names are ignored; Value must be a bool or the
        /// cast throws InvalidCastException.
        /// </summary>
        public override void SetSpecialProperty(string PropertyName, object Value)
        {
            switch (PropertyName.ToLower())
            {
                case "heartbeatled":
                    HeartbeatLED = (bool)Value;
                    break;
            }
        }

        /// <summary>
        /// The getter refreshes the board status and reports bit 7 of status byte 1 as read by
        /// BitStatus.
        /// </summary>
        public override bool GripperStatus
        {
            get
            {
                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get GripperStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                GetBoardStatus();

                // get the status of the Gripper Actuator Status in the status byte
                return (BitStatus(7, LastBoardStatus(1)));
            }
            // Sends the idle command first and gives up if that throws; then sends 0x95 with byte
            // 3 set to 1 for true or 0 for false. The false command is therefore the same four
            // bytes as the idle command.
            set
            {
                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set GripperStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                if (GripperStatusToIdle())
                {
                    return;
                }

                // open or close and take no response - just let me know it has returned any byte (0 - 4)
                // at the end of the actuation
                byte CommandByte;
                if (value)
                {
                    CommandByte = 1;
                }
                else
                {
                    CommandByte = 0;
                }

                byte[] DataToSend = new byte[4] { 0x95, 0, 0, 0 };
                DataToSend[3] = CommandByte;

                try
                {
                    // Stamped before the send, so the 30-second window in GetSpecialProperty
                    // starts even when the send throws.
                    _GripperTime = DateTime.Now;
                    XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
                    _waitHandle.Reset();
                    // Errors in the send or the pause are swallowed, so the setter never reports a
                    // failed actuation.
                    _waitHandle.WaitOne(500);
                }
                catch
                { 
                }
            }
       }

        /// <summary>
        /// Uses bit 7 of status byte 2; bits 0 to 6 of that byte feed the overload and
        /// under-voltage checks.
        /// </summary>
        public override bool GripperOverload
        {
            get
            {
                if (!XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get GripperOverload)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                GetBoardStatus();

                return (BitStatus(7, LastBoardStatus(2)));
            }
        }

        /// <summary>
        /// Returns true only when the idle command throws, which tells the GripperStatus setter to
        /// stop; a successful send is followed by the same 500 ms pause.
        /// </summary>
        private bool GripperStatusToIdle()
        {
            if (!XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (Set GripperStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
            }

            byte[] DataToSend = new byte[4] { 0x95, 0, 0, 0 };

            try
            {
                XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
                _waitHandle.Reset();
                _waitHandle.WaitOne(500);
            }
            catch
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Bits 3, 5 and 6 of status byte 2 map in order to channels 0, 1 and 2 of
        /// GetUnderVoltageDescription, so both methods must change together.
        /// </summary>
        public override bool[] CheckUnderVoltageStatus()
        {
            bool[] RetVal = new bool[3];

            GetBoardStatus();

            RetVal[0] = BitStatus(3, LastBoardStatus(2));  // fused 12V below min voltage
            RetVal[1] = BitStatus(5, LastBoardStatus(2));
            RetVal[2] = BitStatus(6, LastBoardStatus(2)); // unfused 12V raw or 24 drive - they are the same signal

            return RetVal;
        }

        public override string GetUnderVoltageDescription(int channel)
        {
            switch (channel)
            {
                case 0:
                    return "V12 Fused";
                case 1:
                    return "V24 T-fused T-heater";
                case 2:
                    return "V24 drive";
                default :
                    return "";
            }
        }

        /// <summary>
        /// Bits 0, 1 and 2 of status byte 2 map in order to channels 0, 1 and 2 of
        /// GetOverloadDescription.
        /// </summary>
        public override bool[] CheckOverloadVoltageStatus()
        {
            bool[] RetVal = new bool[3];

            GetBoardStatus();

            RetVal[0] = BitStatus(0, LastBoardStatus(2));
            RetVal[1] = BitStatus(1, LastBoardStatus(2));
            RetVal[2] = BitStatus(2, LastBoardStatus(2));

            return RetVal;
        }
        public override string GetOverloadDescription(int channel)
        {
            switch (channel)
            {
                case 0:
                    return "Aux. Valve";
                case 1:
                    return "Primary Valve";
                case 2:
                    return "Tray Heater";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Channel numbers match those taken by GetVoltage; any channel outside 0 to 15 gets an
        /// empty string.
        /// </summary>
        public override string GetVoltageDescription(int channel)
        {
            // Names are for firmware 1.1 and newer
            switch (channel)
            {
                case 0:
                    return "Pressure Sensor";
                case 1:
                    return "Test point T232";
                case 2:
                    return "Fused tray heater voltage";
                case 3:
                    return "5V Digital supply";
                case 4:
                    return "5V Analog supply";
                case 5:
                    return "5V ADC reference";
                case 6:
                    return "Test point T248";
                case 7:
                    return "Test point T288";
                case 8:
                    return "Un-fused 12V Raw";
                case 9:
                    return "Fused 12V Raw";
                case 10:
                    return "Test point T252";
                case 11:
                    return "Test point T280";
                case 12:
                    return "Fused 24V Drive";
                case 13:
                    return "Test point T168";
                case 14:
                    return "3.3V Digital supply";
                case 15:
                    return "0.238 Reference";

                default:
                    return "";
            }
        }

        /// <summary>
        /// With firmware 0.42 or newer, channels 0 and 1 return the raw count and higher channels
        /// return a float read from the board multiplied by 1000. Older firmware returns the count
        /// times a per-channel factor. A channel outside 0 to 15 on the older path still reads a
        /// count but returns 0.
        /// </summary>
        public override double GetVoltage(int Channel)
        {
            double ReturnValue = 0;

            if (!XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (GetVoltage)", XFEInstrumentControllerExceptionType.LostCommunication);
            }

            // return data from 0 to 15 as the name 
            if (XFECommunication.FirmwareRevision >= 0.42)
            {
                // Index counts down from 42: channel 2 reads index 40 and channel 15 reads index
                // 27.
                byte ij = (byte)(40 - Channel + 2);

                if (Channel >= 2)
                {
                    return (XFECommunication.SecondFetchOutboundIEEE754Float(ij)) * 1000.0f;
                }
                else
                {
                    return GetVoltageCount(Channel);
                }
            }

            // base all of them on the count read from the instrument and corrected to reported volatge
            short BaseCount = GetVoltageCount(Channel);

            // Example: a count of 100 on channel 8 gives 100 * 14.68 = 1468, and a count of 820 on
            // channel 3 gives 820 * 6.1 = 5002.
            switch (Channel)
            {
                case 0:
                case 1:
                    //	PressureSensor	add any offset here, because this is reporting in counts!
                    //	TestPoint232	no description of test point voltage in schematic
                    ReturnValue = (double)BaseCount;
                    break;

                case 2:
                case 12:
                    //	TrayHeaterV		battery voltage
                    //	Tray24Voltage	battery voltage
                    ReturnValue = (BaseCount * 29.21);
                    break;

                case 3:
                case 4:
                case 5:
                    //	Digital5V		fixed 5V supply
                    //	Analog5V		fixed 5V supply
                    //	Fixed5VReference fixed 5V reference
                    ReturnValue = (BaseCount * 6.1);
                    break;

                case 8:
                case 9:
                    //	Bus12VUnFused	battery 12V is correct - this is raw measured on output of supply only
                    //	Bus12V			battery connected 12V
                    ReturnValue = (BaseCount * 14.68);
                    break;

                case 6:
                case 7:
                case 10:
                case 11:
                case 13:
                case 14:
                case 15:
                    //	TestPoint248	Test points arrtibute all one of the 3.3V supplies
                    //	TestPoint288
                    //	TestPoint252
                    //	TestPoint280
                    //	TestPoint168
                    //	Digital3V
                    //	Fixed238Reference
                    ReturnValue = (BaseCount * 4.888);
                    break;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Negative durations become 1 and values over 255 become 255 so the value fits in byte 1
        /// of command 0xa5; zero is sent unchanged. Unlike most members here, a send failure is
        /// rethrown as a communication error.
        /// </summary>
        public void GoOffline(int duration)
        {
            if (!XFECommunication.Connected)
            {
                throw new XFEInstrumentControllerException("Lost communication (MotorBoardRevision)", XFEInstrumentControllerExceptionType.LostCommunication);
            }
            if (duration < 0)
            {
                duration = 1;
            }
            if (duration > 255)
            {
                duration = 255;
            }

            byte[] DataToSend = new byte[4] { 0xa5, (byte)duration, 0, 0 };
            try
            {
                XFECommunication.Send(BoardAddress.MotorBoard, DataToSend);
            }
            catch
            {
                throw new XFEApplicationException("Communication Error (GoOffline)", XFEApplicationExceptionType.CommunicationError);
            }
        }
    }
}
