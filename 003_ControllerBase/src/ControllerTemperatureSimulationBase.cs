/*
 * Implements IControllerTemperature without hardware: heater state and setpoint live only in
 * fields and in the in-memory configuration data, and temperatures are produced from random
 * numbers. When the heater is on, generated readings fall between the target and target + 0.99;
 * when it is off, they fall between 21.00 and 21.99. The sample tray reading keeps the same
 * 30-second caching and doTemperature update path as the hardware version, publishing
 * TemperatureChangeEvent_BG when a new value is accepted. The board read and write helpers do
 * nothing, and ControllerMonitoring returns null.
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

namespace ControllerBase
{
    public abstract class ControllerTemperatureSimulationBase
        : IControllerTemperature
    {
        bool _TrayHeaterStatus;
        DateTime _tempTime;
        double _lastTrayTemperature;

        /// <summary>
        /// _tempTime and _lastTrayTemperature start at their defaults, so the first sample tray
        /// read finds no usable cached value and generates one.
        /// </summary>
        EventWaitHandle _waitHandle;
        double _currentTrayTargetTemperature;

        IEventAggregator EventAggregator;


        private readonly IConfigurationService _configurationService;

        XfeConfigurationData InstrumentConfigurationData { get { return _configurationService.InstrumentConfigurationData as XfeConfigurationData; } }

        public ControllerTemperatureSimulationBase(IConfigurationService configurationService, IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            _configurationService = configurationService;
            _TrayHeaterStatus = false;

            _waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
        }

        public virtual void InitTemperatures()
        {
            // No range check is made here, so a zero or negative stored setpoint is accepted, and
            // nothing is sent to hardware or saved.
            double target = _configurationService.Get<double>(ConfigurationSetting.SampleTrayTemperature);
            TrayHeaterSetTemperature = target;

            TraceHelper.WriteInfo("ControllerTemperatureSimulationBase.InitTemperatures; {0} {1}",
                _configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus).ToString(),
                TrayHeaterSetTemperature.ToString());

            if (_configurationService.Get<bool>(ConfigurationSetting.LastTrayHeaterstatus) == true)
            {
                this.TrayHeaterStatus = true;
            }
            else
            {
                this.TrayHeaterStatus = false;
            }
        }

        #region IControllerTemperature Members

        /// <summary>
        /// Backed by the same field that TrayHeaterSetTemperature writes, so the two always agree
        /// in simulation.
        /// </summary>
        public double CurrentTrayTargetTemperature
        {
            get
            { return _currentTrayTargetTemperature; }
        }

        public double CurrentEnvTemperature
        {
            get
            {
                double Temperature = TrayHeaterSetTemperature;
                Random ran = new Random();

                if (TrayHeaterStatus)
                {
                    // ran.Next(0, 100) yields 0 to 99, so the added offset is 0.00 to 0.99; with a
                    // target of 8 the result lies between 8.00 and 8.99.
                    Temperature = CurrentTrayTargetTemperature + (double)((ran.Next(0, 100) / 100.00));
                }
                else
                {
                    // With the heater off the value is 21.00 to 21.99, independent of the
                    // setpoint.
                    Temperature = 21 + (double)((ran.Next(0, 100) / 100.00));
                }

                return Temperature;
            }

        }

        public double DirectEnvTemperature
        {
            get
            {
                // Generates values the same way as CurrentEnvTemperature, with no caching.
                double Temperature = TrayHeaterSetTemperature;
                Random ran = new Random();

                if (TrayHeaterStatus)
                {
                    Temperature = CurrentTrayTargetTemperature + (double)((ran.Next(0, 100) / 100.00));
                }
                else
                {
                    Temperature = 21 + (double)((ran.Next(0, 100) / 100.00));
                }

                return Temperature;
            }
        }

        public double LastTrayTemperature
        {
            get
            { return _lastTrayTemperature; }
        }

        public IControllerMonitoring ControllerMonitoring
        {
            get
            {
                // Returns null, so code that reaches the communication link through this property
                // gets nothing to call.
                return null;
            }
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
            // Only updates the field; nothing is sent or persisted, so the saved
            // LastTrayHeaterstatus never changes in simulation.
            set
            {
                _TrayHeaterStatus = value;

            }
        }

        public virtual bool TrayOverTemp
        {
            get
            {
                // Fixed results: over-temperature is always false and the working status getter
                // below also always returns false.
                return false;
            }
        }

        public bool TrayTempWorkingStatus
        {
            get
            {
                return false;
            }
        }

        //
        // Tray Controller Setpoint
        //

        public virtual double TrayHeaterSetTemperature
        {
            get { return _currentTrayTargetTemperature; }

            // Writes the field and the in-memory configuration data but does not save
            // configuration, so the setpoint persists only as long as that data object lives.
            set
            {
                _currentTrayTargetTemperature = value;

                InstrumentConfigurationData.TemperatureSettings.trayTargetTemperature = value;
            }
        }

        //
        // Temperature Reporting
        //


        public double CurrentSampleTrayTemperature
        {
            get
            {
                double Temperature = _lastTrayTemperature;
                TimeSpan ts = DateTime.Now - _tempTime;
                // A cached value above 1 in magnitude that is under 30 seconds old is returned
                // without generating a new one.
                if (ts.TotalSeconds < 30)
                {
                    if (Math.Abs(_lastTrayTemperature) > 1)
                        return _lastTrayTemperature;
                }

                Random ran = new Random();

                if (TrayHeaterStatus)
                {
                    Temperature = CurrentTrayTargetTemperature + (double)((ran.Next(0, 100) / 100.00));
                }
                else
                {
                    Temperature = 21 + (double)((ran.Next(0, 100) / 100.00));
                }

                // Only a heater-on target below 1 can produce a value under 1, because the
                // heater-off range starts at 21.
                if (Temperature < 1)
                {
                    TraceHelper.WriteWarning("ControllerTemperatureSimulationBase.GetCurrentSampleTrayTemperature; TEMP IS 0");
                }

                // A low generated value is replaced by the previous reading when one exists, as
                // the hardware version does for a failed read.
                if (Temperature < 1 && _lastTrayTemperature != 0)
                {
                    // assume for the moment the communications are broken and return
                    // last temperature
                    Temperature = _lastTrayTemperature;
                }

                // Random values almost always differ from the cache, so a stale read usually
                // passes through doTemperature and publishes.
                if (_lastTrayTemperature != Temperature)
                {
                    // the temperature changed and we need to update states
                    if (Temperature > 1)
                        doTemperature(Temperature);
                }

                // Returns the cached field, which doTemperature has just updated when the new
                // value was accepted.
                return _lastTrayTemperature;
            }

        }

        public double DirectSampleTrayTemperature
        {
            get
            {
                double Temperature = 0;
                Random ran = new Random();

                // Always uses the heater-off range, 21.00 to 21.99, regardless of heater state or
                // setpoint.
                Temperature = 21 + (double)((ran.Next(0, 100) / 100.00));

                return Temperature;
            }
        }

        /// <summary>
        /// No-op write and a read that always returns 0.
        /// </summary>
        public void StoreInboundIEEE754Float(byte Type, float Value)
        {
        }

        public float FetchOutboundIEEE754Float(byte Type)
        {
            return 0;
        }

        /// <summary>
        /// More than 30 seconds after the last update any value is accepted; otherwise a value with
        /// magnitude below 1 is dropped. Accepted values refresh the timestamp and are published on
        /// TemperatureChangeEvent_BG.
        /// </summary>
        public void doTemperature(double Temperature)
        {
            DateTime dt = DateTime.Now;
            bool doit = false;
            TimeSpan ts = dt - _tempTime;
            if (ts.TotalSeconds > 30)
            {
                doit = true;
            }
            if (doit == false)
            {
                if (Math.Abs(Temperature) < 1)
                    return;
            }
            _tempTime = dt;

            _lastTrayTemperature = Temperature;
            EventAggregator.GetEvent<TemperatureChangeEvent_BG>().Publish(_lastTrayTemperature);
        }

        public delegate void TemperatureAlarmEventHandler(object sender, TemperatureAlarmEventArgs args);
        public event TemperatureAlarmEventHandler TemperatureAlarmEvent;
        /// <summary>
        /// Publishes a TrayTempError attention request with a fixed message, then passes the
        /// temperature to the local TemperatureAlarmEvent handlers if any are attached.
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
        #endregion
        #region Special SecondaryCommand

        /// <summary>
        /// Base implementation returns 0 for every name, and the setter below ignores its input;
        /// subclasses override both.
        /// </summary>
        public virtual object GetSpecialProperty(string PropertyName)
        {
            return 0;
        }

        public virtual void SetSpecialProperty(string PropertyName, object Value)
        {

        }
        #endregion
    }
}
