/*
 * Shows an assay's well groups as step 1 of the workflow and lets each of the first eight plate
 * wells be given a group. SetAssay must run first. It fills Groups with one view model per group
 * in the assay, and PlateGroups with one entry per plate well in well order, using null where a
 * well has no group. The WellGroup1 to WellGroup8 properties read and write PlateGroups by index.
 * Each write also updates that well's ParentGroup, so the bound list and the assay's plate stay in
 * step. The imported ProtocolViewModel is returned as the next step.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Groups;
using XFE.Infrastructure;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;

namespace TalnoZa.ViewModel.Runtime
{
    [Export(typeof(GroupViewViewModel))]
    public class GroupViewViewModel : TalnoZaViewModelBase
    {
        public GroupViewViewModel()
        {
            Groups = new ObservableCollection<WellGroupViewModel>();
            PlateGroups = new List<WellGroupViewModel>();
            ViewTitle = GetUIString("group_view_title");
            QuickHelpTitle = GetUIString("group_help_title");
        }

        #region Properties

        public override int CurrentStep
        {
            get { return 1; }
        }

        public ObservableCollection<WellGroupViewModel> Groups { get; private set; }
        public List<WellGroupViewModel> PlateGroups { get; private set; }

        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase viewModel)
        {
            base.SetAssay(assay, viewModel);
            // The cast result is used without a null check, so the assay passed in must be an
            // XfeAssay.
            XfeAssay xfeAssay = assay as XfeAssay;

            Groups.Clear();
            foreach (WellGroup group in xfeAssay.Groups)
            {
                Groups.Add(new WellGroupViewModel(group));
            }
            // Selects the first group by default; the SelectedGroup setter ignores null, so with
            // no groups the previous selection is kept.
            if (Groups.Count > 0)
                SelectedGroup = Groups[0];
            else
                SelectedGroup = null;
            // Rebuilt in the same order as Plate.Wells, so index i here is well i; GetPlateGroup
            // and SetPlateGroup depend on that alignment.
            PlateGroups.Clear();
            foreach (var well in xfeAssay.Plate.Wells)
            {
                // Each entry is a new view model, distinct from the matching entry in Groups, so
                // SetPlateGroup compares Key values rather than references.
                PlateGroups.Add(well.ParentGroup != null
                    ? new WellGroupViewModel(well.ParentGroup)
                    : null);
            }
        }

        private WellGroupViewModel _selectedGroup;
        public WellGroupViewModel SelectedGroup
        {
            get { return _selectedGroup; }
            set 
            {
                // Null is ignored, so once a group is selected this setter cannot clear it.
                if (value == null) 
                    return;
                _selectedGroup = value;
                RaisePropertyChanged(() => SelectedGroup);
            }
        }

        /// <summary>
        /// This returns false when no group has ever been selected.
        /// </summary>
        public bool IsSelectedGroupBackground { get { return SelectedGroup != null && SelectedGroup.IsBackground; } }

        public string AssayName { get { return Assay.Name; } }

        #endregion

        #region Import

        [Import]
        protected ProtocolViewModel ProtocolViewModel { get; set; }

        #endregion

        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return this.ProtocolViewModel; }
        }

        #region Well Groups
        /// <summary>
        /// WellGroup1 to WellGroup8 map to zero-based well indexes one lower than their number;
        /// reading one before SetAssay, or on a plate with fewer wells, throws from the list
        /// indexer.
        /// </summary>
        public WellGroupViewModel WellGroup1
        {
            get { return GetPlateGroup(0); }
            set { SetPlateGroup(0, value); }
        }

        public WellGroupViewModel WellGroup2
        {
            get { return GetPlateGroup(1); }
            set { SetPlateGroup(1, value); }
        }

        public WellGroupViewModel WellGroup3
        {
            get { return GetPlateGroup(2); }
            set { SetPlateGroup(2, value); }
        }

        public WellGroupViewModel WellGroup4
        {
            get { return GetPlateGroup(3); }
            set { SetPlateGroup(3, value); }
        }

        public WellGroupViewModel WellGroup5
        {
            get { return GetPlateGroup(4); }
            set { SetPlateGroup(4, value); }
        }

        public WellGroupViewModel WellGroup6
        {
            get { return GetPlateGroup(5); }
            set { SetPlateGroup(5, value); }
        }

        public WellGroupViewModel WellGroup7
        {
            get { return GetPlateGroup(6); }
            set { SetPlateGroup(6, value); }
        }

        public WellGroupViewModel WellGroup8
        {
            get { return GetPlateGroup(7); }
            set { SetPlateGroup(7, value); }
        }

        private WellGroupViewModel GetPlateGroup(int idx)
        {
            return PlateGroups[idx];
        }

        /// <summary>
        /// Works as a toggle: null, or a group with the same Key as the well's current group,
        /// clears the well, and a different group replaces it. Example: well index 2 holds key A;
        /// setting A clears it to null, while setting B stores B and sets the well's ParentGroup to
        /// B's WellGroup. The assay well and PlateGroups are updated together in every branch.
        /// </summary>
        private void SetPlateGroup(int idx, WellGroupViewModel value)
        {
            if (value == null)
            {
                Assay.Plate.Wells[idx].ParentGroup = null;
                PlateGroups[idx] = null;
            }
            else
            {
                if (PlateGroups[idx] == null)
                {
                    Assay.Plate.Wells[idx].ParentGroup = value.WellGroup;
                    PlateGroups[idx] = value;
                }
                else if (PlateGroups[idx].Key != value.Key)
                {
                    Assay.Plate.Wells[idx].ParentGroup = value.WellGroup;
                    PlateGroups[idx] = value;
                }
                else if (PlateGroups[idx].Key == value.Key)
                {
                    Assay.Plate.Wells[idx].ParentGroup = null;
                    PlateGroups[idx] = null;
                }
                else
                {
                    Assay.Plate.Wells[idx].ParentGroup = null;
                    PlateGroups[idx] = null;
                }
            }

            // idx + 1 gives the matching property name, e.g. index 2 raises WellGroup3.
            RaisePropertyChanged("WellGroup" + (idx + 1));
        }

        #endregion 
    }
}
