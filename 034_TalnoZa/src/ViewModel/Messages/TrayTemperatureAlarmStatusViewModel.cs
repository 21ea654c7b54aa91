/*
 * Dialog view model that shows the live tray temperature and its target, and lets the user step
 * the allowed drift around the target by 0.1 between configured limits. Initialize loads the flag,
 * limits, target and drift from configuration and subscribes to temperature updates that rewrite
 * CurrentTemperature. Changing the drift marks the dialog dirty, which is what enables Save.
 * Saving writes the settings in invariant culture and publishes a settings-change event; both
 * saving and acknowledging clear an active alarm on the instrument before closing.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Messages
{
    [Export(typeof(TrayTemperatureAlarmStatusViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TrayTemperatureAlarmStatusViewModel : MessagesBaseViewModel
    {
        #region fields
        /// <summary>
        /// Live tray temperature text, already formatted with one decimal by the code in
        /// Initialize.
        /// </summary>
        private string _currentTemperature;
        private double _temperatureDrift;
        private string _targetTemperature;
        private double _trayTargetTemperatureDriftMin;
        private double _trayTargetTemperatureDriftMax;
        private bool _trayTargetTemperatureDriftOn;
        /// <summary>
        /// True once the drift has been assigned since Initialize; CanSave returns it directly, so
        /// it alone decides whether Save is enabled.
        /// </summary>
        private bool _isDirty;
        #endregion

        #region constructor
        public TrayTemperatureAlarmStatusViewModel()
        {
            ResetAlarmCommand = new RelayCommand(ExecuteResetAlarm, CanResetAlarm);
            SaveCommand = new RelayCommand(ExecuteSaveCommand, CanSave);
            ToleranceMinus = new RelayCommand(ExecuteToleranceMinus, CanToleranceMinus);
            TolerancePlus = new RelayCommand(ExecuteTolerancePlus, CanTolerancePlus);
        }
        #endregion

        #region initialize
        protected override void Initialize()
        {
            base.Initialize();

            // A null event is tolerated: the subscription is skipped and the temperature then
            // shows only the value read from the service proxy below.
            TemperatureChangeEvent_BG temperatureChangeEvent = EventAggregator.GetEvent<TemperatureChangeEvent_BG>();
            if (temperatureChangeEvent != null)
            {
                // Each update is formatted with N1 in the current culture, for example 36.84
                // becomes "36.8".
                temperatureChangeEvent.Subscribe((d => { CurrentTemperature = d.ToString(@"N1"); }));
            }

            if (ConfigurationService != null)
            {
                TrayTargetTemperatureDriftOn = ConfigurationService.Get<bool>(ConfigurationSetting.TrayTargetTemperatureDriftOn);
                TrayTargetTemperatureDriftMin = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperatureDriftMin);
                TrayTargetTemperatureDriftMax = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperatureDriftMax);
                CurrentTemperature = ServiceProxy.CurrentTrayTemperature.ToString(@"N1");
                TargetTemperature = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperature).ToString(@"N1");
                // Assigning through the property raises the drift and tolerance notifications but
                // also sets _isDirty, which the next lines undo.
                TrayTargetTemperatureDrift = ConfigurationService.Get<double>(ConfigurationSetting.TrayTargetTemperatureDrift);
            }

            // Loading the stored drift is not a user change, so the flag is cleared to keep Save
            // disabled until the user steps the drift.
            _isDirty = false;
            // Save's enabled state was last evaluated while _isDirty was true, so it is re-queried
            // after the reset.
            SaveCommand.OnCanExecuteChanged();
        }
        #endregion

        #region properties

        public string CurrentTemperature
        {
            get { return _currentTemperature; }
            private set { _currentTemperature = value; RaisePropertyChanged(() => CurrentTemperature); }
        }

        public double TrayTargetTemperatureDrift
        {
            get { return _temperatureDrift; }
            set
            {
                _temperatureDrift = value;
                RaisePropertyChanged(() => TrayTargetTemperatureDrift);
                // TemperatureTolerance is computed from the drift and has no setter, so its change
                // must be announced here for the view to refresh.
                RaisePropertyChanged(() => TemperatureTolerance);

                // Any assignment counts as a change, even one that writes the same value.
                _isDirty = true;

                SaveCommand.OnCanExecuteChanged();
            }
        }

        public string TemperatureTolerance
        {
            // One fixed decimal in the current culture plus a degree suffix, e.g. a drift of 1.5
            // shows as "1.5 °C".
            get { return TrayTargetTemperatureDrift.ToString("F1") + " °C"; }
        }

        public string TargetTemperature
        {
            get { return _targetTemperature; }
            private set { _targetTemperature = value; RaisePropertyChanged(() => TargetTemperature); }
        }

        public Double TrayTargetTemperatureDriftMin
        {
            get { return _trayTargetTemperatureDriftMin; }
            set { _trayTargetTemperatureDriftMin = value; RaisePropertyChanged(() => TrayTargetTemperatureDriftMin); }
        }

        public Double TrayTargetTemperatureDriftMax
        {
            get { return _trayTargetTemperatureDriftMax; }
            set { _trayTargetTemperatureDriftMax = value; RaisePropertyChanged(() => TrayTargetTemperatureDriftMax); }
        }

        public bool TrayTargetTemperatureDriftOn
        {
            get { return _trayTargetTemperatureDriftOn; }
            set 
            { 
                _trayTargetTemperatureDriftOn = value; 
                RaisePropertyChanged(() => TrayTargetTemperatureDriftOn);
                // The On/Off label is derived from this flag, so it is notified together with it.
                RaisePropertyChanged(() => TrayTargetTemperatureDriftOnLabel);
            }
        }

        public string TrayTargetTemperatureDriftOnLabel
        {
            get
            {
                if (!TrayTargetTemperatureDriftOn)
                {
                    return "Off";
                }
                return "On";
            }
        }
        #endregion

        #region imports
        /// <summary>
        /// Get / Set the configuration service for this view model instance.
        /// </summary>
        [Import]
        public IConfigurationService ConfigurationService { get; set; }
        #endregion

        #region tolerance plus
        /// <summary>
        /// Command for the tolerance plus button
        /// </summary>
        public RelayCommand TolerancePlus { get; private set; }

        /// <summary>
        /// Executes the Tolerance plus button
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void ExecuteTolerancePlus(object arg)
        {
            // Steps through the property setter, so the tolerance text updates and Save becomes
            // enabled.
            TrayTargetTemperatureDrift += 0.1;
        }

        /// <summary>
        /// Sets if the tolerance plus can be executed or not
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanTolerancePlus(object arg)
        {
            // Compares the drift before stepping: a press is allowed whenever the drift is still
            // strictly below Max, then the drift rises by 0.1.
            return TrayTargetTemperatureDrift < TrayTargetTemperatureDriftMax;
        }
        #endregion

        #region tolerance minus
        /// <summary>
        /// Command for the tolerance minus button
        /// </summary>
        public RelayCommand ToleranceMinus { get; private set; }
        
        /// <summary>
        /// Executes the Tolerance minus button
        /// </summary>
        /// <param name="arg"></param>
        protected virtual void ExecuteToleranceMinus(object arg)
        {
            TrayTargetTemperatureDrift -= 0.1;
        }

        /// <summary>
        /// Sets if the tolerance minus can be executed or not
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanToleranceMinus(object arg)
        {
            // Mirror of the plus check: enabled while the drift is strictly above Min, compared
            // before the 0.1 step is subtracted.
            return TrayTargetTemperatureDrift > TrayTargetTemperatureDriftMin;
        }
        #endregion

        #region ack command
        /// <summary>
        /// Called when the user clicks the ack button.
        /// </summary>
        public RelayCommand ResetAlarmCommand { get; private set; }

        /// <summary>
        /// Returns a value indicates if the ButtonCommand can be executed 
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool CanResetAlarm(object arg)
        {
            // Enabled only while the instrument reports the out-of-range temperature alarm as
            // active, read from the service proxy on each query.
            return ServiceProxy.TempOORAlarmStatus;
        }

        /// <summary>
        /// This method is called when the user taps the ok button
        /// </summary>
        /// <param name="arg"></param>
        /// <remarks>
        /// When the temperature alarm is active, it is reset on the instrument before closing
        /// </remarks>
        public void ExecuteResetAlarm(object arg)
        {
            // The status is read again at execution time, so a reset is sent only if the alarm is
            // still active when the button is pressed; the dialog closes either way.
            if (ServiceProxy.TempOORAlarmStatus)
            {
                ServiceProxy.ResetTempOORAlarm();
            }
            Close(this);
        }
        #endregion

        #region turn off command

        public RelayCommand TurnAlarmOffCommand { get; private set; }

        public void ExecuteTurnAlarmOff(object arg)
        {
            // Needs both a configuration service and a confirmed Yes; declining leaves the setting
            // unchanged and the dialog open.
            if (ConfigurationService != null && DialogService.Question(GetUIString("TurnAlarmOff"), GetUIString("AlarmTurnOffMessage"), GetUIString("Yes_Label"), GetUIString("no")))
            {
                // Writes the flag in invariant culture, the same format ExecuteSaveCommand uses
                // for it.
                ConfigurationService.Set(ConfigurationSetting.TrayTargetTemperatureDriftOn, false.ToString(CultureInfo.InvariantCulture));
                // Tells listeners the tray temperature settings changed, with the current local
                // time as the payload.
                EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Publish(DateTime.Now);

                Close(this);
            }
        }
        #endregion

        #region save command

        public RelayCommand SaveCommand { get; private set; }

        private bool CanSave(object arg)
        {
            // _isDirty is cleared only in Initialize, not after saving.
            return _isDirty;
        }

        public void ExecuteSaveCommand(object arg)
        {
            // Without a configuration service nothing is written or published, but the alarm reset
            // and close below still run.
            if (ConfigurationService != null)
            {
                // The drift is written in invariant culture, like the flag on the next line,
                // so the decimal separator does not depend on the UI language.
                ConfigurationService.Set(ConfigurationSetting.TrayTargetTemperatureDrift, TrayTargetTemperatureDrift.ToString(CultureInfo.InvariantCulture));
                ConfigurationService.Set(ConfigurationSetting.TrayTargetTemperatureDriftOn, TrayTargetTemperatureDriftOn.ToString(CultureInfo.InvariantCulture));

                EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Publish(DateTime.Now);
            }

            // Saving also acknowledges an active temperature alarm, as ExecuteResetAlarm does,
            // before the dialog closes.
            if (ServiceProxy.TempOORAlarmStatus)
            {
                ServiceProxy.ResetTempOORAlarm();
            }
            Close(this);
        }
        #endregion
    }
}
