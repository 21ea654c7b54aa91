/*
 * Base view model for an instrument options page. It loads volumes, a mix/wait cycle count, mix,
 * wait and measure times, and a measure-after-injection flag from IConfigurationService into WPF
 * dependency properties. Each editable value is paired with minimum and maximum bounds that only
 * subclasses can set. A derived class supplies DeviceSuffix, which is appended to every
 * configuration key. MEF injection triggers Initialize, which loads the values and subscribes to
 * configuration changes; after that, edits to the editable values mark the model dirty. Save
 * writes values back, Cancel reloads them, and Default writes defaults and reloads, each leaving
 * IsDirty false.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace XfeInstrumentBase.ViewModels
{
    public abstract class InstrumentOptionsViewModelBase : DependencyObject, IPartImportsSatisfiedNotification, System.ComponentModel.INotifyPropertyChanged, IViewModel
    {
        /// <summary>
        /// Only the editable values (port and well volume, cycle count, mix, wait and measure time,
        /// measure-after-injection and default O2 percent) register OnPropertyValueChanged. The
        /// min/max bounds and IsDirty do not, so setting them never marks the model dirty.
        /// </summary>
        public static readonly DependencyProperty portVolumeProperty =
            DependencyProperty.Register("PortVolume", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0, OnPropertyValueChanged));

        public static readonly DependencyProperty minPortVolumeProperty =
            DependencyProperty.Register("MinPortVolume", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        public static readonly DependencyProperty maxPortVolumeProperty =
            DependencyProperty.Register("MaxPortVolume", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        public static readonly DependencyProperty wellVolumeProperty = DependencyProperty.Register("WellVolume",
                                                                                                   typeof (int),
                                                                                                   typeof (
                                                                                                       InstrumentOptionsViewModelBase
                                                                                                       ),
                                                                                                   new PropertyMetadata(
                                                                                                       0,
                                                                                                       OnPropertyValueChanged));

        public static readonly DependencyProperty minWellVolumeProperty =
            DependencyProperty.Register("MinWellVolume", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        public static readonly DependencyProperty maxWellVolumeProperty =
            DependencyProperty.Register("MaxWellVolume", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        /// <summary>
        /// No default value is given, so the property system supplies the type default of 0; the
        /// same holds for DefaultO2Percent with 0.0.
        /// </summary>
        public static readonly DependencyProperty measurementCycleCountProperty =
            DependencyProperty.Register("MeasurementCycleCount", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(OnPropertyValueChanged));

        public static readonly DependencyProperty minCycleCountProperty =
            DependencyProperty.Register("MinCycleCount", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        public static readonly DependencyProperty maxCycleCountProperty =
            DependencyProperty.Register("MaxCycleCount", typeof (int), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(0));

        public static readonly DependencyProperty mixTimeProperty = DependencyProperty.Register("MixTime",
                                                                                                typeof (TimeSpan),
                                                                                                typeof (
                                                                                                    InstrumentOptionsViewModelBase
                                                                                                    ),
                                                                                                new PropertyMetadata(
                                                                                                    new TimeSpan(180L),
                                                                                                    OnPropertyValueChanged));

        public static readonly DependencyProperty minMixTimeProperty =
            DependencyProperty.Register("MinMixTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty maxMixTimeProperty =
            DependencyProperty.Register("MaxMixTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty waitTimeProperty = DependencyProperty.Register("WaitTime",
                                                                                                 typeof (TimeSpan),
                                                                                                 typeof (
                                                                                                     InstrumentOptionsViewModelBase
                                                                                                     ),
                                                                                                 new PropertyMetadata(
                                                                                                     new TimeSpan(0L),
                                                                                                     OnPropertyValueChanged));

        public static readonly DependencyProperty minWaitTimeProperty =
            DependencyProperty.Register("MinWaitTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty maxWaitTimeProperty =
            DependencyProperty.Register("MaxWaitTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty measureTimeProperty = DependencyProperty.Register("MeasureTime",
                                                                                                    typeof (TimeSpan),
                                                                                                    typeof (
                                                                                                        InstrumentOptionsViewModelBase
                                                                                                        ),
                                                                                                    new PropertyMetadata
                                                                                                        (new TimeSpan(
                                                                                                             0L),
                                                                                                         OnPropertyValueChanged));

        public static readonly DependencyProperty minMeasureTimeProperty =
            DependencyProperty.Register("MinMeasureTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty maxMeasureTimeProperty =
            DependencyProperty.Register("MaxMeasureTime", typeof (TimeSpan), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(new TimeSpan(0L)));

        public static readonly DependencyProperty measureAfterInjectionProperty = DependencyProperty.Register(
            "MeasureAfterInjection", typeof(bool), typeof(InstrumentOptionsViewModelBase),
            new PropertyMetadata(false, OnPropertyValueChanged));

        public static readonly DependencyProperty DefaultO2PercentProperty = DependencyProperty.Register(
            "DefaultO2Percent", typeof(double), typeof(InstrumentOptionsViewModelBase),
            new PropertyMetadata(OnPropertyValueChanged));

        /// <summary>
        /// Set by OnPropertyValueChanged and cleared after saving, cancelling, resetting defaults
        /// and reloading on a configuration change.
        /// </summary>
        public static readonly DependencyProperty isDirtyProperty =
            DependencyProperty.Register("IsDirty", typeof (bool), typeof (InstrumentOptionsViewModelBase),
                                        new PropertyMetadata(false));

        /// <summary>
        /// False while values are being loaded, so OnPropertyValueChanged ignores those writes. It
        /// also gates Initialize, so loading runs once until SetDefaults or CancelChanges clear it.
        /// </summary>
        protected bool initialized;

        /// <summary>
        /// The commands are created here, before MEF fills the imported services, so they exist
        /// before Initialize has loaded anything.
        /// </summary>
        protected InstrumentOptionsViewModelBase()
        {
            SaveCommand = new RelayCommand(ExecuteSave, CanSave);
            CancelCommand = new RelayCommand(ExecuteCancel, CanCancel);
            DefaultCommand = new RelayCommand(ExecuteDefault, CanDefault);
        }

        /// <summary>
        /// Appended to every key used by Get, Set and GetDefault, so each derived device reads and
        /// writes its own settings.
        /// </summary>
        protected abstract string DeviceSuffix { get; }

        public string Name { get; set; }

        public string Icon { get; set; }

        public Guid Id { get; set; }

        public int PortVolume
        {
            get { return ((int) GetValue(portVolumeProperty)); }
            set { SetValue(portVolumeProperty, value); }
        }

        /// <summary>
        /// Bounds are loaded from configuration through protected setters; this class only reads
        /// them and never writes them back.
        /// </summary>
        public int MinPortVolume
        {
            get { return ((int) GetValue(minPortVolumeProperty)); }
            protected set { SetValue(minPortVolumeProperty, value); }
        }

        public int MaxPortVolume
        {
            get { return ((int) GetValue(maxPortVolumeProperty)); }
            protected set { SetValue(maxPortVolumeProperty, value); }
        }

        public int WellVolume
        {
            get { return ((int) GetValue(wellVolumeProperty)); }
            set { SetValue(wellVolumeProperty, value); }
        }

        public int MinWellVolume
        {
            get { return ((int) GetValue(minWellVolumeProperty)); }
            protected set { SetValue(minWellVolumeProperty, value); }
        }

        public int MaxWellVolume
        {
            get { return ((int) GetValue(maxWellVolumeProperty)); }
            protected set { SetValue(maxWellVolumeProperty, value); }
        }

        public int MeasurementCycleCount
        {
            get { return ((int) GetValue(measurementCycleCountProperty)); }
            set { SetValue(measurementCycleCountProperty, value); }
        }

        public int MinCycleCount
        {
            get { return ((int) GetValue(minCycleCountProperty)); }
            protected set { SetValue(minCycleCountProperty, value); }
        }

        public int MaxCycleCount
        {
            get { return ((int) GetValue(maxCycleCountProperty)); }
            protected set { SetValue(maxCycleCountProperty, value); }
        }

        public TimeSpan MixTime
        {
            get { return ((TimeSpan) GetValue(mixTimeProperty)); }
            set { SetValue(mixTimeProperty, value); }
        }

        public TimeSpan MinMixTime
        {
            get { return ((TimeSpan) GetValue(minMixTimeProperty)); }
            protected set { SetValue(minMixTimeProperty, value); }
        }

        public TimeSpan MaxMixTime
        {
            get { return ((TimeSpan) GetValue(maxMixTimeProperty)); }
            protected set { SetValue(maxMixTimeProperty, value); }
        }

        public TimeSpan WaitTime
        {
            get { return ((TimeSpan) GetValue(waitTimeProperty)); }
            set { SetValue(waitTimeProperty, value); }
        }

        public TimeSpan MinWaitTime
        {
            get { return ((TimeSpan) GetValue(minWaitTimeProperty)); }
            protected set { SetValue(minWaitTimeProperty, value); }
        }

        public TimeSpan MaxWaitTime
        {
            get { return ((TimeSpan) GetValue(maxWaitTimeProperty)); }
            protected set { SetValue(maxWaitTimeProperty, value); }
        }

        public TimeSpan MeasureTime
        {
            get { return ((TimeSpan) GetValue(measureTimeProperty)); }
            set { SetValue(measureTimeProperty, value); }
        }

        public TimeSpan MinMeasureTime
        {
            get { return ((TimeSpan) GetValue(minMeasureTimeProperty)); }
            protected set { SetValue(minMeasureTimeProperty, value); }
        }

        public TimeSpan MaxMeasureTime
        {
            get { return ((TimeSpan) GetValue(maxMeasureTimeProperty)); }
            protected set { SetValue(maxMeasureTimeProperty, value); }
        }

        public bool MeasureAfterInjection
        {
            get { return ((bool) GetValue(measureAfterInjectionProperty)); }
            set { SetValue(measureAfterInjectionProperty, value); }
        }

        public double DefaultO2Percent
        {
            get { return ((double)GetValue(DefaultO2PercentProperty)); }
            set { SetValue(DefaultO2PercentProperty, value); }
        }

        public virtual bool IsDirty
        {
            get { return (bool) GetValue(isDirtyProperty); }
            set { SetValue(isDirtyProperty, value); }
        }

        public RelayCommand DefaultCommand { get; private set; }

        public virtual bool CanDefault(object arg)
        {
            return true;
        }

        /// <summary>
        /// Asks for confirmation through DialogService first; declining leaves every value and the
        /// configuration untouched.
        /// </summary>
        public virtual void ExecuteDefault(object arg)
        {
            if (DialogService.Question("Reset Defaults",
                                       "Are you sure you want load the default settings?", "",
                                       ""))
            {
                SetDefaults();
            }
        }

        public void Dispose()
        {
        }

        #region SaveCommand

        public RelayCommand SaveCommand { get; private set; }

        public virtual bool CanSave(object arg)
        {
            return true;
        }

        /// <summary>
        /// Saves at once, without the confirmation that Default and Cancel ask for.
        /// </summary>
        public virtual void ExecuteSave(object arg)
        {
            SaveChanges();
        }

        #endregion

        #region CancelCommand

        public RelayCommand CancelCommand { get; private set; }

        public virtual bool CanCancel(object arg)
        {
            return true;
        }

        public virtual void ExecuteCancel(object arg)
        {
            if (DialogService.Question("Cancel Changes", "Are you sure you want to discard the changes?", "", ""))
            {
                CancelChanges();
            }
        }

        #endregion

        /// <summary>
        /// The three services are set by MEF after construction and are null until then, which is
        /// why Initialize, SetDefaults and SaveChanges check ConfigurationService before using it.
        /// </summary>
        [Import]
        protected IDialogService DialogService { get; set; }

        [Import]
        protected IConfigurationService ConfigurationService { get; set; }

        [Import]
        protected IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Called by MEF once all imports are set; exceptions from loading go to ExceptionHelper
        /// instead of escaping into composition.
        /// </summary>
        public void OnImportsSatisfied()
        {
            try
            {
                Initialize();
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }
        }

        /// <summary>
        /// Runs only with a ConfigurationService and when not yet initialized. Initialized becomes
        /// true only after loading, so the property writes in DoInitialize do not mark the model
        /// dirty.
        /// </summary>
        public virtual void Initialize()
        {
            if (ConfigurationService != null && !initialized)
            {
                DoInitialize();

                // Configuration changes published later reach HandleConfigurationChange, which
                // reloads the values.
                EventAggregator.GetEvent<ConfigurationChangedEvent>().Subscribe(HandleConfigurationChange);

                initialized = true;
            }
        }

        /// <summary>
        /// Reads every value and bound through Get. Times are read as integer seconds, so a stored
        /// MixTime of 180 becomes a TimeSpan of three minutes. MeasurementCycleCount and its bounds
        /// come from the MixWaitCount settings.
        /// </summary>
        private void DoInitialize()
        {
            PortVolume = Get<int>(ConfigurationSetting.PortVolume);
            MinPortVolume = Get<int>(ConfigurationSetting.MinPortVolume);
            MaxPortVolume = Get<int>(ConfigurationSetting.MaxPortVolume);

            WellVolume = Get<int>(ConfigurationSetting.WellVolume);
            MinWellVolume = Get<int>(ConfigurationSetting.MinWellVolume);
            MaxWellVolume = Get<int>(ConfigurationSetting.MaxWellVolume);

            MeasurementCycleCount = Get<int>(ConfigurationSetting.MixWaitCount);
            MinCycleCount = Get<int>(ConfigurationSetting.MinMixWaitCount);
            MaxCycleCount = Get<int>(ConfigurationSetting.MaxMixWaitCount);

            MixTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MixTime));
            MinMixTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinMixTime));
            MaxMixTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxMixTime));

            WaitTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.PreMeasureWaitTime));
            MinWaitTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinPreMeasureWaitTime));
            MaxWaitTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxPreMeasureWaitTime));

            MeasureTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MeasurementTime));
            MinMeasureTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MinMeasurementTime));
            MaxMeasureTime = TimeSpan.FromSeconds(Get<int>(ConfigurationSetting.MaxMeasurementTime));

            MeasureAfterInjection = Get<bool>(ConfigurationSetting.WellMeasureOnInjection);
        }

        /// <summary>
        /// Writes the configuration defaults for the seven editable settings, then clears
        /// initialized and calls Initialize so the properties reload from them. The bounds are not
        /// reset; they are only read again.
        /// </summary>
        public virtual void SetDefaults()
        {
            if (ConfigurationService != null)
            {
                Set(ConfigurationSetting.PortVolume, GetDefault(ConfigurationSetting.PortVolume));
                Set(ConfigurationSetting.WellVolume, GetDefault(ConfigurationSetting.WellVolume));
                Set(ConfigurationSetting.MixWaitCount, GetDefault(ConfigurationSetting.MixWaitCount));
                Set(ConfigurationSetting.MixTime, GetDefault(ConfigurationSetting.MixTime));
                Set(ConfigurationSetting.PreMeasureWaitTime, GetDefault(ConfigurationSetting.PreMeasureWaitTime));
                Set(ConfigurationSetting.MeasurementTime, GetDefault(ConfigurationSetting.MeasurementTime));
                Set(ConfigurationSetting.WellMeasureOnInjection, GetDefault(ConfigurationSetting.WellMeasureOnInjection));

                initialized = false;

                Initialize();

                // The reload ran with initialized false, so it raised no dirty flag; clearing here
                // drops any flag left by earlier edits.
                IsDirty = false;

                UpdateCommands();
            }
        }

        /// <summary>
        /// Writes the editable values back under their device keys as invariant-culture strings.
        /// Times are saved as total seconds, so a three-minute MixTime is saved as "180", and the
        /// flag is saved as "True" or "False". The bounds are not written.
        /// </summary>
        public virtual void SaveChanges()
        {
            if (ConfigurationService != null)
            {
                Set(ConfigurationSetting.PortVolume, PortVolume.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.WellVolume, WellVolume.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.MixWaitCount,
                    MeasurementCycleCount.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.MixTime, MixTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.PreMeasureWaitTime, WaitTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.MeasurementTime, MeasureTime.TotalSeconds.ToString(CultureInfo.InvariantCulture));
                Set(ConfigurationSetting.WellMeasureOnInjection,
                    MeasureAfterInjection.ToString(CultureInfo.InvariantCulture));

                // Nothing is reloaded here, so the properties keep the values just saved.
                IsDirty = false;

                UpdateCommands();
            }
        }

        /// <summary>
        /// Discards edits by reloading every value from configuration. It clears initialized first,
        /// as SetDefaults does, so the reload does not mark the model dirty.
        /// </summary>
        public virtual void CancelChanges()
        {
            initialized = false;

            Initialize();

            IsDirty = false;

            UpdateCommands();
        }

        /// <summary>
        /// Hook for subclasses, called only for edits made after initialization, after IsDirty is
        /// set and before the commands are refreshed.
        /// </summary>
        public virtual void OnInstrumentOptionsViewModelBasePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Shared callback for the editable properties; WPF calls it only when the effective value
        /// changes. Writes made while initialized is false are ignored, so only later edits mark
        /// the model dirty, reach the subclass hook and refresh the commands.
        /// </summary>
        private static void OnPropertyValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var vm = o as InstrumentOptionsViewModelBase;

            if (vm.initialized)
            {
                // Skipping the write when already dirty avoids setting the property again to the
                // same value.
                if (!vm.IsDirty)
                    vm.IsDirty = true;

                vm.OnInstrumentOptionsViewModelBasePropertyChanged(e);

                vm.UpdateCommands();
            }
        }

        /// <summary>
        /// Notifies each command through OnCanExecuteChanged. Since the base Can methods always
        /// return true, this matters only when subclasses override them.
        /// </summary>
        public virtual void UpdateCommands()
        {
            SaveCommand.OnCanExecuteChanged();
            CancelCommand.OnCanExecuteChanged();
            DefaultCommand.OnCanExecuteChanged();
        }

        /// <summary>
        /// Every key is the setting followed by DeviceSuffix, so devices with different suffixes
        /// keep separate values for the same setting.
        /// </summary>
        protected T Get<T>(ConfigurationSetting setting)
        {
            return (ConfigurationService.Get<T>(setting + DeviceSuffix));
        }

        /// <summary>
        /// The description defaults to empty, and no caller in this class passes one.
        /// </summary>
        private void Set(ConfigurationSetting setting, string settingValue, string description = "")
        {
            ConfigurationService.Set(setting + DeviceSuffix, settingValue, description);
        }

        /// <summary>
        /// Returns the default as a string, which SetDefaults writes back unchanged through Set.
        /// </summary>
        private string GetDefault(ConfigurationSetting setting)
        {
            return (ConfigurationService.GetDefault(setting + DeviceSuffix));
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The attribute keeps the event's backing delegate out of serialization. Dependency
        /// property changes do not raise this event; it fires only through the RaisePropertyChanged
        /// helpers.
        /// </summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that one removed on another thread between the
            // check and the call cannot lead to a null invocation.
            var eventHandler = PropertyChanged;

            if (eventHandler != null)
            {
                eventHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            // A null array is rejected, while an empty one raises nothing.
            if (propertyNames == null) throw new ArgumentNullException("propertyNames");

            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            // Prism's PropertySupport takes the name from an expression such as () => PortVolume,
            // so no string literal is needed.
            string propertyName = Microsoft.Practices.Prism.ViewModel.PropertySupport.ExtractPropertyName(propertyExpression);
            RaisePropertyChanged(propertyName);
        }

        #endregion

        /// <summary>
        /// Prism delivers a default subscription on the publisher's thread, and these dependency
        /// properties may only be set on the thread that owns them. The reload is therefore queued
        /// to the application dispatcher at Background priority.
        /// </summary>
        private void HandleConfigurationChange(DateTime dateTime)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                TraceHelper.WriteInfo(GetType().Name + " processing configuration update.");

                // Runs with initialized already true, so each changed value fires
                // OnPropertyValueChanged, which marks the model dirty and calls the subclass hook.
                // IsDirty is then cleared because the new values match configuration.
                DoInitialize();

                IsDirty = false;
            }));
        }
    }
}
