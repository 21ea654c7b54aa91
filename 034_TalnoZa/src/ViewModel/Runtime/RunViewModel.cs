/*
 * Drives the live run screen for an assay. SetAssay resets state, builds the protocol view items,
 * the measurement and injection display periods, and the well and group lists, then subscribes to
 * instrument events and starts the run. Protocol, calibration, rate and attention events from the
 * Prism event aggregator mark commands as started or complete, shift estimated times and call
 * RefreshDisplay. RefreshDisplay recomputes the Y1 and Y2 series on background tasks and hands the
 * results to the UI thread, which fills the bound chart collections. When the instrument reports
 * completion or failure, the attention handler saves the assay to a network share or removable
 * drive and moves to the post-run or home view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using XFE.Client.Domain;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Data;
using XFE.Client.Domain.Assay.Groups;
using XFE.Client.Domain.Assay.Protocol.Commands;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Helpers;
using XFE.Infrastructure.Instrument.Controller;
using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Services;
using XFE.Presentation.Infrastructure.Model;
using TalnoZa.Events;
using TalnoZa.ViewModel.Runtime.ProtocolEdition;
using System.Windows;
using System.Windows.Threading;
using XFE.Client.Domain.Assay.Protocol;
using TalnoZa.ViewModel.Messages;
using System.ComponentModel.Composition;

namespace TalnoZa.ViewModel.Runtime
{
    /// <summary>
    /// Exported through MEF as its own type. The [Import] properties below are filled by
    /// composition after construction, so the constructor cannot use them; everything that needs
    /// them waits for SetAssay.
    /// </summary>
    [Export(typeof(RunViewModel))]
    public class RunViewModel : TalnoZaViewModelBase
    {
        /// <summary>
        /// Runs the refresh used when the post-run view is shown from settings or is flagged for a
        /// special refresh. Its handlers are attached just before each RunWorkerAsync and detached
        /// in RunWorkerCompleted, so they do not accumulate across runs.
        /// </summary>
        private readonly BackgroundWorker _RefreshWorker = new BackgroundWorker();

        #region Fields
        /// <summary>
        /// Static, so every instance of this class shares it. It serialises well-selection rebuilds
        /// with AddWellData and AddGroupData, which change the chart series under the same lock.
        /// </summary>
        protected static object LockObject = new object();
        /// <summary>
        /// Guards _lastCommandWasMeasure, which ProcessMeasure sets and OnProtocolItemChangeEvent
        /// clears at the start of each protocol event.
        /// </summary>
        private readonly object _instructionLockObj = new object();
        /// <summary>
        /// There is one lock per axis. The Y1 and Y2 tasks started by RefreshDisplay can therefore
        /// run in parallel, while repeated refreshes of the same axis wait for each other.
        /// </summary>
        private readonly object _calculationLock1 = new object();
        private readonly object _calculationLock2 = new object();
        private IDisplayPeriod _selectedMeasurement;
        private bool _lastCommandWasMeasure;
        /// <summary>
        /// Backing field for TotalAssayRunTimeSpan. StartAssay seeds it from
        /// GetInitialTotalRunSpan, and OnProtocolTimeChange moves it afterwards.
        /// </summary>
        private System.TimeSpan _totalAssayRunTimeSpan = System.TimeSpan.Zero;
        /// <summary>
        /// Mix, wait and measure durations of the first qualifying cycle found by
        /// GetMixWaitMeasureTime. OnProtocolItemEdit uses them for the commands of any cycles the
        /// user adds. They stay zero when no measurement or injection item has at least three
        /// commands.
        /// </summary>
        private TimeSpan _mixTime;
        private TimeSpan _waitTime;
        private TimeSpan _measureTime;
        /// <summary>
        /// True once CalibrationComplete has been published for the current calibration; this stops
        /// a second publication. ProcessCalibrate resets it. While it is false,
        /// EstimatedTimeOfCompletion still counts the calibration timeout.
        /// </summary>
        private bool _calibrationNotificationIsSent;
        /// <summary>
        /// Screen saver state captured at construction. The assay-complete branches of the
        /// attention handler call SetScreenSaverActive only when this was true.
        /// </summary>
        private bool _screenSaverActive;
        /// <summary>
        /// The OcrEcarMeasurementPeriod value captured when the background refresh starts. The
        /// completion handler writes it back after the data has been rebuilt.
        /// </summary>
        private int _previousMeasurementPeriod;
        /// <summary>
        /// One entry per plate well, built in LoadData and extended with analyte quality as
        /// calibration events arrive.
        /// </summary>
        private ObservableCollection<WellCalibrationData> _calibrationwells = new ObservableCollection<WellCalibrationData>();
        private bool _startAssayOnSet;
        /// <summary>
        /// Set after the first SubscribeToEvents call, so later SetAssay calls on the same instance
        /// do not add a second set of handlers.
        /// </summary>
        private bool _subscriptionDone;
        private bool _gettingStarted;
        private bool _preCalibrating;
        private bool _calibrating;
        private bool _showErrorBars;
        private ProtocolViewItem _selectedInstruction;
        private bool _assayComplete;
        private SourceType _lineChartSource;
        private bool _showChartControls;
        private bool _wellMode;
        private bool _levelMode;
        private bool _isCancelling;
        private double _xAxisMax;
        private double _y1AxisMin;
        private double _y1AxisMax;
        private double _y2AxisMin;
        private double _y2AxisMax;
        private int _ocrEcarMeasurementPeriod;
        /// <summary>
        /// Set when the Equilibrate step begins and cleared when a Calibrate step begins. Only
        /// while it is true do the time estimates reduce the calibration item to its remaining
        /// share.
        /// </summary>
        private bool _isEquilibrateStart;
        #endregion

        #region Constructor
        /// <summary>
        /// Only creates empty collections and UI defaults. All assay-dependent loading waits for
        /// SetAssay.
        /// </summary>
        public RunViewModel()
        {
            TraceHelper.WriteDebug("RunViewModel");

            MeasurementPeriods = new ObservableCollection<IDisplayPeriod>();
            Injections = new ObservableCollection<IDisplayPeriod>();
            ProtocolItems = new ObservableCollection<ProtocolViewItem>();
            Groups = new List<WellGroup>();
            Wells = new List<WellViewModel>();
            LineChartPrimarySeries = new ObservableCollection<WellGroupViewModel>();
            LineChartSecondarySeries = new ObservableCollection<WellGroupViewModel>();
            OcrEcarData = new ObservableCollection<WellGroupViewModel>();
            ShowProtocolPopupCommand = new RelayCommand(ExecuteShowProtocolPopup, CanShowProtocolPopup);
            // GettingStarted stays true until ProcessCalibrate clears it at the first Calibrate
            // step.
            GettingStarted = true;
            ViewTitle = GetUIString("run_screen_title");
            QuickHelpTitle = GetUIString("run_help_title");
            IsCancelAvailable = true;
            CanNavigate = false; //Do not save pre-run states
            // Captured before the run so it can be restored when the assay finishes.
            _screenSaverActive = ScreenSaverHelper.GetScreenSaverActive();
            _startAssayOnSet = true;
            OcrEcarMeasurementPeriod = 0;
        }
        #endregion

        #region Properties
        [Import] private IXfeDriveManager DriveManager { get; set; }
        [Import] private IXfeFileManager FileManager { get; set; }
        [Import] private IAppAndInstrumentLocator AppAndInstrumentLocator { get; set; }
        [Import] private IXFEServiceProxy InstrumentController { get; set; }
        [ImportMany(typeof(IKit))]
        public IEnumerable<IKit> Kits { get; set; }
        [Import] private IRunTimeCalculator RuntimeCalculator { get; set; }
        /// <summary>
        /// PostRunView is read for its refresh flags in RefreshDisplay. It is also driven directly
        /// when a finished run needs to be saved and shown.
        /// </summary>
        [Import] protected PostRunViewModel PostRunView { get; set; }
        [Import] protected HomeViewModel HomeView { get; set; }
        /// <summary>
        /// No successor view is supplied. Leaving the run screen happens through the SetCurrentView
        /// calls in OnClientAttentionRequestedEvent.
        /// </summary>
        protected override TalnoZaViewModelBase NextViewModel
        {
            get { return null; }
        }
        public ObservableCollection<WellCalibrationData> CalibrationWells
        {
            get
            {
                return _calibrationwells;
            }
            set
            {
                if (_calibrationwells == value) return;
                _calibrationwells = value;
                RaisePropertyChanged(() => CalibrationWells);
            }
        }


        public ObservableCollection<ProtocolViewItem> ProtocolItems { get; set; }
        public ObservableCollection<IDisplayPeriod> Injections { get; private set; }
        public List<WellGroup> Groups { get; private set; }
        public List<WellViewModel> Wells { get; private set; }
        public ObservableCollection<WellGroupViewModel> LineChartPrimarySeries { get; private set; }
        public ObservableCollection<WellGroupViewModel> LineChartSecondarySeries { get; private set; }
        public ObservableCollection<WellGroupViewModel> OcrEcarData { get; private set; }
        public ObservableCollection<IDisplayPeriod> MeasurementPeriods { get; private set; }

        public bool StartAssayOnSet
        {
            set
            {
                _startAssayOnSet = value;
                RaisePropertyChanged(() => StartAssayOnSet);
            }

            get
            {
                return _startAssayOnSet;
            }
        }
        public bool GettingStarted
        {
            set
            {
                _gettingStarted = value;
                RaisePropertyChanged(() => GettingStarted);
            }

            get
            {
                return _gettingStarted;
            }
        }

        public bool PreCalibrating
        {
            set
            {
                if (_preCalibrating == value) return;
                _preCalibrating = value;
                RaisePropertyChanged(() => PreCalibrating);
            }
            get
            {
                return _preCalibrating;
            }
        }
        public bool Calibrating
        {
            set
            {
                if (_calibrating == value) return;
                _calibrating = value;
                RaisePropertyChanged(() => Calibrating);
            }
            get
            {
                return _calibrating;
            }
        }
        public bool ShowErrorBars
        {
            set
            {
                if (_showErrorBars == value) return;
                _showErrorBars = value;
                RaisePropertyChanged(() => ShowErrorBars);
            }
            get
            {
                return _showErrorBars;
            }
        }
        public ProtocolViewItem SelectedInstruction
        {
            get
            {
                return _selectedInstruction;
            }
            set
            {
                if (_selectedInstruction == value) return;
                _selectedInstruction = value;
                RaisePropertyChanged(() => SelectedInstruction);
            }
        }
        /// <summary>
        /// Adds WaitAfterLoading times 60 to the total of the mix-wait cycles, then adds the
        /// temperature adjustment when the last recorded temperature is anything other than exactly
        /// 37. Example: WaitAfterLoading 10, 3 cycles, MixTime 3 and WaitTime 2 give 600 + 3 * (3 +
        /// 2) = 615, plus WaitAfterLoadingTempAdjustment when the temperature differs. Needs Assay
        /// to be set, because the instrument is looked up from it.
        /// </summary>
        public int CalibrationTime
        {
            get
            {
                var preCalibrationSteps = AppAndInstrumentLocator.GetInstrument(Assay.Instrument).PreCalibrationSteps;
                var calTime = preCalibrationSteps.WaitAfterLoading * 60
                              + (preCalibrationSteps.NumMixWaitCycles * (preCalibrationSteps.MixTime + preCalibrationSteps.WaitTime));
                if (ConfigurationService.Get<double>(ConfigurationSetting.LastTemperature) != 37)
                {
                    calTime += preCalibrationSteps.WaitAfterLoadingTempAdjustment;
                }
                return calTime;
            }
        }
        /// <summary>
        /// How a value is handled depends on what it is. A null with periods present falls back to
        /// the first period and always notifies. A null with no periods is stored without
        /// notifying. Any other value notifies only when it differs from the current one.
        /// </summary>
        public IDisplayPeriod SelectedMeasurement
        {
            set
            {
                if (value == null && MeasurementPeriods.Count > 0)
                {
                    _selectedMeasurement = MeasurementPeriods[0];
                    RaisePropertyChanged(() => SelectedMeasurement);
                }
                else
                {
                    if (_selectedMeasurement == value)
                        return;

                    _selectedMeasurement = value;
                    if (_selectedMeasurement == null)
                        return;

                    RaisePropertyChanged(() => SelectedMeasurement);
                }
            }
            get
            {
                return _selectedMeasurement;
            }
        }
        public bool AssayComplete
        {
            get
            {
                return _assayComplete;
            }
            set
            {
                if (_assayComplete == value) return;
                _assayComplete = value;
                RaisePropertyChanged(() => AssayComplete);
            }
        }
        /// <summary>
        /// The setter notifies on every assignment, including the += and -= in
        /// OnProtocolTimeChange, so bound views refresh even when the value is unchanged.
        /// </summary>
        public TimeSpan TotalAssayRunTimeSpan
        {
            set
            {
                _totalAssayRunTimeSpan = value;
                RaisePropertyChanged(() => TotalAssayRunTimeSpan);
            }
            get
            {
                return System.TimeSpan.FromMinutes(_totalAssayRunTimeSpan.TotalMinutes);
            }
        }
        /// <summary>
        /// Recomputed from the current command state on every read, then shown as a clock time. The
        /// calibration timeout from configuration counts until CalibrationComplete has been
        /// published. The calibration item counts only when it is set to equilibrate after
        /// calibrating, and every later item adds the TimeLeft of each of its commands. At least
        /// one protocol item must exist, because ProtocolItems[0] is read without a check.
        /// </summary>
        public string EstimatedTimeOfCompletion
        {
            get
            {
                var timeSpan = TimeSpan.FromSeconds(0);
                var timeToTakeInReaderIfCalibrationMsgSent = TimeSpan.FromMinutes(ConfigurationService.Get<double>(ConfigurationSetting.TimeTillCalibrationFails));

                if (!_calibrationNotificationIsSent)
                {
                    timeSpan = timeSpan.Add(timeToTakeInReaderIfCalibrationMsgSent);
                }

                if (ProtocolItems[0] is CalibrationViewItem && ((CalibrationViewItem)ProtocolItems[0]).EqualibrateAfterCalibrate)
                {
                    var duration = 0.0;
                    foreach (var command in ProtocolItems[0].Commands)
                    {
                        duration += command.Duration.TotalMilliseconds;
                    }
                    // Once equilibration has started, only the unfinished share of the calibration
                    // item counts. Example: commands totalling 10 minutes, 8 steps and current
                    // step 2 give 10 * (8 - 2) / 8 = 7.5 minutes.
                    if (ProtocolItems[0].IsComplete && _isEquilibrateStart && ProtocolItems[0].NumberOfProtocolSteps != ProtocolItems[0].CurrentProtocolStep)
                    {
                        duration = (duration * (ProtocolItems[0].NumberOfProtocolSteps - ProtocolItems[0].CurrentProtocolStep)) / ProtocolItems[0].NumberOfProtocolSteps;
                    }
                    timeSpan = timeSpan.Add(TimeSpan.FromMilliseconds(duration));
                }

                // Starts at index 1 because index 0 was handled above as the calibration item.
                for (int i = 1; i < ProtocolItems.Count; i++)
                {
                    foreach (var subInstruction in ProtocolItems[i].Commands)
                    {
                        timeSpan = timeSpan.Add(subInstruction.TimeLeft);
                    }
                }

                var completionTime = DateTime.Now;
                completionTime = completionTime.AddMinutes(timeSpan.TotalMinutes);

                // ToShortTimeString uses the current culture and gives only a time of day, with no
                // date part.
                return completionTime.ToShortTimeString();
            }
        }
        public SourceType LineChartSource
        {
            get
            {
                return _lineChartSource;
            }
            set
            {
                if (_lineChartSource == value) return;
                _lineChartSource = value;
                RaisePropertyChanged(() => LineChartSource);
            }
        }
        public bool ShowChartControls
        {
            set
            {
                if (_showChartControls == value) return;
                _showChartControls = value;
                RaisePropertyChanged(() => ShowChartControls);
            }
            get
            {
                return _showChartControls;
            }
        }
        public bool WellMode
        {
            // Changing the mode first clears all chart collections, because well series are keyed
            // by channel and group series by group ordinal. It then re-notifies
            // IsOcrEcarViewAvailable and rebuilds the data.
            set
            {
                if (_wellMode == value) return;
                _wellMode = value;
                ClearData();
                RaisePropertyChanged(() => IsOcrEcarViewAvailable);
                RaisePropertyChanged(() => WellMode);
                RefreshDisplay();
            }
            // True when the user chose well mode, when no well has a parent group, or when every
            // well that has a parent group is flagged as background. A plate without real groups
            // therefore always shows per-well data.
            get
            {
                var result = Assay.Plate.Wells.All(w => w.ParentGroup == null);
                if (!result)
                {
                    result = Assay.Plate.Wells.Where(w => w.ParentGroup != null).All(w => w.IsBackground);
                }
                return _wellMode || result;
            }
        }
        public bool LevelMode
        {
            // Clears only the two line series, not OcrEcarData, since IsOcrEcarViewAvailable is
            // false in level mode. The refresh then requests O2Level and pHLevel in place of OCR
            // and ECAR.
            set
            {
                if (_levelMode == value) return;
                _levelMode = value;
                LineChartPrimarySeries.Clear();
                LineChartSecondarySeries.Clear();
                RaisePropertyChanged(() => LevelMode);
                RaisePropertyChanged(() => IsOcrEcarViewAvailable);
                RefreshDisplay();
            }
            get
            {
                return _levelMode;
            }
        }
        public string XAxisLabel
        {
            get
            {
                // Uses the same calculation types that AsyncRefreshY1Display and
                // AsyncRefreshY2Display request, so the labels match the plotted quantities.
                return CalculationDataType.ReturnDescription(LevelMode ? CalculationType.O2Level : CalculationType.OCR);
            }
        }
        public string YAxisLabel
        {
            get
            {
                return CalculationDataType.ReturnDescription(LevelMode ? CalculationType.pHLevel : CalculationType.ECAR);
            }
        }
        public bool IsCancelling
        {
            set
            {
                if (_isCancelling == value) return;
                _isCancelling = value;
                RaisePropertyChanged(() => IsCancelling);
            }
            get
            {
                return _isCancelling;
            }
        }
        /// <summary>
        /// True when at least one well belongs to a group that is not a background group.
        /// </summary>
        public bool HasGroups
        {
            get
            {
                const int noGroupCount = 1;
                return Assay.Plate.Wells.Count(g => g.ParentGroup != null && !g.ParentGroup.IsBackground) >= noGroupCount;
            }
        }
        public double XAxisMax
        {
            get
            {
                return _xAxisMax;
            }
            set
            {
                if (_xAxisMax == value) return;
                _xAxisMax = value;
                RaisePropertyChanged(() => XAxisMax);
            }
        }
        public double Y1AxisMin
        {
            get
            {
                return _y1AxisMin;
            }
            set
            {
                if (_y1AxisMin == value) return;
                _y1AxisMin = value;
                RaisePropertyChanged(() => Y1AxisMin);
            }
        }
        public double Y1AxisMax
        {
            get
            {
                return _y1AxisMax;
            }
            set
            {
                if (_y1AxisMax == value) return;
                _y1AxisMax = value;
                RaisePropertyChanged(() => Y1AxisMax);
            }
        }
        public double Y2AxisMin
        {
            get
            {
                return _y2AxisMin;
            }
            set
            {
                if (_y2AxisMin == value) return;
                _y2AxisMin = value;
                RaisePropertyChanged(() => Y2AxisMin);
            }
        }
        public double Y2AxisMax
        {
            get
            {
                return _y2AxisMax;
            }
            set
            {
                if (_y2AxisMax == value) return;
                _y2AxisMax = value;
                RaisePropertyChanged(() => Y2AxisMax);
            }
        }
        /// <summary>
        /// The OCR/ECAR view needs group rate data, and RefreshY1Display and RefreshY2Display fill
        /// OcrEcarData only outside level mode and well mode.
        /// </summary>
        public bool IsOcrEcarViewAvailable
        {
            get
            {
                return !LevelMode && !WellMode;
            }
        }
        /// <summary>
        /// Notifies even when the value is unchanged, so assigning the same period still refreshes
        /// bound views.
        /// </summary>
        public int OcrEcarMeasurementPeriod
        {
            get { return _ocrEcarMeasurementPeriod; }
            set
            {
                _ocrEcarMeasurementPeriod = value;
                RaisePropertyChanged(() => OcrEcarMeasurementPeriod);
            }
        }

        /// <summary>
        /// Tells AddData which part of a point to fill. Time copies the whole time-course point.
        /// Ocr fills Data2 and DataError2, and Ecar writes the ECAR rate into Data1 and DataError1,
        /// so each OcrEcarData point for a measurement period carries both rates.
        /// </summary>
        private enum DataType
        {
            Time,
            Ocr,
            Ecar
        }
        #endregion

        #region Methods

        /// <summary>
        /// Attached for each run of the background worker and removed again by its completion
        /// handler, so each RunWorkerAsync fires each handler once.
        /// </summary>
        private void WorkerSubscribe()
        {
            _RefreshWorker.DoWork += _loadBackgroundWorker_DoWork;
            _RefreshWorker.RunWorkerCompleted += _loadBackgroundWorker_RunWorkerCompleted;
        }
        private void WorkerUnSubscribe()
        {
            _RefreshWorker.DoWork -= _loadBackgroundWorker_DoWork;
            _RefreshWorker.RunWorkerCompleted -= _loadBackgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs after the background refresh. It clears the post-run refreshing flag and leaves the
        /// period captured in DoWork as the selected OCR/ECAR period. Detaching the handlers last
        /// lets the next RefreshDisplay attach them afresh.
        /// </summary>
        void _loadBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (Assay == null)
            {
                return;
            }
            PostRunView.IsRefreshing = false;
            int rCount = Assay.AssayDataSet.RateSpans.Count;
            if (_previousMeasurementPeriod == rCount - 1)
            {
                OcrEcarMeasurementPeriod = 0;
            }
            else
            {
                OcrEcarMeasurementPeriod = (rCount - 1);
            }

            OcrEcarMeasurementPeriod = _previousMeasurementPeriod;

            WorkerUnSubscribe();
        }

        /// <summary>
        /// Captures the selected OCR/ECAR period, clears all chart data and recomputes both axes on
        /// the worker thread. The display methods marshal their collection changes to the UI thread
        /// themselves. Any exception ends the work quietly, and RunWorkerCompleted still runs.
        /// </summary>
        void _loadBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (Assay == null)
            {
                return;
            }
            try
            {
                _previousMeasurementPeriod = OcrEcarMeasurementPeriod;
                PostRunView.IsRefreshing = true;
                ClearData();
                AsyncRefreshY1Display();
                AsyncRefreshY2Display();
                  
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Empties every list except OcrEcarData and CalibrationWells. When called off the UI
        /// thread it re-posts itself, because these collections are bound to the view.
        /// </summary>
        public void ClearCollections()
        {
            if (NeedInvoke)
            {
                BeginInvoke(ClearCollections);
                return;
            }

            MeasurementPeriods.Clear();
            Injections.Clear();
            ProtocolItems.Clear();
            Groups.Clear();
            Wells.Clear();
            LineChartPrimarySeries.Clear();
            LineChartSecondarySeries.Clear();
        }
        /// <summary>
        /// The order of steps matters. Flags are reset before LoadData builds the items.
        /// AssayComplete stays true during loading, so CanCancel reports false. Handlers are
        /// subscribed before the instrument starts, so events from the run reach them. StartAssay
        /// needs the loaded ProtocolItems for the initial run span. Resetting LevelMode and
        /// WellMode triggers a refresh only when their stored value changes.
        /// </summary>
        public override void SetAssay(IXfeAssay assay, TalnoZaViewModelBase backViewModel)
        {
            // The base receives null as the back view, whatever backViewModel holds.
            base.SetAssay(assay, null);
            ClearData();
            AssayComplete = true;
            Calibrating = false;
            PreCalibrating = false;
            IsCancelling = false;
            LevelMode = false;
            WellMode = false;
            ShowErrorBars = false;
            ClearAssay();
            LoadData();
            AssayComplete = false;
            SubscribeToEvents();
            StartAssay();

            SetPrimaryChartDefaults();
            SetSecondaryChartDefaults();
            RefreshDisplay();
        }

        /// <summary>
        /// Always does its work on the UI thread. Called from elsewhere, it queues itself on the
        /// application dispatcher and returns at once, so a caller cannot assume the assay has
        /// started when the call returns.
        /// </summary>
        protected virtual void StartAssay()
        {
            if (NeedInvoke)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => StartAssay()));
                return;
            }
            InstrumentController.StartAssay(Assay);
            FileManager.SetLastRunDateOnTemplate(Assay);
            // Computed after the start call, from the protocol items that LoadData built.
            TotalAssayRunTimeSpan = GetInitialTotalRunSpan();
        }

        /// <summary>
        /// Protocol item and rate events are delivered on the UI thread because their handlers
        /// touch bound collections directly. Calibration, attention and completion events come on
        /// background threads, and their handlers marshal to the UI thread where needed. The last
        /// three subscriptions use Prism's default publisher-thread delivery.
        /// </summary>
        protected virtual void SubscribeToEvents()
        {
            if (_subscriptionDone)
                return;

            EventAggregator.GetEvent<ProtocolItemChangeEvent_BG>().Subscribe(OnProtocolItemChangeEvent, ThreadOption.UIThread);
            EventAggregator.GetEvent<NewRateRangeEvent_BG>().Subscribe(OnNewRateRangeEvent, ThreadOption.UIThread);
            EventAggregator.GetEvent<CalibrationEvent_BG>().Subscribe(OnCalibrationData, ThreadOption.BackgroundThread);
            EventAggregator.GetEvent<CalibrationLEDSearchEvent_BG>().Subscribe(OnCalibrationLEDSearchData, ThreadOption.BackgroundThread);
            EventAggregator.GetEvent<ClientAttentionRequestedEvent_BG>().Subscribe(OnClientAttentionRequestedEvent, ThreadOption.BackgroundThread);
            EventAggregator.GetEvent<AssayExecutionCompletedEvent>().Subscribe(OnAssayExecutionCompleted, ThreadOption.BackgroundThread);
            EventAggregator.GetEvent<SystemStatusChangeEvent>().Subscribe(OnSystemStatusChangeEvent);

            EventAggregator.GetEvent<ProtocolItemEditEvent>().Subscribe(OnProtocolItemEdit);
            EventAggregator.GetEvent<ProtocolTimeChangeEvent>().Subscribe(OnProtocolTimeChange);
            

            _subscriptionDone = true;
        }

        protected virtual void UnsubscribeToEvents()
        {

        }
        /// <summary>
        /// Reached when a run ends, fails or is aborted. Exceptions are reported, not rethrown, so
        /// callers that run this in finally blocks go on to navigate.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                UnsubscribeToEvents();
                IsCancelling = false;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// AddProtocolInstructions must run first, because GetMixWaitMeasureTime reads the
        /// ProtocolItems it builds. The first measurement period selected below also comes from the
        /// periods it creates.
        /// </summary>
        private void LoadData()
        {
            AddProtocolInstructions();
            GetMixWaitMeasureTime();

            foreach (var well in Assay.Plate.Wells)
            {
                var wellVM = new WellViewModel(Assay, well);
                wellVM.PropertyChanged += wellVM_PropertyChanged;
                Wells.Add(wellVM);
                // Groups are deduplicated by ordinal, so many wells in one group add a single
                // WellGroup. Wells with no parent group are not added to Groups.
                if (well.ParentGroup != null && Groups.All(g => g.Ordinal != well.ParentGroup.Ordinal))
                    Groups.Add(well.ParentGroup);
            }
            _calibrationwells.Clear();
            foreach (var w in Assay.Plate.Wells)
            {
                // Channel is the row-major well index: on a plate with 12 columns, row 1 and
                // column 2 give 1 * 12 + 2 = 14. OnCalibrationData finds entries by this value.
                // Wells with no group get a fixed default color.
                _calibrationwells.Add(new WellCalibrationData()
                {
                     RowIndex = w.RowIndex,
                     ColumnIndex = w.ColumnIndex,
                     IsBackground = w.ParentGroup != null && w.ParentGroup.IsBackground,
                     WellGroupColor = w.ParentGroup == null ? new byte[] { 0xC0, 0xC0, 0xC0 } : w.ParentGroup.GroupColor,
                     Channel = (w.RowIndex * Assay.Plate.ColumnCount) + w.ColumnIndex
                });
            }
            // Assigned to the field, so no change notification fires during loading.
            if (SelectedMeasurement == null && MeasurementPeriods.Count > 0)
            {
                _selectedMeasurement = MeasurementPeriods[0];
            }
            CalculateXaxis();

        }
        /// <summary>
        /// Takes the first measurement or injection item with at least three commands and reads its
        /// commands 0, 1 and 2 as the mix, wait and measure durations. If no item qualifies, the
        /// fields keep whatever they held.
        /// </summary>
        private void GetMixWaitMeasureTime()
        {
            foreach (var p in ProtocolItems)
            {
                if (p.Commands.Count > 2)
                {
                    if (p is MeasurementViewItem || p is InjectionViewItem)
                    {
                        _mixTime = p.Commands[0].Duration;
                        _waitTime = p.Commands[1].Duration;
                        _measureTime = p.Commands[2].Duration;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same calculation as EstimatedTimeOfCompletion, except that the calibration timeout is
        /// always included, giving the full expected length of the run at its start.
        /// </summary>
        private TimeSpan GetInitialTotalRunSpan()
        {
            var totalSpan = new TimeSpan();
            var timeToTakeInReaderIfCalibrationMsgSent = TimeSpan.FromMinutes(ConfigurationService.Get<double>(ConfigurationSetting.TimeTillCalibrationFails));
            totalSpan = totalSpan.Add(timeToTakeInReaderIfCalibrationMsgSent);
            if (ProtocolItems[0] is CalibrationViewItem &&
                ((CalibrationViewItem)ProtocolItems[0]).EqualibrateAfterCalibrate)
            {
                var duration = 0.0;
                foreach (var command in ProtocolItems[0].Commands)
                {
                    duration += command.Duration.TotalMilliseconds;
                }
                if (ProtocolItems[0].IsComplete && _isEquilibrateStart && ProtocolItems[0].NumberOfProtocolSteps != ProtocolItems[0].CurrentProtocolStep)
                {
                    duration = (duration * (ProtocolItems[0].NumberOfProtocolSteps - ProtocolItems[0].CurrentProtocolStep)) / ProtocolItems[0].NumberOfProtocolSteps;
                }
                totalSpan = totalSpan.Add(TimeSpan.FromMilliseconds(duration));
            }
            for (int i = 1; i < ProtocolItems.Count; i++)
            {
                foreach (var subInstruction in ProtocolItems[i].Commands)
                {
                    totalSpan = totalSpan.Add(subInstruction.TimeLeft);
                }
            }
            return TimeSpan.FromMinutes(totalSpan.TotalMinutes);
        }

        /// <summary>
        /// XAxisMax is elapsed time plus remaining time plus a 4-minute margin. Elapsed time runs
        /// from the start of the first Measure history entry, or of the first entry when there is
        /// no Measure, to the end of the last entry. Example: 30.2 minutes elapsed and 45.5
        /// remaining give Math.Round(79.7) = 80. Math.Round uses banker's rounding, so 80.5 would
        /// also give 80.
        /// </summary>
        protected void CalculateXaxis()
        {
            // Update the x axis max with the protocol information
            var extraTimetoAdd = System.TimeSpan.FromSeconds(0);
            if (Assay.AssayDataSet.CommandHistory != null && Assay.AssayDataSet.CommandHistory.Count > 0)
            {
                var lastmeasCommandHistory = Assay.AssayDataSet.CommandHistory.Last();
                var firstMeasCommandHistory = Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => h.CommandName == "Measure");
                if (firstMeasCommandHistory == null)
                {
                    firstMeasCommandHistory = Assay.AssayDataSet.CommandHistory.First();
                }
                extraTimetoAdd = lastmeasCommandHistory.EndTime - firstMeasCommandHistory.StartTime;
            }
            foreach (var protItem in ProtocolItems)
            {
                // Calibration items and completed items are skipped. Within the remaining items,
                // only commands not yet flagged HasOccured add time.
                if (!(protItem is CalibrationViewItem) && !protItem.IsComplete)
                {
                    foreach (var item in protItem.Commands)
                    {
                        // If the command has not already occurred, then we should add the time.
                        if (!item.HasOccured)
                        {
                            extraTimetoAdd += item.TimeLeft;
                        }
                    }
                }
            }
            XAxisMax = Math.Round(4.0 + extraTimetoAdd.TotalMinutes, 0);
        }
        /// <summary>
        /// Any change to a well's selection rebuilds the charts from scratch, because the
        /// calculator receives only the channels of selected wells.
        /// </summary>
        void wellVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                lock (LockObject)
                {
                    ClearData();
                    RefreshDisplay();
                }
            }
        }
        /// <summary>
        /// Clears the Y1 series and the OCR/ECAR data. Off the UI thread, BeginInvoke only queues
        /// the work, so the clearing happens after the caller moves on.
        /// </summary>
        private void ClearPrimaryData()
        {
            if (NeedInvoke)
            {
                BeginInvoke(ClearPrimaryData);
                return;
            }

            LineChartPrimarySeries.Clear();
            OcrEcarData.Clear();
        }
        private void ClearSecondaryData()
        {
            if (NeedInvoke)
            {
                BeginInvoke(ClearSecondaryData);
                return;
            }
            LineChartSecondarySeries.Clear();
        }
        /// <summary>
        /// Off the UI thread, the clear is only queued; it runs in dispatcher order, not before the
        /// caller's next statement.
        /// </summary>
        private void ClearData()
        {
            if (NeedInvoke)
            {
                BeginInvoke(ClearData);
                return;
            }

            LineChartPrimarySeries.Clear();
            OcrEcarData.Clear();

            LineChartSecondarySeries.Clear();
        }
        /// <summary>
        /// Clears the lists built from the assay but not the chart series; SetAssay calls ClearData
        /// separately for those.
        /// </summary>
        private void ClearAssay()
        {
            if (NeedInvoke)
            {
                BeginInvoke(ClearAssay);
                return;
            }
            ProtocolItems.Clear();
            Injections.Clear();
            Groups.Clear();
            Wells.Clear();
            MeasurementPeriods.Clear();
        }

        /// <summary>
        /// Creates an injection marker 0.05 minutes wide at the current estimated start, for the
        /// first associated port, and adds it to both Injections and MeasurementPeriods.
        /// CycleCommand -1 is the key that ProcessInject uses to activate it. When the instruction
        /// has no port, nothing is added and null is returned, so the caller has no previous
        /// injection to stack the next label against.
        /// </summary>
        private InjectionDisplayPeriod AddNewInjectionInstruction(InjectionInstruction instruction, ref int currentIndex, ref double estimatedStartTime, Thickness labelMargin)
        {
            if (instruction.AssociatedPorts.Count <= 0)
            {
                TraceHelper.WriteWarning("Injection instrunction has no associated ports. {0}", instruction.InstructionName);
                return null;
            }
            TraceHelper.WriteInfo("Injection instrunction {0}", instruction.AssociatedPorts[0]);
            var tempINj = new InjectionDisplayPeriod
            {
                ProtocolIndex = instruction.Position,
                CycleCommand = -1,
                DisplayName = instruction.InstructionName,
                DisplayIndex = 0,
                IndexPosition = currentIndex,
                Name = instruction.InstructionName,
                Start = estimatedStartTime,
                Duration = 0.05,
                IsInjection = true,
                IsEstimated = true,
                Tag = "Injection",
                LabelMargin = labelMargin,
                Port = (int)instruction.AssociatedPorts[0]
            };
            // A start of exactly 0 is moved to 0.05, so an injection at the very beginning sits
            // just inside the time axis.
            if (tempINj.Start == 0)
            {
                tempINj.Start = 0.05;
            }
            TraceHelper.WriteInfo("Injection {0} starting at {1}", instruction.Position, estimatedStartTime);
            Injections.Add(tempINj);
            MeasurementPeriods.Add(tempINj);

            return tempINj;
        }

        /// <summary>
        /// Adds one display period per loop cycle. From the second cycle on, the start moves
        /// forward by mix plus wait time before the period, and after each period it advances by
        /// the measure time. Example: LoopCount 3, mix 3, wait 2, measure 3, starting at 0 give
        /// periods starting at 0, 8 and 16 and leave estimatedStartTime at 19.
        /// </summary>
        private void AddNewMeasurementInstruction(MeasurementPeriod instruction, int position, ref int currentIndex, ref double estimatedStartTime)
        {
            try
            {
                var cycleCommand = 0;
                for (int cycle = 0; cycle < instruction.LoopCount; cycle++)
                {
                    if (cycleCommand != 0)
                    {
                        estimatedStartTime = estimatedStartTime + (instruction.MixTime.TotalMinutes + instruction.WaitTime.TotalMinutes);
                    }

                    // IndexPosition takes the index before the increment and Name the value after
                    // it, so Name is one-based. DisplayIndex counts every period already added,
                    // injection markers included.
                    var measPeriod = new MeasurementDisplayPeriod
                                         {
                                             ProtocolIndex = position,
                                             CycleCommand = cycleCommand,
                                             DisplayName = instruction.InstructionName,
                                             DisplayIndex = MeasurementPeriods.Count + 1,
                                             IndexPosition = currentIndex++,
                                             Name = currentIndex.ToString(CultureInfo.InvariantCulture),
                                             Start = estimatedStartTime,
                                             Duration = instruction.MeasureTime.TotalMinutes,
                                             Tag = null
                                         };

                    TraceHelper.WriteInfo("Measurement Period {0} starting at {1}", measPeriod.DisplayName, estimatedStartTime);
                    AddMeasurementPeriod(measPeriod);

                    cycleCommand++;
                    estimatedStartTime = estimatedStartTime + instruction.MeasureTime.TotalMinutes;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Adds on the UI thread; from any other thread the add is queued on the dispatcher.
        /// </summary>
        private void AddMeasurementPeriod(MeasurementDisplayPeriod measPeriod)
        {
            if (NeedInvoke)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => AddMeasurementPeriod(measPeriod)));
                return;
            }
            MeasurementPeriods.Add(measPeriod);
        }
        /// <summary>
        /// Marks the display period for this instruction position and cycle as occurred, and
        /// replaces an estimated injection start with the measured one. Times are minutes since the
        /// start of the first Measure in the command history, the same origin CalculateXaxis uses.
        /// Example: an Inject entry starting 25.5 minutes after that Measure sets Start to 25.5 and
        /// IsEstimated to false, which also stops OnProtocolItemEdit from shifting it.
        /// </summary>
        private void ActivateInstruction(int position, int index)
        {
            try
            {
                var calEndCommandHistory = Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => h.CommandName == "Measure");
                if (MeasurementPeriods.Count <= 0) return;

                var measPeriod = MeasurementPeriods.FirstOrDefault(mp => mp.ProtocolIndex == position && mp.CycleCommand == index);
                if (measPeriod != null) measPeriod.HasOccurred = true;

                // Injection markers have CycleCommand -1, so only the call from ProcessInject can
                // match one here.
                var injection = Injections.FirstOrDefault(mp => mp.ProtocolIndex == position && mp.CycleCommand == index);
                if (injection != null)
                {
                    var currentCommandHistory = Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => h.CommandName == "Inject" && h.CommandIndex == injection.ProtocolIndex);
                    if (currentCommandHistory != null && calEndCommandHistory != null)
                    {
                        injection.Start = (currentCommandHistory.StartTime - calEndCommandHistory.StartTime).TotalMinutes;
                        injection.IsEstimated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Walks the protocol once, in order, creating the non-editable view items and the
        /// estimated display periods while estimatedStartTime accumulates the expected schedule in
        /// minutes. A calibration instruction adds a view item but no time, so the estimated
        /// timeline begins with the instructions that follow it.
        /// </summary>
        private void AddProtocolInstructions()
        {
            var estimatedStartTime = 0d;
            var currentIndex = 0;
            InjectionDisplayPeriod lastInjection = null;

            foreach (InstructionBase instruction in Assay.Protocol.Instructions)
            {
                if (instruction is MeasurementInstruction)
                {
                    TraceHelper.WriteInfo("Protocol Instruction - Measure");
                    var measurement = instruction as MeasurementInstruction;
                    ProtocolItems.Add(new MeasurementViewItem(measurement, Assay) { IsEditable = false, Icon = "{StaticResource Protocol_Measure_Icon}" });

                    AddNewMeasurementInstruction(measurement, instruction.Position, ref currentIndex, ref estimatedStartTime);
                }
                else if (instruction is InjectionInstruction)
                {
                    TraceHelper.WriteInfo("Protocol Instruction - Injection");
                    ProtocolItems.Add(new InjectionViewItem(instruction as InjectionInstruction, Assay) { IsEditable = false, Icon = "{StaticResource Protocol_Injection_Icon}" });

                    var injection = instruction as InjectionInstruction;
                    var labelMargin = new Thickness(0, 5, 5, 5);
                    // When this injection would start within 0.1 minutes of the previous one, its
                    // label is moved 15 below the previous label so the two labels do not overlap.
                    if (lastInjection != null && Math.Abs(lastInjection.Start - estimatedStartTime) < 0.1)
                    {
                        labelMargin.Top = lastInjection.LabelMargin.Top + 15;
                    }
                    lastInjection = AddNewInjectionInstruction(injection, ref currentIndex, ref estimatedStartTime, labelMargin);
                    if (injection.MeasureAfterInjection)
                    {
                        TraceHelper.WriteInfo("Protocol Instruction - Measure after Injection");
                        // When there are cycles to run, the first measurement after the injection
                        // also waits for one mix and one wait. A plain measurement instruction's
                        // first cycle starts immediately.
                        if (injection.LoopCount > 0)
                        {
                            estimatedStartTime += injection.MixTime.TotalMinutes + injection.WaitTime.TotalMinutes;
                        }
                        AddNewMeasurementInstruction(injection, instruction.Position, ref currentIndex, ref estimatedStartTime);
                    }
                }
                else if (instruction is CustomCycleInstruction)
                {
                    // Each instrument command of a custom cycle becomes its own view item and
                    // advances the estimate by its duration.
                    foreach (var command in (instruction as CustomCycleInstruction).InstrumentCommands)
                    {
                        ProtocolItems.Add(new CustomViewItem((instruction as CustomCycleInstruction), command, Assay) { IsEditable = false });
                        TraceHelper.WriteInfo("Protocol Instruction {0}", command.GetType());
                        estimatedStartTime += command.Duration.TotalMinutes;
                    }
                }
                else if (instruction is CalibrationInstruction)
                {
                    TraceHelper.WriteInfo("Adding calibration period");
                    ProtocolItems.Add(new CalibrationViewItem(instruction as CalibrationInstruction, Assay) { IsEditable = false, Icon = "{StaticResource Protocol_Calibrate_Icon}" });
                }
            }
        }

        /// <summary>
        /// Fits the primary axis to the data, error bars included, in steps of 0.5, or falls back
        /// to the defaults when there are no series. An all-zero range is widened to -1 to 1 so the
        /// axis keeps a nonzero span.
        /// </summary>
        private void UpdateY1Axis()
        {
            if (NeedInvoke)
            {
                BeginInvoke(UpdateY1Axis);
                return;
            }

            if (LineChartPrimarySeries != null && LineChartPrimarySeries.Count > 0)
            {
                var autoMin = GetAutoMin(LineChartPrimarySeries);
                var autoMax = GetAutoMax(LineChartPrimarySeries);

                if (autoMin == 0 && autoMax == 0)
                {
                    autoMin -= 1;
                    autoMax += 1;
                }

                // RoundFloor and RoundCeiling each receive the opposite bound; the helpers define
                // how that bound affects the rounding.
                Y1AxisMin = autoMin.RoundFloor(autoMax);
                Y1AxisMax = autoMax.RoundCeiling(autoMin);
            }
            else
            {
                SetPrimaryChartDefaults();
            }
        }

        /// <summary>
        /// Same fitting for the secondary axis, without the widening of an all-zero range.
        /// </summary>
        private void UpdateY2Axis()
        {
            if (NeedInvoke)
            {
                BeginInvoke(UpdateY2Axis);
                return;
            }

            if (LineChartSecondarySeries != null && LineChartSecondarySeries.Count > 0)
            {
                var autoMin = GetAutoMin(LineChartSecondarySeries);
                var autoMax = GetAutoMax(LineChartSecondarySeries);

                Y2AxisMin = autoMin.RoundFloor(autoMax);
                Y2AxisMax = autoMax.RoundCeiling(autoMin);
            }
            else
            {
                SetSecondaryChartDefaults();
            }
        }

        /// <summary>
        /// Lowest value minus its error across all series, rounded down to a multiple of 0.5. A
        /// series with no points contributes int.MaxValue, so it never sets the minimum. Example:
        /// 3.7 becomes 3.5 and -0.2 becomes -0.5. If anything throws, the result is 0.
        /// </summary>
        private static double GetAutoMin(IEnumerable<WellGroupViewModel> series)
        {
            var seriesList = series as IList<WellGroupViewModel> ?? series.ToList();
            if (series == null || !seriesList.Any())
                return 0;

            var rst = 0.0;
            try
            {
                //Get minimum value 
                rst = seriesList.Min(p => p.Data.Count > 0 ? p.Data.Min(d => d.Data2 - d.DataError2) : int.MaxValue);
                //Be sure to ajust the value minus error but let some gap for display               
                rst = Math.Floor(rst / 0.5) * 0.5;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Ignore(ex);
            }
            return rst;
        }

        /// <summary>
        /// Highest value plus its error across all series, rounded up to a multiple of 0.5. A
        /// series with no points contributes int.MinValue, so it never sets the maximum. Example:
        /// 4.1 becomes 4.5 and -0.7 becomes -0.5.
        /// </summary>
        private static double GetAutoMax(IEnumerable<WellGroupViewModel> series)
        {
            var seriesList = series as IList<WellGroupViewModel> ?? series.ToList();
            if (series == null || !seriesList.Any())
                return 0;

            double rst = 0;
            try
            {
                //Get maximum value 
                rst = seriesList.Max(p => p.Data.Count > 0 ? p.Data.Max(d => d.Data2 + d.DataError2) : int.MinValue);
                //Be sure to ajust the value plus error but let some gap for display               
                rst = Math.Ceiling(rst / 0.5) * 0.5;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Ignore(ex);
            }
            return rst;
        }

        #endregion

        #region Events
        #region SubscriptionsEvents

        /// <summary>
        /// Delivered on the UI thread. The step-specific handler runs first, then
        /// UpdateProtocolItemStatus marks which items are running, and only then is the completion
        /// estimate re-raised, so it reflects the updated command states. Exceptions are reported
        /// here, not rethrown.
        /// </summary>
        protected void OnProtocolItemChangeEvent(ProtocolItemChange obj)
        {
            if (Assay == null)
            {
                return;
            }
            try
            {
                lock (_instructionLockObj)
                {
                    if (_lastCommandWasMeasure)
                    {
                        _lastCommandWasMeasure = false;
                    }
                }
                TraceHelper.WriteInfo("Protocol Change: Instruction={0} Command={1} Time: {2}", obj.Instruction, obj.ProtocolIndex, obj.TimeSinceStart.TotalMinutes);

                switch (obj.ProtocolIndex)
                {
                    case ProtocolSubInstruction.PreCalibrate:
                        ProcessPreCalibrate();
                        break;
                    case ProtocolSubInstruction.CoarseCalibrate:
                        ProcessCoarseCalibrate();
                        break;
                    case ProtocolSubInstruction.OffsetCalibrate:
                        ProcessOffsetCalibrate();
                        break;
                    case ProtocolSubInstruction.FineCalibrate:
                        ProcessFineCalibrate();
                        break;
                    case ProtocolSubInstruction.GainCalibrate:
                        ProcessGainCalibrate();
                        break;
                    case ProtocolSubInstruction.LoopStart:
                        ProcessLoopStart();
                        break;
                    case ProtocolSubInstruction.Inject:
                        ProcessInject(obj);
                        break;
                    case ProtocolSubInstruction.Mix:
                        ProcessMix(obj);
                        break;
                    case ProtocolSubInstruction.Wait:
                        ProcessWait(obj);
                        break;
                    case ProtocolSubInstruction.Measure:
                        ProcessMeasure(obj);
                        break;
                    case ProtocolSubInstruction.LoopEnd:
                        ProcessLoopEnd(obj);
                        break;
                    case ProtocolSubInstruction.Calibrate:
                        ProcessCalibrate(obj);
                        break;
                    case ProtocolSubInstruction.Equilibrate:
                        ProcessEquilibrate();
                        break;
                    case ProtocolSubInstruction.ActualCalibrationIsDone:
                        CalibrationIsDone();
                        break;
                }

                UpdateProtocolItemStatus(obj);

                RaisePropertyChanged(() => EstimatedTimeOfCompletion);
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// PreCalibrate is the only step that turns PreCalibrating on. The other calibration phases
        /// below keep Calibrating on and turn PreCalibrating off.
        /// </summary>
        private void ProcessPreCalibrate()
        {
            Calibrating = true;
            PreCalibrating = true;
        }

        private void ProcessCoarseCalibrate()
        {
            Calibrating = true;
            PreCalibrating = false;
        }

        private void ProcessFineCalibrate()
        {
            Calibrating = true;
            PreCalibrating = false;
        }

        private void ProcessGainCalibrate()
        {
            Calibrating = true;
            PreCalibrating = false;
        }

        private void ProcessOffsetCalibrate()
        {
            Calibrating = true;
            PreCalibrating = false;
        }

        private void ProcessLoopStart()
        {

        }

        /// <summary>
        /// Passing -1 matches the injection marker, whose CycleCommand is -1, rather than any
        /// measurement cycle.
        /// </summary>
        private void ProcessInject(ProtocolItemChange obj)
        {
            ActivateInstruction(obj.Instruction, -1);
        }

        /// <summary>
        /// obj.Instruction is a one-based position, so minus one gives the ProtocolItems index, and
        /// LoopStatus picks which Mix command of that item started. Example: commands Mix, Wait,
        /// Measure, Mix, Wait, Measure with LoopStatus 1 mark the second Mix. Reaching a cycle step
        /// means calibration is over, so CalibrationIsDone runs first.
        /// </summary>
        private void ProcessMix(ProtocolItemChange obj)
        {
            ActivateInstruction(obj.Instruction, obj.LoopStatus);
            CalibrationIsDone();
            var mixCommandList = ProtocolItems[obj.Instruction - 1].Commands.Where(c => c is MixCommand).ToList();
            if (mixCommandList.Count > obj.LoopStatus)
            {
                mixCommandList[obj.LoopStatus].StartingTime = DateTime.Now;
                mixCommandList[obj.LoopStatus].HasOccured = true;
                mixCommandList[obj.LoopStatus].IsActive = true;
            }
        }

        /// <summary>
        /// Same pattern as ProcessMix, for the LoopStatus-th Wait command. The count check skips a
        /// LoopStatus past the last Wait.
        /// </summary>
        private void ProcessWait(ProtocolItemChange obj)
        {
            ActivateInstruction(obj.Instruction, obj.LoopStatus);
            CalibrationIsDone();
            var waitCommandList = ProtocolItems[obj.Instruction - 1].Commands.Where(c => c is WaitCommand).ToList();
            if (waitCommandList.Count > obj.LoopStatus)
            {
                waitCommandList[obj.LoopStatus].StartingTime = DateTime.Now;
                waitCommandList[obj.LoopStatus].HasOccured = true;
                waitCommandList[obj.LoopStatus].IsActive = true;
            }
        }

        /// <summary>
        /// Besides marking the Measure command as started, this starts a display refresh so new
        /// measurement data reaches the charts.
        /// </summary>
        private void ProcessMeasure(ProtocolItemChange obj)
        {
            ActivateInstruction(obj.Instruction, obj.LoopStatus);
            CalibrationIsDone();
            _lastCommandWasMeasure = true;
            var measureCommandList = ProtocolItems[obj.Instruction - 1].Commands.Where(c => c is MeasureCommand).ToList();
            if (measureCommandList.Count > obj.LoopStatus)
            {
                measureCommandList[obj.LoopStatus].StartingTime = DateTime.Now;
                measureCommandList[obj.LoopStatus].HasOccured = true;
                measureCommandList[obj.LoopStatus].IsActive = true;
            }
            RefreshDisplay();
        }

        /// <summary>
        /// Equilibration belongs to the calibration item at index 0. Setting _isEquilibrateStart
        /// makes the time estimates count only that item's remaining share.
        /// </summary>
        private void ProcessEquilibrate()
        {
            CalibrationIsDone();

            var commandList = ProtocolItems[0].Commands.FirstOrDefault(c => c is EquilibrateCommand);
            if (commandList != null)
            {
                commandList.StartingTime = DateTime.Now;
                commandList.HasOccured = true;
                commandList.IsActive = true;
            }
            _isEquilibrateStart = true;
        }
        private void ProcessCalibrate(ProtocolItemChange obj)
        {
            // Calibration is ongoing. Mark the Prerun calibration as false and manual calibration as true.
            PreCalibrating = false;
            //Calibration should only be marked as complete if there is a completion status.
            Calibrating = true;
            // Clearing the flag lets CalibrationIsDone publish CalibrationComplete again for this
            // calibration.
            _calibrationNotificationIsSent = false;
            _isEquilibrateStart = false;
            GettingStarted = false;
            var commandList = ProtocolItems[obj.Instruction - 1].Commands.FirstOrDefault(c => c is CalibrationCommand);
            if (commandList != null)
            {
                commandList.StartingTime = DateTime.Now;
                commandList.HasOccured = true;
                commandList.IsActive = true;
            }
        }

        /// <summary>
        /// Items before the current one are all marked complete. The current item is marked
        /// complete only when the finished loop was its last cycle. Example: Instruction 3 with
        /// CycleCount 3 marks items 0 and 1, and marks item 2 only when LoopStatus is 2 or more.
        /// The x axis is then recomputed, because completed items no longer add remaining time.
        /// </summary>
        private void ProcessLoopEnd(ProtocolItemChange obj)
        {
            for (int counter = 0; counter <= obj.Instruction - 1; counter++) // obj.Instruction is +1 
            {
                ProtocolViewItem instructItm = ProtocolItems[counter];
                if (instructItm != null)
                {
                    if (obj.Instruction - 1 > counter
                        || (obj.Instruction - 1 == counter && instructItm.CycleCount - 1 <= obj.LoopStatus))
                        ProtocolItems[counter].IsComplete = true;
                }
                else
                    ProtocolItems[counter].IsComplete = true;
            }

            RefreshDisplay();
            CalculateXaxis();
        }

        /// <summary>
        /// An item matches an event when its Position equals the event's instruction. The exception
        /// is Equilibrate and Calibrate events, which match every calibration item instead. A
        /// matching item becomes running only for the listed step kinds, so Inject, LoopStart,
        /// LoopEnd and ActualCalibrationIsDone leave it idle, and every non-matching item is set
        /// idle. Each item has its own try block, so one failure does not skip the rest.
        /// </summary>
        private void UpdateProtocolItemStatus(ProtocolItemChange obj)
        {
            TraceHelper.WriteDebug("Protocol Idx: {0} Loop Count: {1} Step: {2}", obj.Instruction, obj.LoopStatus, obj.ProtocolIndex);
            foreach (var protocolItem in ProtocolItems)
            {
                try
                {
                    if ((protocolItem != null && protocolItem.Position == obj.Instruction &&
                         obj.ProtocolIndex != ProtocolSubInstruction.Equilibrate && obj.ProtocolIndex != ProtocolSubInstruction.Calibrate)
                        || (obj.ProtocolIndex == ProtocolSubInstruction.Equilibrate && protocolItem is CalibrationViewItem)
                        || (obj.ProtocolIndex == ProtocolSubInstruction.Calibrate && protocolItem is CalibrationViewItem))
                    {
                        protocolItem.IsActiveAndRunning = obj.ProtocolIndex == ProtocolSubInstruction.Mix
                                          || obj.ProtocolIndex == ProtocolSubInstruction.Measure
                                          || obj.ProtocolIndex == ProtocolSubInstruction.Wait
                                          || obj.ProtocolIndex == ProtocolSubInstruction.PreCalibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.Calibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.Equilibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.CoarseCalibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.FineCalibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.GainCalibrate
                                          || obj.ProtocolIndex == ProtocolSubInstruction.OffsetCalibrate;
                        // The step counter is reset on every matching event before
                        // SetCurrentStatus applies the new status.
                        protocolItem.CurrentProtocolStep = 0;

                        if (protocolItem.IsActiveAndRunning)
                        {
                            protocolItem.SetCurrentStatus(obj.LoopStatus, obj.Instruction, obj.ProtocolIndex, obj.EstimateDuration);
                        }
                    }
                    else if (protocolItem != null)
                    {
                        protocolItem.IsActiveAndRunning = false;
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Marks the calibration item complete on every call, but publishes CalibrationComplete
        /// only once per calibration. The attention handler checks the same flag, so whichever
        /// reaches the end of calibration first publishes.
        /// </summary>
        private void CalibrationIsDone()
        {
            ProtocolItems[0].IsComplete = true;

            if (_calibrationNotificationIsSent)
            {
                return;
            }
            EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.CalibrationComplete, Assay = Assay });
            _calibrationNotificationIsSent = true;
        }

        private void OnNewRateRangeEvent(RateRangeEventData obj)
        {
            if (Assay == null)
            {
                return;
            }
            try
            {
                RefreshDisplay();
            }
            catch (Exception e)
            {
                ExceptionHelper.HandleException(e);
            }

        }

        /// <summary>
        /// Does its work on the UI thread. When the post-run view came from settings or asked for a
        /// special refresh, the rebuild goes through the background worker, and a request that
        /// arrives while the worker is busy is dropped. Otherwise the two axes are recomputed on
        /// separate thread-pool tasks.
        /// </summary>
        protected void RefreshDisplay()
        {
            if (Assay == null)
            {
                return;
            }
            if (NeedInvoke)
            {
                BeginInvoke(RefreshDisplay);
                return;
            }
            if (PostRunView.DisplayedFromSettings || PostRunView.SpecialRefresh)
            {
                if (!_RefreshWorker.IsBusy)
                {
                    WorkerSubscribe();
                    _RefreshWorker.RunWorkerAsync();
                }
                return;
            }

            // The tasks are not awaited, so RefreshDisplay returns before any data is calculated.
            Task.Factory.StartNew(AsyncRefreshY1Display);
            Task.Factory.StartNew(AsyncRefreshY2Display);
        }

        /// <summary>
        /// Runs off the UI thread under the Y1 lock. Only the channels of selected wells are sent
        /// to the calculator. With no measurement periods the calculator is not called, and the
        /// new, unfilled results are passed on.
        /// </summary>
        private void AsyncRefreshY1Display()
        {
            try
            {
                var displayType = LevelMode ? CalculationType.O2Level : CalculationType.OCR;
                lock (_calculationLock1)
                {
                    ICalculatedResult data1 = new CalculatedResult();
                    ICalculatedResult data2 = new CalculatedResult();
                    // Assigned to the field, so no change notification is raised from this worker
                    // thread.
                    if (SelectedMeasurement == null && MeasurementPeriods.Count > 0)
                    {
                        _selectedMeasurement = MeasurementPeriods[0];
                    }

                    if (SelectedMeasurement != null && MeasurementPeriods.Count > 0)
                    {
                        var channels = Wells.Where(w => w.IsSelected).Select(well => well.Channel).ToList();// Should send only the wells which are checked.
                        RuntimeCalculator.Calculate(Assay, displayType, ref data1, ref data2, true, channels);
                    }

                    // Well mode charts the first calculator result and group mode the second.
                    RefreshY1Display((WellMode ? data1 : data2) as CalculatedResult);
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Same flow as AsyncRefreshY1Display, under its own lock, for pHLevel or ECAR.
        /// </summary>
        private void AsyncRefreshY2Display()
        {
            try
            {
                var displayType = LevelMode ? CalculationType.pHLevel : CalculationType.ECAR;
                lock (_calculationLock2)
                {
                    ICalculatedResult data1 = new CalculatedResult();
                    ICalculatedResult data2 = new CalculatedResult();
                    if (SelectedMeasurement == null && MeasurementPeriods.Count > 0)
                    {
                        _selectedMeasurement = MeasurementPeriods[0];
                    }
                    if (SelectedMeasurement != null && MeasurementPeriods.Count > 0)
                    {
                        var channels = Wells.Where(w => w.IsSelected).Select(well => well.Channel).ToList();// Should send only the wells which are checked.
                        RuntimeCalculator.Calculate(Assay, displayType, ref data1, ref data2, true, channels);
                    }

                    RefreshY2Display((WellMode ? data1 : data2) as CalculatedResult);
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Used by SetAssay and whenever UpdateY1Axis finds no series.
        /// </summary>
        private void SetPrimaryChartDefaults()
        {
            if (LevelMode)
            {
                Y1AxisMin = 130;
                Y1AxisMax = 170;
            }
            else
            {
                Y1AxisMin = 0;
                Y1AxisMax = 100;
            }
        }

        /// <summary>
        /// Used by SetAssay and whenever UpdateY2Axis finds no series.
        /// </summary>
        private void SetSecondaryChartDefaults()
        {
            if (LevelMode)
            {
                Y2AxisMin = 6;
                Y2AxisMax = 8;
            }
            else
            {
                Y2AxisMin = 0;
                Y2AxisMax = 100;
            }
        }

        /// <summary>
        /// Re-posted to the UI thread because it changes bound collections. The selected
        /// measurement follows the latest period that has occurred, or the first period before any
        /// has. In group mode outside level mode it also fills the OCR half of each OcrEcarData
        /// point.
        /// </summary>
        private void RefreshY1Display(CalculatedResult data)
        {
            if (data.DataMatrix.Count < 1)
            {
                return;
            }
            if (NeedInvoke)
            {
                BeginInvoke(() => RefreshY1Display(data));
                return;
            }

            if (data == null)
            {
                UpdateY1Axis();
                return;
            }

            try
            {
                var key = CalculationDataType.ReturnName(LevelMode ? CalculationType.O2Level : CalculationType.OCR);

                var measPeriod = MeasurementPeriods.LastOrDefault(mp => mp.HasOccurred);

                if (measPeriod == null && MeasurementPeriods.Count > 0)
                {
                    measPeriod = MeasurementPeriods[0];
                }

                // Assigning the property notifies the view, unlike the direct field writes in the
                // async refresh methods.
                SelectedMeasurement = measPeriod;

                if (WellMode)
                {
                    AddWellData(LineChartPrimarySeries, data, key);
                }
                else
                {
                    AddGroupData(LineChartPrimarySeries, data, key, DataType.Time);
                    if (!LevelMode)
                    {
                        AddGroupData(OcrEcarData, data, key, DataType.Ocr);
                    }
                }

                UpdateY1Axis();
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Mirror of RefreshY1Display for the secondary axis. In group mode outside level mode it
        /// fills the ECAR half of the OcrEcarData points.
        /// </summary>
        private void RefreshY2Display(CalculatedResult data)
        {
            if (data.DataMatrix.Count < 1)
            {
                return;
            }
            if (NeedInvoke)
            {
                BeginInvoke(() => RefreshY2Display(data));
                return;
            }

            if (data == null)
            {
                UpdateY2Axis();
                return;
            }
            try
            {
                var key = CalculationDataType.ReturnName(LevelMode ? CalculationType.pHLevel : CalculationType.ECAR);

                var measPeriod = MeasurementPeriods.LastOrDefault(mp => mp.HasOccurred);

                if (measPeriod == null && MeasurementPeriods.Count > 0)
                {
                    measPeriod = MeasurementPeriods[0];
                }
                SelectedMeasurement = measPeriod;

                if (WellMode)
                {
                    AddWellData(LineChartSecondarySeries, data, key);
                }
                else
                {
                    AddGroupData(LineChartSecondarySeries, data, key, DataType.Time);
                    if (!LevelMode)
                    {
                        AddGroupData(OcrEcarData, data, key, DataType.Ecar);
                    }

                }

                UpdateY2Axis();
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Builds one series per selected well, keyed by channel and created on first use from the
        /// well's text and colors; unselected wells get no series. Runs under the shared static
        /// lock, so it cannot interleave with a selection-driven rebuild.
        /// </summary>
        private void AddWellData(ObservableCollection<WellGroupViewModel> series, CalculatedResult data, string key)
        {
            lock (LockObject)
            {
                var channels = Wells.Where(w => w.IsSelected).Select(well => well.Channel).ToList();
                foreach (var well in Wells)
                {
                    if (!channels.Contains(well.Channel))
                    {
                        continue;
                    }
                    var wellGroup = series.FirstOrDefault(g => g.Key == well.Channel);
                    if (wellGroup == null)
                    {
                        wellGroup = new WellGroupViewModel(new WellGroup { IsBackground = well.WellGroup != null && well.WellGroup.IsBackground, Ordinal = well.Channel, GroupName = well.WellText, GroupColor = well.WellGroupColor })
                                        {
                                            Key = well.Channel,
                                            GroupName = well.GroupName,
                                            GroupColor = well.WellGroupColor
                                        };
                        series.Add(wellGroup);
                    }

                    AddData(data, wellGroup, LevelMode, key, DataType.Time);
                }
            }
        }
        
        /// <summary>
        /// Builds one series per group, keyed by group ordinal and created on first use. A new
        /// series starts with the current OcrEcarMeasurementPeriod as its selected measurement.
        /// Holds the same shared lock as AddWellData.
        /// </summary>
        private void AddGroupData(ObservableCollection<WellGroupViewModel> series, CalculatedResult data, string key, DataType dataType)
        {
            lock (LockObject)
            {
                foreach (var group in Groups)
                {
                    var wellGroup = series.FirstOrDefault(g => g.Key == group.Ordinal);
                    if (wellGroup == null)
                    {
                        wellGroup = new WellGroupViewModel(new WellGroup { Ordinal = group.Ordinal, GroupName = group.GroupName, GroupColor = group.GroupColor, IsBackground = group.IsBackground })
                                        {
                                            Key = group.Ordinal,
                                            GroupName = group.GroupName,
                                            GroupColor = group.GroupColor,
                                            SelectedMeasurement = OcrEcarMeasurementPeriod,
                                        };
                        series.Add(wellGroup);
                    }
                    TraceHelper.WriteDebug("Add {0} data to group {1}", key, wellGroup.GroupName);
                    AddData(data, wellGroup, LevelMode, key, dataType);
                }
            }
        }

        /// <summary>
        /// Merges calculator points into one series. Points in each matrix are taken in Data1
        /// order, so appended points stay in that order. A point is used only when its SeriesID
        /// equals the series key and its Data1 is non-zero. Points for a measurement period already
        /// in the series update it instead of adding a new one.
        /// </summary>
        private static void AddData(CalculatedResult data, WellGroupViewModel wellGroup, bool levelMode, string key, DataType dataType)
        {
            foreach (var matrix in data.DataMatrix)
            {
                foreach (var dataPoint in matrix.OrderBy(d => d.Data1))
                {
                    // A point whose value and error are both zero is skipped only for OCR on a
                    // non-background series. Zero points for other keys, and for background
                    // series, are kept.
                    if (!(Math.Abs(0.0 - dataPoint.Data2) < double.Epsilon) || !(Math.Abs(0.0 - dataPoint.DataError2) < double.Epsilon) || key != "OCR" || wellGroup.IsBackground)
                    {
                        if (dataPoint.SeriesID == wellGroup.Key && Math.Abs(dataPoint.Data1) > double.Epsilon)
                        {
                            var tempPoint = wellGroup.Data.FirstOrDefault(p => p.MeasurementPeriod == dataPoint.MeasurementPeriod);
                            if (tempPoint != null)
                            {
                                // Outside level mode each measurement period holds one point,
                                // which is updated in place by the part selected by dataType.
                                if (!levelMode)
                                {
                                    switch (dataType)
                                    {
                                        case DataType.Time:
                                            tempPoint.Data1 = dataPoint.Data1;
                                            tempPoint.Data2 = dataPoint.Data2;
                                            tempPoint.DataError1 = dataPoint.DataError1;
                                            tempPoint.DataError2 = dataPoint.DataError2;
                                            break;
                                        case DataType.Ocr:
                                            tempPoint.Data2 = dataPoint.Data2;
                                            tempPoint.DataError2 = dataPoint.DataError2;
                                            wellGroup.UpdateSelectedDataPoint(tempPoint);
                                            break;
                                        case DataType.Ecar:
                                            tempPoint.Data1 = dataPoint.Data2;
                                            tempPoint.DataError1 = dataPoint.DataError2;

                                            // The selected scatter point is updated for ECAR only
                                            // once its OCR half is non-zero.
                                            if (Math.Abs(tempPoint.Data2) > double.Epsilon)
                                            {
                                                wellGroup.UpdateSelectedDataPoint(tempPoint);
                                            }
                                            break;
                                    }
                                    continue;
                                }
                                // In level mode a new point is added only when no existing point
                                // shares both its period and its Data1, so level curves keep
                                // several points per period.
                                tempPoint = wellGroup.Data.FirstOrDefault(p => p.MeasurementPeriod == dataPoint.MeasurementPeriod && p.Data1 == dataPoint.Data1);
                                if (tempPoint == null)
                                    wellGroup.Data.Add(new DataPoint(dataPoint));
                            }
                            else
                            {
                                var newDataPoint = new DataPoint(dataPoint);
                                // A new ECAR point moves the rate into Data1, matching the
                                // in-place Ecar update above.
                                if (dataType == DataType.Ecar)
                                {
                                    newDataPoint.Data1 = dataPoint.Data2;
                                    newDataPoint.DataError1 = dataPoint.DataError2;
                                }

                                wellGroup.Data.Add(new DataPoint(newDataPoint));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delivered on a background thread; each of the three handled step kinds re-posts the call
        /// to the UI thread before changing state. Channel, LED and temperature-sensor steps each
        /// advance the calibration item's step counter, which the time estimates use for the
        /// remaining share. A finished channel records its analyte quality on both the well view
        /// model and the CalibrationWells entry with that channel. Other steps are ignored.
        /// </summary>
        private void OnCalibrationData(CalibrationEventData obj)
        {
            if (Assay == null)
            {
                return;
            }
            if (obj.Step == CalibrationStep.CalibratingChannel || obj.Step == CalibrationStep.CalibratingChannelFinished)
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() => OnCalibrationData(obj));
                    return;
                }
                try
                {
                    PreCalibrating = false;
                    // Only the start of a channel advances the step; the finished event for the
                    // same channel does not.
                    if (obj.Step == CalibrationStep.CalibratingChannel)
                    {
                        ProtocolItems[0].CurrentProtocolStep++;
                    }
                    var well = Wells.FirstOrDefault(w => w.Channel == obj.Channel);
                    if (well != null)
                    {
                        if (obj.Step == CalibrationStep.CalibratingChannelFinished)
                        {
                            well.CalibrationData.Add(new TalnoZa.ViewModel.AnalyteCalibrationData { Analyte = obj.Analyte, Quality = (int)obj.Quality });
                        }
                    }

                    // First throws when no entry has this channel, and the catch below reports it.
                    _calibrationwells.First(w => w.Channel == obj.Channel).AddAnalyteCalibrationData(new AnalyteCalibrationData { Analyte = obj.Analyte, Quality = (int)obj.Quality });
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
            else if (obj.Step == CalibrationStep.CalibratingLED)
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() => OnCalibrationData(obj));
                    return;
                }
                try
                {
                    PreCalibrating = false;
                    ProtocolItems[0].CurrentProtocolStep++;
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
            else if (obj.Step == CalibrationStep.CalibratingTSensor)
            {
                if (NeedInvoke)
                {
                    BeginInvoke(() => OnCalibrationData(obj));
                    return;
                }
                try
                {
                    PreCalibrating = false;
                    ProtocolItems[0].CurrentProtocolStep++;
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Counts an extra calibration step for the time estimates only for this exact combination
        /// of analyte, LED index and negative search position.
        /// </summary>
        private void OnCalibrationLEDSearchData(CalibrationLEDSearchEventData obj)
        {
            if (Assay == null)
            {
                return;
            }
            if (obj.Analyte == "O2" && obj.LEDIndex == 0 && obj.SearchPosition < 0)
            {
                ProtocolItems[0].CurrentProtocolStep++;
            }
        }

        private void OnClientAttentionRequestedEvent(ClientAttentionRequestedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            if (Assay == null)
            {
                return;
            }
            // Re-posted at Send, the highest dispatcher priority, so it runs ahead of other queued
            // UI work.
            if (NeedInvoke)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(() => OnClientAttentionRequestedEvent(e)));
                return;
            }

            switch (e.ClientAttentionRequest)
            {
                // A ready calibration publishes CalibrationComplete unless CalibrationIsDone has
                // already done so.
                case ClientAttentionRequest.CalibrationReadyCancel:
                case ClientAttentionRequest.CalibrationReady:
                    if (!_calibrationNotificationIsSent)
                    {
                        EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.CalibrationComplete, Assay = Assay });
                        _calibrationNotificationIsSent = true;
                    }
                    break;
                case ClientAttentionRequest.CalibrationFailedCancel:
                case ClientAttentionRequest.CalibrationFailed:
                    Calibrating = false;
                    break;
                // Major failure: every item is marked complete, ExecutionAborted is published, the
                // charts refresh, and the screen saver is set again only if it was active before
                // the run.
                case ClientAttentionRequest.AssayCompleteFailureMajor:
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    TraceHelper.WriteError("Assay did NOT complete Successfully");
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    foreach (var item in ProtocolItems)
                    {
                        item.IsComplete = true;
                    }
                    RaisePropertyChanged(() => EstimatedTimeOfCompletion);
                    EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.ExecutionAborted, Assay = Assay });
                    RefreshDisplay();
                    if (_screenSaverActive)
                    {
                        ScreenSaverHelper.SetScreenSaverActive(1);
                    }
                    break;
                case ClientAttentionRequest.AssayCompleteFailureMinor:
                    TraceHelper.WriteInfo("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    TraceHelper.WriteInfo("Assay completed Successfully");
                    TraceHelper.WriteInfo("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    foreach (var item in ProtocolItems)
                    {
                        item.IsComplete = true;
                    }
                    RaisePropertyChanged(() => EstimatedTimeOfCompletion);
                    // The outcome depends on the file extension. Only .asyr and .xflr publish
                    // ExecutionCompleted; any other extension publishes AssayExecutionFailed.
                    if (Path.GetExtension(Assay.FileName) == ".asyr" || Path.GetExtension(Assay.FileName) == ".xflr")
                    {
                        EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.ExecutionCompleted, Assay = Assay });
                    }
                    else
                    {
                        TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                        TraceHelper.WriteError("I take that back");
                        TraceHelper.WriteError("Assay did NOT complete Successfully");
                        TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                        EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.AssayExecutionFailed, Assay = Assay });
                    }
                    RefreshDisplay();
                    if (_screenSaverActive)
                    {
                        ScreenSaverHelper.SetScreenSaverActive(1);
                    }
                    break;
                // Fatal failure: the assay is marked complete and saved with the cancel flag.
                // Disposal and the move to the home view happen in finally, so they run even when
                // saving throws.
                case ClientAttentionRequest.AssayCompleteFailureFatal:
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    TraceHelper.WriteError("Assay did NOT complete Successfully");
                    TraceHelper.WriteError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                    AssayComplete = true;
                    EventAggregator.GetEvent<UpdateBeginRuntime>().Publish(false);
                    try
                    {
                        SaveAssay(true);
                    }
                    catch (Exception exception)
                    {
                        ExceptionHelper.ShowException(exception);
                    }
                    finally
                    {
                        Dispose();
                        SetCurrentView(HomeView);
                    }
                    break;
                // Saves first. The finally block then prepares the post-run view: its collections
                // are cleared and it gets the same assay, and SpecialRefresh is set before it is
                // shown and refreshed.
                case ClientAttentionRequest.AssayCompleteSaveRequired:
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    TraceHelper.WriteError("Assay completed Successfully");
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    try
                    {
                        SaveAssay(false);
                    }
                    catch (Exception exception)
                    {
                        ExceptionHelper.ShowException(exception);
                    }
                    finally
                    {
                        Dispose();
                        PostRunView.ClearCollections();
                        PostRunView.IsReady = false;
                        PostRunView.SetAssay(Assay, this);
                        PostRunView.SpecialRefresh = true;
                        SetCurrentView(PostRunView);
                        PostRunView.RefreshDisplay();
                    }
                    break;
                case ClientAttentionRequest.AssayCompleteBadData:
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    TraceHelper.WriteError("Bad data in assay was found");
                    TraceHelper.WriteError("-----------------------------------------------------------------------");
                    // The dialog appears only when the instrument supplied message text.
                    if (!string.IsNullOrWhiteSpace(e.MessageText))
                        DialogService.Show(GetUIString("bad_assay_data_title"), e.MessageText, MessageBoxButton.OK, MessageBoxImage.None);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Saves only when the command history holds a Measure whose completion status is Success.
        /// It first waits for a suitable drive: a network drive at index 1 or a removable drive at
        /// index 0 of the list from DriveManager; with neither, the user is asked, and declining
        /// skips saving. The user then picks formats. The assay is saved once to the network share
        /// and, with retries, to the removable drive, and each save is followed by the chosen Excel
        /// and Prism exports beside it.
        /// </summary>
        private void SaveAssay(bool isCancel = false, bool skipDefaultSave = false)
        {
            try
            {
                var autoDrive = string.Empty;
                var autoFileName = "";
                var filename = Assay.FileName;

                // Check the assay has a measurement. 
                if (!(Assay.AssayDataSet.CommandHistory.FirstOrDefault(h => h.CommandName == "Measure" && h.CompletionStatus == "Success") != null))
                {
                    TraceHelper.WriteInfo("Not saving, no completed measurement found");
                    return;
                }
               
                // DriveManager will give a list of drives
                bool headingOut = false;
                bool networkAvailable = false;                
                bool _isScheduled = false;
                // Each pass re-reads the drive list, so inserting a drive and confirming the
                // dialog lets the next pass find it.
                while (!headingOut)
                {
                    // Returns an array including devices on USB port and file share appended serially- also checks for write permission
                    DriveInfo[] driveArray = DriveManager.GetSuitableSaveLocation(ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection));

                    // networkAvailable will be true if the script has been loaded by queueing from a network file share
                    if (driveArray != null && driveArray.Length > 1)
                    {
                        if (driveArray[1] != null && driveArray[1].DriveType == DriveType.Network)
                        {
                            headingOut = true;
                            networkAvailable = true;
                        }
                    }
                    // driveAvailable will be true if the device is mounted on a USB port (prompted for manual run)
                    if (driveArray != null && driveArray.Length != 0 && driveArray[0] != null && driveArray[0].DriveType == DriveType.Removable)
                    {
                        headingOut = true;
                        _isScheduled = true;
                    }

                    if (headingOut == false)
                    {
                        if (DialogService.WarningQuestion(
                                  GetUIString("ThumbDriveTitle"),
                                  GetUIString("ThumbDriveMessage"),
                                  GetUIString("SaveToUSBLabel"),
                                  GetUIString("Cancel")) == false)
                        {
                            break;
                        }
                    } 
                }
            
                if (headingOut)
                {
                    AssayComplete = true;
                    EventAggregator.GetEvent<UpdateBeginRuntime>().Publish(false);
                    // The returned flags are read by index: 1 is Excel export, 2 is Prism export,
                    // 3 is save to the removable drive and 4 is save to the network share. A null
                    // result means the user cancelled, which returns before the closing
                    // AssayComplete update.
                    var saveFormats = DialogService.GetFileFormat(GetUIString("SaveSelectFileFormat"), String.Format(GetUIString("SelectFileFormatMessage2"), autoFileName), GetUIString("OK_Label"), "Cancel", false, _isScheduled, networkAvailable);                   

                    if (saveFormats == null)
                    {
                        DialogService.ShowWarning(GetUIString("SaveCancelTitle"), GetUIString("SaveCancelMessage"), "Ok");
                        return;
                    }

                    var exportToExcel= saveFormats[1];
                    var exportToPrism = saveFormats[2];
                    bool retry = true;
                    while (retry)
                    {
                        retry = false;
                        // Do not use cached Drive - Always get the newest devices list
                        DriveInfo[] driveArray = DriveManager.GetSuitableSaveLocation(ConfigurationService.Get<bool>(ConfigurationSetting.NetworkShareSaveSelection));

                        _isScheduled = false;
                        networkAvailable = false;
                        // The network save is tried only once; the flag is cleared afterwards, so
                        // a retry pass repeats only the removable-drive save.
                        if (saveFormats[4])
                        {
                            if (driveArray != null && driveArray.Length > 1)
                            {
                                if (driveArray[1] != null && driveArray[1].DriveType == DriveType.Network)
                                {
                                    string stringsToSplit;
                                    try
                                    {
                                        autoDrive = driveArray[1].ToString();
                                        stringsToSplit = autoDrive;
                                        // DriveInfo.ToString returns the drive name, so the file
                                        // keeps its own name at the drive root. For example, a
                                        // drive named E:\ and file run.asyr give E:\run.asyr, and
                                        // the exports become E:\run.xlsx and E:\run.pzfx.
                                        autoFileName = stringsToSplit + Path.GetFileName(filename);
                                        if (FileManager.Save(Assay, autoFileName, false, false, true, true, true))
                                        {
                                            networkAvailable = true;
                                        }
                                    }

                                    catch
                                    {

                                    }

                                    //save another file type if required.
                                    string saveFilename = autoFileName;
                                    // Exports use the saved file name with a new extension. Each
                                    // failure gets its own warning, so the other export still
                                    // runs.
                                    if (exportToExcel)
                                    {
                                        var excelFileName = Path.ChangeExtension(saveFilename, "xlsx");
                                        try
                                        {
                                            FileManager.Export(Assay, excelFileName, true, true);
                                        }
                                        catch (Exception)
                                        {
                                            DialogService.ShowWarning("Export Error", "Unable to create export file " + excelFileName, "Ok");
                                        }
                                    }
                                    if (exportToPrism)
                                    {
                                        var prismFileName = Path.ChangeExtension(saveFilename, "pzfx");
                                        try
                                        {
                                            FileManager.Export(Assay, prismFileName, true, true);
                                        }
                                        catch (Exception)
                                        {
                                            DialogService.ShowWarning("Export Error", "Unable to create export file " + prismFileName, "Ok");
                                        }
                                    }                                    
                                }
                            }
                            saveFormats[4] = false;
                        }
                        // driveAvailable will be true if the device is mounted on a USB port (prompted for manual run)
                        if (saveFormats[3])
                        {
                            if (driveArray != null && driveArray.Length != 0 && driveArray[0] != null && driveArray[0].DriveType == DriveType.Removable)
                            {
                                autoDrive = driveArray[0].ToString();
                                var directoryInfo = new DirectoryInfo(autoDrive);
                                // Listing the root tests whether the drive can be read. If it
                                // cannot, the assay is saved to the path held in Assay.Tag
                                // instead.
                                bool enumFiles = true;
                                try
                                {
                                    directoryInfo.EnumerateFiles();
                                }
                                catch
                                {
                                    enumFiles = false;
                                }
                                if (enumFiles)
                                {
                                    autoFileName = autoDrive + Path.GetFileName(filename);
                                    if (FileManager.Save(Assay, autoFileName, false, false, true, true, true))
                                    {
                                        _isScheduled = true;
                                    }
                                }
                                else
                                {
                                    autoFileName = (string)Assay.Tag;
                                    if (FileManager.Save(Assay, (string)Assay.Tag, false, false, true, true, true))
                                    {
                                        _isScheduled = true;
                                    }
                                }

                                //save another file type if required.
                                string saveFilename = autoFileName;
                                if (exportToExcel)
                                {
                                    var excelFileName = Path.ChangeExtension(saveFilename, "xlsx");
                                    try
                                    {
                                        FileManager.Export(Assay, excelFileName, true, true);
                                    }
                                    catch (Exception)
                                    {
                                        DialogService.ShowWarning("Export Error", "Unable to create export file " + excelFileName, "Ok");
                                    }
                                }
                                if (exportToPrism)
                                {
                                    var prismFileName = Path.ChangeExtension(saveFilename, "pzfx");
                                    try
                                    {
                                        FileManager.Export(Assay, prismFileName, true, true);
                                    }
                                    catch (Exception)
                                    {
                                        DialogService.ShowWarning("Export Error", "Unable to create export file " + prismFileName, "Ok");
                                    }
                                }
                            }

                            // A failed removable-drive save offers a retry, with a different
                            // message when the network save succeeded. Declining ends the loop
                            // with no copy on the removable drive.
                            if (_isScheduled == false)
                            {
                                if (networkAvailable)
                                {
                                    if (DialogService.WarningQuestion(
                                       GetUIString("ThumbDriveTitleError"),
                                       GetUIString("ThumbDriveMessageError2"),
                                       GetUIString("Retry"),
                                       GetUIString("Cancel")) == true)
                                    {
                                        retry = true;
                                    }
                                }
                                else
                                {
                                    if (DialogService.WarningQuestion(
                                       GetUIString("ThumbDriveTitleError"),
                                       GetUIString("ThumbDriveMessageError"),
                                       GetUIString("Retry"),
                                       GetUIString("Cancel")) == true)
                                    {
                                        retry = true;
                                    }
                                }
                            }
                        }
                    }

                }
                // Reached after either save path, or after the user declined to provide a drive.
                // The early returns above skip it.
                AssayComplete = true;
                EventAggregator.GetEvent<UpdateBeginRuntime>().Publish(false);
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
        }

        /// <summary>
        /// Completion only releases this view's handlers and cancel state; in this code, navigation
        /// after a run comes from the attention requests.
        /// </summary>
        private void OnAssayExecutionCompleted(string assayName)
        {
            if (Assay == null)
            {
                return;
            }
            Dispose();
        }

        /// <summary>
        /// Turns the two status changes handled here into AssayStateChange publications; other
        /// statuses are ignored.
        /// </summary>
        private void OnSystemStatusChangeEvent(SystemStatusChange obj)
        {
            if (Assay == null)
            {
                return;
            }
            try
            {
                switch (obj.Status)
                {
                    case SystemStatusChangeEventType.ExecutionFailure:
                        EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.AssayExecutionFailed, Assay = Assay });
                        break;
                    case SystemStatusChangeEventType.AssayComplete:
                        EventAggregator.GetEvent<AssayStateChangeEvent>().Publish(new AssayStateChangeEventArgs { ChangeType = AssayStateChangeType.AssayComplete, Assay = Assay });
                        break;
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Cancel is offered only to users with the CancelRunningAssay permission, only while the
        /// assay is not complete, and not while a cancel is already in progress. A missing
        /// SecurityService gives false.
        /// </summary>
        public override bool CanCancel(object arg)
        {
            bool result = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("CancelRunningAssay"))
                {
                    if (!AssayComplete)
                    {
                        result = true;
                    }
                }

                if (result)
                {
                    result = !IsCancelling;
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return result;
        }

        /// <summary>
        /// The instrument is told to cancel only when CancelAssay returns true. IsCancelling is set
        /// first, so CanCancel turns the command off at once.
        /// </summary>
        public override void ExecuteCancel(object arg)
        {
            try
            {
                if (CancelAssay())
                {
                    IsCancelling = true;
                    TraceHelper.WriteInfo("ExecuteCancelRunningAssay");
                    InstrumentController.CancelAssay();
                }
            }

            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        public RelayCommand ShowProtocolPopupCommand { get; private set; }
        public virtual bool CanShowProtocolPopup(object arg)
        {
            bool result = false;
            try
            {
                if (SecurityService != null && SecurityService.CanDo("ShowProtocolPopup"))
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
            return result;
        }
        /// <summary>
        /// Opens the cycle editor for a measurement or injection item that is not complete, by
        /// inserting the editor at the front of the messages collection and making that collection
        /// visible. Completed items and other kinds of item are ignored.
        /// </summary>
        public virtual void ExecuteShowProtocolPopup(object arg)
        {
            try
            {
                SelectedInstruction = arg as ProtocolViewItem;
                if (SelectedInstruction == null || SelectedInstruction.IsComplete)
                {
                    return;
                }

                if (SelectedInstruction is MeasurementViewItem || SelectedInstruction is InjectionViewItem)
                {
                    var messagesVM = ServiceLocator.Current.GetInstance<MessagesViewModel>();
                    var modifyCycleViewModel = ServiceLocator.Current.GetInstance<ModifyCycleViewModel>();
                    if (messagesVM != null && modifyCycleViewModel != null)
                    {
                        modifyCycleViewModel.SetAssay(Assay);
                        modifyCycleViewModel.SetProtocolItem(SelectedInstruction, TotalAssayRunTimeSpan);
                        messagesVM.MessagesCollection.Insert(0, modifyCycleViewModel);
                        messagesVM.Visibility = Visibility.Visible;
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Applies a cycle-count change from the editor; ProtocolIndex is one-based. Each added
        /// cycle appends a Mix, Wait and Measure command with the durations from
        /// GetMixWaitMeasureTime, and each removed cycle drops the last three commands. Example:
        /// going from 3 to 5 cycles appends 6 commands, and going from 5 to 2 removes 9.
        /// </summary>
        private void OnProtocolItemEdit(ProtocolEditEventArgs e)
        {
            if (Assay == null)
            {
                return;
            }
            var instruction = ProtocolItems[e.ProtocolIndex - 1];
            if (instruction != null)
            {
                var currentCount = instruction.CycleCount;
                var newCount = e.NewCycleCount;
                instruction.CycleCount = e.NewCycleCount;
                var measurementPeriod = instruction.Instruction as MeasurementPeriod;
                if (measurementPeriod != null)
                {
                    measurementPeriod.LoopCount = e.NewCycleCount;
                }

                if (currentCount < newCount)
                {
                    var amount = newCount - currentCount;
                    for (var i = 0; i < amount; i++)
                    {
                        instruction.Commands.Add(new MixCommand { Duration = _mixTime });
                        instruction.Commands.Add(new WaitCommand { Duration = _waitTime });
                        instruction.Commands.Add(new MeasureCommand { Duration = _measureTime });
                    }
                }
                else if (currentCount > newCount)
                {
                    var difference = (currentCount - newCount) * 3;
                    for (var i = 0; i < difference; i++)
                    {
                        instruction.Commands.RemoveAt(instruction.Commands.Count - 1);
                    }
                }

                // A running item has its status reapplied, so its progress reflects the new cycle
                // count.
                if (instruction.IsActiveAndRunning)
                {
                    instruction.SetCurrentStatus(instruction.CurrentCycle - 1, e.ProtocolIndex, instruction.CurrentOperation, 0);
                }
                // Estimated injections after the edited one move by e.TimeDelta. When the edited
                // item is an injection, that injection and earlier ones stay where they are; when
                // it is a measurement, every estimated injection moves. Injections with a measured
                // start, and any whose new start would be zero or less, keep their start.
                IDisplayPeriod measPeriod = null;
                if (instruction is InjectionViewItem)
                {
                    measPeriod = Injections.First(i => i.ProtocolIndex == e.ProtocolIndex);
                }
                foreach (var inj in Injections)
                {
                    if (!inj.IsEstimated)
                        continue;
                    if (inj == measPeriod)
                        continue;

                    if (measPeriod != null && inj.ProtocolIndex < measPeriod.ProtocolIndex)
                        continue;

                    if (inj.Start + e.TimeDelta <= 0)
                        continue;

                    inj.Start += e.TimeDelta;
                }
            }
            // The axis, completion estimate and charts are recomputed because the command list and
            // the injection starts have changed.
            CalculateXaxis();
            RaisePropertyChanged(() => EstimatedTimeOfCompletion);

            RefreshDisplay();
        }

        /// <summary>
        /// Keeps the total run time in step with edits: an addition lengthens it, and any other
        /// change shortens it by the same amount.
        /// </summary>
        private void OnProtocolTimeChange(ProtocolTimeChangeEventArgs e)
        {
            if (Assay == null)
            {
                return;
            }
            if (e.IsAddition)
            {
                TotalAssayRunTimeSpan += e.TimeChange;
                return;
            }
            TotalAssayRunTimeSpan -= e.TimeChange;
        }
        #endregion
        #endregion
    }
}
