/*
 * Backs the date, time and time zone settings screen. Initialize reads the time server flag,
 * server name and 24-hour clock option from ConfigurationService and fills the date and time with
 * the current clock. Editing the date or time, or picking a time zone, is passed to XfeHelper at
 * once and not held until save. SaveChanges stores the remaining options and publishes the clock
 * format. The Initialized flag lets setters tell loading from user edits: they mark the form dirty
 * only after loading has finished.
 */
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;
using TalnoZa.Interfaces;
using TalnoZa.View;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(DateTimeSettingsSubPartViewModel))]
    public class DateTimeSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        public DateTimeSettingsSubPartViewModel()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            SyncTimeCommand = new RelayCommand(ExecuteSyncTimeCommand, CanSyncTime);
            ApplySettings = new RelayCommand(ExecuteApplySettings, CanApplySettings);
            ResetSettings = new RelayCommand(ExecuteResetSettings, CanResetSettings);
            

        }

        /// <summary>
        /// Re-reads the current clock into the backing fields without marking the form dirty.
        /// Initialized ends true even if it was false before the call.
        /// </summary>
        public void ResetForm()
        {
            Initialized = false;
            _dateTimeChanged = false;
            _selectedDate = DateTime.Now;
            _selectedTime = DateTime.Today.Add(_selectedDate.TimeOfDay);
            RaisePropertyChanged(() => SelectedTime);
            RaisePropertyChanged(() => SelectedDate);
            Initialized = true;
        }

        /// <summary>
        /// _selectedDate holds the full date and time to apply. _selectedTime holds today's date
        /// plus the chosen time of day.
        /// </summary>
        private bool _displayCalendar;
        private DateTime _selectedDate;
        private DateTime _selectedTime;
        private bool _usetimeserver;
        private string _timeserver;
        private IXFpSettingsPart _parent;
        private bool _use24HourClock;
        private TimeZoneInfo _currenttimezone;
        private bool _dateTimeChanged;

        /// <summary>
        /// Gets the a value indicating whether the calendar is displayed
        /// </summary>
        public bool DisplayCalendar
        {
            get
            {
                return _displayCalendar;
            }
            set
            {
                _displayCalendar = value;
                UpdateCommands();
                RaisePropertyChanged(() => DisplayCalendar);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedDate.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }
            set
            {
                // Any assignment closes the calendar, even when the value is unchanged.
                DisplayCalendar = false;
                // The new date is combined with the stored time of day. For example, a picked date
                // at midnight with a time of 14:30 becomes that date at 14:30. The result goes
                // straight to DoSetDateTime.
                if (value.CompareTo(_selectedDate) != 0)
                {
                    _selectedDate = value.Add(_selectedTime.TimeOfDay);
                    _dateTimeChanged = true;
                    IsDirty = true;
                    RaisePropertyChanged(() => SelectedDate);
                    RaisePropertyChanged(() => SelectedDateString);

                    DoSetDateTime();
                }
            }        
        }

        public string SelectedDateString
        {
            get { return SelectedDate.ToShortDateString(); }
        }

        /// <summary>
        /// Gets or sets the SelectedTime.
        /// </summary>
        public DateTime SelectedTime
        {
            get
            {
                // The time zone cache is cleared on every read, so later local-time conversions
                // use the current system zone.
                TimeZoneInfo.ClearCachedData();
                return _selectedTime;
            }
            set
            {
                if (value.CompareTo(_selectedTime) != 0)
                {
                    // Only the time of day is kept, anchored to today.
                    _selectedTime = DateTime.Today.Add(value.TimeOfDay);
                    IsDirty = true;

                    // set the date so that it gets modified
                    SelectedDate = _selectedDate.Date;

                    RaisePropertyChanged(() => SelectedTime);
                }
            }
        }
                             
        /// <summary>
        /// Gets the header.
        /// </summary>
        public string Header
        {
            get { return "Date & Time (+ TimeZone)"; }
        }

        public ReadOnlyCollection<TimeZoneInfo> TimeZones
        {
            get { return TimeZoneInfo.GetSystemTimeZones(); }
        }

        public bool UseTimeServer
        {
            get
            {
                return _usetimeserver;
            }
            set
            {
                // Set the SelectedDate and SelectedTime when the checkbox is changed.
                // This step is necessary to deal with a 'new' TimeZone created.
                _usetimeserver = value;

                // handle DateTime guard condition
                // data could change due "dirty" values other then DateTime
                if (Initialized)
                {
                    // Loading in Initialize runs with Initialized false, so it does not mark the
                    // form dirty.
                    IsDirty = true;
                }

                // Switching the server on resets the date and time to now through the backing
                // fields, without change notifications.
                if (_usetimeserver)
                {
                    _selectedDate = DateTime.Now;
                    _selectedTime = DateTime.Today.Add(_selectedDate.TimeOfDay);
                }
                UpdateCommands();
                RaisePropertyChanged(() => UseTimeServer);
            }
        }

        public string TimeServer
        {
            get
            {
                return _timeserver;
            }
            set
            {
                _timeserver = value;

                // handle DateTime guard condition
                // method will be called as part of form initialization
                if (Initialized)
                {
                    IsDirty = true;
                }
                UpdateCommands();
                RaisePropertyChanged(() => TimeServer);
            }
        }

        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public bool Use24HourClock
        {
            get
            {
                return _use24HourClock;
            }
            set
            {
                _use24HourClock = value;

                // handle DateTime guard condition
                // data could change due "dirty" values other then DateTime
                if (Initialized)
                {
                    IsDirty = true;
                }

                UpdateCommands();
                RaisePropertyChanged(() => Use24HourClock);
            }
        }

        public TimeZoneInfo CurrentTimeZone
        {
            get
            {
                return _currenttimezone;
            }
            set
            {
                // A null selection from the view is ignored, and the previous zone is kept.
                if (value == null) return;

                _currenttimezone = value;

                // handle DateTime guard condition
                // data could change due "dirty" values other then DateTime
                if (Initialized)
                {
                    IsDirty = true;
                }

                RaisePropertyChanged(() => CurrentTimeZone);

                // The zone is passed to XfeHelper.SetTimeZone at once, including the local zone
                // that Initialize assigns.
                TimeZoneInfo.ClearCachedData();
                XfeHelper.SetTimeZone(CurrentTimeZone);
            }
        }

        /// <summary>
        /// Check for unsaved values
        /// </summary>
        public bool CanExit()
        {
            // if form is dirty, confirm exit
            if (IsDirty)
            {
                if (!ConfirmExit())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the contents of the tiles
        /// </summary>
        public void RefreshDisplay()
        {
        }

        /// <summary>
        /// Stores only the server name, apart from the full save in SaveChanges.
        /// </summary>
        public void SaveTimeServer()
        {
            if (ConfigurationService != null)
            {
                ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TimeServer,
                    TimeServer, "");
                UpdateCommands();
            }
        }
        #region Commands
        /// <summary>
        /// The command to Apply new Settings
        /// </summary>
        public RelayCommand ApplySettings { get; private set; }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="arg">The arg</param>
        protected virtual void ExecuteApplySettings(object arg)
        {
            SaveChanges();
        }

        private bool CanApplySettings(object arg)
        {
            if (!IsDirty)
                return false;

            if (!CanSave(arg))
                return false;

            return true;
        }

        /// <summary>
        /// The command to get back to original default Settings.
        /// </summary>
        public RelayCommand ResetSettings { get; private set; }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="arg">The arg</param>
        protected virtual void ExecuteResetSettings(object arg)
        {
            CancelChanges();
        }

        private bool CanResetSettings(object arg)
        {
            if (!CanCancel(arg))
                return false;

            if (!IsDirty)
                return false;

            return true;
        }

        public RelayCommand GoBackToMain {get; private set;}

        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (Parent == null) return;
            (Parent as SystemSettingsPartViewModel).SelectedTabIndex = 0;
        }

        private bool CanGoBackToMain(object arg)
        {
            return true;
        }

        /// <summary>
        /// The command to show context sensitive help.
        /// </summary>
        public RelayCommand ShowHelp { get; private set; }

        /// <summary>
        /// Executes the command
        /// </summary>
        /// <param name="arg">The arg</param>
        protected virtual void ExecuteShowHelp(object arg)
        {
        }

        private bool CanShowHelp(object arg)
        {
            return true;
        }

        public RelayCommand SyncTimeCommand { get; private set; }

        public bool CanSyncTime(object arg)
        {
            // Syncing needs the server option on, a non-empty server name and XfeHelper.IsOnline
            // reporting true.
            if (!UseTimeServer)
                return false;

            if (string.IsNullOrEmpty(TimeServer))
                return false;

            if (!XfeHelper.IsOnline())
                return false;

            return true;
        }

        public void ExecuteSyncTimeCommand(object arg)
        {
            // Exceptions from the network time call are reported and shown with the server name
            // and message.
            try
            {
                if (XfeHelper.SetSystemTimeToNetworkTime(TimeServer))
                {
                    DialogService.ShowWarning("Eroor","Unable to set dat and time. Please check that you have the permissions to set dat and time.","Ok");
                }
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
                DialogService.ShowWarning("Time Server Error", $"Exception while querying {TimeServer} for time: {e.Message}.\r\nPlease verify the name of the server and your network connectivity.","Ok");
            }
            // Initialized ends true whatever the outcome of the sync.
            Initialized = false;
            Initialized = true;


        }
        #endregion
        #region Public Methods


        #endregion

        #region Overridden Base Methods

        /// <summary>
        /// Saves changed settings
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();
            if (ConfigurationService != null)
            {
                try
                {
                    // A pending date change is applied again before the options are stored. A
                    // failure there only shows a warning, and the options are still saved.
                    if (_dateTimeChanged)
                    {
                        DoSetDateTime();
                    }
                    _dateTimeChanged = false;
                }
                catch (Exception)
                {
                    DialogService.ShowWarning("Error", "Unable to set date and time. Please check that you have the permissions to set date and time.", "Ok");
                }

                if (ConfigurationService != null)
                {
                    ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.UseTimeServer,
                        UseTimeServer.ToString(),"");
                    ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TimeServer,
                        TimeServer,"");
                    ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.Format24HourClock,
                        Use24HourClock.ToString(),"");
                    // Publishes the 24-hour clock choice through the event aggregator to
                    // subscribers of UpdateDateTimeFormatEvent.
                    EventAggregator.GetEvent<UpdateDateTimeFormatEvent>().Publish(_use24HourClock);
                    UpdateCommands();
                }
                IsDirty = false;
                UpdateCommands();
            }
            else
            {
                // Without a configuration service nothing is stored and IsDirty stays set.
                DialogService.ShowWarning("Error", "Unable to save changes.","Ok");
            }

        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            Initialized = false;
            // With Initialized cleared, Initialize reloads the stored options and the current
            // clock, and setters do not mark the form dirty while doing so.
            this.Initialize();
            IsDirty = false;
            UpdateCommands();
        }

        public override void Initialize()
        {
            // Unlike the auto-naming view model, this does not call base.Initialize. Loading
            // happens only while Initialized is false.
            if (!Initialized)
            {
                _dateTimeChanged = false;
                // fill time zone
                CurrentTimeZone = GetLocalTimeZone();

                if (ConfigurationService != null)
                {
                    UseTimeServer = ConfigurationService.Get<bool>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.UseTimeServer);
                    TimeServer = ConfigurationService.Get<string>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.TimeServer);
                    Use24HourClock = ConfigurationService.Get<bool>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.Format24HourClock);
                }

                _selectedDate = DateTime.Now;
                _selectedTime = DateTime.Today.Add(_selectedDate.TimeOfDay);
                RaisePropertyChanged(() => SelectedTime);
                RaisePropertyChanged(() => SelectedDate);

                Initialized = true;
            }
        }

        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }

            set
            {
                // Change notification is always raised. Commands are refreshed only after loading,
                // so the setter calls made during Initialize do not refresh them.
                base.IsDirty = value;
                RaisePropertyChanged(() => IsDirty);
                if (Initialized)
                {
                    UpdateCommands();
                }
            }

        }

        #endregion // Overridden Base Methods

        #region Private Methods

        private TimeZoneInfo GetLocalTimeZone()
        {
            // Clearing the cache makes TimeZoneInfo.Local reflect a system zone changed while the
            // program runs.
            TimeZoneInfo.ClearCachedData();
            return TimeZoneInfo.Local;
        }

        private void DoSetDateTime()
        {
            // With a time server in use, manual date and time are never applied.
            if (UseTimeServer == false)
            {
                DateTime selDate = SelectedDate;
                // Seconds and milliseconds are passed as zero. The arguments go in the order
                // month, day, year, hour, minute.
                XfeHelper.SetSystemTime(selDate.Month, selDate.Day, selDate.Year, selDate.Hour, selDate.Minute, 0, 0);
            }
        }

        #endregion // Private Methods
    }
}
