/*
 * Edits the instrument's environmental settings: atmospheric pressure, tray target temperature and
 * its allowed drift, and heater and drift on/off flags. These are loaded from ConfigurationService
 * together with min and max bounds. Plus and minus commands step pressure by 2 and the two
 * temperatures by 0.1, guarded by those bounds, and the setters mark the view dirty only after
 * Initialize has finished. SaveChanges writes the values back and publishes
 * TrayTemperatureSettingsChangeEvent when a temperature-related value was edited. Temperature
 * controls stay disabled until an InstrumentConnected status arrives and the main-board firmware
 * version parses to at least 0.5.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Globalization;
using System.Linq;
using XFE.Infrastructure.Commands;
using TalnoZa.Interfaces;
using XFE.Infrastructure;
using XFE.Infrastructure.Events;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Exported to MEF by its concrete type; the [Import] proxy field below is filled during
    /// composition.
    /// </summary>
    [Export(typeof(EnvironmentalSettingsSubPartViewModel))]
    public class EnvironmentalSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        /// <summary>
        /// Set by the hosting settings part; GoBackToMain does nothing while it is null.
        /// </summary>
        private IXFpSettingsPart _parent;
        /// <summary>
        /// Set by the heater, drift-on, target and drift setters once initialized, and read by
        /// SaveChanges. The pressure setter leaves it alone, so an edit to pressure alone is saved
        /// without publishing the event.
        /// </summary>
        private bool _sendTrayTemperatureSettingsChangeEvent;

        /// <summary>
        /// Source of the firmware version read by PopulateSettings; a null proxy, null version info
        /// or empty MainBoard string leaves the temperature controls disabled.
        /// </summary>
        [Import]
        private IXFEServiceProxy _serviceProxy;

        // Controls will not be enabled until the firmware supports them
        private const double TemperatureControlsMinimumFirmwareVersion = 0.5;

        private bool _heaterOn;
        private bool _trayTargetTemperatureDriftOn;
        private double _atmosphericPressure;
        private double _trayTargetTemperature;
        private double _trayTargetTemperatureDrift;

        /// <summary>
        /// Besides the four standard commands, the six step commands each pair a fixed increment
        /// with a guard against the Min or Max value loaded in Initialize.
        /// </summary>
        public EnvironmentalSettingsSubPartViewModel()
        {
            // Commands
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp =     new RelayCommand(ExecuteShowHelp,     CanShowHelp);
            ApplySettings =new RelayCommand(ExecuteApplySettings,CanApplySettings);
            ResetSettings =new RelayCommand(ExecuteResetSettings,CanResetSettings);
            TargetMinus = new RelayCommand(ExecuteTargetMinus,CanTargetMinus);
            TargetPlus =  new RelayCommand(ExecuteTargetPlus, CanTargetPlus);
            ToleranceMinus= new RelayCommand(ExecuteToleranceMinus,CanToleranceMinus);
            TolerancePlus = new RelayCommand(ExecuteTolerancePlus, CanTolerancePlus);
            AtmPressureMinus = new RelayCommand(ExecuteAtmPressureMinus,CanAtmPressureMinus);
            AtmPressurePlus = new RelayCommand(ExecuteAtmPressurePlus, CanAtmPressurePlus);
        }

        /// <summary>
        /// Reloads every time a configuration service is present, with no skip once loaded.
        /// Initialized is cleared first, so the setters neither mark the view dirty nor flag the
        /// temperature event while stored values are assigned.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (ConfigurationService != null)
            {
                Initialized = false;

                //Load settings into variables
                AtmosphericPressure = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.AtmosphericPressure);
                // Bounds are read only here, assigned after the value they limit, and raise no
                // change notification; SaveChanges never writes them back.
                AtmosphericPressureMin = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.AtmosphericPressureMin);
                AtmosphericPressureMax = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.AtmosphericPressureMax);

                TrayTargetTemperature = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperature); ;
                TrayTargetTemperatureMin = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureMin);
                TrayTargetTemperatureMax = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureMax);

                TrayTargetTemperatureDrift = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDrift); ;
                TrayTargetTemperatureDriftMin = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDriftMin);
                TrayTargetTemperatureDriftMax = ConfigurationService.Get<double>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDriftMax);

                HeaterOn = ConfigurationService.Get<bool>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.HeaterOn); ;
                TrayTargetTemperatureDriftOn = ConfigurationService.Get<bool>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDriftOn); ;                               
                
                // Subscribe for system status updates.
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChanged);
                
                // Set only after all values and the status subscription are in place, so only
                // later edits count as user changes.
                Initialized = true;
            }
        }

        /// <summary>
        /// Writes pressure, target, drift and both flags with InvariantCulture, so 37.5 is stored
        /// as "37.5" even where the UI uses a decimal comma; the min and max bounds are not
        /// written. The change event, stamped with DateTime.Now, is published after IsDirty is
        /// cleared and only when a temperature-related setter ran after loading. Without a service
        /// a message box appears and the view stays dirty.
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();

            if (ConfigurationService != null)
            {
                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.AtmosphericPressure, AtmosphericPressure.ToString(CultureInfo.InvariantCulture), ""); ;

                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperature, TrayTargetTemperature.ToString(CultureInfo.InvariantCulture), "");

                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.HeaterOn, HeaterOn.ToString(CultureInfo.InvariantCulture), "");
                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDriftOn, TrayTargetTemperatureDriftOn.ToString(CultureInfo.InvariantCulture), "");
                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TrayTargetTemperatureDrift, TrayTargetTemperatureDrift.ToString(CultureInfo.InvariantCulture), "");

                IsDirty = false;

                UpdateCommands();

                if (_sendTrayTemperatureSettingsChangeEvent)
                {
                    EventAggregator.GetEvent<TrayTemperatureSettingsChangeEvent>().Publish(DateTime.Now);
                }
            }
            else
            {
                DialogService.Show("Error", "Unable to save changes", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.None);
            }
        }


        /// <summary>
        /// Initialize clears Initialized itself, so the reload never marks the view dirty; IsDirty
        /// is then reset explicitly so Apply and Reset turn off.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            Initialized = false;
            Initialize();
            IsDirty = false;
            UpdateCommands();
        }

        /// <summary>
        /// Ignores every status except InstrumentConnected. On the first such event it evaluates
        /// the firmware gate and unsubscribes, so later status changes don't re-check the gate
        /// until Initialize subscribes again.
        /// </summary>
        private void OnSystemStatusChanged(SystemStatusChange e)
        {
            if (e.Status == SystemStatusChangeEventType.InstrumentConnected)
            {
                PopulateSettings();
                EventAggregator.GetEvent<SystemStatusChangeEvent>().Unsubscribe(OnSystemStatusChanged);
            }
        }

        /// <summary>
        /// Commas become dots before an invariant parse, so "0,6" and "0.6" both give 0.6 and
        /// enable the controls, while "0.4" disables them. A string that isn't a single number,
        /// such as "1.2.3", fails to parse and also disables them.
        /// </summary>
        protected void PopulateSettings()
        {
            if (_serviceProxy != null && _serviceProxy.XFEVersionInfo != null && !string.IsNullOrEmpty(_serviceProxy.XFEVersionInfo.MainBoard))
            {
                double val;
                bool parsed = double.TryParse(_serviceProxy.XFEVersionInfo.MainBoard.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out val);

                TemperatureControlsEnabled = parsed && val >= TemperatureControlsMinimumFirmwareVersion;
            }
            else
            {
                TemperatureControlsEnabled = false;
            }
        }

        #region Interface IXFpSystemSettingsSubPart

        public IXFpSettingsPart Parent
        {
            get { return _parent; }

            set
            {
                _parent = value;
            }
        }

        #endregion

        #region Interface IXFpSubPart

        public string Header
        {
            get
            {
                return "Environmental Settings";
            }
        }

        public bool HeaterOn
        {
            get
            {
                return _heaterOn;
            }
            set
            {
                _heaterOn = value;

                //Only mark as dirty if the screen has been initialized
                //This gets rid of an issue where going back to the screen would refresh the values
                //with the saved data, but also mark the screen as dirty even though data wasn't actually
                //changed from the perspective of the user
                if (Initialized == true)
                {
                    _sendTrayTemperatureSettingsChangeEvent = true;
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => HeaterOn);

                // HeaterOnLabel is derived from HeaterOn, so the view needs a separate
                // notification for it.
                RaisePropertyChanged(() => HeaterOnLabel);
            }
        }

        public string HeaterOnLabel
        {
            get
            {
                return HeaterOn == false ? "Off" : "On";
            }
        }

        public bool TrayTargetTemperatureDriftOn
        {
            get
            {
                return _trayTargetTemperatureDriftOn;
            }
            set
            {
                _trayTargetTemperatureDriftOn = value;

                //Only mark as dirty if the screen has been initialized
                //This gets rid of an issue where going back to the screen would refresh the values
                //with the saved data, but also mark the screen as dirty even though data wasn't actually
                //changed from the perspective of the user
                if (Initialized == true)
                {
                    _sendTrayTemperatureSettingsChangeEvent = true;
                    IsDirty = true;
                }

                RaisePropertyChanged(() => TrayTargetTemperatureDriftOn);
                // The label is derived from the flag, so it is notified alongside it.
                RaisePropertyChanged(() => TrayTargetTemperatureDriftOnLabel);

                UpdateCommands();
            }
        }

        public string TrayTargetTemperatureDriftOnLabel
        {
            get
            {
                return TrayTargetTemperatureDriftOn == false ? "Off" : "On";
            }
        }

        /// <summary>
        /// False until PopulateSettings runs after an instrument connects.
        /// </summary>
        private bool _temperatureControlsEnabled;

        /// <summary>
        /// Raises a change notification, so setting it from PopulateSettings after binding updates
        /// the view.
        /// </summary>
        public bool TemperatureControlsEnabled
        {
            get { return _temperatureControlsEnabled; }
            set
            {
                _temperatureControlsEnabled = value;
                RaisePropertyChanged(() => TemperatureControlsEnabled);
            }
        }

        public double AtmosphericPressure
        {
            get
            {
                return _atmosphericPressure;
            }
            set
            {
                _atmosphericPressure = value;

                //Only mark as dirty if the screen has been initialized
                //This gets rid of an issue where going back to the screen would refresh the values
                //with the saved data, but also mark the screen as dirty even though data wasn't actually
                //changed from the perspective of the user
                if (Initialized == true)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => AtmosphericPressure);
                // The text is derived from the pressure value, so it is notified alongside it.
                RaisePropertyChanged(() => AtmosphericPressureText);
            }
        }

        public double AtmosphericPressureMin { get; set; }

        public double AtmosphericPressureMax { get; set; }

        /// <summary>
        /// Uses the current culture with no fixed format: 760 gives "760 mmHg", and steps of 2 keep
        /// a whole loaded value whole.
        /// </summary>
        public string AtmosphericPressureText
        {
            get
            {
                return AtmosphericPressure.ToString() + " mmHg";
            }
        }

        public double TrayTargetTemperature
        {
            get
            {
                return _trayTargetTemperature;
            }
            set
            {
                _trayTargetTemperature = value;

                //Only mark as dirty if the screen has been initialized
                //This gets rid of an issue where going back to the screen would refresh the values
                //with the saved data, but also mark the screen as dirty even though data wasn't actually
                //changed from the perspective of the user
                if (Initialized == true)
                {
                    _sendTrayTemperatureSettingsChangeEvent = true;
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => TrayTargetTemperature);
                RaisePropertyChanged(() => TemperatureTarget);
            }
        }

        /// <summary>
        /// Rounds to one decimal in the current culture for display only; for example, 37.04 shows
        /// as "37.0 °C" while the stored double keeps its full value.
        /// </summary>
        public string TemperatureTarget
        {
            get
            {
                return _trayTargetTemperature.ToString("F1") + " °C";
            }
        }

        public double TrayTargetTemperatureMin { get; set; }

        public double TrayTargetTemperatureMax { get; set; }

        public double TrayTargetTemperatureDrift
        {
            get
            {
                return _trayTargetTemperatureDrift;
            }
            set
            {

                _trayTargetTemperatureDrift = value;

                //Only mark as dirty if the screen has been initialized
                //This gets rid of an issue where going back to the screen would refresh the values
                //with the saved data, but also mark the screen as dirty even though data wasn't actually
                //changed from the perspective of the user
                if (Initialized == true)
                {
                    _sendTrayTemperatureSettingsChangeEvent = true;
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => TrayTargetTemperatureDrift);
                RaisePropertyChanged(() => TemperatureTolerance);
            }
        }

        /// <summary>
        /// Same one-decimal display as TemperatureTarget, applied to the drift value.
        /// </summary>
        public string TemperatureTolerance
        {
            get
            {
                return TrayTargetTemperatureDrift.ToString("F1") + " °C";
            }
        }

        public double TrayTargetTemperatureDriftMin { get; set; }

        public double TrayTargetTemperatureDriftMax { get; set; }

        /// <summary>
        /// A view with no unsaved edits exits at once; a dirty view asks ConfirmExit and stays if
        /// that returns false.
        /// </summary>
        public bool CanExit()
        {
            if (IsDirty == true)
            {
                if (ConfirmExit() == false)
                {
                    return false;
                }
            }

            return true;
        }

        public void RefreshDisplay()
        {
            //do nothing at this stage
        }

        #endregion

        #region Commands
        // Commands
        public RelayCommand GoBackToMain { get; private set; }
        /// <summary>
        /// Without a parent this does nothing; otherwise, if CanExit allows it, it switches the
        /// parent SystemSettingsPartViewModel to tab index 0.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null)
            {
                return;
            }

            if (CanExit())
            {
                var firstLevelParent = Parent as SystemSettingsPartViewModel;

                firstLevelParent.SelectedTabIndex = 0;
            }
        }


        private bool CanGoBackToMain(object arg)
        {
            return true;
        }


        public RelayCommand ShowHelp { get; private set; }
        protected virtual void ExecuteShowHelp(object arg)
        {
            //do nothing at this stage
        }
        private bool CanShowHelp(object arg)
        {
            return true;
        }

        public RelayCommand ApplySettings { get; private set; }
        protected virtual void ExecuteApplySettings(object arg)
        {
            SaveChanges();
        }
        /// <summary>
        /// Apply needs unsaved edits as well as the base class's CanSave.
        /// </summary>
        private bool CanApplySettings(object arg)
        {
            if (IsDirty == false)
            {
                return false;
            }

            return CanSave(arg);
        }

        public RelayCommand ResetSettings { get; private set; }
        protected virtual void ExecuteResetSettings(object arg)
        {
            CancelChanges();
        }
        /// <summary>
        /// Reset is offered only when there is something to discard and the base class's CanCancel
        /// agrees.
        /// </summary>
        private bool CanResetSettings(object arg)
        {
            if (CanCancel(arg) && IsDirty)
            {
                return true;
            }

            return false;
        }

        public RelayCommand TargetPlus { get; private set; }
        protected virtual void ExecuteTargetPlus(object arg)
        {
            // Goes through the property setter, so each step marks the view dirty, flags the
            // temperature event and refreshes TemperatureTarget.
            TrayTargetTemperature += 0.1d;
        }
        /// <summary>
        /// The value is compared with the maximum before the step, so one step can land past it:
        /// with a maximum of 40 and a value of 39.95, Plus is allowed and gives 40.05.
        /// </summary>
        private bool CanTargetPlus(object arg)
        {
            return (TrayTargetTemperature < TrayTargetTemperatureMax);
        }
        
        public RelayCommand TargetMinus { get; private set; }
        protected virtual void ExecuteTargetMinus(object arg)
        {
            TrayTargetTemperature -= 0.1d;
        }
        /// <summary>
        /// Same pre-step check against the minimum: with a minimum of 20 and a value of 20.05,
        /// Minus is allowed and gives 19.95.
        /// </summary>
        private bool CanTargetMinus(object arg)
        {
            return (TrayTargetTemperature > TrayTargetTemperatureMin);
        }

        public RelayCommand TolerancePlus { get; private set; }
        protected virtual void ExecuteTolerancePlus(object arg)
        {
            // The drift setter also flags the temperature change event, so saving after this step
            // publishes it.
            TrayTargetTemperatureDrift += 0.1d;
        }
        private bool CanTolerancePlus(object arg)
        {
            // Checked before the 0.1 step, so the drift can end up to one step above its maximum.
            return (TrayTargetTemperatureDrift < TrayTargetTemperatureDriftMax);
        }

        public RelayCommand ToleranceMinus { get; private set; }
        protected virtual void ExecuteToleranceMinus(object arg)
        {
            TrayTargetTemperatureDrift -= 0.1d;
        }
        private bool CanToleranceMinus(object arg)
        {
            return (TrayTargetTemperatureDrift > TrayTargetTemperatureDriftMin);
        }

        public RelayCommand AtmPressurePlus { get; private set; }
        protected virtual void ExecuteAtmPressurePlus(object arg)
        {
            // Goes through the setter, which marks the view dirty but doesn't flag the temperature
            // event.
            AtmosphericPressure += 2d;
        }
        private bool CanAtmPressurePlus(object arg)
        {
            // Checked before the step of 2: with a maximum of 800 and a value of 799, Plus is
            // allowed and gives 801.
            return (AtmosphericPressure < AtmosphericPressureMax);
        }

        public RelayCommand AtmPressureMinus { get; private set; }
        protected virtual void ExecuteAtmPressureMinus(object arg)
        {
            AtmosphericPressure -= 2d;
        }
        private bool CanAtmPressureMinus(object arg)
        {
            // Checked before the step of 2: with a minimum of 600 and a value of 601, Minus is
            // allowed and gives 599.
            return (AtmosphericPressure > AtmosphericPressureMin);
        }
        #endregion
    }
}
