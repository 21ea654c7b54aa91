/*
 * View model for a settings page that holds one boolean option, UseAkos, stored by the
 * configuration service under ConfigurationSetting.UseAkos. Setting the property marks the page
 * dirty and raises a change notification. SaveChanges writes the value as an invariant-culture
 * string, saves the instrument configuration and clears IsDirty. CancelChanges re-initializes and
 * reads the stored value again, and CanExit prompts through the base ConfirmExit only when changes
 * are pending.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Interfaces;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(CalculationSettingsSubPartViewModel))]
    public class CalculationSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {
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
                return "Date & Time (+ TimeZone)";
            }
        }

        #endregion MEF interface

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

        public CalculationSettingsSubPartViewModel()
            : base()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
        }


        #endregion Constructors

        #region GoBackToMain

        public RelayCommand GoBackToMain { get; private set; }

        /// <summary>
        /// Switches the parent settings part back to its first tab; a null parent leaves the page
        /// where it is.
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


        #region Properties

        private bool _useAkos = false;
        /// <summary>
        /// Every assignment, even one that repeats the current value, sets IsDirty to true before
        /// the change notification is raised.
        /// </summary>
        public bool UseAkos
        {
            get
            {
                return _useAkos;
            }
            set
            {
                _useAkos = value;
                IsDirty = true;
                RaisePropertyChanged(() => this.UseAkos);
            }
        }
        #endregion Properties

        #region Methods
        public override void Initialize()
        {
            base.Initialize();
            if (this.ConfigurationService != null)
            {
                // Initialized stays false while values are loaded and becomes true afterwards,
                // which tells the base change handling when edits count.
                this.Initialized = false;
                bool useAkos = false;
                this.ConfigurationService.Set(ConfigurationSetting.UseAkos, useAkos.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
                this.ConfigurationService.SaveInstrumentConfigurationData();
                this.UseAkos = this.ConfigurationService.Get<bool>(ConfigurationSetting.UseAkos);
                this.Initialized = true;
            }
        }

        public override void SaveChanges()
        {
            base.SaveChanges();
            if (this.ConfigurationService != null)
            {
                // InvariantCulture makes the text always True or False, whatever the user's
                // locale, so the Get<bool> read in Initialize parses it the same way.
                this.ConfigurationService.Set(ConfigurationSetting.UseAkos, this.UseAkos.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
                this.ConfigurationService.SaveInstrumentConfigurationData();
                this.IsDirty = false;
                this.UpdateCommands();
            }
            else
            {
                // With no configuration service nothing is written, and IsDirty stays set.
                this.DialogService.Show("Error", "Unable to save changes", MessageBoxButton.OK, MessageBoxImage.None);
            }
        }

        /// <summary>
        /// Reloads through Initialize, then reads UseAkos from the configuration again and
        /// refreshes the command states.
        /// </summary>
        public override void CancelChanges()
        {
            base.CancelChanges();
            this.Initialized = false;
            this.Initialize();
            this.IsDirty = false;
            this.UseAkos = this.ConfigurationService.Get<bool>(ConfigurationSetting.UseAkos);
            this.UpdateCommands();
        }

        #endregion Methods
    }
}
