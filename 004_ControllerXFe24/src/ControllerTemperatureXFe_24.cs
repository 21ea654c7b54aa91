/*
 * Drives a temperature card over the instrument link: it sends on/off packets for two heaters,
 * reads and writes floating-point setpoints and sensor readings by register address, and reads
 * over-temperature flags from the board status. The environmental setpoint is always derived as
 * the tray setpoint plus a configured offset, so changing either one rewrites it on the board.
 * Heater on/off state is cached locally and a command is sent only when the requested state
 * differs from the cache. InitTemperatures restores the tray setpoint and heater state from
 * configuration, and callers can also reach most values by name through GetSpecialProperty and
 * SetSpecialProperty.
 */
using System;
using System.ComponentModel.Composition;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using ControllerBase;
using Xfe.Instrument.Controller;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace Controller.XFe_24
{
    /// <summary>
    /// Exported through MEF as IControllerTemperature, with all three constructor arguments
    /// supplied by the container.
    /// </summary>
    [Export(typeof (IControllerTemperature))]
    public class ControllerTemperatureXFe_24 : ControllerTemperatureBase
    {
        /// <summary>
        /// Values placed in the first byte of the on/off packet sent to the temperature card.
        /// </summary>
        private const byte SetStripHeaterStatusCommand = 198;
        private const byte SetEnvHeaterStatusCommand = 182;

        /// <summary>
        /// Register addresses passed to the float fetch and store calls on the communication link.
        /// </summary>
        private const byte EnvHeaterSetTemperatureAddress = 25;
        private const byte CurrentStripTemperatureAddress = 49;
        private const byte CurrentPlenumTemperatureAddress = 50;
        private const byte CurrentAmbientTemperatureAddress = 57;

        /// <summary>
        /// Cached heater states, updated only after a send succeeds; both start false, which
        /// InitTemperatures relies on.
        /// </summary>
        private bool _EnvHeaterStatus;
        private bool _StripHeaterStatus;

        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// The `as` cast yields null if the configuration is another type, and every member that
        /// uses this property then throws NullReferenceException.
        /// </summary>
        private XfeConfigurationData InstrumentConfigurationData => _configurationService.InstrumentConfigurationData as XfeConfigurationData;
         
        [ImportingConstructor]
        public ControllerTemperatureXFe_24(IControllerMonitoring InstrMon, IConfigurationService configurationService, IEventAggregator eventAggregator)
            : base(InstrMon, configurationService, eventAggregator)
        {
            _configurationService = configurationService;
            _EnvHeaterStatus = false;
            _StripHeaterStatus = false;
        }

        /// <summary>
        /// Setting TrayHeaterSetTemperature here also writes the environmental setpoint. For
        /// example, a tray setpoint of 37.0 with an offset of 2.0 stores 39.0 at the environmental
        /// register, so the board must be connected before this runs.
        /// </summary>
        public override void InitTemperatures()
        {
            var trayTempSetpoint = _configurationService.Get<double>(ConfigurationSetting.SampleTrayTemperature);

            TrayHeaterSetTemperature = trayTempSetpoint;

            // Reading EnvHeaterSetTemperature fetches the value from the board, so this log line
            // alone throws if the link is down.
            TraceHelper.WriteInfo($"ControllerTemperatureXFe_24.InitTemperatures; {_configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus).ToString()} {EnvHeaterSetTemperature.ToString()} {TrayHeaterSetTemperature.ToString()}");

            // The tray heater and the environmental heater are both switched to the last saved
            // tray heater state.
            if (_configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus))
            {
                // true for ON  
                TrayHeaterStatus = true;
                EnvHeaterStatus = true;
            }
            else
            {
                TrayHeaterStatus = false;
                // Marks the cached state as on so the off command always reaches the board once.
                _EnvHeaterStatus = true;
                EnvHeaterStatus = false;
            }
            
        }

        /// <summary>
        /// Matching is case-insensitive because of ToLower, and a null name throws. Each
        /// over-temperature and current-temperature entry queries the board.
        /// </summary>
        public override object GetSpecialProperty(string PropertyName)
        {
            switch (PropertyName.ToLower())
            {
                case "trayovertemp":
                    return TrayOverTemp;
                case "envovertemp":
                    return EnvOverTemp;
                case "plenumovertemp":
                    return PlenumOverTemp;
                case "envheaterstatus":
                    return EnvHeaterStatus;
                case "envheateroffset":
                    return EnvHeaterOffset;
                case "currentplenumtemperature":
                    return CurrentPlenumTemperature;
                case "currentstriptemperature":
                    return CurrentStripTemperature;
                case "envheatersettemperature":
                    return EnvHeaterSetTemperature;
                case "currentambienttemperature":
                    return CurrentAmbientTemperature;
                default:
                    // Unknown names return a boxed int 0, not a double or bool, so callers that
                    // cast the result must expect that type.
                    return 0;
            }   
        }

        /// <summary>
        /// Unboxing casts need the exact boxed type: passing an int for a double name throws
        /// InvalidCastException. Unknown names are ignored.
        /// </summary>
        public override void SetSpecialProperty(string PropertyName, object Value)
        {
            switch (PropertyName.ToLower())
            {
                case "envheaterstatus":
                    EnvHeaterStatus = (bool) Value;
                    break;
                case "envheateroffset":
                    EnvHeaterOffset = (double) Value;
                    break;
                case "envheatersettemperature":
                    EnvHeaterSetTemperature = (double) Value;
                    break;
            }
        }

        #region Properties
        /// <summary>
        /// Reads and writes the offset stored in the instrument configuration.
        /// </summary>
        public double EnvHeaterOffset
        {
            get
            {
                return InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset;
            }
            set
            {
                InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset = value;
                // The board setpoint is rewritten before the configuration is saved, so if the
                // write throws, the new offset stays in memory unsaved.
                EnvHeaterSetTemperature = InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset + TrayHeaterSetTemperature;
                _configurationService.SaveInstrumentConfigurationData();
            }   
        }

        /// <summary>
        /// Sends on/off for the strip heater. The getter returns only the cached value.
        /// </summary>
        public bool StripHeaterStatus
        {
            get { return _StripHeaterStatus; }
            set
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Set StripHeaterStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                // An unchanged value sends nothing, which is why InitTemperatures presets the
                // cache to force a first send.
                if (_StripHeaterStatus == value)
                    return;

                // Only the first two bytes are set and the rest stay zero: the command byte, then
                // 1 for on or 0 for off.
                byte[] write = new byte[4];

                write[0] = SetStripHeaterStatusCommand;

                if (value) //true is on false is off
                    write[1] = 1;
                else
                    write[1] = 0;
                
                // Any send failure is rethrown as a CommunicationError and the original exception
                // is discarded, so the cache keeps its old value.
                try
                {
                    ControllerMonitoring.XFECommunication.Send(BoardAddress.TemperatureCard, write);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set StripHeaterStatus)", XFEApplicationExceptionType.CommunicationError);
                }
                _StripHeaterStatus = value;
            }         
        }

        /// <summary>
        /// Same packet layout and caching as StripHeaterStatus, but with the environmental command
        /// byte.
        /// </summary>
        public bool EnvHeaterStatus
        {
            get { return _EnvHeaterStatus; }
            set
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Set EnvHeaterStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                if (_EnvHeaterStatus == value)
                    return;

                byte[] write = new byte[4];

                write[0] = SetEnvHeaterStatusCommand;

                if (value) //true is on false is off
                    write[1] = 1;
                else
                    write[1] = 0;

                try
                {
                    ControllerMonitoring.XFECommunication.Send(BoardAddress.TemperatureCard, write);
                }
                catch
                {
                    throw new XFEApplicationException("Communication Error (Set EnvHeaterStatus)", XFEApplicationExceptionType.CommunicationError);
                }
                _EnvHeaterStatus = value;
            }        
        }

        /// <summary>
        /// Every read fetches a fresh board status and tests one bit of the byte at index 1. This
        /// getter uses bit 1, plenum uses bit 2 and tray uses bit 3.
        /// </summary>
        public bool EnvOverTemp
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get EnvOverTemp)", XFEInstrumentControllerExceptionType.LostCommunication);

                // The new array is replaced at once by the returned status, so its size does not
                // limit what is read.
                byte[] temperaturebyte = new byte[3];
                temperaturebyte = ControllerMonitoring.GetBoardStatus();
                return ControllerMonitoring.BitStatus(1, temperaturebyte[1]);
            }
        }

        public  bool PlenumOverTemp
        {                                            
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get PlenumOverTemp)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] temperaturebyte = new byte[3];
                temperaturebyte = ControllerMonitoring.GetBoardStatus();
               return ControllerMonitoring.BitStatus(2, temperaturebyte[1]);
            }
        }
       
        public override bool TrayOverTemp
        {     
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get TrayOverTemp)", XFEInstrumentControllerExceptionType.LostCommunication);

               byte[] temperaturebyte = new byte[3];
                temperaturebyte = ControllerMonitoring.GetBoardStatus();
                return ControllerMonitoring.BitStatus(3, temperaturebyte[1]);
            }
        }

        /// <summary>
        /// Returns the inverse of the same bit that EnvOverTemp reads, so it is true exactly when
        /// EnvOverTemp is false.
        /// </summary>
        public bool EnvTempWorkingStatus
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get EnvTempWorkingStatus)", XFEInstrumentControllerExceptionType.LostCommunication);

                byte[] temperaturebyte = new byte[3];
                temperaturebyte = ControllerMonitoring.GetBoardStatus();
                return !ControllerMonitoring.BitStatus(1, temperaturebyte[1]);
            }
        }

        /// <summary>
        /// The getter is the base value. The setter additionally pushes the derived environmental
        /// setpoint to the board.
        /// </summary>
        public override double TrayHeaterSetTemperature
        {       
            get
            {
                return base.TrayHeaterSetTemperature;
            }
            set
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Set TrayHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                // This is written before the base value is stored, so if the write throws, the
                // tray setpoint is left unchanged.
                EnvHeaterSetTemperature = InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset + value;
                TraceHelper.WriteInfo($"ControllerTemperatureXFe_24 TrayHeaterSetTemperature {value}");
                base.TrayHeaterSetTemperature = value;
            }           
        }

        /// <summary>
        /// The getter reads the value back from the board rather than from a cached field.
        /// </summary>
        public double EnvHeaterSetTemperature
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get EnvHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);

                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(EnvHeaterSetTemperatureAddress);
                
            }
            set
            {
                // The heater is switched off while the setpoint is stored and is switched back on
                // only if it was on before.
                var tempStatus = EnvHeaterStatus;
                // If the link is down, this setter already throws its own LostCommunication
                // exception, before the check below is reached.
                EnvHeaterStatus = false;

                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Set EnvHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);

                TraceHelper.WriteInfo("Calling Env Set Temperature Command with {0}", value);
                // The value is narrowed to float. If this store throws, the heater stays off
                // because the restore step is skipped.
                ControllerMonitoring.XFECommunication.StoreInboundIEEE754Float(EnvHeaterSetTemperatureAddress, (float)value);

                if (tempStatus)
                    EnvHeaterStatus = true;
            }
        }

        /// <summary>
        /// Each of these readings is fetched from its register on every access, so a disconnected
        /// link throws instead of returning a stale value.
        /// </summary>
        public double CurrentPlenumTemperature
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get CurrentPlenumTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);

                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(CurrentPlenumTemperatureAddress);
            }
        }

        public double CurrentStripTemperature
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get CurrentStripTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);

                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(CurrentStripTemperatureAddress);
            }
        }

        public double CurrentAmbientTemperature
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                    throw new XFEInstrumentControllerException("Lost communication (Get CurrentAmbientTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);

                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(CurrentAmbientTemperatureAddress);
            }
        }

        #endregion


    }
}
