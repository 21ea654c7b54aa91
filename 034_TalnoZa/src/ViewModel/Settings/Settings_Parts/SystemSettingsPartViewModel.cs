/*
 * Settings part that hosts the system settings tabs. Once MEF imports are satisfied, it sets this
 * part as Parent on each imported sub-part view model and collects them into
 * SystemSettingsSubParts for display. SelectedTabIndex drives the rest: every set refreshes the
 * sub-part for that tab. CanExit asks the current tab's sub-part whether leaving is allowed before
 * returning to the first tab.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using XFE.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using XFE.Infrastructure;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Interfaces;

namespace TalnoZa.ViewModel.Settings.Settings_Parts
{
    /// <summary>
    /// Encapsulates the data for system settings page.
    /// </summary>
	[Export(typeof(IXFpSettingsPart))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
    [ExportOrderMap("3")]
	public class SystemSettingsPartViewModel : TalnoZaViewModelBase, IXFpSettingsPart, IPartImportsSatisfiedNotification
    {
		#region Constructors
		/// <summary>
		/// The navigator is hidden, and the collection is created here so it exists before
		/// OnImportsSatisfied fills it.
		/// </summary>
		public SystemSettingsPartViewModel()
        {
			ShowNavigator = false;
			_systemSettingsSubParts = new ObservableCollection<IXFpSystemSettingsSubPart>();
        }
		#endregion

	    #region IPartImportsSatisfiedNotification Members

	    /// <summary>
	    /// Sub-parts are added in the order shown, which sets their order in
	    /// SystemSettingsSubParts; the calculation sub-part gets its Parent but is not added to the
	    /// collection.
	    /// </summary>
	    public override void OnImportsSatisfied()
		{
			base.OnImportsSatisfied();

			_mainSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_mainSettingsSubPartViewModel);

			_environmentalSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_environmentalSettingsSubPartViewModel);

			_autoNamingSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_autoNamingSettingsSubPartViewModel);

			_wiredNetworkSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_wiredNetworkSettingsSubPartViewModel);

			_wirelessNetworkSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_wirelessNetworkSettingsSubPartViewModel);

			_networkDirectorySettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_networkDirectorySettingsSubPartViewModel);

			_emailSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_emailSettingsSubPartViewModel);

			_dateTimeSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_dateTimeSettingsSubPartViewModel);

			_calculationSettingsSubPartViewModel.Parent = this;

			_adminSettingsSubPartViewModel.Parent = this;
			_systemSettingsSubParts.Add(_adminSettingsSubPartViewModel);
		}
	    #endregion


		#region Properties
        /// <summary>
        /// Raises a change and refreshes on every set, even when the index is unchanged, so
        /// reselecting a tab reloads it.
        /// </summary>
        public int SelectedTabIndex
        {
			get
			{
				return _selectedTabIndex;
			}
			set
			{
				_selectedTabIndex = value;
				RaisePropertyChanged(() => SelectedTabIndex);
				RefreshDisplay();
			}
		}
        public ObservableCollection<IXFpSystemSettingsSubPart> SystemSettingsSubParts
        {
			get { return _systemSettingsSubParts; }
		}
		#endregion


		#region IXFpSettingsPart Members
        public bool IsHidden
        {
            get { return false; }
        }

        /// <summary>
        /// Only stores the value; setting it raises no change notification.
        /// </summary>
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
            get { return "System"; }
        }

		public string Header2
        {
			get { return "Settings"; }
        }

        public string Icon
        {
			get { return "System_Settings_Icon"; }
        }

		protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
		#endregion            


		#region ContentDataTemplate
		/// <summary>
		/// Notifies on every set, with no equality check.
		/// </summary>
		public DataTemplate ContentDataTemplate 
		{
			get
			{
				return _dt;
			}
			set
			{
				_dt = value;
				RaisePropertyChanged(() => ContentDataTemplate);
			}
		}
		#endregion // ContentDataTemplate


		#region Select Tab if exit possible.
		/// <summary>
		/// The MAIN tab returns true at once and keeps the index. Other listed tabs defer to their
		/// sub-part, and an index with no case keeps true. When exit is allowed the index goes back
		/// to 0, and through the setter that also refreshes the tab at index 0.
		/// </summary>
		public bool CanExit()
		{
			bool canExit = true;
			switch (SelectedTabIndex)
			{
				case (int)SystemSettingsTabs.MAIN:
                    return true; 
                case (int)SystemSettingsTabs.ENVIRONMENT:
                    canExit = _environmentalSettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.NAMING:
                    canExit = _autoNamingSettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.NETWORK_WIRED:
                    canExit = _wiredNetworkSettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.NETWORK_WIRELESS:
                    canExit = _wirelessNetworkSettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.NETWORK_DIRECTORIES:
                    canExit = _networkDirectorySettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.EMAIL:
                    canExit = _emailSettingsSubPartViewModel.CanExit();
                    break;
                case (int)SystemSettingsTabs.DATE_TIME:
				    canExit = _dateTimeSettingsSubPartViewModel.CanExit();
				    break;
			}
			if (canExit)
				SelectedTabIndex = 0;
			return canExit;
		}
		#endregion // Select Tab if exit possible.

		#region Other Methods
		/// <summary>
		/// MAIN and ENVIRONMENT both refresh the environmental sub-part; an index with no case
		/// refreshes nothing.
		/// </summary>
		public void RefreshDisplay()
		{
			//add a case to the switch statement for each one of the sub-views in this part
			switch (SelectedTabIndex)
			{
				case (int)SystemSettingsTabs.MAIN:
                case (int)SystemSettingsTabs.ENVIRONMENT:
				    _environmentalSettingsSubPartViewModel.RefreshDisplay();
					break;
                case (int)SystemSettingsTabs.NAMING:
                    _autoNamingSettingsSubPartViewModel.RefreshDisplay();
					break;
                case (int)SystemSettingsTabs.NETWORK_WIRED:
				    _wiredNetworkSettingsSubPartViewModel.RefreshDisplay();
					break;
                case (int)SystemSettingsTabs.NETWORK_WIRELESS:
                    _wirelessNetworkSettingsSubPartViewModel.RefreshDisplay();
					break;
                case (int)SystemSettingsTabs.NETWORK_DIRECTORIES:
                    _networkDirectorySettingsSubPartViewModel.RefreshDisplay();
					break;
                case (int)SystemSettingsTabs.EMAIL:
                    _emailSettingsSubPartViewModel.RefreshDisplay();
				    break;
                case (int)SystemSettingsTabs.DATE_TIME:
				    _dateTimeSettingsSubPartViewModel.RefreshDisplay();
					break;
			}
		}
		#endregion // Other Methods


		#region Private Members
		/// <summary>
		/// Filled by MEF before OnImportsSatisfied, which dereferences each of these fields.
		/// </summary>
		[Import]
		MainSettingsSubPartsViewModel _mainSettingsSubPartViewModel;
		[Import]
		EnvironmentalSettingsSubPartViewModel _environmentalSettingsSubPartViewModel;
		[Import]
		AutoNamingSettingsSubPartViewModel _autoNamingSettingsSubPartViewModel;
		[Import]
		WiredNetworkSettingsSubPartViewModel _wiredNetworkSettingsSubPartViewModel;
		[Import]
		WirelessNetworkSettingsSubPartViewModel _wirelessNetworkSettingsSubPartViewModel;
		[Import]
		NetworkDirectorySettingsSubPartViewModel _networkDirectorySettingsSubPartViewModel;
        [Import]
        EmailSettingsSubPartViewModel _emailSettingsSubPartViewModel;
        [Import]
		DateTimeSettingsSubPartViewModel _dateTimeSettingsSubPartViewModel;
		[Import]
		CalculationSettingsSubPartViewModel _calculationSettingsSubPartViewModel;
		[Import]
		AdminSettingsSubPartViewModel _adminSettingsSubPartViewModel;

        /// <summary>
        /// Readonly reference created in the constructor; its contents are added only in
        /// OnImportsSatisfied.
        /// </summary>
        readonly ObservableCollection<IXFpSystemSettingsSubPart> _systemSettingsSubParts;
		private int _selectedTabIndex;
		private bool _selected;
		private DataTemplate _dt;
		#endregion // Private Members
	}
}
