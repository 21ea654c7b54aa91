/*
 * Drives the tray heater and reads tray and environment temperatures through the
 * IControllerMonitoring communication link, keeping the setpoint in the configuration service.
 * InitTemperatures reads the stored setpoint and heater state and pushes them to the board through
 * the TrayHeaterSetTemperature and TrayHeaterStatus setters, which send commands and persist the
 * values. The temperature getters serve a cached value for up to 30 seconds, retry once after a
 * reading below 1, and fall back to the last value when the board keeps returning less than 1. A
 * changed tray reading goes through doTemperature, which stores it and publishes
 * TemperatureChangeEvent_BG; doTemperatureAlarm raises a client attention request and the local
 * TemperatureAlarmEvent.
 */
using System;
using System.Threading;

using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Instrument;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Client.Domain;
using XFE.Client.Domain.Instrument;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Diagnostics;
using Microsoft.Practices.Prism.Events;
using Xfe.Instrument.Controller.Exceptions;
using Microsoft.Practices.ServiceLocation;
using Xfe.Instrument.Controller.Enums;
using System.Globalization;
using XFE.Infrastructure;

namespace ControllerBase
{
    public abstract class ControllerTemperatureBase
        : IControllerTemperature
    {
        IControllerMonitoring _controllerMonitoring;
        bool _TrayHeaterStatus;
        DateTime _tempTime;
        double _lastTrayTemperature;
        DateTime _envTempTime;
        double _lastEnvTemperature;
        EventWaitHandle _waitHandle;
        double _currentTrayTargetTemperature;

        IEventAggregator EventAggregator;
        private readonly IConfigurationService _configurationService;

        /// <summary>
        /// The as cast yields null when the service holds another configuration type; any member
        /// reading TemperatureSettings through it would then throw a NullReferenceException.
        /// </summary>
        XfeConfigurationData InstrumentConfigurationData { get { return _configurationService.InstrumentConfigurationData as XfeConfigurationData; } }

        public ControllerTemperatureBase(IControllerMonitoring InstMonitoring, IConfigurationService configurationService, IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
             _controllerMonitoring = InstMonitoring;
            _configurationService = configurationService;
            _TrayHeaterStatus = false;
            // Both timestamps start at construction, so for the first 30 seconds the
            // cached-reading branches can return the seeded values without asking the board.
            _tempTime = DateTime.Now;
            _envTempTime = DateTime.Now;
            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        public virtual void InitTemperatures()
        {
            // Must run after the connection is up, because the setters it calls below throw
            // LostCommunication when the link is down.
            double target = _configurationService.Get<double>(ConfigurationSetting.SampleTrayTemperature);
            // A setpoint of zero or below is rejected here with an exception, whereas the
            // TrayHeaterSetTemperature setter would silently ignore it; the error text reports the
            // setpoint currently in the configuration data.
            if (target <= 0)
            {
                ControllerMonitoring.XFECommunication.PublishError("ControllerTemperatureBase.InitTemperatures; INVALID TEMPERATURE {0} {1}",
                    _configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus).ToString(),
                    TrayHeaterSetTemperature.ToString());

                throw new XFEInstrumentControllerException("BAD TARGET TEMPERATURE ", XFEInstrumentControllerExceptionType.MessageCannotBeSent);
            }
            TrayHeaterSetTemperature = target;
            // Seeding both cached readings with the setpoint means that within 30 seconds of
            // construction a setpoint above 1, say 8.0, is returned by
            // CurrentSampleTrayTemperature and CurrentEnvTemperature without a board read.
            _lastTrayTemperature = target;
            _lastEnvTemperature = target;

            TraceHelper.WriteInfo("ControllerTemperatureBase.InitTemperatures; {0} {1}",
                _configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus).ToString(),
                TrayHeaterSetTemperature.ToString());

            // Restores the heater state saved by the TrayHeaterStatus setter; the setter sends
            // nothing when the requested state equals the cached one, so a saved false is a no-op
            // on a fresh instance.
            if (_configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus) == true)
            {
                this.TrayHeaterStatus = true;
            }
            else
            {
                this.TrayHeaterStatus = false;
            }
        }

        /// <summary>
        /// Base implementation returns 0 for every property name and the setter below ignores its
        /// input; subclasses override both to support their own properties.
        /// </summary>
        public virtual object GetSpecialProperty(String PropertyName)
        {
            return 0;
        }

        public virtual void SetSpecialProperty(String PropertyName, object Value)
        {

        }

        public double CurrentTrayTargetTemperature
        {
            get
            { return _currentTrayTargetTemperature; }
        }

        public double LastTrayTemperature
        {
            get
            { return _lastTrayTemperature; }
        }

        public IControllerMonitoring ControllerMonitoring
        {
            get
            { return _controllerMonitoring; }
        }

        //
        // Tray Heater
        //
        public virtual bool TrayHeaterStatus
        {

            get
            {
                return _TrayHeaterStatus;
            }

            set
            {
                // The connection check runs before the unchanged-value check, so even a call that
                // would be a no-op throws when communication is lost.
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set TrayHeaterStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
        
                if (_TrayHeaterStatus == value)
                {
                    return;
                }
                TraceHelper.WriteInfo("ControllerTemperatureBase.SetTrayHeaterStatus; TEMPERATURE _____ Setting heater " + value.ToString());
                // Four-byte command for the temperature card whose second byte carries the on or
                // off flag, 1 for true and 0 for false.
                byte[] data = new byte[] { 0xa1, 0, 0, 0 };
                if (value == true) data[1] = 1;
                else data[1] = 0;

                // Any failure in Send is rethrown as a CommunicationError, and the cached state
                // and saved setting are then left as they were.
                try
                {
                    _controllerMonitoring.XFECommunication.Send(BoardAddress.TemperatureCard, data);
                }
                catch
                {
					throw new XFEApplicationException("Communication Error (Set TrayHeaterStatus)", XFEApplicationExceptionType.CommunicationError);
                }
                // The cached flag and the persisted LastTrayHeaterstatus change only after a
                // successful send, so InitTemperatures later restores the last state the board
                // accepted.
                _TrayHeaterStatus = value;
                _configurationService.Set(ConfigurationSetting.LastTrayHeaterstatus, _TrayHeaterStatus.ToString(CultureInfo.InvariantCulture), "");
               
            }
        }

        public virtual bool TrayOverTemp
        {
            get
            {
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get TrayOverTemp)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                // Bit 3 of the second byte of the board status is read; GetBoardStatus must return
                // at least two bytes or the indexer throws.
                byte[] data = new byte[3];
                data = _controllerMonitoring.GetBoardStatus();

                return _controllerMonitoring.BitStatus(3, data[1]);
            }
        }

        public bool TrayTempWorkingStatus
        {
            get
            {
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get TrayTempWorkingStatus)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
 
                byte[] data = new byte[3];
                data = _controllerMonitoring.GetBoardStatus();

                // Reports the inverse of bit 4 of the second status byte, so a cleared bit reads
                // as true.
                return !_controllerMonitoring.BitStatus(4, data[1]);
            }
        }

        //
        // Tray Controller Setpoint
        //

        public virtual double TrayHeaterSetTemperature
        {
            get 
            {
                // The getter reads the configuration data, while the setter also keeps
                // _currentTrayTargetTemperature, which backs CurrentTrayTargetTemperature.
                return InstrumentConfigurationData.TemperatureSettings.trayTargetTemperature;
            }

            set
            {
                TraceHelper.WriteInfo("ControllerTemperatureBase.SetTrayHeaterSetTemperature; Setting " + value.ToString());
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Set TrayHeaterSetTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                // Values of zero or below return without changing anything or raising an error.
                if (value <= 0) return;
                // The heater is switched off while the new setpoint is written and switched back
                // on only if it was on before, so a heater that was off stays off.
                bool prevStatus = TrayHeaterStatus;
                TrayHeaterStatus = false;

                _currentTrayTargetTemperature = value;
                // The setpoint goes to the board as a 32-bit float, so precision beyond float is
                // lost there while the double is what gets stored in configuration.
                ControllerMonitoring.XFECommunication.StoreInboundIEEE754Float(0x23, (float)value);
                InstrumentConfigurationData.TemperatureSettings.trayTargetTemperature = value;
                // Written with the invariant culture so a value such as 8.5 is saved as "8.5"
                // regardless of the machine's locale.
                _configurationService.Set(ConfigurationSetting.SampleTrayTemperature, value.ToString(CultureInfo.InvariantCulture), "");
                _configurationService.SaveInstrumentConfigurationData();
                if (prevStatus == true) TrayHeaterStatus = true;
            }
        }

        //
        // Temperature Reporting
        //

        public double CurrentSampleTrayTemperature
        {
            get
            {
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get CurrentSampleTrayTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                double Temperature = _lastTrayTemperature;
                TimeSpan ts = DateTime.Now - _tempTime;
                // A cached reading is reused only when it is under 30 seconds old and its
                // magnitude exceeds 1; a cached 0 or 0.5 always forces a fresh board read.
                if (ts.TotalSeconds < 30)
                {
                    if (Math.Abs(_lastTrayTemperature) > 1)
                        return _lastTrayTemperature;
                }


                Temperature = ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x3F);
                // Readings below 1 are treated as missing: one retry after 50 ms, and an error is
                // traced if the second read is still below 1.
                if (Temperature < 1)
                {
                    // on slow PC's wait and try again
                    TraceHelper.WriteWarning("ControllerTemperatureBase.GetCurrentSampleTrayTemperature; TEMP IS 0 retrying");
                    Thread.Sleep(50);
                    Temperature = ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x3F);
                    if (Temperature < 1)
                    {
                        TraceHelper.WriteError("ControllerTemperatureBase.GetCurrentSampleTrayTemperature; TEMP IS still 0 ");
                    }
                }

                // With a previous reading of 4.0 and two reads of 0, Temperature becomes 4.0, no
                // change is detected and 4.0 is returned; with no previous reading the low value
                // passes on but is filtered out below.
                if (Temperature < 1 && _lastTrayTemperature != 0)
                {
                    // assume for the moment the communications are broken and return
                    // last temperature
                    Temperature = _lastTrayTemperature;
                }

                // Only a changed reading above 1 reaches doTemperature, which updates
                // _lastTrayTemperature and the timestamp; an unchanged reading leaves _tempTime
                // old, so the next call reads the board again.
                if (_lastTrayTemperature != Temperature)
                {
                    // the temperature changed and we need to update states
                    if (Temperature > 1)
                        doTemperature(Temperature);
                }
           
                // Returns the cached field rather than the local reading, so a new reading of 1 or
                // below never reaches the caller through this property.
                return _lastTrayTemperature;
            }
        }

        public double DirectSampleTrayTemperature
        {
            get
            {
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get DirectSampleTrayTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                // Reads the board on every call with no caching, retry, fallback or event, so it
                // can return values below 1.
                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x3F);
            }
        }

        public double CurrentEnvTemperature
        {
            get
            {
                if (!ControllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get CurrentEnvTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }
                double Temperature = _lastEnvTemperature;
                DateTime dt = DateTime.Now;
                TimeSpan ts = dt - _envTempTime;
                // Same 30-second rule as the tray reading: a cached value above 1 in magnitude is
                // returned without touching the board.
                if (ts.TotalSeconds < 30)
                {
                    if (Math.Abs(_lastEnvTemperature) > 1)
                        return _lastEnvTemperature;
                }

                Temperature = ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x38);

                if (Temperature < 1)
                {
                    // on slow PC's wait and try again
                    TraceHelper.WriteWarning("ControllerTemperatureBase.GetCurrentEnvTemperature; ENV TEMP IS 0 retrying");
                    Thread.Sleep(50);
                    Temperature = ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x38);
                    if (Temperature < 1)
                    {
                        TraceHelper.WriteError("ControllerTemperatureBase.GetCurrentEnvTemperature; ENV TEMP IS still 0");
                    }
                }

                if (Temperature < 1 && _lastEnvTemperature != 0)
                {
                    // assume for the moment the communications are broken and return
                    // last temperature
                    Temperature = _lastEnvTemperature;
                }
                // The timestamp moves only when the previous one is more than 30 seconds old, so
                // once a board read has happened the next calls keep reading until the 30-second
                // window is crossed again.
                if (ts.TotalSeconds > 30)
                {
                    _envTempTime = dt;
                }
                // Unlike the tray reading, every fresh environment value is stored and returned
                // directly, with no change event published.
                _lastEnvTemperature = Temperature;
                return _lastEnvTemperature;
            }
        }

        public double DirectEnvTemperature
        {
            get
            {
                if (!_controllerMonitoring.XFECommunication.Connected)
                {
                    throw new XFEInstrumentControllerException("Lost communication (Get DirectSampleTrayTemperature)", XFEInstrumentControllerExceptionType.LostCommunication);
                }

                // Raw read with no caching or retry, using the same code as the read in
                // CurrentEnvTemperature.
                return ControllerMonitoring.XFECommunication.FetchOutboundIEEE754Float(0x38);
            }
        }

        /// <summary>
        /// Within 30 seconds of the last update, a reading with magnitude below 1 is dropped; after
        /// that, any value is accepted, stored with a new timestamp and published on
        /// TemperatureChangeEvent_BG.
        /// </summary>
        public void doTemperature(double Temperature)
        {
            DateTime dt = DateTime.Now;
            TimeSpan ts = dt - _tempTime;
            if (ts.TotalSeconds < 30)
            {
                if (Math.Abs(Temperature) < 1)
                    return;
            }
            _tempTime = dt;

            _lastTrayTemperature = Temperature;
            EventAggregator.GetEvent<TemperatureChangeEvent_BG>().Publish(_lastTrayTemperature);
        }

        public delegate void TemperatureAlarmEventHandler(object sender, TemperatureAlarmEventArgs args);
        /// <summary>
        /// Raised by doTemperatureAlarm after the attention request has been published, and only
        /// when a handler is attached.
        /// </summary>
        public event TemperatureAlarmEventHandler TemperatureAlarmEvent;
        /// <summary>
        /// Publishes a TrayTempError attention request with a fixed message first; the alarm
        /// temperature reaches only the local TemperatureAlarmEvent handlers, not the published
        /// request.
        /// </summary>
        public void doTemperatureAlarm(double Temperature)
        {
            // It publish error details 
            ClientAttentionRequestedEventArgs args = null;
            args = new ClientAttentionRequestedEventArgs(ClientAttentionRequest.TrayTempError, "Temperature is out of acceptable range.", false, false, null);
            EventAggregator.GetEvent<XFE.Infrastructure.Events.ClientAttentionRequestedEvent_BG>().Publish(args);

            if (TemperatureAlarmEvent != null)
            {
                TemperatureAlarmEventArgs NewArgs = new TemperatureAlarmEventArgs(Temperature);
                TemperatureAlarmEvent(this, NewArgs);
            }
        }
    }
    /// <summary>
    /// Immutable carrier of a single temperature value for read notifications.
    /// </summary>
    public class TemperatureReadEventArgs : EventArgs, ITemperatureReadEvent
    {
        double _Temperature;
        public TemperatureReadEventArgs(double Temperature)
        {
            _Temperature = Temperature;
        }
        public double Temperature
        { get { return _Temperature; } }

    }
    /// <summary>
    /// Immutable carrier of the temperature passed to doTemperatureAlarm for TemperatureAlarmEvent
    /// handlers.
    /// </summary>
    public class TemperatureAlarmEventArgs : EventArgs, ITemperatureAlarmEvent
    {
        double _Temperature;
        public TemperatureAlarmEventArgs(double Temperature)
        {
            _Temperature = Temperature;
        }
        public double Temperature
        { get { return _Temperature; } }
    }
}
