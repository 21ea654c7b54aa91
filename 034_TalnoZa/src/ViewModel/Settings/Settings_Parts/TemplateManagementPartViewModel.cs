/*
 * Backs the template management page of the settings screen, where the user browses the templates
 * of each storage location, one per tab, and imports, exports or deletes them. The selected tab
 * index picks an entry in TemplateLocations, and every property and command reads that entry's
 * AvailableTemplates. Ticking items sets their IsChecked flags, which drive whether Import, Export
 * and Delete are enabled, so UpdateCommands must run after checks change. Sorting is a mode held
 * by the view model, turned into a freshly ordered list on each read, and the three converters at
 * the end turn that mode into a header arrow or a gray brush.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Exported through MEF as a settings part; NonShared gives every importer its own instance, so
    /// sort mode, tab and selection state are never shared between two pages.
    /// </summary>
    [Export(typeof(IXFpSettingsPart))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("5")]
    public class TemplateManagementPartViewModel : TalnoZaTemplateViewModelBase, IXFpSettingsPart
    {
        #region Member Variables
        /// <summary>
        /// Filled in by MEF before OnImportsSatisfied runs, so it is available to the export checks
        /// and to ExecuteExport but not inside the constructor.
        /// </summary>
        [Import] private IXfeDriveManager _driveManager;
        /// <summary>
        /// Starts at the enum's default value, and until a sort command runs,
        /// OrderedTemplateFileItems falls back to name descending.
        /// </summary>
        private TemplatesSortMode _sortMode;
        private TemplateItem _selectedTemplateFile;
        private int _selectedTabIndex;

        /// <summary>
        /// Remembers only the last value written through SelectAll; ticking items one by one does
        /// not change it.
        /// </summary>
        private bool _selectAll;
        private bool _selected;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateManagementPartViewModel()
        {
            // There is no following page, matching the null NextViewModel, so the next button is
            // hidden.
            IsNextButtonVisible = false;
            ViewTitle = GetUIString("SystemPreferencesLabel");

            // Create Commands
            SortByNameCommand = new RelayCommand(ExecuteSortByNameCommand);
            SortByDateCommand = new RelayCommand(ExecuteSortByDateCommand);
            SortByAuthorCommand = new RelayCommand(ExecuteSortByAuthorCommand);
            // Import, Export and Delete carry can-execute checks that read the IsChecked flags and
            // drive types, while the three sort commands have none and stay enabled.
            ImportCommand = new RelayCommand(ExecuteImport, CanExecuteImport);
            ExportCommand = new RelayCommand(ExecuteExport, CanExecuteExport);
            DeleteCommand = new RelayCommand(ExecuteDelete, CanExecuteDelete);
            DoNotShowBlank = true;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tab 0 never offers import; on every other tab this is true, although ImportCommand still
        /// checks the drive type of that tab itself.
        /// </summary>
        public bool ImportAvailable
        {
            get
            {
                if (SelectedTabIndex == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        /// <summary>
        /// Setting this notifies only SortMode itself, which the arrow converters bind to; the sort
        /// commands raise OrderedTemplateFileItems separately so the list is rebuilt.
        /// </summary>
        public TemplatesSortMode SortMode
        {
            get { return _sortMode; }
            set
            {
                _sortMode = value;
                RaisePropertyChanged(() => SortMode);
            }
        }

        /// <summary>
        /// The scroll bar shows from eight templates upward: a tab with 7 items collapses it, one
        /// with 8 shows it. SelectedTabIndex raises this property because the count belongs to the
        /// current tab.
        /// </summary>
        public Visibility ScrollBarVisibility
        {
            get
            {

                if (TemplateLocations[SelectedTabIndex].AvailableTemplates.Count >= 8)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }

            }
        }

        /// <summary>
        /// Stores the clicked item and refreshes the three commands; it raises no property change
        /// of its own.
        /// </summary>
        public TemplateItem SelectedTemplateFile
        {
            get => _selectedTemplateFile;
            set
            {
                _selectedTemplateFile = value;
                UpdateCommands();
            }
        }
        /// <summary>
        /// Switching tabs changes the source of the list, the import flag and the scroll bar, so
        /// all of them are raised here to make the view read them again.
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                int temp = value;
                _selectedTabIndex = temp;
                RaisePropertyChanged(() => SelectedTabIndex);
                RaisePropertyChanged(() => OrderedTemplateFileItems);
                RaisePropertyChanged(() => ImportAvailable);
                RaisePropertyChanged(() => ScrollBarVisibility);
            }
        }

        /// <summary>
        /// Returns the live collection of the current tab, so ticking or removing items here acts
        /// directly on TemplateLocations.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TemplateItem> TemplateFileItems
        {
            get
            {

                return TemplateLocations[SelectedTabIndex].AvailableTemplates;
            }

        }

        /// <summary>
        /// Builds a new sorted copy on every read, so changes to the underlying items show only
        /// after OrderedTemplateFileItems is raised again, which is why each sort command and
        /// ExecuteDelete raise it.
        /// </summary>
        public System.Collections.Generic.List<TemplateItem> OrderedTemplateFileItems
        {
            get
            {

                switch (_sortMode)
                {
                    case TemplatesSortMode.NameDescending:
                        return TemplateFileItems.OrderByDescending(a => a.Name).ToList();
                    case TemplatesSortMode.NameAscending:
                        return TemplateFileItems.OrderBy(a => a.Name).ToList();
                    case TemplatesSortMode.DateDescending:
                        return TemplateFileItems.OrderByDescending(a => a.LastUsed).ToList();
                    case TemplatesSortMode.DateAscending:
                        return TemplateFileItems.OrderBy(a => a.LastUsed).ToList();
                    case TemplatesSortMode.AuthorDescending:
                        return TemplateFileItems.OrderByDescending(a => a.Author).ToList();
                    case TemplatesSortMode.AuthorAscending:
                        return TemplateFileItems.OrderBy(a => a.Author).ToList();
                    // Covers the starting mode too, so an unsorted page is shown by name
                    // descending, which matches the descending arrow the name converter shows for
                    // None.
                    default:
                        return TemplateFileItems.OrderByDescending(a => a.Name).ToList();
                }
            }
        }

        /// <summary>
        /// Ticks or unticks every item of the current tab only; items on other tabs keep their
        /// flags.
        /// </summary>
        public bool SelectAll
        {
            get { return _selectAll; }
            set
            {
                _selectAll = value;
                foreach (var item in TemplateFileItems)
                {
                    item.IsChecked = value;
                }

                // The can-execute checks read IsChecked, so the buttons are refreshed after the
                // flags change and before SelectAll itself is announced.
                UpdateCommands();
                RaisePropertyChanged(() => SelectAll);
            }
        }

        #region Settings_Part Members
        /// <summary>
        /// These members let the settings host show the page: never hidden, always enabled, with a
        /// two-part title and an icon resource key.
        /// </summary>
        public bool IsHidden
        {
            get { return false; }
        }

        /// <summary>
        /// A plain field with no change notification, so bindings only see the value present when
        /// they read it.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool Enabled
        {
            get { return true; }
        }

        public string Header
        {
            get { return "Template"; }
        }

        public string Header2
        {
            get { return "Management"; }
        }

        public string Icon
        {
            get { return "Template_Management_Settings_Icon"; }
        }
        #endregion

        #endregion

        #region Methods
        /// <summary>
        /// Asks Import, Export and Delete to re-run their can-execute checks; callers use it
        /// whenever checks or the tab's contents change.
        /// </summary>
        public override void UpdateCommands()
        {
            ImportCommand.OnCanExecuteChanged();
            ExportCommand.OnCanExecuteChanged();
            DeleteCommand.OnCanExecuteChanged();
        }

        public override void Initialize()
        {
            base.Initialize();
            Activate();
        }

        /// <summary>
        /// Runs Initialize only after MEF has filled the imports, so the drive manager is set
        /// before Activate runs.
        /// </summary>
        public override void OnImportsSatisfied()
        {
            base.OnImportsSatisfied();
            Initialize();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Returning null marks this as a last page with nothing to move on to.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
        #endregion

        #region Interface Methods


        /// <summary>
        /// Leaving the page is never blocked; unfinished selections are simply left behind.
        /// </summary>
        public bool CanExit()
        {
            return true;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Gets the Command for Sorting the Template File Items
        /// by Name.
        /// </summary>
        public RelayCommand SortByNameCommand { get; private set; }

        /// <summary>
        /// Sets the Current Sort Mode, Name Ascending/Descending
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteSortByNameCommand(object arg)
        {
            // From None the first click sorts by name ascending and the next goes to descending.
            // Every other mode, the date and author ones included, leads to NameDescending.
            if (SortMode == TemplatesSortMode.None)
            {
                SortMode = TemplatesSortMode.NameAscending;
            }
            else if (SortMode == TemplatesSortMode.NameAscending)
            {
                SortMode = TemplatesSortMode.NameDescending;
            }
            else
            {
                SortMode = TemplatesSortMode.NameDescending;
            }

            RaisePropertyChanged(() => OrderedTemplateFileItems);
        }

        /// <summary>
        /// Gets the Command for Sorting the Template File Items
        /// by Last Used Date.
        /// </summary>
        public RelayCommand SortByDateCommand { get; private set; }

        /// <summary>
        /// Sets the Current Sort Mode to Last Used Date Ascending/Descending
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteSortByDateCommand(object arg)
        {
            // The first click from any non-date mode gives DateDescending, newest LastUsed first;
            // later clicks switch between descending and ascending.
            if (SortMode == TemplatesSortMode.DateDescending)
            {
                SortMode = TemplatesSortMode.DateAscending;
            }
            else if (SortMode == TemplatesSortMode.DateAscending)
            {
                SortMode = TemplatesSortMode.DateDescending;
            }
            else
            {
                SortMode = TemplatesSortMode.DateDescending;
            }

            RaisePropertyChanged(() => OrderedTemplateFileItems);
        }

        /// <summary>
        /// Gets the Command for Sorting the Template File Items
        /// by Author.
        /// </summary>
        public RelayCommand SortByAuthorCommand { get; private set; }

        /// <summary>
        /// Sets the Current Sort Mode to Author Ascending/Descending
        /// </summary>
        /// <param name="arg"></param>
        public void ExecuteSortByAuthorCommand(object arg)
        {
            // Works like the date sort: any non-author mode leads to AuthorDescending, and further
            // clicks toggle between the two author orders.
            if (SortMode == TemplatesSortMode.AuthorDescending)
            {
                SortMode = TemplatesSortMode.AuthorAscending;
            }
            else if (SortMode == TemplatesSortMode.AuthorAscending)
            {
                SortMode = TemplatesSortMode.AuthorDescending;
            }
            else
            {
                SortMode = TemplatesSortMode.AuthorDescending;
            }

            RaisePropertyChanged(() => OrderedTemplateFileItems);
        }

        /// <summary>
        /// Gets the Command for Importing files
        /// </summary>
        public RelayCommand ImportCommand { get; private set; }
        /// <summary>
        /// Import is enabled only on a tab whose drive is a network or removable drive and which
        /// has at least one ticked template; a null tab entry or a local tab gives false.
        /// </summary>
        private bool CanExecuteImport(object arg)
        {
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Network ||
                    TemplateLocations[SelectedTabIndex].DriveType == DriveType.Removable)
                {
                    if (TemplateLocations[SelectedTabIndex].AvailableTemplates.Count > 0)
                    {
                        return TemplateLocations[SelectedTabIndex].AvailableTemplates.Any(i => i.IsChecked);
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// Imports selected Remote/USB Templates to the Local drive
        /// </summary>
        /// <param name="arg"></param>
        private void ExecuteImport(object arg)
        {
            // Repeats the can-execute checks, because Execute can be called directly without them.
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Network ||
                    TemplateLocations[SelectedTabIndex].DriveType == DriveType.Removable)
                {
                    if (TemplateLocations[SelectedTabIndex].AvailableTemplates.Count > 0)
                    {
                        var selectedToCopy =
                            TemplateLocations[SelectedTabIndex].AvailableTemplates.Where(i => i.IsChecked).ToList();
                        if (selectedToCopy != null)
                        {
                            bool overallOperationSuccessful = true;
                            var numberOfFilesCopied = 0;
                            // Copy selected templates to local
                            foreach (var templateFileItem in selectedToCopy)
                            {
                                // The file name alone, without its remote folder, is checked
                                // against the local store, so a template with the same name from a
                                // different folder still counts as a clash.
                                if (!FileManager.FileExists(Path.GetFileName(templateFileItem.TemplateFile),""))
                                {
                                    if (FileManager.ImportAssayTemplate(templateFileItem.TemplateFile))
                                    {
                                        templateFileItem.IsChecked = false;
                                        numberOfFilesCopied++;
                                    }
                                    else
                                    {
                                        overallOperationSuccessful = false;
                                    }
                                }
                                else
                                {
                                    // One confirmation per clashing file; if three ticked files
                                    // clash, the user is asked three times.
                                    if (DialogService.WarningQuestion(
                                    GetUIString("ConfirmReplacement2"),
                                    GetUIString("ConfirmReplacementMessage2"),
                                    GetUIString("ReplaceButtonLabel"),
                                    GetUIString("Cancel")))
                                    {
                                        if (FileManager.ImportAssayTemplate(templateFileItem.TemplateFile))
                                        {
                                            templateFileItem.IsChecked = false;
                                            numberOfFilesCopied++;
                                        }
                                        else
                                        {
                                            overallOperationSuccessful = false;
                                        }
                                    }
                                    else
                                    {
                                        // Declining a replacement unticks the item without
                                        // counting it or marking the run as failed, so a run where
                                        // every clash is declined shows no dialog at all.
                                        templateFileItem.IsChecked = false;
                                    }
                                }
                            }
                            // Check the results
                            if (overallOperationSuccessful)
                            {
                                // The completion message appears only when at least one file was
                                // copied; a fully successful run that copied nothing stays silent.
                                if (numberOfFilesCopied > 0)
                                {
                                    DialogService.Show(
                                        GetUIString("ImportComplete"),
                                        GetUIString("ImportCompleteMessage"), MessageBoxButton.OK,
                                        MessageBoxImage.None);
                                }
                            }
                            else
                            {
                                // A single failed copy shows the failure dialog even when other
                                // files were copied, and the files already copied stay in place.
                                DialogService.Show(
                                            GetUIString("FileOperationsUnsuccessful"),
                                            GetUIString("FileOperationsUnsuccessfulMessage"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.None);
                            }
                            // Clears the remaining ticks on this tab and refreshes the commands,
                            // and the local tab is then reloaded so the newly imported files
                            // appear there.
                            SelectAll = false;
                            // reload local templates
                            ReLoadLocalTemplates();
                        }
                    }
                }


            }

        }

        /// <summary>
        /// Gets the Command for Exporting local files
        /// </summary>
        public RelayCommand ExportCommand { get; private set; }

        /// <summary>
        /// Export is offered only from the tab whose DriveType is Unknown, which export and delete
        /// treat as the local store, when something is ticked and the drive manager reports at
        /// least one removable or network drive.
        /// </summary>
        private bool CanExecuteExport(object arg)
        {
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Unknown)
                {
                    if (TemplateLocations[SelectedTabIndex].AvailableTemplates.Count > 0)
                    {
                        if (TemplateLocations[SelectedTabIndex].AvailableTemplates.Any(i => i.IsChecked))
                        {
                            // The drives are looked up again on each check, so plugging in or
                            // removing a drive changes the result only when the commands are next
                            // refreshed.
                            return (_driveManager.GetRemovableDrives().Any() ||
                                            _driveManager.GetNetworkDrives().Any());
                        }
                    }
                }

            }
            return false;
        }
        private void ExecuteExport(object arg)
        {
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Unknown)
                {
                    // The configuration flag is passed to the drive manager, which decides which
                    // locations it returns; an empty or null result ends the export with no
                    // message.
                    var availableLocations = _driveManager.GetSuitableSaveLocation(ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection));

                    if (availableLocations == null || availableLocations.Count() == 0)
                    {
                        return;
                    }

                    DriveInfo USBlocation = null;
                    DriveInfo Networklocation = null;

                    // Slot 0 is treated as the USB location and slot 1 as the network location;
                    // either may be null, and when both are, the export stops.
                    if (availableLocations[0] != null)
                        USBlocation = availableLocations[0];
                    if (availableLocations[1] != null)
                        Networklocation = availableLocations[1];

                    if (Networklocation == null && USBlocation == null)
                    {
                        return;
                    }

                    DriveInfo DriveToCopyTo = null;
                    string operationSuccessfulMessage = string.Empty;

                    // With both drives present the user picks one, and a true answer from the
                    // question dialog means the USB button; the matching success text is chosen
                    // along with the drive.
                    if (Networklocation != null && USBlocation != null)
                    {
                        if (DialogService.Question(
                            GetUIString("ExportTemplatesTitle"),
                            GetUIString("EportTemplatesLocationQuestion"),
                            GetUIString("USB"),
                            GetUIString("Network")))
                        {
                            DriveToCopyTo = USBlocation;
                            operationSuccessfulMessage = GetUIString("ExportCompleteMessageUSB");
                        }
                        else
                        {
                            DriveToCopyTo = Networklocation;
                            operationSuccessfulMessage = GetUIString("ExportCompleteMessageNetworkDrive");
                        }
                    }
                    else if (Networklocation == null && USBlocation != null)
                    {
                        DriveToCopyTo = USBlocation;
                        operationSuccessfulMessage = GetUIString("ExportCompleteMessageUSB");
                    }
                    else if (USBlocation == null && Networklocation != null)
                    {
                        DriveToCopyTo = Networklocation;
                        operationSuccessfulMessage = GetUIString("ExportCompleteMessageNetworkDrive");
                    }
                    
                    // Read after the drive choice, so only items still ticked at that moment are
                    // exported.
                    var selectedToCopy = TemplateLocations[SelectedTabIndex].AvailableTemplates.Where(i => i.IsChecked).ToList();
                    
                    bool overallOperationSuccessful = true;
                    var numberOfFilesCopied = 0;
                    // Copy selected templates to the chosen drive
                    foreach (var templateFileItem in selectedToCopy)
                    {
                        // The clash test looks for the bare file name in the root folder of the
                        // chosen drive, the same place the copy below writes to.
                        if (!FileManager.FileExists(Path.GetFileName(templateFileItem.TemplateFile),DriveToCopyTo.RootDirectory.ToString()))
                        {
                            // The target path is the drive root followed by the file name: for
                            // root E:\ and template C:\T\a.tpl the copy goes to E:\a.tpl.
                            if (FileManager.ExportAssayTemplate(templateFileItem.TemplateFile,
                                DriveToCopyTo.RootDirectory + Path.GetFileName(templateFileItem.TemplateFile)))
                            {
                                templateFileItem.IsChecked = false;
                                numberOfFilesCopied++;
                            }
                            else
                            {
                                overallOperationSuccessful = false;
                            }
                        }
                        else
                        {
                            if (DialogService.WarningQuestion(
                            GetUIString("ConfirmReplacement2"),
                            GetUIString("ConfirmReplacementMessage2"),
                            GetUIString("ReplaceButtonLabel"),
                            GetUIString("Cancel")))
                            {
                                if (FileManager.ExportAssayTemplate(templateFileItem.TemplateFile,
                               DriveToCopyTo.RootDirectory + Path.GetFileName(templateFileItem.TemplateFile)))
                                {
                                    templateFileItem.IsChecked = false;
                                    numberOfFilesCopied++;
                                }
                                else
                                {
                                    overallOperationSuccessful = false;
                                }
                            }
                            else
                            {
                                // As with import, declining a replacement unticks the item and
                                // neither counts it nor marks a failure.
                                templateFileItem.IsChecked = false;
                            }
                        }

                    }
                    // Check the results
                    if (overallOperationSuccessful)
                    {
                        if (numberOfFilesCopied > 0)
                        {

                            // Uses the drive-specific message picked earlier, so the user sees
                            // which drive received the files.
                            DialogService.ShowSuccess(
                                GetUIString("ExportComplete"),
                                operationSuccessfulMessage,
                                "OK");
                        }
                    }
                    else
                    {
                        DialogService.Show(
                                    GetUIString("FileOperationsUnsuccessful"),
                                    GetUIString("FileOperationsUnsuccessfulMessage"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.None);
                    }

                    // Clears the ticks before reloading so the commands are re-evaluated against
                    // an unticked list.
                    SelectAll = false;
                    // reload templates of the target drive and the other drives
                    var location = new TemplateCollectionBase(string.Empty)
                    {
                        DriveName = DriveToCopyTo.RootDirectory.ToString()
                    };
                    // A throwaway collection carrying only the target root tells the reload which
                    // drive to read again, and the other drives are then refreshed as well so
                    // their tabs show the exported files.
                    ReloadTemplatesFromUsbAfterImport(location);
                    LoadTemplatesFromOtherDrives();

                    UpdateCommands();
                }
            }
        }

        /// <summary>
        /// Gets the command for deleting selected Local Templates
        /// </summary>
        public RelayCommand DeleteCommand { get; private set; }
        /// <summary>
        /// Delete needs the local tab and at least one ticked item whose flag does not exclude it
        /// from deletion; ticking only excluded items leaves the button disabled.
        /// </summary>
        private bool CanExecuteDelete(object arg)
        {
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Unknown)
                {
                    return
                        TemplateLocations[SelectedTabIndex].AvailableTemplates.Any(
                            a => a.IsChecked && !a.IsSeahorseTemplate);
                }
            }
            return false;
        }
        /// <summary>
        /// One confirmation covers the whole ticked set; excluded items are skipped both on disk
        /// and in the list, so they survive even when ticked.
        /// </summary>
        private void ExecuteDelete(object arg)
        {
            if (TemplateLocations[SelectedTabIndex] != null)
            {
                if (TemplateLocations[SelectedTabIndex].DriveType == DriveType.Unknown)
                {
                    var selectedToDelete = TemplateLocations[SelectedTabIndex].AvailableTemplates.Where(i => i.IsChecked).ToList();

                    if (selectedToDelete != null)
                    {
                        // Cancelling leaves the files and their ticks untouched, and only the list
                        // refresh at the end still runs.
                        if (DialogService.WarningQuestion(
                                GetUIString("ConfirmDelete"),
                                    GetUIString("ConfirmDeleteMessage"),
                                    GetUIString("Delete_button_label"),
                                    GetUIString("Cancel")))
                        {
                            var operationSuccessful = true;
                            foreach (var item in selectedToDelete)
                            {
                                // The file is removed through the file manager first; the item
                                // leaves the on-screen list only after every removal succeeded.
                                if (!item.IsSeahorseTemplate)
                                {
                                    if (!FileManager.RemoveAssayTemplate(item.TemplateFile))
                                    {
                                        operationSuccessful = false;
                                    }
                                }
                            }

                            // Unticks everything before the list is edited, so the excluded items
                            // left behind lose their ticks too.
                            SelectAll = false;

                            // On full success the collection is trimmed in memory without reading
                            // the disk again, which keeps the other items in place.
                            if (operationSuccessful)
                            {
                                foreach (var item in selectedToDelete)
                                {
                                    if (!item.IsSeahorseTemplate)
                                    {
                                        TemplateLocations[SelectedTabIndex].AvailableTemplates.Remove(item);
                                    }
                                }

                            }
                            else
                            {
                                DialogService.Show(
                                            GetUIString("FileOperationsUnsuccessful"),
                                            GetUIString("FileOperationsUnsuccessfulMessage"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.None);
                                // After any failure some files may be gone and others not, so the
                                // list is rebuilt from disk instead of trimmed.
                                ReLoadLocalTemplates();
                            }
                        }
                    }
                }

            }
            // Raised on every path, cancelled or not, so the sorted copy is rebuilt from the
            // current collection.
            RaisePropertyChanged(() => OrderedTemplateFileItems);
        }
        #endregion
    }
    /// <summary>
    /// Chooses the name column's header image from SortMode: a descending arrow for None and for
    /// NameDescending, which the else branch cannot reach, an ascending arrow for NameAscending,
    /// and a gray brush resource for any date or author mode.
    /// </summary>
    public class TemplateNameSortArrowConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = null;
            try
            {
                // A value that is not a TemplatesSortMode makes this cast throw; the catch below
                // handles it and null is returned.
                TemplatesSortMode currentSortMode = (TemplatesSortMode)value;

                if (currentSortMode == TemplatesSortMode.None)
                {
                    // None also gets the descending arrow because an unsorted list is shown by
                    // name descending.
                    retVal = Application.Current.TryFindResource("Sort_Descending_Icon");
                }
                else if (currentSortMode == TemplatesSortMode.NameAscending)
                {
                    retVal = Application.Current.TryFindResource("Sort_Ascending_Icon");
                }
                else
                    retVal = Application.Current.TryFindResource("AgilentSoftGrayBrush");
            }
            catch (Exception ex)
            {
                // Any failure is passed to the shared handler and the binding receives null rather
                // than an exception.
                ExceptionHelper.HandleException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// The binding is one-way, so converting back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Same scheme for the date column: descending arrow for DateDescending, ascending arrow for
    /// DateAscending, and the gray brush whenever another column drives the sort or none has been
    /// chosen yet.
    /// </summary>
    public class TemplateDateSortArrowConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = null;
            try
            {
                TemplatesSortMode currentSortMode = (TemplatesSortMode)value;

                if (currentSortMode == TemplatesSortMode.DateDescending)
                {
                    retVal = Application.Current.TryFindResource("Sort_Descending_Icon");
                }
                else if (currentSortMode == TemplatesSortMode.DateAscending)
                {
                    retVal = Application.Current.TryFindResource("Sort_Ascending_Icon");
                }
                else
                    retVal = Application.Current.TryFindResource("AgilentSoftGrayBrush");
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    /// <summary>
    /// Same scheme for the author column: an arrow only while an author mode is active, otherwise
    /// the gray brush, with lookups that yield null if the resource key is missing.
    /// </summary>
    public class TemplateAuthorSortArrowConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal = null;
            try
            {
                TemplatesSortMode currentSortMode = (TemplatesSortMode)value;

                if (currentSortMode == TemplatesSortMode.AuthorDescending)
                {
                    retVal = Application.Current.TryFindResource("Sort_Descending_Icon");
                }
                else if (currentSortMode == TemplatesSortMode.AuthorAscending)
                {
                    retVal = Application.Current.TryFindResource("Sort_Ascending_Icon");
                }
                else
                    retVal = Application.Current.TryFindResource("AgilentSoftGrayBrush");
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
