/*
 * Presents one well group for binding: Key, GroupName, IsLocked and GroupColor read and write the
 * wrapped WellGroup, while selection, exclusion and the chosen measurement index live only here.
 * Data holds the group's data points, and SelectedMeasurementData exposes one DataPoint instance
 * that is refreshed in place from the entry at SelectedMeasurement whenever that index changes or
 * the property is read.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.ViewModel.Runtime
{
    public class WellGroupViewModel : NotificationObject
    {
        /// <summary>
        /// Assigned once in the constructor; the write-through properties change this domain object
        /// directly, so any other holder of it sees the edits.
        /// </summary>
        private readonly WellGroup _wellGroup;
        /// <summary>
        /// Created once and mutated in place, so bindings keep the same object while its values
        /// change.
        /// </summary>
        private readonly DataPoint _selectedMeasurementData;

        private bool _isExcluded;
        private bool _isSelected;
        private int _selectedMeasurement;
        private Brush _groupColorBrush;

        public WellGroupViewModel(WellGroup wellGroup)
        {
            _wellGroup = wellGroup;
            _selectedMeasurementData = new DataPoint();
            // Starts empty with SelectedMeasurement at 0, so index 0 becomes usable once Data
            // receives its first point.
            Data = new ObservableCollection<DataPoint>();
        }

        public WellGroup WellGroup
        {
            get { return _wellGroup; }
        }

        public ObservableCollection<DataPoint> Data { get; private set; }

        public int Key
        {
            get { return _wellGroup.Ordinal; }
            set
            {
                if (_wellGroup.Ordinal == value)
                    return;

                _wellGroup.Ordinal = value;
                RaisePropertyChanged(() => Key);
            }
        }

        public string GroupName
        {
            get { return _wellGroup.GroupName; }
            set
            {
                if (_wellGroup.GroupName == value)
                    return;

                _wellGroup.GroupName = value;
                RaisePropertyChanged(() => GroupName);
            }
        }

        public bool IsLocked
        {
            get { return _wellGroup.IsLocked; }
            set
            {
                if (_wellGroup.IsLocked == value)
                    return;

                _wellGroup.IsLocked = value;
                RaisePropertyChanged(() => IsLocked);
            }
        }

        public byte[] GroupColor
        {
            get
            {
                // Falls back to mid gray {128, 128, 128} only when no WellGroup was supplied.
                return _wellGroup == null ? new byte[] { 128, 128, 128 } : _wellGroup.GroupColor;
            }
            set
            {
                // Equality is by reference, so an equal-valued new array is still copied. The
                // first three bytes go into the existing array, so value needs at least three
                // entries and the group keeps its own array instance.
                if (_wellGroup.GroupColor == value)
                    return;
                _wellGroup.GroupColor[0] = value[0];
                _wellGroup.GroupColor[1] = value[1];
                _wellGroup.GroupColor[2] = value[2];
                RaisePropertyChanged(() => GroupColor);
            }
        }

        public bool IsBackground
        {
            get
            {
                return _wellGroup.IsBackground;
            }
        }

        public bool IsExcluded
        {
            get { return _isExcluded; }
            set
            {
                if (_isExcluded == value)
                    return;
                _isExcluded = value;
                RaisePropertyChanged(() => IsExcluded);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public int SelectedMeasurement
        {
            get { return _selectedMeasurement; }
            set
            {
                if (_selectedMeasurement == value)
                    return;
                _selectedMeasurement = value;
                RaisePropertyChanged(() => SelectedMeasurement);
                // Runs after the notification so the shared data point picks up the new entry's
                // values when it passes the checks in UpdateSelectedDataPoint(DataPoint).
                UpdateSelectedDataPoint();
            }
        }

        // Returns "N/A" instead of null when no injection condition is set.
        public string InjectionCondition
        {
            get
            {
                return _wellGroup == null || _wellGroup.InjectionCondition == null
                    ? "N/A" : _wellGroup.InjectionCondition.ConditionName;
            }
        }

        public string BioMaterialCondition
        {
            get
            {
                return _wellGroup == null || _wellGroup.BioMaterialCondition == null
                    ? "N/A" : _wellGroup.BioMaterialCondition.ConditionName;
            }
        }

        public string RunningMediaCondition
        {
            get
            {
                return _wellGroup == null || _wellGroup.RunningMediaCondition == null
                    ? "N/A" : _wellGroup.RunningMediaCondition.ConditionName;
            }
        }

        public string PretreatmentCondition
        {
            get
            {
                return _wellGroup == null || _wellGroup.PretreatmentCondition == null
                    ? "N/A" : _wellGroup.PretreatmentCondition.ConditionName;
            }
        }

        public Brush GroupColorBrush
        {
            // Built from GroupColor on first read and cached; a later GroupColor assignment does
            // not rebuild it.
            get { return _groupColorBrush ?? (_groupColorBrush = ColorHelper.GetBrushFromRGB(GroupColor)); }
        }

        public DataPoint SelectedMeasurementData
        {
            get
            {
                // Each read re-syncs from Data first, so a point added at the selected index after
                // the index was set still appears.
                UpdateSelectedDataPoint();
                return _selectedMeasurementData;
            }
        }

        public void UpdateSelectedDataPoint()
        {
            // An index outside Data, such as 0 while Data is empty, leaves the previous values
            // untouched.
            if (SelectedMeasurement >= 0 && SelectedMeasurement < Data.Count)
            {
                var dp = Data[SelectedMeasurement];
                UpdateSelectedDataPoint(dp);
            }
        }

        public void UpdateSelectedDataPoint(DataPoint dp)
        {
            // Copies only when dp belongs to the selected measurement period, Data2 is non-zero
            // and Data1 differs from Data2; for example Data1 5 with Data2 5, or Data2 0, is
            // skipped and the last accepted values remain. The range check tests
            // SelectedMeasurement, not dp's position in Data.
            if (SelectedMeasurement >= 0 && SelectedMeasurement < Data.Count && SelectedMeasurement == dp.MeasurementPeriod
                && Math.Abs(dp.Data2) > double.Epsilon && Math.Abs(dp.Data1 - dp.Data2) > double.Epsilon)
            {
                _selectedMeasurementData.Data1 = dp.Data1;
                _selectedMeasurementData.DataError1 = dp.DataError1;
                _selectedMeasurementData.Data2 = dp.Data2;
                _selectedMeasurementData.DataError2 = dp.DataError2;
                _selectedMeasurementData.MeasurementPeriod = dp.MeasurementPeriod;
            }
        }
    }
}
