/*
 * Wraps one plate well for display. It reads row, column and parent group from the Well model,
 * computes the well's channel and label, and turns per-analyte calibration entries into pass/fail,
 * exclusion, status and tooltip text for the selected Analyte. Group is read and written straight
 * through to the model, so group changes are shared with anything else holding that Well. Changes
 * to the calibration collection and to Analyte raise notifications for the properties derived from
 * them. Mouse and selection commands toggle the hover, visibility and selection flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure.Interfaces;

namespace TalnoZa.ViewModel
{
    public class WellPortViewModel : NotificationObject
    {
        public WellPortViewModel(IXfeAssay xfeAssay, Well well, PortInfo port)
        {

        }

        public bool IsPortInUse => false;

    }

    /// <summary>
    /// One calibration result. The analyte name is matched case-insensitively against a
    /// CalculationType name, and Quality 0 means pass; any other value counts as a failure, and 2
    /// also hides the tooltip value.
    /// </summary>
    public struct AnalyteCalibrationData
    {
        public string Analyte { get; set; }
        public int Quality { get; set; }
    }

    public class WellViewModel : NotificationObject, IDisposable
    {
        private readonly Well _wellModel;
        private XfeAssay _assay;
        private bool _isExcluded;
        private bool _isGray;
        private bool _isSelected;
        private bool _isVisible;
        private bool _isHover;
        private bool _isGroupActive;
        private int _measurementPeriod;
        private double _x;
        private double _y;
        private double _xError;
        private double _yError;
        private CalculationType _analyte;
        private ObservableCollection<AnalyteCalibrationData> _calibrationData;

        /// <summary>
        /// Requires the assay to be an XfeAssay with a cartridge and a plate, since both are read
        /// here. Ports are added in PortLocation order, so index 0 holds the lowest location.
        /// </summary>
        public WellViewModel(IXfeAssay xfeAssay, Well well)
        {
            _wellModel = well;
            _assay = xfeAssay as XfeAssay;
            Ports = new ObservableCollection<WellPortViewModel>();
            CalibrationData = new ObservableCollection<AnalyteCalibrationData>();
            // Subscribed once to the initial collection, so adding or removing calibration entries
            // re-raises the pass/fail properties.
            CalibrationData.CollectionChanged += CalibrationData_CollectionChanged;

            InitializeCommands();
            foreach (PortInfo port in _assay.Cartridge.Ports.OrderBy(p => p.PortLocation))
            {
                Ports.Add(new WellPortViewModel(xfeAssay, well, port));
            }

            // The Can* handlers all return true, so each command is always enabled; the Execute*
            // handlers are virtual and can be overridden.
            OnMouseOverCommand = new RelayCommand(ExecuteOnMouseOver, CanOnMouseOver);
            OnMouseEnterCommand = new RelayCommand(ExecuteOnMouseEnter, CanOnMouseEnter);
            OnMouseLeaveCommand = new RelayCommand(ExecuteOnMouseLeave, CanOnMouseLeave);
            OnMouseDoubleClickCommand = new RelayCommand(ExecuteOnMouseDoubleClick, CanOnMouseDoubleClick);
            SelectWellCommand = new RelayCommand(ExecuteSelectWell, CanSelectWell);

            RowIndex = _wellModel.RowIndex;
            ColumnIndex = _wellModel.ColumnIndex;
            // Row-major channel number: with 12 columns, row 2 column 3 gives 2*12+3 = 27.
            Channel = RowIndex * _assay.Plate.ColumnCount + ColumnIndex;

            // IsVisible starts false, so this raises a change. IsExcluded and IsGray are already
            // false and raise nothing.
            IsVisible = true;
            IsExcluded = false;
            IsGray = false;

            // RowIndex and ColumnIndex are plain auto-properties that raise nothing on their own,
            // so they are announced here.
            RaisePropertyChanged(() => RowIndex);
            RaisePropertyChanged(() => ColumnIndex);
        }

        /// <summary>
        /// The three properties below all derive from the contents of CalibrationData, so any
        /// collection change invalidates them.
        /// </summary>
        private void CalibrationData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => OCRPass);
            RaisePropertyChanged(() => ECARPass);
            RaisePropertyChanged(() => HasBadCalibration);
        }

        public ObservableCollection<WellPortViewModel> Ports { get; set; }


        /// <summary>
        /// Ports follow PortLocation order, so A to D are the first four entries; only PortA checks
        /// for a null or empty list, returning null in that case.
        /// </summary>
        public WellPortViewModel PortA => Ports == null || Ports.Count < 1 ? null : Ports[0];

        public WellPortViewModel PortB => Ports[1];

        public WellPortViewModel PortC => Ports[2];

        public WellPortViewModel PortD => Ports[3];

        public bool IsPortAInUse => PortA != null && PortA.IsPortInUse;

        public bool IsPortBInUse => PortB != null && PortB.IsPortInUse;

        public bool IsPortCInUse => PortC != null && PortC.IsPortInUse;

        public bool IsPortDInUse => PortD != null && PortD.IsPortInUse;

        /// <summary>
        /// Setting exclusion also sets IsGray to the same value, so excluding a well grays it and
        /// including it again ungrays it.
        /// </summary>
        public bool IsExcluded
        {
            set
            {
                if (_isExcluded == value)
                    return;
                _isExcluded = value;
                IsGray = value;
                RaisePropertyChanged(() => IsExcluded);
            }
            get { return _isExcluded; }
        }

        public bool IsGray
        {
            set
            {
                if (_isGray == value)
                    return;
                _isGray = value;
                RaisePropertyChanged(() => IsGray);
            }
            get
            {
                AutoExclude(Analyte);
                return _isGray;
            }
        }

        /// <summary>
        /// Parsed as (IsBackground &amp;&amp; quality != 0) || Group == null. A background well
        /// whose calibration failed for the given analyte qualifies, and so does any well without a
        /// group.
        /// </summary>
        public bool AutoExclude(CalculationType analyte)
        {
            return IsBackground && GetQuality(analyte) != 0 || Group == null;
        }

        public bool IsSelected
        {
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
            get { return _isSelected; }
        }

        public bool IsVisible
        {
            set
            {
                if (_isVisible == value)
                    return;
                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
            get { return _isVisible; }
        }

        public bool IsHover
        {
            set
            {
                if (_isHover == value)
                    return;
                _isHover = value;
                RaisePropertyChanged(() => IsHover);
            }
            get { return _isHover; }
        }

        /// <summary>
        /// IsBackground already needs a group, so this is true when the group is active and the
        /// well has any group.
        /// </summary>
        public bool IsFocused => _isGroupActive && (Group != null || IsBackground);

        /// <summary>
        /// Same test as IsLocked: a grouped well whose group is background or locked.
        /// </summary>
        public bool IsSelectable => Group != null && (Group.IsBackground || Group.IsLocked);

        /// <summary>
        /// Row letter counts up from ASCII 65, followed by a two-digit one-based column. Row 1,
        /// column 4 gives B05; row 0, column 9 gives A10.
        /// </summary>
        public string WellText => $"{Convert.ToChar(65 + RowIndex)}{(ColumnIndex + 1 < 10 ? "0" : string.Empty)}{ColumnIndex + 1}";

        public bool IsGroupActive
        {
            set
            {
                if (_isGroupActive == value)
                    return;
                _isGroupActive = value;
                RaisePropertyChanged(() => IsGroupActive);
                // IsFocused depends on the active flag, so its change is raised along with it.
                RaisePropertyChanged(() => IsFocused);
            }
            get { return _isGroupActive; }
        }

        /// <summary>
        /// Background wells get all-zero bytes and ungrouped wells get 220 in each byte. Otherwise
        /// the group's own array is returned, while the fixed values are new arrays on every read.
        /// </summary>
        public byte[] WellGroupColor
        {
            get
            {
                if (IsBackground)
                    return new byte[] { 0, 0, 0 };
                return Group == null ? new byte[] { 220, 220, 220 } : Group.GroupColor;
            }
        }

        public byte[] GroupColor => WellGroupColor;

        public bool IsLocked => Group != null && (Group.IsBackground || Group.IsLocked);

        public int MeasurementPeriod
        {
            set
            {
                if (_measurementPeriod == value)
                    return;
                _measurementPeriod = value;
                RaisePropertyChanged(() => MeasurementPeriod);
            }
            get { return _measurementPeriod; }
        }

        /// <summary>
        /// Periods are zero-based, so period 0 shows as 1.
        /// </summary>
        public string MeasurementText => (MeasurementPeriod + 1).ToString();
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int Channel { get; private set; }
        public bool IsBackground => Group != null && Group.IsBackground;

        /// <summary>
        /// Reads and writes the model's ParentGroup directly, so this view model holds no group
        /// state of its own. The setter re-raises the properties derived from the group.
        /// </summary>
        public WellGroup Group
        {
            get { return _wellModel.ParentGroup; }
            set
            {
                if (_wellModel.ParentGroup == value)
                    return;
                _wellModel.ParentGroup = value;
                RaisePropertyChanged(() => Group);
                RaisePropertyChanged(() => IsBackground);
                RaisePropertyChanged(() => IsLocked);
                RaisePropertyChanged(() => WellGroupColor);
            }
        }

        public string GroupName => Group != null ? Group.GroupName : "Not assigned to a group";

        public double X
        {
            set
            {
                // Math.Abs of the difference is below double.Epsilon only when it is zero, so this
                // is an exact-equality check. NaN never compares equal and is always stored and
                // raised.
                if (Math.Abs(_x - value) < double.Epsilon)
                    return;
                _x = value;
                RaisePropertyChanged(() => X);
            }
            get { return _x; }
        }

        public double Y
        {
            set
            {
                if (Math.Abs(_y - value) < double.Epsilon)
                    return;
                _y = value;
                RaisePropertyChanged(() => Y);
            }
            get { return _y; }
        }

        public double XError
        {
            set
            {
                if (Math.Abs(_xError - value) < double.Epsilon)
                    return;
                _xError = value;
                RaisePropertyChanged(() => XError);
            }
            get { return _xError; }
        }

        public double YError
        {
            set
            {
                if (Math.Abs(_yError - value) < double.Epsilon)
                    return;
                _yError = value;
                RaisePropertyChanged(() => YError);
            }
            get { return _yError; }
        }

        public CalculationType Analyte
        {
            // Changing the analyte re-raises Quality, IsExcluded and IsGray, so bindings re-read
            // the values tied to the selected analyte.
            set
            {
                if (_analyte == value)
                    return;
                _analyte = value;
                RaisePropertyChanged(() => Analyte);
                RaisePropertyChanged(() => Quality);
                RaisePropertyChanged(() => IsExcluded);
                RaisePropertyChanged(() => IsGray);
            }
            get { return _analyte; }
        }

        public ObservableCollection<AnalyteCalibrationData> CalibrationData
        {
            set
            {
                if (_calibrationData == value)
                    return;
                _calibrationData = value;
                RaisePropertyChanged(() => CalibrationData);
            }
            get
            {
                return _calibrationData;
            }
        }
        /// <summary>
        /// Returns the Quality of the first entry whose name matches the current Analyte's enum
        /// name ignoring case, or 0 when none matches. With duplicates the first entry wins; this
        /// is the same lookup as GetQuality(Analyte).
        /// </summary>
        public int Quality
        {
            get
            {
                var quality = 0;
                foreach (var data in CalibrationData)
                {
                    if (data.Analyte.ToLower() == Analyte.ToString().ToLower())
                    {
                        quality = data.Quality;
                        break;
                    }
                }
                return quality;
            }
        }

        /// <summary>
        /// Lookup for any analyte. A missing entry returns 0, which is the same as a pass.
        /// </summary>
        public int GetQuality(CalculationType analyte)
        {
            var quality = 0;
            foreach (var data in CalibrationData)
            {
                if (data.Analyte.ToLower() == analyte.ToString().ToLower())
                {
                    quality = data.Quality;
                    break;
                }
            }
            return quality;
        }
        /// <summary>
        /// With no calibration data at all the well passes; otherwise it passes when the OCR entry
        /// is 0 or absent. ECARPass below works the same way for ECAR.
        /// </summary>
        public bool OCRPass
        {
            get
            {
                if (CalibrationData.Count == 0)
                    return true;
                return GetQuality(CalculationType.OCR) == 0;
            }
        }

        public bool ECARPass
        {
            get
            {
                if (CalibrationData.Count == 0)
                    return true;
                return GetQuality(CalculationType.ECAR) == 0;
            }
        }

        /// <summary>
        /// Exact opposite of OCRPass &amp;&amp; ECARPass: false when there is no data, and true
        /// when either OCR or ECAR has a nonzero quality.
        /// </summary>
        public bool HasBadCalibration
        {
            get
            {
                if (CalibrationData.Count == 0)
                    return false;
                return GetQuality(CalculationType.OCR) != 0 || GetQuality(CalculationType.ECAR) != 0;
            }
        }

        /// <summary>
        /// Empty when no entry matches the current analyte. Otherwise it reads, for example, "OCR:
        /// Pass" for quality 0 and "OCR: Fail" for anything else.
        /// </summary>
        public string QualityText
        {
            get
            {
                var message = "";
                foreach (var data in CalibrationData)
                {
                    if (data.Analyte.ToLower() == Analyte.ToString().ToLower())
                    {
                        message = $"{Analyte.ToString()}: {(data.Quality == 0 ? "Pass" : "Fail")}";
                        break;
                    }
                }
                return message;
            }
        }

        public string ToolTipValueText
        {
            get
            {
                // Tiny nonzero values use exponent form and everything else uses two decimals.
                // 0.005 gives 5.0e-3, -0.005 gives -5.0e-3, 0 gives 0.00 and 1.234 gives 1.23.
                var value = Y.ToString(Y != 0d && Y < 0.01 && Y > -0.01 ? "0.0e-0" : "F2");
                foreach (var data in CalibrationData)
                {
                    if (data.Analyte.ToLower() == Analyte.ToString().ToLower())
                    {
                        // Only quality 2 on the matching entry replaces the value with N/A; other
                        // qualities, including failures, keep the number.
                        if (data.Quality != 2)
                            break;
                        value = "N/A";
                        break;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Checks run in order, so a background well that failed calibration gets its own message
        /// before the excluded check. A grouped, non-background, non-excluded well with quality 1
        /// gets the third message.
        /// </summary>
        public string StatusText
        {
            get
            {
                if (IsBackground && Quality != 0)
                    return $"This well failed {Analyte} calibration and is not included in background correction.";
                if (IsExcluded || Group == null)
                    return $"Excluded from current calculation";
                if (Quality != 0)
                    return $"This well failed {Analyte} calibration and is not included in the current calibration.";
                return $"Included in current calculation";
            }
        }

        /// <summary>
        /// Copies a data point's two values and their errors. Each setter raises only when its
        /// value changes, so an identical point raises nothing.
        /// </summary>
        public void SetCurrentMeasurment(DataPoint point)
        {
            X = point.Data1;
            Y = point.Data2;
            XError = point.DataError1;
            YError = point.DataError2;
        }

        #region Commands

        private void InitializeCommands()
        {
        }

        /// <summary>
        /// Same value as Group, but read-only and without change notification.
        /// </summary>
        public WellGroup WellGroup => _wellModel.ParentGroup;


        public RelayCommand OnMouseOverCommand { get; private set; }
        public virtual bool CanOnMouseOver(object arg)
        {
            return true;
        }
        public virtual void ExecuteOnMouseOver(object arg)
        {
            try
            {
                // A mouse-over marks the well as hovered, as entering it does.
                IsHover = true;
            }
            catch (Exception ex)
            {
                // Handle exception
                ExceptionHelper.HandleException(ex);
            }
        }

        public RelayCommand OnMouseEnterCommand { get; private set; }
        public virtual bool CanOnMouseEnter(object arg)
        {
            return true;
        }
        public virtual void ExecuteOnMouseEnter(object arg)
        {
            try
            {
                IsHover = true;
            }
            catch (Exception ex)
            {
                // Handle exception
                ExceptionHelper.HandleException(ex);
            }
        }

        public RelayCommand OnMouseLeaveCommand { get; private set; }
        public virtual bool CanOnMouseLeave(object arg)
        {
            return true;
        }
        /// <summary>
        /// Clears the hover flag set by mouse-over or mouse-enter; errors are passed to
        /// HandleException rather than shown.
        /// </summary>
        public virtual void ExecuteOnMouseLeave(object arg)
        {
            try
            {
                IsHover = false;
            }
            catch (Exception ex)
            {
                // Handle exception
                ExceptionHelper.HandleException(ex);
            }
        }

        public RelayCommand OnMouseDoubleClickCommand { get; private set; }
        public virtual bool CanOnMouseDoubleClick(object arg)
        {
            return true;
        }
        /// <summary>
        /// A double click toggles the well's visibility and writes a trace line.
        /// </summary>
        public virtual void ExecuteOnMouseDoubleClick(object arg)
        {
            try
            {
                TraceHelper.WriteInfo("ExecuteOnMouseDoubleClick");
                IsVisible = !IsVisible;
            }
            catch (Exception ex)
            {
                // Handle exception
                ExceptionHelper.HandleException(ex);
            }
        }

        public RelayCommand SelectWellCommand { get; private set; }
        public virtual bool CanSelectWell(object arg)
        {
            return true;
        }
        /// <summary>
        /// Toggles selection; unlike the mouse handlers, errors here go through ShowException.
        /// </summary>
        public virtual void ExecuteSelectWell(object arg)
        {
            try
            {
                IsSelected = !IsSelected;
            }
            catch (Exception ex)
            {
                // Handle exception
                ExceptionHelper.ShowException(ex);
            }
        }
        #endregion
        public void Dispose()
        {

        }
    }
}
