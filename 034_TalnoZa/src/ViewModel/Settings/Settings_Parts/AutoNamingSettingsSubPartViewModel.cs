/*
 * Backs the auto-naming settings screen. It loads the active name fields with their order, plus a
 * custom name text, from ConfigurationService, lets the view switch fields on or off and reorder
 * them, and writes them back on save. Each AutoFileNameField raises property changes, and
 * OnAutoNamePropertyChange turns these into renumbering, the dirty flag, a new sample name and
 * refreshed commands. Initialize must run before AutoNameFields or SampleFileName is read, because
 * the field list is built there. CancelChanges clears Initialized so that Initialize reloads the
 * stored values. The file also holds three value converters that map a ResultsSortMode to icon or
 * brush resources.
 */
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Events;
using TalnoZa.Interfaces;
using TalnoZa.View;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
using Xceed.Wpf.Toolkit.PropertyGrid;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    [Export(typeof(AutoNamingSettingsSubPartViewModel))]
    public class AutoNamingSettingsSubPartViewModel : TalnoZaSettingsViewModelBase, IXFpSystemSettingsSubPart
    {

        #region Private Fields

        private string _customName = string.Empty;
        /// <summary>
        /// Built by LoadAutoNameFields with one entry for each AutoNameField value, stored or not,
        /// and null until then. Items are shared with the view, so their change events drive this
        /// view model.
        /// </summary>
        private List<AutoFileNameField> _autoNameFields;
        private IXFpSettingsPart _parent;
        #endregion

        #region Public Properties

        public string Image
        {
            get { return "/XFE.Mini.Style;component/Images/file_naimg_bttn.png"; }
        }

        public string Label
        {
            get { return GetUIString("AutoFileNamingButtonLabel"); }
        }

        public List<AutoFileNameField> AutoNameFields
        {
            get
            {
                // Returns a new sorted copy on every read, so the view sees order changes only
                // after AutoNameFields is raised again. OrderBy is stable, so fields with equal
                // Order keep their list position.
                return _autoNameFields.OrderBy(i => i.Order).ToList();
            }
        }
        
        /// <summary>
        /// Gets or sets the custom part of the automatic file name
        /// </summary>
        public string CustomName
        {
            get
            {
                return _customName;
            }
            set
            {
                // Skipping equal values keeps a rebind of the same text from marking the form
                // dirty.
                if (_customName == value)
                {
                    return;
                }

                _customName = value;
                IsDirty = true;
                RaisePropertyChanged(() => CustomName);
                UpdateCommands();
            }
        }

        public IXFpSettingsPart Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Gets the header.
        /// </summary>
        public string Header
        {
            get { return "Auto Assay Naming"; }
        }

        public string SampleFileName
        {
            get
            {
                // Builds a preview such as " [A]+[B]" for two active fields named A and B. Each
                // active field adds "[name]+", and the last character is then cut off. With no
                // active field, " " shrinks to an empty string.
                string fileName = " ";
                foreach (var autoField in AutoNameFields)
                {
                    if (autoField.Active)
                    {
                        fileName += string.Format("[{0}]", autoField.Name);
                        fileName += @"+";
                    }
                }

                return fileName.Substring(0, fileName.Length - 1);
            }
        }

        #endregion // Public Properties

        #region Ctors

        public AutoNamingSettingsSubPartViewModel()
        {
            GoBackToMain = new RelayCommand(ExecuteGoBackToMain, CanGoBackToMain);
            ShowHelp = new RelayCommand(ExecuteShowHelp, CanShowHelp);
            ApplySettings = new RelayCommand(ExecuteApplySettings, CanApplySettings);
            ResetSettings = new RelayCommand(ExecuteResetSettings, CanResetSettings);
        }

        #endregion // Ctors

        #region Public Methods
        /// <summary>
        /// Check for unsaved values
        /// </summary>
        public bool CanExit()
        {
            // if form is dirty, confirm exit
            if (IsDirty)
            {
                // ConfirmExit decides only when there are unsaved edits. A clean form always lets
                // the user leave.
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

        public RelayCommand GoBackToMain {get; private set;}

        protected virtual void ExecuteGoBackToMain(object arg)
        {
            // Parent must be a SystemSettingsPartViewModel. For any other type the cast yields
            // null and the assignment throws. Index 0 selects the parent's first tab.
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
            // Apply is offered only when something changed and the base class allows a save.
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
            // Reset needs both the base permission and pending edits, so it is greyed out on a
            // clean form.
            if (!CanCancel(arg))
                return false;

            if (!IsDirty)
                return false;

            return true;
        }

        public override void Initialize()
        {
            // The base class runs first. Fields load only once, and only when a configuration
            // service exists; later calls keep the user's edits until Initialized is cleared.
            base.Initialize();
            // get configuration settings
            if (ConfigurationService != null && !Initialized)
            {
                LoadAutoNameFields();
                Initialized = true;
            }
        }

        /// <summary>
        /// Saves changed settings
        /// </summary>
        public override void SaveChanges()
        {
            // Without a configuration service nothing is stored and IsDirty stays set, so Apply
            // remains available after the error dialog.
            base.SaveChanges();
            if (ConfigurationService != null)
            {
                SaveAutoFileName();

                IsDirty = false;
                UpdateCommands();
            }
            else
            {
                DialogService.Show("Error", "Unable to save changes", MessageBoxButton.OK, MessageBoxImage.None);
            }

        }

        public override void CancelChanges()
        {
            base.CancelChanges();
            // Clearing Initialized forces Initialize to rebuild the field list and custom name
            // from stored configuration, which throws away unsaved edits.
            Initialized = false;
            this.Initialize();
            IsDirty = false;
            UpdateCommands();
        }

        #endregion

        #region private methods

        private void SaveAutoFileName()
        {
            // Writes "enumValue,order;" for each active field in list order. For example, active
            // fields 0 at order 1 and 2 at order 2 give " 0,1;2,2;", which is cut to " 0,1;2,2".
            // Inactive fields are not stored, so on reload they come back as inactive.
            var autoName = " ";
            foreach (var aF in _autoNameFields)
            {
                if (aF.Active)
                {
                    autoName += string.Concat((int)aF.AutoField, ",", aF.Order, ";");
                }
            }

            // Drops the trailing ";". With no active field, the single starting space is removed
            // and an empty string is stored.
            autoName = autoName.Substring(0, autoName.Length - 1);

            ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.SpsAutoNameFields.ToString(), autoName, "");
            // A null custom name is stored as an empty string.
            ConfigurationService.Set(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.SpsCustomName.ToString(), CustomName ?? "", "");
        }

        /// <summary>
        /// Applies one field's new order, then renumbers every field 1..n by sorted position. Order
        /// is a double, so a value between two neighbours places the field between them. For
        /// example, orders 1, 2, 3 with the third set to 0.5 sort as third, first, second and
        /// become 1, 2, 3.
        /// </summary>
        private void ReorderList(AutoNameField autoField, double order)
        {
            var current = _autoNameFields.Find(p => p.AutoField == autoField);
            if (current == null) return;
            // Each Order change raises "Order" on the field. OnAutoNamePropertyChange only
            // refreshes commands for that name, so renumbering does not recurse.
            current.Order = order;

            var sortlist = _autoNameFields.ToList().OrderBy(p => p.Order).ToList();
            for (int i = 0; i < sortlist.Count; i++)
            {
                sortlist[i].Order = i + 1;
            }

            // AutoNameFields returns a sorted copy, so the view has to be told to read it again
            // after renumbering.
            RaisePropertyChanged(() => AutoNameFields);
            RaisePropertyChanged(() => SampleFileName);
            // Dragging is switched off on every field once a reorder finishes.
            for (int i = 0; i < sortlist.Count; i++)
            {
                sortlist[i].CanStartDrag = false;
            }
        }

        private void LoadAutoNameFields()
        {
            // Reads the stored "enumValue,order;" string and the custom name. The backing field is
            // set directly so that loading does not mark the form dirty.
            var autoName = ConfigurationService.Get<string>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.SpsAutoNameFields.ToString());
            _customName = ConfigurationService.Get<string>(XFE.Infrastructure.Interfaces.Services.ConfigurationSetting.SpsCustomName.ToString());
            RaisePropertyChanged(() => CustomName);

            var autofields = new Dictionary<int, int>();
            if (autoName != null)
            {
                // Empty pieces, such as one left by a trailing ";", are skipped. The leading space
                // the save adds is accepted by int.Parse.
                var names = autoName.Split(';');
                foreach (var s in names)
                {
                    if (!string.IsNullOrWhiteSpace(s))
                    {
                        var f = s.Split(',');
                        // A repeated enum value makes Dictionary.Add throw. A piece without a
                        // comma or with non-numeric text makes the parse throw.
                        autofields.Add(int.Parse(f[0]), int.Parse(f[1]));
                    }
                }
            }

            _autoNameFields = new List<AutoFileNameField>();

            foreach (var dic in autofields)
            {
                _autoNameFields.Add(new AutoFileNameField
                {
                    Active = true,
                    AutoField = (AutoNameField)dic.Key,
                    Order = dic.Value,
                });
            }

            // Every enum value that was not stored is added as inactive. Its order is the list
            // count at that moment, so after two stored fields the first one added gets 2 and the
            // next gets 3.
            foreach (AutoNameField value in Enum.GetValues(typeof(AutoNameField)))
            {
                if (!autofields.ContainsKey((int)value))
                {
                    _autoNameFields.Add(new AutoFileNameField
                        {
                            Active = false,
                            AutoField = value,
                            Order = _autoNameFields.Count,
                            CanStartDrag = false,
                            
                        });
                }
            }

            foreach (var autoFileNameField in _autoNameFields)
            {
                // Every field, active or not, reports its changes to this view model.
                autoFileNameField.PropertyChanged += OnAutoNamePropertyChange;
            }

            RaisePropertyChanged(() => AutoNameFields);
        }

        /// <summary>
        /// Maps a field to its display text through GetUIString. Any value other than the three
        /// listed gives an empty string.
        /// </summary>
        public static string GetAutoNameField(AutoNameField field)
        {
            var name = "";
            switch (field)
            {
                case AutoNameField.TemplateName:
                    name = GetUIString("TemplateName");
                    break;
                case AutoNameField.Custom:
                    name = GetUIString("Custom");
                    break;
                case AutoNameField.Timestamp:
                    name = GetUIString("Timestamp");
                    break;
                   }
            return name;
        }

        private void OnAutoNamePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // "ReOrder" comes from AutoFileNameField.SetOrder after the new Order is set. "Active"
            // comes from toggling a field on or off.
            switch (e.PropertyName)
            {
                case "ReOrder":
                    var autoName = sender as AutoFileNameField;
                    // The sender is expected to be an AutoFileNameField. Its Order already holds
                    // the dropped position when ReOrder fires.
                    ReorderList(autoName.AutoField,autoName.Order);
                    IsDirty = true;
                    break;

                case "Active":
                    IsDirty = true;
                    RaisePropertyChanged(() => SampleFileName);
                    break;
            }
            // Runs for every property change on any field, including Order and CanStartDrag, so
            // the Apply and Reset states stay current.
            UpdateCommands();
        }

        #endregion private methods
    }

    /// <summary>
    /// One name part shown in the auto-naming list. Order is a double so that a drag can set a
    /// fractional position, which ReorderList then renumbers to whole values.
    /// </summary>
    public class AutoFileNameField : NotificationObject
    {
        private double _order;
        private bool _reOrder;
        private bool _active;
        private AutoNameField _fieldName;
        private bool _isCustom;
        private bool _canStartDrag;

        /// <summary>
        /// Order has to be set first, because the "ReOrder" notification makes the owner read Order
        /// at once.
        /// </summary>
        public void SetOrder(double i)
        {
            Order = i;
            ReOrder = true;
        }

        public double Order
        {
            get { return _order; }
            set
            {
                if (_order == value)
                {
                    return;
                }
                _order = value;
                RaisePropertyChanged(() => Order);
            }
        }
        public bool ReOrder
        {
            get { return _reOrder; }
            set
            {
                // There is no equality check here, so setting true again still raises "ReOrder"
                // and triggers another renumbering.
                _reOrder = value;
                RaisePropertyChanged(() => ReOrder);
            }
        }
        public bool Active
        {
            get { return _active; }
            set
            {
                if (_active == value)
                {
                    return;
                }

                _active = value;
                RaisePropertyChanged(() => Active);
            }
        }

        public AutoNameField AutoField
        {
            get { return _fieldName; }
            set
            {
                if (_fieldName == value)
                {
                    return;
                }

                _fieldName = value;
                // Keeps IsCustom in step with the field kind whenever AutoField changes.
                IsCustom = (_fieldName == AutoNameField.Custom);
                RaisePropertyChanged(() => AutoField);
            }
        }

        public string Name
        {
            get
            {
                // Display text is looked up on each read, not stored.
                return AutoNamingSettingsSubPartViewModel.GetAutoNameField(AutoField);
            }
        }

        public bool IsCustom
        {
            get { return _isCustom; }
            set
            {
                if (_isCustom == value)
                {
                    return;
                }

                _isCustom = value;
                RaisePropertyChanged(() => IsCustom);
            }
        }

        public bool CanStartDrag
        {
            get { return _canStartDrag; }
            set
            {
                if (_canStartDrag == value)
                {
                    return;
                }

                _canStartDrag = value;
                RaisePropertyChanged(() => CanStartDrag);
            }
        }
    }

    public class NameSortArrowConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue = null;
            try
            {
                // A null or non-ResultsSortMode value makes the unboxing throw. The catch reports
                // it and null is returned. TryFindResource also gives null when the key is
                // missing.
                var sortMode = (ResultsSortMode)value;
                if (sortMode == ResultsSortMode.NameDescending)
                {
                    returnValue = App.Current.TryFindResource("Sort_Descending_Icon");
                }
                else if (sortMode == ResultsSortMode.NameAscending)
                {
                    returnValue = App.Current.TryFindResource("Sort_Ascending_Icon");
                }
                else
                {
                    // Any mode that is not a name sort gets the fallback brush resource.
                    returnValue = App.Current.TryFindResource("AgilentSoftGrayBrush");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return returnValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way binding only, so nothing is converted back.
            return null;
        }
    }

    public class DateSortModeConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue = null;
            try
            {
                var sortMode = (ResultsSortMode)value;
                // Both date sort directions share one brush, and every other mode gets the
                // fallback brush.
                if (sortMode == ResultsSortMode.DateDescending || sortMode == ResultsSortMode.DateAscending)
                {
                    returnValue = App.Current.TryFindResource("AgilentGrayBrush");
                }
                else
                {
                    returnValue = App.Current.TryFindResource("AgilentSoftGrayBrush");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return returnValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class DateSortArrowConverterToBrush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object returnValue = null;
            try
            {
                var sortMode = (ResultsSortMode)value;
                // Same pattern as the name converter, keyed on the date sort directions.
                if (sortMode == ResultsSortMode.DateDescending)
                {
                    returnValue = App.Current.TryFindResource("Sort_Descending_Icon");
                }
                else if (sortMode == ResultsSortMode.DateAscending)
                {
                    returnValue = App.Current.TryFindResource("Sort_Ascending_Icon");
                }
                else
                {
                    returnValue = App.Current.TryFindResource("AgilentSoftGrayBrush");
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return returnValue;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
