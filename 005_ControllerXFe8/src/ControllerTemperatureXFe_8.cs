/*
 * Controls a sample tray heater and a manifold heater whose target is kept as an offset from the
 * tray set point. At startup, InitTemperatures pushes configured values to the board and migrates
 * two stored defaults on firmware 0.5 and later. It then forces the manifold off and restores the
 * tray heater's last saved state. Setting TrayHeaterStatus also switches the manifold heater when
 * AllowManifoldHeater is enabled, but the manifold setter will not turn on while the tray heater
 * is off. Manifold features need firmware 0.49 or later; below that, values live in configuration
 * only.
 */
using ControllerBase;
using Microsoft.Practices.Prism.Events;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces.Services;
using Xfe.Instrument.Controller.Enums;
using Xfe.Instrument.Controller.Exceptions;

namespace Controller.XFe_8
{
    //----------------------------------------------------------------------------
    public class ControllerTemperatureXFe_8 : ControllerTemperatureBase
    {
        //----------------------------------------------------------------------------
        public ControllerTemperatureXFe_8(IControllerMonitoring InstrMon, IConfigurationService configurationService, IEventAggregator eventAggregator)
            : base(InstrMon, configurationService, eventAggregator)
        {
            // The manifold status is a local cache that starts at off and is never read back from
            // the board.
            _configurationService = configurationService;
            _ManifoldHeaterStatus = false;
        }

        //----------------------------------------------------------------------------
        public override void InitTemperatures()
        {
            // Assigning through the property saves the stored offset and, on firmware 0.49 or
            // later, writes it to the board, so the board starts from the configured value.
            ManifoldHeaterOffset = InstrumentConfigurationData.TemperatureSettings.manifoldTargetOffset;

            // On firmware 0.5 or later, a default tray set point still at 39.0 is replaced with 40
            // in configuration.
            if (_configurationService.Get<double>(ConfigurationSetting.DefaultTrayHeaterSetPoint) == 39.0
                && ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.5)
            {
                _configurationService.Set(ConfigurationSetting.DefaultTrayHeaterSetPoint, "40", "");
            }

            // On firmware 0.5 or later a stored offset of -1 becomes 0. For example, a stored -1
            // is first written to the board by the line above, then overwritten with 0 and saved.
            if (InstrumentConfigurationData.TemperatureSettings.manifoldTargetOffset == -1 && ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.5)
            {
                ManifoldHeaterOffset = 0;
                _configurationService.SaveInstrumentConfigurationData();
            }
            //in some cases continuous firmware is in a state in which it locks
            // the heaters out even though those settings are set in local settings
            // so that it reverts to what it thinks it has been set to. This fixes
            // that issue.
            double temp = _configurationService.Get<double>(ConfigurationSetting.SampleTrayTemperature);
            TrayHeaterSetTemperature = temp;
            // Marks the cached state as on so the off command below always reaches the board once.
            _ManifoldHeaterStatus = true;
            // This runs before the tray state is restored below, so the manifold starts off and
            // only comes back on through TrayHeaterStatus when AllowManifoldHeater is set.
            ManifoldHeaterStatus = false;

            TraceHelper.WriteInfo("ControllerTemperatureXFe_8.InitTemperatures {0} {1} {2}",
                    _configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus).ToString(),
                    ManifoldHeaterSetTemperature.ToString(),TrayHeaterSetTemperature.ToString());

            // Restoring the saved tray state goes through the overridden setter, which may also
            // switch the manifold heater.
            if (_configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus))
            {
                TrayHeaterStatus = true;
            }
            else
            {
                TrayHeaterStatus = false;
            }
        }

        //----------------------------------------------------------------------------
        public bool ManifoldOverTemp
        {
            // The connection is checked first, so a disconnected board throws instead of reporting
            // no over-temperature.
            get
            {
                if (ControllerMonitoring.XFECommunication.Connected == false)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get TrayOverTemp)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                //if error will look like it is not
                if (ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.49)
                {
                    byte[] fetch = new byte[3];
                    fetch = ControllerMonitoring.GetBoardStatus();
                    // Passes bit index 2 and the second byte of the board status to BitStatus.
                    // Firmware below 0.49 always reports false.
                    return ControllerMonitoring.BitStatus(2, fetch[1]);
                }
                else
                {
                    return false;
                }
            }
        }

        //----------------------------------------------------------------------------
        public double ManifoldHeaterOffset
        {
            get
            {
                // On firmware 0.49 or later the value is read from the board, not from
                // configuration.
                if (ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.49)
                {
                    return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x28);
                }
                else
                {
                    return InstrumentConfigurationData.TemperatureSettings.manifoldTargetOffset;
                }
            }
            set
            {
                // The offset is always saved to configuration first. Older firmware keeps it there
                // only, and newer firmware also gets it on the board.
                InstrumentConfigurationData.TemperatureSettings.manifoldTargetOffset = value;
                _configurationService.SaveInstrumentConfigurationData();
                if (ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.49)
                {
                    ControllerMonitoring.XFECommunication.StoreInboundIEEE754Float(0x28, (float)value);
                }
            }
        }

        public bool ManifoldHeaterStatus
        {
            get { return _ManifoldHeaterStatus; }
            set
            {
                // The connection check comes before the duplicate test, so even an unchanged
                // assignment throws when disconnected.
                if (ControllerMonitoring.XFECommunication.Connected == false)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set ManifoldHeaterStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                if (_ManifoldHeaterStatus == value)
                    return;
                // A request to turn on while the tray heater is off is silently ignored and leaves
                // the cache unchanged. Turning off is never blocked.
                if (value == true && TrayHeaterStatus == false)
                    return;
                //NOTE: setting manf heater only works on FW >= 0.49
                if (ControllerMonitoring.XFECommunication.FirmwareRevision >= 0.49)
                {
                    // Every command byte is fixed except the second, which carries 1 for on and 0
                    // for off.
                    byte[] command = new byte[] { 0x86, 0x00, 0x00, 0x00 };
                    if (value)
                    {
                        command[1] = 0x01;
                    }
                    else
                    {
                        command[1] = 0x00;
                    }
                    try
                    {
                        ControllerMonitoring.XFECommunication.Send(BoardAddress.BoardHPS, command);
                    }
                    catch
                    {
                        // Any send failure is rethrown as an application exception. Because the
                        // cache update comes later, the cached status keeps its previous value.
                        throw new XFEApplicationException("Communication Error (Set ManifoldHeaterStatus)", XFEApplicationExceptionType.MiscellaneousException);
                    }
                }
                // On firmware below 0.49 no command is sent, but the cache still changes, so the
                // getter reports the requested state.
                _ManifoldHeaterStatus = value;
            }
        }

        public override double TrayHeaterSetTemperature
        {
            get
            {
                return base.TrayHeaterSetTemperature;
            }

            set
            {
                if (ControllerMonitoring.XFECommunication.Connected == false)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set TrayHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                base.TrayHeaterSetTemperature = value;
            }
        }

        public override bool TrayHeaterStatus
        {
            get
            {
                return base.TrayHeaterStatus;
            }

            set
            {
                // The base state is written before the manifold follows, because the manifold
                // setter checks TrayHeaterStatus and would ignore an on request while that still
                // read off.
                base.TrayHeaterStatus = value;
                if (ControllerMonitoring.XFECommunication.Connected == false)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set TrayHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                // When the manifold heater is allowed, it mirrors every tray heater change, on or
                // off.
                if (_configurationService.Get<bool>(ConfigurationSetting.AllowManifoldHeater) == true)
                {
                    ManifoldHeaterStatus = value;
                }
            }
        }

        public double ManifoldHeaterSetTemperature
        {

            get
            {
                if (ControllerMonitoring.XFECommunication.Connected == false)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get ManifoldHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                // Derived rather than stored: with a tray set point of 40 and an offset of 2 this
                // returns 42.
                return TrayHeaterSetTemperature + ManifoldHeaterOffset;
            }

            set
            {
                // Kept as an offset, so setting 45 with a tray set point of 40 writes an offset of
                // 5. A later tray change then moves the manifold target with it.
                ManifoldHeaterOffset = value - TrayHeaterSetTemperature;
            }
        }

        public double CurrentManifoldTemperature
        {

            get
            {
                // Read straight from the board with no firmware or connection check.
                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x39);
            }
        }

        //----------------------------------------------------------------------------
        public override object GetSpecialProperty(string PropertyName)
        {
            // Names match case-insensitively, and an unknown name returns a boxed int 0 rather
            // than throwing.
            switch (PropertyName.ToLower())
            {
                case "manifoldheaterstatus":
                    return ManifoldHeaterStatus;

                case "manifoldheateroffset":
                    return ManifoldHeaterOffset;

                case "currentmanifoldtemperature":
                    return CurrentManifoldTemperature;

                case "manifoldheatersettemperature":
                    return ManifoldHeaterSetTemperature;

                case "manifoldovertemp":
                    return ManifoldOverTemp;
            }

            return 0;
        }

        public override void SetSpecialProperty(string PropertyName, object Value)
        {
            // Only these two names are writable and others are ignored. The casts unbox, so Value
            // must be exactly a bool or a double; a boxed int for the offset throws
            // InvalidCastException.
            switch (PropertyName.ToLower())
            {
                case "manifoldheaterstatus":
                    ManifoldHeaterStatus = (bool)Value;
                    break;

                case "manifoldheateroffset":
                    ManifoldHeaterOffset = (double)Value;
                    break;
            }
        }

        private XfeConfigurationData InstrumentConfigurationData
        {
            // The as cast gives null if the configuration is some other type, and callers then
            // fail on member access.
            get { return _configurationService.InstrumentConfigurationData as XfeConfigurationData; }
        }

        //----------------------------------------------------------------------------
        private bool _ManifoldHeaterStatus;
        private readonly IConfigurationService _configurationService;
        //----------------------------------------------------------------------------
    }
}
