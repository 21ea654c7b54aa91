/*
 * View model for the landing page of the diagnostic tests part. It navigates by setting the
 * parent's SelectedTabIndex: 1 for the system check, 2 for the consumable check and 3 for
 * maintenance. Index 0 is where the consumable page's GoBackToMain returns. It also holds
 * expansion flags for itself and for each section, all starting collapsed, and CanExit always
 * allows leaving.
 */
using System.Linq.Expressions;
using System.Windows;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Interfaces;
using TalnoZa.Interfaces;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(MainDiagnosticTestsSubPartViewModel))]
    public class MainDiagnosticTestsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpDiagnosticTestsSettingsSubPart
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
                return "Diagnostic Tests";
            }
        }

        #endregion MEF interface


        #region Constructors

        /// <summary>
        /// All three sections start collapsed; assigning through the properties raises change
        /// notifications even during construction.
        /// </summary>
        public MainDiagnosticTestsSubPartViewModel()
            : base()
        {
            this.DisplaySystemCheck = new RelayCommand(ExecuteDisplaySystemCheck, CanDisplaySystemCheck);
            this.DisplayConsumableCheck = new RelayCommand(ExecuteDisplayConsumableCheck, CanDisplayConsumableCheck);
            this.DisplayMaintenance = new RelayCommand(ExecuteDisplayMaintenance, CanDisplayMaintenance);
            SystemCheckIsExpanded = false;
            ConsumableCheckIsExpanded = false;
            MaintenanceIsExpanded = false;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// The expansion flags below are plain bindable state: each setter stores the value and
        /// raises a notification, with no dirty marking.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => this.IsExpanded);
            }
        }

        private bool _systemCheckIsExpanded;
        public bool SystemCheckIsExpanded
        {
            get
            {
                return _systemCheckIsExpanded;
            }
            set
            {
                _systemCheckIsExpanded = value;
                RaisePropertyChanged(() => this.SystemCheckIsExpanded);
            }
        }

        private bool _consumableCheckIsExpanded;
        public bool ConsumableCheckIsExpanded
        {
            get
            {
                return _consumableCheckIsExpanded;
            }
            set
            {
                _consumableCheckIsExpanded = value;
                RaisePropertyChanged(() => this.ConsumableCheckIsExpanded);
            }
        }

        private bool _maintenanceIsExpanded;
        public bool MaintenanceIsExpanded
        {
            get
            {
                return _maintenanceIsExpanded;
            }
            set
            {
                _maintenanceIsExpanded = value;
                RaisePropertyChanged(() => this.MaintenanceIsExpanded);
            }
        }

        #endregion

        /// <summary>
        /// This page holds no edits, so leaving it never needs a prompt.
        /// </summary>
        public bool CanExit()
        {
            return true;
        }

        public void RefreshDisplay()
        { 
        }

        #region DisplaySystemCheck

        public RelayCommand DisplaySystemCheck { get; private set; }

        /// <summary>
        /// Shows the system check page at tab 1; with no parent assigned, the command does nothing.
        /// </summary>
        protected virtual void ExecuteDisplaySystemCheck(object arg)
        {
            if (this.Parent == null)
            {
                return;
            }
            (this.Parent as DiagnosticTestPartViewModel).SelectedTabIndex = 1;
        }

        /// <summary>
        /// The navigation commands are always enabled.
        /// </summary>
        private bool CanDisplaySystemCheck(object arg)
        {
            return true;
        }

        #endregion DisplaySystemCheck

        #region DisplayConsumableCheck

        public RelayCommand DisplayConsumableCheck { get; private set; }

        /// <summary>
        /// Tab 2 is the consumable check page, whose own back command returns to tab 0.
        /// </summary>
        protected virtual void ExecuteDisplayConsumableCheck(object arg)
        {
            if (this.Parent == null)
            {
                return;
            }
            (this.Parent as DiagnosticTestPartViewModel).SelectedTabIndex = 2;
        }

        private bool CanDisplayConsumableCheck(object arg)
        {
            return true;
        }

        #endregion DisplayConsumableCheck

        #region DisplayMaintenance

        public RelayCommand DisplayMaintenance { get; private set; }

        /// <summary>
        /// Tab 3 is the maintenance page, with the same null-parent guard as the other navigation
        /// commands.
        /// </summary>
        protected virtual void ExecuteDisplayMaintenance(object arg)
        {
            if (this.Parent == null)
            {
                return;
            }
            (this.Parent as DiagnosticTestPartViewModel).SelectedTabIndex = 3;
        }

        private bool CanDisplayMaintenance(object arg)
        {
            return true;
        }

        #endregion DisplayMaintenance
    }
}
