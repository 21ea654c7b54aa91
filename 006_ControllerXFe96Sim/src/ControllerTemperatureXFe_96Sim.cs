/*
 * Simulates the temperature controller. Heater switches are in-memory flags, and the environmental
 * set point is derived from the tray set point held by the base plus an environmental offset
 * stored in the instrument configuration. InitTemperatures loads the tray set point from the
 * System_StandTemperature setting and switches both heaters together from the managed-temperature
 * setting. Current temperature readings are random values near the base's tray target when the
 * tray heater is on, or near 21 otherwise, and string-keyed special properties expose these
 * values.
 */
using XFE.Infrastructure.Instrument.Controller;
using ControllerBase;
using System;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Client.Domain.Instrument;
using Microsoft.Practices.Prism.Events;

namespace Controller.XFe_96Sim
{
	public class ControllerTemperatureXFe_96Sim : ControllerTemperatureSimulationBase
	{
		private bool _EnvHeaterStatus;
		private bool _StripHeaterStatus;
	    private readonly IConfigurationService _configurationService;

        /// <summary>
        /// Cast with as, so a configuration of another type yields null and every offset access
        /// then throws NullReferenceException.
        /// </summary>
        private XfeConfigurationData InstrumentConfigurationData
        {
            get { return _configurationService.InstrumentConfigurationData as XfeConfigurationData; }
        }

        public ControllerTemperatureXFe_96Sim(
            IConfigurationService configurationService,
			IEventAggregator   eventAggregator)
            : base(configurationService,eventAggregator)
		{
		    _configurationService = configurationService;
			_EnvHeaterStatus = false;
			_StripHeaterStatus = false;
		}

		public override void InitTemperatures()
		{
            // Setting the tray set point through the override also refreshes the derived
            // environmental set point.
            double trayTemp = _configurationService.Get<double>(ConfigurationSetting.System_StandTemperature);
            TrayHeaterSetTemperature = trayTemp;

            TraceHelper.WriteInfo("ControllerTemperatureXFe_96Sim.InitTemperatures; {0} {1} {2}",
                _configurationService.Get<bool>(ConfigurationSetting.System_ManagedTemperatures).ToString(), EnvHeaterSetTemperature.ToString(), TrayHeaterSetTemperature.ToString());
            // Both heaters switch together: on when managed temperatures are enabled, off
            // otherwise.
            if (_configurationService.Get<bool>(ConfigurationSetting.System_ManagedTemperatures))
            {
                TrayHeaterStatus = true;
                EnvHeaterStatus = true;
            }
            else
            {
                TrayHeaterStatus = false;
                EnvHeaterStatus = false;
            }
		}

		public override object GetSpecialProperty(string PropertyName)
		{
			// Keys are lower-cased before matching; unknown keys return a boxed int 0, and a null
			// name throws.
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
					return 0;
			}
		}
		public override void SetSpecialProperty(string PropertyName, object Value)
		{
			// Values are cast directly, so envheateroffset and envheatersettemperature need a
			// boxed double; a boxed int throws InvalidCastException.
			switch (PropertyName.ToLower())
			{
				case "envheaterstatus":
					EnvHeaterStatus = (bool)Value;
					break;
				case "envheateroffset":
					EnvHeaterOffset = (double)Value;
					break;
				case "envheatersettemperature":
					EnvHeaterSetTemperature = (double)Value;
					break;
				default:
					break;
			}
		}
		public double EnvHeaterOffset
		{
			get { return InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset; }
			// Stores the offset and saves the whole configuration; e.g. offset 1.5 with tray set
			// point 37 gives an environmental set point of 38.5.
			set { InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset = value; EnvHeaterSetTemperature = InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset + TrayHeaterSetTemperature; _configurationService.SaveInstrumentConfigurationData();}
		}
		public bool StripHeaterStatus
		{
			get { return _StripHeaterStatus; }
            set
            {
                // An equal value returns early, so repeated sets change nothing.
                if (_StripHeaterStatus == value)
                    return;

                _StripHeaterStatus = value;
            }
		}
		public bool EnvHeaterStatus
		{
			get { return _EnvHeaterStatus; } 
            set {
                _EnvHeaterStatus = value; 
            }
		}

		/// <summary>
		/// Over-temperature flags are fixed false and working status fixed true, so the simulation
		/// never reports a heater fault.
		/// </summary>
		public bool EnvOverTemp
		{
			get { return false; }
		}
        public bool PlenumOverTemp
        {
            get { return false; }
        }
		public override bool TrayOverTemp
		{
			get { return false; }
		}
		public bool EnvTempWorkingStatus
		{
			get { return true; }
		}

		
		/// <summary>
		/// The environmental set point follows offset plus tray set point, e.g. tray 37 and offset
		/// 0.5 give 37.5.
		/// </summary>
		public override double TrayHeaterSetTemperature
		{
			get { return base.TrayHeaterSetTemperature; }
			set
			{
				EnvHeaterSetTemperature = InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset + value;
				base.TrayHeaterSetTemperature = value;
			}
		}
		/// <summary>
		/// The setter is empty, so this value only changes through the offset or the tray set
		/// point.
		/// </summary>
		public double EnvHeaterSetTemperature
		{
            get { return InstrumentConfigurationData.TemperatureSettings.environmentalTargetOffset + base.TrayHeaterSetTemperature; }
			set { }
		}
		public double CurrentEnvTemperature
		{
			get
			{
				// The starting value is always replaced: with the tray heater on the reading is
				// CurrentTrayTargetTemperature plus 0.00..0.99, e.g. target 37 gives 37.00..37.99;
				// off, it is 21.00..21.99.
				double cet = EnvHeaterSetTemperature;
				Random r = new Random();
				if (TrayHeaterStatus)
					cet = CurrentTrayTargetTemperature + r.Next(0, 100)/100.0;
				else
					cet = (21.0+ r.Next(0, 100)/100.0);
				return cet;
			}
		}
        public double CurrentPlenumTemperature
        {
            get
            {
                // Same rule as CurrentEnvTemperature.
                double cet = EnvHeaterSetTemperature;
                Random r = new Random();
                if (TrayHeaterStatus)
                    cet = CurrentTrayTargetTemperature + r.Next(0, 100) / 100.0;
                else
                   cet = (21.0 + r.Next(0, 100) / 100.0);
                return cet;
            }
        }
        public double CurrentStripTemperature
        {
            get
            {
                // Same rule as CurrentEnvTemperature.
                double cet = EnvHeaterSetTemperature;
                Random r = new Random();
                if (TrayHeaterStatus)
                    cet = CurrentTrayTargetTemperature + r.Next(0, 100) / 100.0;
                else
                    cet = (21.0 + r.Next(0, 100) / 100.0);
                return cet;
            }
        }
        public double CurrentAmbientTemperature
		{
			get
			{
                // Same rule, starting from the tray set point instead, which is likewise always
                // replaced.
                double catemperature = TrayHeaterSetTemperature;
				Random r = new Random();
				if (TrayHeaterStatus)
					catemperature = CurrentTrayTargetTemperature + r.Next(0, 100)/ 100.0;
				else
					catemperature = (21.0 + r.Next(0, 100) / 100.0);
				return catemperature;
			}
		}
	}
}
