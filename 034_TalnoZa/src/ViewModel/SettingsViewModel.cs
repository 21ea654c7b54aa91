/*
 * Gathers three groups of settings pages that composition supplies through the ImportMany setters,
 * orders each group by its export metadata ID and exposes them as observable collections for the
 * view. Device pages are chained into a setup wizard: each gets a step number and next and back
 * links, with this view model at both ends, and the setup assistant command opens the first page.
 * Each preference page is given the current assay with this view model as its back target. Back
 * navigation is refused while any device or preference page is dirty, and it returns to the view
 * model recorded at the first SetAssay call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using XFE.Client.Domain;
using TalnoZa.ViewModel.Settings;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Options;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Interfaces;
using TalnoZa.ViewModel.Settings.Settings_Parts;

namespace TalnoZa.ViewModel
{
    [Export(typeof(SettingsViewModel))]
    public class SettingsViewModel : TalnoZaViewModelBase
    {
        /// <summary>
        /// Holds only the parts whose IsHidden is false, in ID order, so a tab index counts visible
        /// parts only.
        /// </summary>
        private ObservableCollection<IXFpSettingsPart> _settings = new ObservableCollection<IXFpSettingsPart>();
        private ObservableCollection<IXfeMinotaurDeviceSettingsPart> _deviceSettings = new ObservableCollection<IXfeMinotaurDeviceSettingsPart>();
        private ObservableCollection<IXfeMinotaurSystemPreferencesPart> _systemPreferences = new ObservableCollection<IXfeMinotaurSystemPreferencesPart>();
        private IEnumerable<Lazy<IXFpSettingsPart, IExportOrderMap>> settingsParts;

        #region View Part Management
        /// <summary>
        /// Composition calls this setter with every exported settings part; reading Value creates
        /// each part, so hidden parts are still instantiated before they are filtered out.
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<IXFpSettingsPart, IExportOrderMap>> LazyOptionsParts
        {
            set
            {

                settingsParts = value;
                // OrderBy is stable, so parts sharing an ID keep the order in which they were
                // imported.
                IOrderedEnumerable<Lazy<IXFpSettingsPart, IExportOrderMap>> orderedOptionsParts = settingsParts.OrderBy(s => s.Metadata.ID);
                _settings.Clear();
                foreach (Lazy<IXFpSettingsPart, IExportOrderMap> viewModelPart in orderedOptionsParts)
                {
                    if (!viewModelPart.Value.IsHidden)
                        _settings.Add(viewModelPart.Value);
                }
            }
        }

        public ObservableCollection<IXFpSettingsPart> Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        [ImportMany]
        public IEnumerable<Lazy<IXfeMinotaurDeviceSettingsPart, IExportOrderMap>> LazyDeviceSettingsParts
        {
            set
            {
                _deviceSettingsParts = value;
                IOrderedEnumerable<Lazy<IXfeMinotaurDeviceSettingsPart, IExportOrderMap>> orderedSettings = _deviceSettingsParts.OrderBy(s => s.Metadata.ID);
                _deviceSettings.Clear();
                foreach (Lazy<IXfeMinotaurDeviceSettingsPart, IExportOrderMap> viewModelPart in orderedSettings)
                {
                    _deviceSettings.Add(viewModelPart.Value);
                    // One step indicator is added per device page, so the count that GetSteps
                    // reports matches the number of wizard pages.
                    _steps.Add(new StepIndicator());
                }

                // With three device pages, page 1 gets step 1, back = this and next = page 2,
                // while page 3 gets step 3, back = page 2 and next = this.
                for (int i = 0; i < _deviceSettings.Count; i++)
                {
                    // Pages that do not derive from TalnoZaSettingsViewModelBase get no step
                    // number or links, but they still take a slot in the numbering.
                    TalnoZaSettingsViewModelBase wizardViewModel = _deviceSettings[i] as TalnoZaSettingsViewModelBase;
                    if (wizardViewModel != null)
                    {
                        wizardViewModel.CurrentStep = i + 1;
                        // For i > 0 the previous page is taken with an as-cast, so back is null
                        // when that page does not derive from TalnoZaViewModelBase.
                        TalnoZaViewModelBase back = i > 0 ? _deviceSettings[i - 1] as TalnoZaViewModelBase : this;
                        TalnoZaViewModelBase next = this;
                        if (i + 1 < _deviceSettings.Count)
                        {
                            next = _deviceSettings[i + 1] as TalnoZaViewModelBase;
                        }
                        wizardViewModel.SetNextAndPreviousViewModels(next, back);
                    }
                }
            }
        }

        /// <summary>
        /// The steps collection is filled by the device-parts import setter, not by this method.
        /// </summary>
        public override ObservableCollection<StepIndicator> GetSteps()
        {
            return _steps;
        }


        public ObservableCollection<IXfeMinotaurDeviceSettingsPart> DeviceSettings
        {
            get { return _deviceSettings; }
            set { _deviceSettings = value; }
        }

        [ImportMany]
        public IEnumerable<Lazy<IXfeMinotaurSystemPreferencesPart, IExportOrderMap>> LazySystemPreferencesParts
        {
            set
            {
                // Each preference part receives the current Assay with this view model as its back
                // target; the direct cast requires every preference part to derive from
                // TalnoZaViewModelBase.
                _systemPreferencesParts = value;
                IOrderedEnumerable<Lazy<IXfeMinotaurSystemPreferencesPart, IExportOrderMap>> orderedSystemPreferences = _systemPreferencesParts.OrderBy(s => s.Metadata.ID);
                _systemPreferences.Clear();
                foreach (Lazy<IXfeMinotaurSystemPreferencesPart, IExportOrderMap> viewModelPart in orderedSystemPreferences)
                {
                    _systemPreferences.Add(viewModelPart.Value);
                    ((TalnoZaViewModelBase)viewModelPart.Value).SetAssay(Assay, this);
                }
            }
        }

        public ObservableCollection<IXfeMinotaurSystemPreferencesPart> SystemPreferences
        {
            get { return _systemPreferences; }
            set { _systemPreferences = value; }
        }

        #endregion

        //************************
        // Property Declarations *
        //************************

        #region Navigation

        public string WaitMessage
        {
            get { return _waitMessage; }
            set
            {
                // Change notification is raised only when the text actually changes.
                if (_waitMessage != value)
                {
                    _waitMessage = value;
                    RaisePropertyChanged(() => WaitMessage);
                }
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    RaisePropertyChanged(() => IsBusy);
                }
            }
        }

        public RelayCommand LaunchSetupAssistant { get; private set; }

        [Import]
        IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
        #endregion
        //*****************
        // Constructors   *
        //*****************
        public SettingsViewModel()
            : base()
        {
            // Settings has no forward page, which matches NextViewModel returning null.
            IsNextButtonVisible = false;
            ViewTitle = GetUIString("home_settings");
            QuickHelpTitle = "Settings Page";
            LaunchSetupAssistant = new RelayCommand(ExecuteLaunchSetupAssistant, CanLaunchSetupAssistant);
            // The collection is created in the constructor because composition sets the device
            // parts only after construction, and that setter adds to it.
            _steps = new ObservableCollection<StepIndicator>();
            WaitMessage = "Please Wait...";
        }

        //******************************
        // Validation and Processing   *
        //******************************
        #region Validation and Processing

        public bool CanLaunchSetupAssistant(object arg)
        {
            // This stays false until the device parts have been imported, which is why
            // OnImportsSatisfied refreshes the commands.
            return DeviceSettings.Count > 0;
        }

        public void ExecuteLaunchSetupAssistant(object arg)
        {
            try
            {
                // Opening the first device page starts the wizard at step 1. Any failure is shown
                // to the user instead of propagating out of the command.
                SetCurrentView(DeviceSettings[0] as TalnoZaViewModelBase, true);
            }
            catch (Exception ex)
            {
                ex.ShowException();
            }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// Only the first non-null back view model is kept, so later calls that pass a different
        /// caller do not change where back navigation leads.
        /// </summary>
        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
        {
            base.SetAssay(assay, backViewModel);
            if (_backViewModel == null)
                _backViewModel = backViewModel;

            // Tab index 3 is treated as the assay-results part, so its selected files are restored
            // when the view is re-entered with that tab open.
            if (SelectedTabIndex == 3)
                ((AssayResultsPartViewModel)Settings[3]).RestoreSelectedFilesAfterDisplay();
        }

        public override void ExecutePreviousWindow(object arg)
        {
            // The remembered view model is put back into BackViewModel just before the base
            // navigation uses it.
            BackViewModel = _backViewModel;
            base.ExecutePreviousWindow(arg);
        }

        #endregion

        //**********************
        // Operationial Methods*
        //**********************
        #region Operational Methods
        private IEnumerable<Lazy<IXfeMinotaurDeviceSettingsPart, IExportOrderMap>> _deviceSettingsParts;
        private TalnoZaViewModelBase _backViewModel;
        /// <summary>
        /// Assigned once in the constructor. Device imports only add to it and never replace it, so
        /// bindings to it stay valid.
        /// </summary>
        private readonly ObservableCollection<StepIndicator> _steps;
        private IEnumerable<Lazy<IXfeMinotaurSystemPreferencesPart, IExportOrderMap>> _systemPreferencesParts;

        public override void Activate()
        {
            base.Activate();
        }

        public override bool CanPreviousWindow(object arg)
        {
            // Every part is checked with no early exit. Any single dirty page blocks leaving the
            // view.
            bool dirty = false;
            // Leaving is refused while any device page or preference page has unsaved edits. Parts
            // not derived from TalnoZaViewModelBase are not checked.
            foreach (IXfeMinotaurDeviceSettingsPart part in DeviceSettings)
            {
                if (part is TalnoZaViewModelBase && ((TalnoZaViewModelBase)part).IsDirty)
                    dirty = true;
            }

            foreach (IXfeMinotaurSystemPreferencesPart part in SystemPreferences)
            {
                if (part is TalnoZaViewModelBase && ((TalnoZaViewModelBase)part).IsDirty)
                    dirty = true;
            }

            return !dirty && base.CanPreviousWindow(arg);
        }

        public override void UpdateCommands()
        {
            base.UpdateCommands();
            // Re-queries CanLaunchSetupAssistant so the button reflects the number of device
            // pages.
            LaunchSetupAssistant.OnCanExecuteChanged();
        }

        public override void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();
            // Imports are complete at this point, so DeviceSettings is filled and the command
            // state can be evaluated for real.
            UpdateCommands();
        }
        #endregion

        //******************************
        // Standard Properties and Data*
        //******************************
        #region Tabbing Properties
        private string _waitMessage;
        private bool _isBusy;

        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // Unlike the other properties, this raises change notification even when the value
                // is unchanged.
                _selectedTabIndex = value;
                RaisePropertyChanged(() => SelectedTabIndex);
            }
        }
        // ReSharper disable once MemberCanBePrivate.Global
        public bool CanExit(int index)
        {
            // The index refers to the visible Settings list, so hidden parts shift which page it
            // reaches.
            return Settings[index].CanExit();
        }
        public override bool CanExit()
        {
            // Whether the view can be left depends only on the currently selected tab.
            return CanExit(_selectedTabIndex);
        }

        private int _selectedTabIndex;

        /// <summary>
        /// Relies on the part at visible index 3 being the assay-results view model, as SetAssay
        /// does.
        /// </summary>
        public void ClearDisplayedAssay()
        {
            ((AssayResultsPartViewModel)Settings[3]).ClearQuickView();
        }
        #endregion
    }
}
