/*
 * Admin settings page view model. It reports whether a key file exists in the data directory and
 * creates four commands in its constructor. Two of those commands are enabled only when the
 * security service grants a named permission. Leaving kiosk mode asks for confirmation through the
 * dialog service before it shuts down the WPF application. Exit, save and cancel follow the base
 * settings flow: CanExit prompts only when IsDirty is set, and SaveChanges or CancelChanges clear
 * IsDirty and refresh the command states.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using TalnoZa.Interfaces;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure;
using System.IO;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(AdminSettingsSubPartViewModel))]
    public class AdminSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
        /// <summary>
        /// File name that KeyFilePresent joins onto XfeSettings.DataDirectory; only the file's
        /// existence is checked, and its contents are never read.
        /// </summary>
        private const string GeneralKeyFilename = @"general.gik";

        #region MEF interface

        private IXFpSettingsPart _parent;

        public IXFpSettingsPart Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        public string Header
        {
            get
            {
                return "Admin Settings";
            }
        }

        /// <summary>
        /// Evaluated on every read, so the result follows the file system at that moment; nothing
        /// is cached, and no change notification is raised when the file appears or disappears.
        /// </summary>
        public bool KeyFilePresent
        {
            get
            {
                string filepath = Path.Combine(XfeSettings.DataDirectory, GeneralKeyFilename);
                return File.Exists(filepath);
            }
        }

        #endregion MEF interface

        /// <summary>
        /// Returns false only when there are pending changes and the user dismisses the
        /// save/discard prompt; otherwise ConfirmExit has already saved or cancelled before true is
        /// returned.
        /// </summary>
        public bool CanExit()
        {
            if (IsDirty)
            {
                if (!ConfirmExit())
                {
                    return false;
                }
            }
            return true;
        }

        public void RefreshDisplay()
        {
        }

        #region Constructors

        public AdminSettingsSubPartViewModel()
            : base()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            LeaveKioskModeCommand = new RelayCommand(ExecuteLeaveKioskMode, CanLeaveKioskMode);
            RestoreKioskModeCommand = new RelayCommand(ExecuteRestoreKioskMode, CanRestoreKioskMode);
        }


        #endregion Constructors

        #region GoBackToMain

        public RelayCommand GoBackToMain { get; private set; }

        /// <summary>
        /// Returns to the parent's first tab (index 0); while no parent has been assigned the
        /// command does nothing.
        /// </summary>
        protected virtual void ExecuteGoBackToMain(object arg)
        {
            if (this.Parent == null)
            {
                return;
            }
            (this.Parent as SystemSettingsPartViewModel).SelectedTabIndex = 0;
        }

        private bool CanGoBackToMain(object arg)
        {
            return true;
        }

        #endregion GoBackToMain

        #region ShowHelp

        public RelayCommand ShowHelp { get; private set; }

        protected virtual void ExecuteShowHelp(object arg)
        {

        }

        private bool CanShowHelp(object arg)
        {
            return true;
        }

        #endregion ShowHelp


        #region LeaveKioskModeCommand

        public RelayCommand LeaveKioskModeCommand { get; private set; }
        /// <summary>
        /// Enabled only when a security service is present and grants the LeaveKioskMode
        /// permission; an exception thrown by the check is handled and leaves the command disabled.
        /// </summary>
        public virtual bool CanLeaveKioskMode(object arg)
        {
            bool result = false;
            try
            {
                // Bail out now if SecurityService is not wired up yet.
                if (this.SecurityService != null)
                {
                    if (this.SecurityService.CanDo("LeaveKioskMode"))
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }

        /// <summary>
        /// Asks for confirmation in a warning dialog whose texts come from GetUIString; a yes
        /// answer shuts down the whole application, and with no dialog service the command does
        /// nothing.
        /// </summary>
        public virtual void ExecuteLeaveKioskMode(object arg)
        {
            try
            {
                if (this.DialogService != null)
                {
                    bool confirm = this.DialogService.WarningQuestion(GetUIString("ExitKioskModeCaption"), GetUIString("ExitKioskModeMessage"),
                        GetUIString("Yes_Label"), GetUIString("no"));
                    if (confirm)
                    {
                        System.Windows.Application.Current.Shutdown();
                    }
                }
            }
            catch (Exception ex)
            {
                // The Can methods pass failures to HandleException, but failures here are shown to
                // the user.
                ExceptionHelper.ShowException(ex);
            }
        }

        #endregion LeaveKioskModeCommand

        #region RestoreKioskModeCommand

        public RelayCommand RestoreKioskModeCommand { get; private set; }

        /// <summary>
        /// Same gate as CanLeaveKioskMode, but checked against the RestoreKioskMode permission.
        /// </summary>
        public virtual bool CanRestoreKioskMode(object arg)
        {
            bool result = false;
            try
            {
                // Bail out now if SecurityService is not wired up yet.
                if (this.SecurityService != null)
                {
                    if (this.SecurityService.CanDo("RestoreKioskMode"))
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }

        public virtual void ExecuteRestoreKioskMode(object arg)
        {
        }

        #endregion RestoreKioskModeCommand

        #region Methods
        /// <summary>
        /// No configuration values are read on this page, so only the Initialized flag is cycled,
        /// and only when a configuration service is available.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            if (this.ConfigurationService != null)
            {
                this.Initialized = false;
                this.Initialized = true;
            }
        }

        /// <summary>
        /// Clearing IsDirty can already trigger UpdateCommands through the base IsDirty callback,
        /// and the explicit call repeats it; without a configuration service an error dialog is
        /// shown and IsDirty stays set.
        /// </summary>
        public override void SaveChanges()
        {
            base.SaveChanges();
            if (this.ConfigurationService != null)
            {
                this.IsDirty = false;
                this.UpdateCommands();
            }
            else
            {
                this.DialogService.Show("Error", "Unable to save changes", MessageBoxButton.OK, MessageBoxImage.None);
            }
        }

        /// <summary>
        /// Re-runs Initialize with Initialized cleared, then forces IsDirty off so the page reads
        /// as unchanged before the commands are refreshed.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            this.Initialized = false;
            this.Initialize();
            this.IsDirty = false;
            this.UpdateCommands();
        }

        #endregion Methods
    }
}
