/*
 * Keeps a list of template locations for a view model: a selected local entry at index 0, plus USB
 * and network entries. Activate rebuilds the list, fills the local entry from kits, the blank
 * instrument template and the file manager, then adds entries for other drives. Drive added and
 * removed events, subscribed once imports are satisfied, add or drop entries while the view is
 * active. Template lists arrive through callbacks that pick the target entry, local by position
 * and USB or network by drive type. AddToTemplatesCollection then keeps only files for two
 * instrument ids and skips names already listed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Exceptions;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;

namespace TalnoZa.ViewModel
{
    /// <summary>
    /// Base class for xfe view models with template selection.
    /// Extends the TalnoZaViewModelBase class.
    /// </summary>
    public class TalnoZaTemplateViewModelBase : TalnoZaViewModelBase, IPartImportsSatisfiedNotification
    {
        /// <summary>
        /// Gets or sets a value indicating whether [do not show blank templates] when [adapt].
        /// </summary>
        /// <value>
        /// <c>true</c> if [do not show blank templates] when [adapt]; otherwise, <c>false</c>.
        /// </value>
        public bool DoNotShowBlank { get; set; }

        /// <summary>
        /// Stays null until Activate runs, so the drive event handler and ReLoadLocalTemplates
        /// check for null before touching it.
        /// </summary>
        private ObservableCollection<TemplateCollectionBase> _templateLocations;
        /// <summary>
        /// Gets or sets the current template locations.
        /// </summary>
        /// <value>
        /// The template locations.
        /// </value>
        public ObservableCollection<TemplateCollectionBase> TemplateLocations
        {
            get
            {
                return _templateLocations;
            }
            set
            {
                // Compares by reference, so a change notice is raised only when a different
                // collection instance is assigned, not when items change.
                if (value != _templateLocations)
                {
                    _templateLocations = value;
                    RaisePropertyChanged(() => TemplateLocations);
                }
            }
        }
        /// <summary>
        /// Gets the next view model in flow.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel { get { return null; } }

        /// <summary>
        /// The app and instrument locator.Imported from MEF.
        /// </summary>
        [Import]
        protected IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }

        /// <summary>
        /// The _xfe drive manager.
        /// </summary>
        [Import]
        private IXfeDriveManager XfeDriveManager { get; set; }

        /// <summary>
        /// The list of xfe kits.
        /// </summary>
        [ImportMany(typeof(IKit))]
        protected IEnumerable<IKit> Kits { get; set; }

        /// <summary>
        /// The file manager.
        /// </summary>
        [Import]
        protected IXfeFileManager FileManager { get; set; }

        /// <summary>
        /// The list of instrument types.
        /// </summary>
        [ImportMany(typeof(IInstrumentType))]
        protected IEnumerable<IInstrumentType> Instruments { get; set; }

        /// <summary>
        /// Notifies the ViewModel that the MEF composition engine has fully composed its attributed export members and imports.
        /// </summary>
        public override void OnImportsSatisfied()
        {
            try
            {
                // Both added and removed events go to the same handler, which branches on the
                // event's EventType.
                EventAggregator.GetEvent<LogicalDriveAdded>().Subscribe(LogicalDriveAddedHandler);
                EventAggregator.GetEvent<LogicalDriveRemoved>().Subscribe(LogicalDriveAddedHandler);
            }
            catch (XfeMissingInstrumentException ex)
            {
                // A missing instrument or missing kit is logged and then reported in a localized
                // dialog; any other exception goes to ShowException instead.
                ExceptionHelper.HandleException(ex);
                DialogService.Show(GetUIString("critical_error"), GetUIString("missing_license_file"), MessageBoxButton.OK, MessageBoxImage.None);
            }
            catch (XfeMissingKitException ex)
            {
                ExceptionHelper.HandleException(ex);
                DialogService.Show(GetUIString("critical_error"), GetUIString("missing_app"), MessageBoxButton.OK, MessageBoxImage.None);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// View Activate event handler.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            // Each activation replaces the whole collection, so USB and network entries from an
            // earlier activation are dropped and rebuilt below.
            TemplateLocations = new ObservableCollection<TemplateCollectionBase>();
            var location = new TemplateCollectionBase(GetUIString("LocalTemplates")) { IsSelected = true };
            TemplateLocations.Add(location);
            // The local entry must already be at index 0 here, because AddTemplate writes every
            // result into TemplateLocations.First().
            LoadTemplates();
            LoadTemplatesFromOtherDrives();
            Assay = null;
        }

        /// <summary>
        /// Re-Loads Local Templates.
        /// </summary>
        protected void ReLoadLocalTemplates()
        {
            if (TemplateLocations != null)
            {
                // The new local entry keeps the old one's selection. Inserting at 0 shifts the old
                // entry to index 1, where it is removed, so index 0 stays the local entry. First()
                // throws if the collection is empty.
                var location = new TemplateCollectionBase(GetUIString("LocalTemplates")) { IsSelected = TemplateLocations.First().IsSelected };
                TemplateLocations.Insert(0, location);
                TemplateLocations.RemoveAt(1);
                LoadTemplates();
            }
        }

        /// <summary>
        /// Event handler to load templates from usb drives into location.
        /// </summary>
        /// <param name="e"></param>
        private void LogicalDriveAddedHandler(XfeDriveEventArgs e)
        {
            // Drive events may arrive off the UI thread; the handler then queues itself again with
            // the same arguments and does the work on the next pass.
            if (NeedInvoke)
            {
                BeginInvoke(new Action(() => LogicalDriveAddedHandler(e)));
            }
            else
            {
                if (TemplateLocations != null)
                {
                    string driveName = e.DriveName;
                    // The path given to the file manager gets a trailing separator, for example
                    // "E:" becomes "E:\". The stored DriveName keeps the raw e.DriveName, which is
                    // also what removal later compares against.
                    if (!e.DriveName.EndsWith(Path.DirectorySeparatorChar.ToString())) driveName = driveName + Path.DirectorySeparatorChar.ToString();

                    //To stop duplicate creation of same drive
                    if (e.EventType == DriveEventType.QueryAdd)
                    {
                        // Any entry of the same DriveType blocks the add. A second removable drive
                        // is therefore ignored while one USB entry is listed, and this includes an
                        // entry added by LoadTemplatesFromOtherDrives.
                        if (TemplateLocations.Any(i => i.DriveType == e.DriveType))
                        {
                            return;
                        }

                        // Drive types other than Removable and Network add no entry.
                        if (e.DriveType == DriveType.Removable)
                        {
                            var usbLocation = new TemplateCollectionBase(GetUIString("USB")) { IsSelected = false, DriveName = e.DriveName, DriveType = DriveType.Removable };
                            AddToTemplateLocations(usbLocation);
                            // The templates arrive later through AddUsbTemplates, which fills the
                            // first removable entry in the list.
                            FileManager.GetTemplates(Int32.MaxValue, AddUsbTemplates, driveName);
                        }
                        else if (e.DriveType == DriveType.Network)
                        {
                            var networkLocation = new TemplateCollectionBase(GetUIString("Network")) { IsSelected = false, DriveName = e.DriveName, DriveType = DriveType.Network };
                            AddToTemplateLocations(networkLocation);
                            FileManager.GetTemplates(Int32.MaxValue, AddNetworkTemplates, driveName);
                        }
                    }
                    else if (e.EventType == DriveEventType.QueryRemove)
                    {
                        // Removal needs both the drive type and the exact raw drive name to match;
                        // if nothing matches, nothing happens.
                        RemoveFromTemplateLocations(e.DriveType, e.DriveName);
                    }

                }

                // Runs on the UI thread after every event, including when the list is still null.
                UpdateCommands();
            }
        }

        /// <summary>
        /// Loads the templates from directory.
        /// </summary>
        private void LoadTemplates()
        {
            // When DoNotShowBlank is true, kit templates and the blank template are skipped, but
            // file manager templates below are still loaded.
            if (!DoNotShowBlank)
            {
                foreach (var kit in Kits)
                {
                    // Each kit is asked for templates for the instrument found under AlretorGuid,
                    // and the results go through AddTemplate into the local entry.
                    kit.GetTemplates(AppAndInstrumentLocator.GetInstrument(XFE.Infrastructure.AppAndInstrumentLocator.AlretorGuid), AddTemplate);
                }

                var blankInstr = AppAndInstrumentLocator.GetInstrument(XFE.Infrastructure.AppAndInstrumentLocator.AlretorGuid);
                if (blankInstr != null)
                {
                    // The instrument's single template is wrapped in a one-item list and passed
                    // with a null exception, the same shape the asynchronous callbacks use.
                    var tempGuid = blankInstr.GetTemplate();
                    var blankTemplates = new List<IXfeAssayFileInfo> { tempGuid };
                    AddTemplate(blankTemplates, null);
                }
            }

            // File manager results also land in the local entry through AddTemplate. Names already
            // added from kits or the blank template are skipped there.
            FileManager.GetTemplates(Int32.MaxValue, AddTemplate, "");
        }

        /// <summary>
        /// To load template from usb after import.
        /// </summary>
        /// <param name="tcb"></param>
        protected void ReloadTemplatesFromUsbAfterImport(TemplateCollectionBase tcb)
        {
            // Results fill the first removable entry, not necessarily tcb. Templates whose names
            // are already listed there are not added again.
            FileManager.GetTemplates(Int32.MaxValue, AddUsbTemplates, tcb.DriveName);
        }

        /// <summary>
        /// Function to load templates from disks other than the default one.
        /// </summary>
        public void LoadTemplatesFromOtherDrives()
        {
            // Index 0 of the result is treated as the USB drive. Index 1 is used as the network
            // drive, but only when the network share setting is true.
            var driveLocations = XfeDriveManager.GetSuitableSaveLocation(ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection));
            if (driveLocations != null && driveLocations.Length > 0 && driveLocations[0] != null)
            {
                var usbDrive = driveLocations[0];
                if (usbDrive != null)
                {
                    // The stored name drops backslashes, so "E:\" becomes "E:". The file manager
                    // still gets usbDrive.ToString() as its path.
                    var usbLocation = new TemplateCollectionBase(GetUIString("USB")) { IsSelected = false, DriveName = usbDrive.Name.Trim('\\'), DriveType = DriveType.Removable };
                    AddToTemplateLocations(usbLocation);
                    FileManager.GetTemplates(Int32.MaxValue, AddUsbTemplates, usbDrive.ToString());
                }
            }
            // The setting is read again here; when it is false, any second location returned above
            // is ignored.
            if (ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection))
            {
                if (driveLocations != null && driveLocations.Length > 1)
                {
                    var networkDrive = driveLocations[1];
                    if (networkDrive != null)
                    {
                        var networkLocation = new TemplateCollectionBase(GetUIString("Network")) { IsSelected = false, DriveName = networkDrive.Name.Trim('\\'), DriveType = DriveType.Network };
                        AddToTemplateLocations(networkLocation);
                        FileManager.GetTemplates(Int32.MaxValue, AddNetworkTemplates, networkDrive.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Adds the template to local collection of assay folders.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="list">The list.</param>
        private void AddToTemplatesCollection(IEnumerable<IXfeAssayFileInfo> files, ObservableCollection<TemplateItem> list)
        {
            // Each file is handled on its own: an exception for one file is shown and the loop
            // goes on to the next.
            foreach (var file1 in files)
            {
                // The local copy gives the lambda below its own variable for each pass of the
                // loop.
                var file = file1;
                try
                {
                    // Only templates for the two ALRETOR instrument ids are shown; files for other
                    // instruments are skipped without notice.
                    if ((file.Instrument == XFE.Infrastructure.AppAndInstrumentLocator.AlretorGuid || file.Instrument == XFE.Infrastructure.AppAndInstrumentLocator.AlretorHGuid))
                    {
                        #region Filter duplicate

                        // Duplicates are found by Name within this location's list only, and the
                        // first arrival wins. For example, a kit template and a saved file with
                        // the same name leave only the one added first.
                        if (list.All(f => f.Name != file.Name))
                        {
                            // Key takes the first character of Name. An empty or null Name throws
                            // here, and the catch below reports it and skips that file.
                            list.Add(new TemplateItem
                            {
                                Kit = file.Kit,
                                Author = file.Author,
                                IsSeahorseTemplate = file.IsSeahorseTemplate,
                                Instrument = file.Instrument,
                                TemplateId = file.TemplateId,
                                TemplateFile = file.FileName,
                                Created = file.LastChange,
                                Description = file.Description,
                                LastUsed = file.LastRunOn,
                                Name = file.Name,
                                Key = file.Name.Substring(0, 1)                       
                            });
                        }
                        #endregion Filter duplicate
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.ShowException(ex);
                }
            }
        }

        /// <summary>
        /// Adds the template.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="e">The e.</param>
        private void AddTemplate(List<IXfeAssayFileInfo> files, Exception e)
        {
            // The exception argument is never read. Failures inside are logged through
            // HandleException rather than shown to the user.
            try
            {
                if (NeedInvoke)
                {
                    BeginInvoke(new Action(() => AddTemplate(files, e)));
                }
                else
                {
                    // Uses the entry at index 0, which Activate and ReLoadLocalTemplates keep as
                    // the local entry.
                    var location = TemplateLocations.First();
                    AddToTemplatesCollection(files, location.AvailableTemplates);
                    UpdateCommands();
                }
            }
            catch (Exception exc)
            {
                ExceptionHelper.HandleException(exc);
            }
        }

        /// <summary>
        /// Adds USB templates.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="e">The e.</param>
        private void AddUsbTemplates(List<IXfeAssayFileInfo> files, Exception e)
        {
            try
            {
                // If the USB entry was removed before the callback arrived, the results are
                // dropped. The exception argument is not read.
                var location = TemplateLocations.FirstOrDefault(i => i.DriveType == DriveType.Removable);
                if (location == null)
                    return;

                // A null or empty result adds nothing to the entry.
                if (files != null && files.Count > 0)
                {
                    AddToTemplatesCollection(files, location.AvailableTemplates);
                }
            }
            catch (Exception exc)
            {

                ExceptionHelper.HandleException(exc);
            }
        }

        /// <summary>
        /// Add network templates to the local collection.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="e">The e.</param>
        private void AddNetworkTemplates(List<IXfeAssayFileInfo> files, Exception e)
        {
            try
            {
                // Same as the USB callback, but it targets the first network entry; if that entry
                // is gone, the results are dropped.
                var location = TemplateLocations.FirstOrDefault(i => i.DriveType == DriveType.Network);
                if (location == null)
                    return;

                if (files != null && files.Count > 0)
                {
                    AddToTemplatesCollection(files, location.AvailableTemplates);
                }
            }
            catch (Exception exc)
            {

                ExceptionHelper.HandleException(exc);
            }
        }

        /// <summary>
        /// Adds to templates collection to the given location if not already there.
        /// </summary>
        /// <param name="tcb">The template location.</param>
        private void AddToTemplateLocations(TemplateCollectionBase tcb)
        {
            // Queues itself on the UI thread when needed, so the entry is added on a later pass,
            // not at once.
            if (NeedInvoke)
            {
                BeginInvoke(new Action(() => AddToTemplateLocations(tcb)));
            }
            else
            {
                // Entries with a null or empty DriveName never match, so an entry without a drive
                // name is never replaced here. Names are compared with string.Equals, which is
                // case-sensitive.
                var existing =
                TemplateLocations.FirstOrDefault(
                    i => !string.IsNullOrEmpty(i.DriveName) && i.DriveName.Equals(tcb.DriveName));
                // A replacement takes over the old entry's selection and position, so a drive
                // reported again does not move or lose focus in the list.
                if (existing != null)
                {
                    tcb.IsSelected = existing.IsSelected;
                    int i = TemplateLocations.IndexOf(existing);
                    TemplateLocations.Remove(existing);
                    TemplateLocations.Insert(i, tcb);
                }
                else
                {
                    TemplateLocations.Add(tcb);
                }
            }
        }

        /// <summary>
        /// Removes from template locations.
        /// </summary>
        /// <param name="driveType">Type of the drive.</param>
        /// <param name="driveName">Name of the drive.</param>
        private void RemoveFromTemplateLocations(DriveType driveType, string driveName)
        {
            // Both type and name must be equal, so an entry stored under a trimmed name such as
            // "E:" does not match a raw name such as "E:\".
            var existing =
                TemplateLocations.FirstOrDefault(
                    i => i.DriveType == driveType && i.DriveName == driveName);
            if (existing != null)
            {
                TemplateLocations.Remove(existing);
            }
        }
    }
}
