/*
 * Simulates the monitoring board. LED, gripper and stripper state live in memory and are exposed
 * both through typed properties and through string-keyed GetSpecialProperty and SetSpecialProperty
 * lookups. Voltage, under-voltage and overload checks return fixed healthy readings. The motor
 * simulation casts its monitor to this type and reads and writes GripperStatus, GripperSensors and
 * StripperStatus during moves, so this object holds that shared state. Channel indices link
 * GetVoltageDescription to GetVoltage, and the under-voltage and overload descriptions to the
 * positions of the arrays returned by the two status checks.
 */
using System.Threading;
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using XFE.Infrastructure.Diagnostics;
using Microsoft.Practices.Prism.Events;
using Xfe.Instrument.Controller.Exceptions;
using Xfe.Instrument.Controller.Enums;

namespace Controller.XFe_96Sim
{
	public class ControllerMonitoringXFe_96Sim : ControllerMonitoringSimulationBase
	{
        /// <summary>
        /// LED drive levels kept as bytes; the int properties clamp to 0..255 before narrowing.
        /// </summary>
        private byte _BlueLEDPower;
        private byte _AmberLEDPower;
        private bool _BlueLED;
        private bool _AmberLED;
        private bool _gripperStatus;
        private bool _stripperStatus;
        private EventWaitHandle _waitHandle;

		public ControllerMonitoringXFe_96Sim(
			    IControllerCommunication InstrComm,
				IEventAggregator   eventAggregator)
			: base(InstrComm,eventAggregator)
		{
			// Starts with the blue LED on and the amber LED off, both at level 112, and with
			// gripper and stripper flags false.
			_BlueLEDPower = 112;
			_AmberLEDPower = 112;
			_BlueLED = true;
			_AmberLED = false;
			_waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
			_gripperStatus = false;
			_stripperStatus = false;
			MinimumFirmware = 0.72;
		}

        public int BlueLEDPower
        {
            get { return _BlueLEDPower;}
            set 
                { 
                    // Clamping before the byte cast means e.g. 300 stores 255 and -5 stores 0
                    // instead of wrapping.
                    if (value > 255) value = 255;
                    if (value < 0) value = 0;
                    _BlueLEDPower = (byte)value;
                } 
        }

        public int AmberLEDPower
        {
            get { return _AmberLEDPower;}
            set 
                { 
                    if (value > 255) value = 255;
                    if (value < 0) value = 0;
                    _AmberLEDPower = (byte)value;
                } 
        }

        public bool BlueLED
        {
            get { return _BlueLED; }
            set { _BlueLED = value;}
        }

        public bool AmberLED
        {
            get { return _AmberLED; }
            set { _AmberLED = value; }
        }

		public override object GetSpecialProperty(string PropertyName)
		{
			// Keys are matched after lower-casing, so "BlueLED" works; a null name throws. The
			// stripper key must be passed as "sripperstatus". Unknown keys return a boxed int 0,
			// not false.
			switch (PropertyName.ToLower())
			{
				case "grippersensor1":
					return GripperSensor1;
                case "grippersensor2":
					return GripperSensor2;
				case "stripperoverload":
					return StripperOverload;
				case "gripperstatus":
					return GripperStatus;
                case "sripperstatus":
					return StripperStatus;
				case "gripperoverload":
					return GripperOverload;
				case "grippersensors":
					return GripperSensors;
				case "blueled":
					return BlueLED;
				case "amberled":
					return AmberLED;
				case "blueledpower":
					return BlueLEDPower;
				case "amberledpower":
					return AmberLEDPower;
				default:
                    return 0;
			}
		}
		public override void SetSpecialProperty(string PropertyName, object Value)
		{
			// Values are cast directly, so the LED and status keys need a boxed bool and the power
			// keys a boxed int; other types throw InvalidCastException. Unknown or read-only keys
			// are ignored.
			switch (PropertyName.ToLower())
			{
				case "gripperstatus":
					GripperStatus = (bool)Value;
					break;
                case "sripperstatus":
					StripperStatus = (bool)Value;
					break;
				case "blueled":
					BlueLED = (bool)Value;
					break;
				case "amberled":
					AmberLED = (bool)Value;
					break;
				case "blueledpower":
					BlueLEDPower = (int)Value;
					break;
				case "amberledpower":
					AmberLEDPower = (int)Value;
					break;
				default:
					break;
			}
		}

		public override bool GripperStatus
		{
			get { return _gripperStatus; }
			set { _gripperStatus = value; }
		}
		private bool GripperStatusToIdle()
		{
			return false;
		}
		public override bool StripperStatus
		{
			get { return _stripperStatus; }
			set { _stripperStatus = value; }
		}
		public bool StripperOverload
		{
			get { return false; }
		}
		/// <summary>
		/// Overload flags are fixed false, so the simulation never reports an overload.
		/// </summary>
		public override bool GripperOverload
		{
			get { return false; }
		}
		/// <summary>
		/// All three gripper sensor readings mirror the gripper status flag, so the motor
		/// simulation sees the sensors on whenever the gripper is on.
		/// </summary>
		public bool GripperSensors
		{
			get { return _gripperStatus; }
		}
		public bool GripperSensor1
		{
			get { return _gripperStatus; }
		}
		public bool GripperSensor2
		{
			get { return _gripperStatus; }
		}

		/// <summary>
		/// Six entries, one per under-voltage description channel 0..5.
		/// </summary>
		public override bool[] CheckUnderVoltageStatus()
		{
			// return all false for under voltage status
            return new bool[6];
		}
		/// <summary>
		/// Three entries, matching overload description channels 0..2.
		/// </summary>
		public override bool[] CheckOverloadVoltageStatus()
		{
			// return all false for over-current status
			bool[] errors = new bool[3];

			return errors;
		}
		public override string GetUnderVoltageDescription(int channel)
		{
			switch (channel)
			{
                case 0:
					return "V24 Enviro heater";
                case 1:
					return "V24 T-fused E-heater";
                case 2:
					return "V12 backplane";
                case 3:
					return "V LED";
                case 4:
					return "V24 T-fused T-heater";
                case 5:
					return "V24 drive";
				default:
					return "";
			}
		}
		public override string GetOverloadDescription(int channel)
		{
			switch (channel)
			{
				case 0:
					return "Stripper";
				case 1:
					return "Tray Heater";
				case 2:
					return "Gripper";
				default:
					return "";
			}
		}
		public override string GetVoltageDescription(int channel)
		{
			// Channels 0..15 line up with GetVoltage's cases; channel 13 and any channel outside
			// 0..15 give an empty string.
			switch (channel)
			{
                case 0:
					return "Pressure Sensor";
                case 1:
					return "Fused 24V Tray heater";
                case 2:
					return "5V ADC Reference";
				case 3:
					return "5V Digital supply";
				case 4:
					return "5V Analog supply";
                case 5:
					return "Fused 24V Environmental heater";
				case 6:
					return "Fused 12V LED";
                case 7:
					return "Fused 24V Tray heater";
				case 8:
					return "Un-fused 12V Raw";
				case 9:
					return "Fused 12V Raw";
				case 10:
					return "Fused 12V to 5V Regulator";
                case 11:
					return "Fused 24V Environmental heater";
                case 12:
					return "Fused 24V Drive";
				case 13:
					return "";
				case 14:
					return "3.3V Digital supply";
                case 15:
					return "0.238 Reference";
				default:
					return "";
			}
		}
		/// <summary>
		/// Fixed simulated value per channel, e.g. channel 5 returns 23952.2 like channels 1, 7, 11
		/// and 12; channels outside 0..15 return 0.
		/// </summary>
		public override double GetVoltage(int Channel)
		{
			double Voltage = 0.0;

			switch (Channel)
			{
				case 0:
					Voltage = 54;
					break;
				case 13:
					Voltage = 625.66;
					break;
                case 1:   //FUSED_TRAY_HEATER
                case 5:
                case 7:
                case 11:
                case 12:                    
					Voltage = 23952.2;
					break;
                case 3:   //5V_DIGITAL_SUPPLY:
				case 4:   //5V_ANALOG_SUPPLY:
				case 2:   //ADC_REF:                    
					Voltage = 5003.5;
					break;
                case 6:   //FUSED_12V_LED
				case 9:
                case 10:  //FUSED_12V_TO_5V_REG
                case 8:   //UNFUSED_12V_RAW
					Voltage = 12037.6;
					break;
                case 14:   //3V_DIGITAL_SUPPLY:
					Voltage = 3299.4;
					break;
                case 15:  //REFERENCE_0_238:
					Voltage = 239.512;
					break;
			}

			return Voltage;
		}
	}
}
