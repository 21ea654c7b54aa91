/*
 * Groups the diagnostic tests sub-parts under one settings part that MEF exports as non-shared
 * with order key "2". After MEF fills the imports, OnImportsSatisfied sets each sub-part's Parent
 * to this part and adds it to DiagnosticTestsSettingsSubParts. The order of adding sets the tab
 * indexes that CanExit uses. The system and consumable check sub-parts also receive their imported
 * check view models.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Interfaces;


namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(IXFpSettingsPart)), 
    PartCreationPolicy(CreationPolicy.NonShared), 
    ExportOrderMap("2")
    ]
    public class DiagnosticTestPartViewModel: TalnoZaViewModelBase, IXFpSettingsPart
    {
        #region Private Fields

        private bool _selected;
        private int _selectedTabIndex;

        /// <summary>
        /// Filled by MEF before OnImportsSatisfied runs, so the fields are null in the constructor.
        /// </summary>
        [Import]
        private MainDiagnosticTestsSubPartViewModel _mainDiagnosticTestsSubPartViewModel;

        [Import]
        private SystemCheckSubPartViewModel _systemCheckSubPartViewModel;

        [Import]
        private ConsumableCheckSubPartViewModel _consumableCheckSubPartViewModel;

        [Import]
        private MaintenanceSubPartViewModel _maintenanceSubPartViewModel;

        [Import]
        private TalnoZa.ViewModel.Diagnostics.SystemCheckViewModel _systemCheckViewModel;

        [Import]
        private TalnoZa.ViewModel.Diagnostics.ConsumableCheckInitViewModel _consumableCheckViewModel;

        private readonly ObservableCollection<IXFpDiagnosticTestsSettingsSubPart> _diagnosticTestsSettingsSubParts;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Declared with new, so this always-false value is seen only through references of this
        /// type. Base-typed references still use the base member.
        /// </summary>
        public new bool IsHidden
        {
            get { return false; }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }

        public bool Enabled
        {
            get { return true; }
        }

        public string Header
        {
            get { return "Diagnostic"; }
        }

        public string Header2
        {
            get { return "Tests"; }
        }

        public string Icon
        {
            get { return "Diagnostic_Tests_Settings_Icon"; }
        }

        #endregion Public Properties

        #region Ctors

        public DiagnosticTestPartViewModel()
            : base()
        {
            ShowNavigator = false;
            // The collection exists before MEF calls OnImportsSatisfied, which fills it.
            _diagnosticTestsSettingsSubParts = new ObservableCollection<IXFpDiagnosticTestsSettingsSubPart>();
        }

        #endregion // Ctors

        #region Extra methods
        public override void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();

            // Each sub-part gets this object as Parent so that its back command can reset
            // SelectedTabIndex.
            _mainDiagnosticTestsSubPartViewModel.Parent = this;

            // Adding order fixes the tab indexes: 0 is the main list, 1 the system check, 2 the
            // consumable check and 3 maintenance.
            _diagnosticTestsSettingsSubParts.Add(_mainDiagnosticTestsSubPartViewModel);

            _systemCheckSubPartViewModel.Parent = this;
            _systemCheckSubPartViewModel.FirstUse = false; //because it is Part of the Settings
            _diagnosticTestsSettingsSubParts.Add(_systemCheckSubPartViewModel);
            // The imported check view model is attached to the sub-part's CheckViews after the
            // sub-part itself is listed.
            _systemCheckSubPartViewModel.CheckViews.Add(_systemCheckViewModel);

            _consumableCheckSubPartViewModel.Parent = this;
            _consumableCheckSubPartViewModel.FirstUse = false;//because it is Part of the Settings
            _diagnosticTestsSettingsSubParts.Add(_consumableCheckSubPartViewModel);
            _consumableCheckSubPartViewModel.CheckViews.Add(_consumableCheckViewModel);

            _maintenanceSubPartViewModel.Parent = this;
            _diagnosticTestsSettingsSubParts.Add(_maintenanceSubPartViewModel);
        }

        #endregion

        public int SelectedTabIndex
        {
            get
            {
                return _selectedTabIndex;
            }
            set
            {
                var val = (int)value;
                _selectedTabIndex = val;
                RaisePropertyChanged(() => SelectedTabIndex);
            }
        }

        public ObservableCollection<IXFpDiagnosticTestsSettingsSubPart> DiagnosticTestsSettingsSubParts
        {
            get
            {
                return _diagnosticTestsSettingsSubParts;
            }
        }

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }

        /// <summary>
        /// Check for unsaved values
        /// </summary>
        public bool CanExit()
        {
            // Asks only the sub-part on the selected tab. Tab 0 and any unlisted index always
            // allow leaving.
            switch (SelectedTabIndex)
            {
                case 0: //Diagnostic Tests
                    return true;
                case 1: //Diagnostic Tests >> System Comprehensive Check
                    return _systemCheckSubPartViewModel.CanExit();
                case 2: //Diagnostic Tests >> Consumable Initialization
                    return _consumableCheckSubPartViewModel.CanExit();
                case 3: //Maintenance
                    return _maintenanceSubPartViewModel.CanExit();
            }

            return true;
        }

        /// <summary>
        /// Updates the contents of the tiles
        /// </summary>
        public void RefreshDisplay()
        {
        }
    }
}
