/*
 * Wraps each assay protocol instruction as a bindable view-model item that exposes its settings,
 * its expanded instrument commands and its live run progress. The abstract base keeps most state
 * on the wrapped instruction itself. Setters for flags such as IsEnabled, IsLocked, IsHidden and
 * Position write straight through to it and raise change notifications, while display-only state
 * lives in fields. During a run, SetCurrentStatus is called for each sub-step: it fills in the
 * cycle and status text, sets NumberOfProtocolSteps to the step's expected minutes, and starts a
 * one-second timer whose handler writes elapsed minutes into CurrentProtocolStep until that total
 * is reached. Subclasses specialise the label, the enable flag and the status logic for
 * measurement, injection, calibration and custom instructions, and MeasurementViewItem adds
 * commands that edit the cycle count within limits.
 */
using System;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.ViewModel;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Timers;


using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Client.Domain.Assay.Protocol.Commands;


using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Events;

using XFE.Infrastructure.Interfaces;
using XFE.Infrastructure.Interfaces.Assay;

namespace TalnoZa.ViewModel.Runtime
{
    /// <summary>
    /// Base for all protocol rows; derived classes must supply Label and may override IsEnabled,
    /// SetCurrentStatus and UpdateCommands, which the base IsEnabled setter calls so subclasses can
    /// refresh their command states.
    /// </summary>
    public abstract class ProtocolViewItem : NotificationObject, IDisposable
    {
        /// <summary>
        /// The wrapped domain instruction; several properties read and write it directly, so
        /// changes made through this item change the protocol itself.
        /// </summary>
        protected readonly InstructionBase _instruction;
        /// <summary>
        /// Ticks every second once SetCurrentStatus starts it; no synchronizing object is set, so
        /// System.Timers raises Elapsed on a thread-pool thread and CurrentProtocolStep
        /// notifications come from that thread.
        /// </summary>
        private Timer _progressTimer;
        /// <summary>
        /// Reference point for elapsed minutes; reset when the timer starts and again when the item
        /// becomes active.
        /// </summary>
        private DateTime _startTime;
        IXfeAssay _assay;
        /// <summary>
        /// Tracks whether the Elapsed handler is attached, so the handler is added and removed in
        /// pairs and Dispose only stops a timer that this item started.
        /// </summary>
        bool _timerRunning;

        public abstract string Label { get; }

        /// <summary>
        /// Icons, ordinal and name are taken from the instruction once here, so a later change to
        /// the instruction's position is not reflected in Ordinal; Name falls back to the
        /// instruction's ToString when it has no name.
        /// </summary>
        protected ProtocolViewItem(InstructionBase instruction, IXfeAssay assay)
        {
            _assay = assay;
            _instruction = instruction;
            Icon = GetIcon(instruction);
            IconImageBrush = GetIconImageBrush(instruction);

            CanEdit = false;
            Ordinal = instruction.Position;
            Name = instruction.InstructionName ?? instruction.ToString();
            Commands = new ObservableCollection<IInstrumentCommandBase>();

            _progressTimer = new Timer
            {
                Interval = 1000,
                Enabled = false
            };

            // A measurement period is expanded into one Mix, Wait and Measure command per loop, in
            // that order; for example a LoopCount of 2 gives six commands, and a LoopCount of zero
            // or less gives none.
            if (instruction is MeasurementPeriod period)
            {
                for (int i = 0; i < period.LoopCount; i++)
                {
                    Commands.Add(new MixCommand { Duration = period.MixTime });
                    Commands.Add(new WaitCommand { Duration = period.WaitTime });
                    Commands.Add(new MeasureCommand { Duration = period.MeasureTime });
                }
            }

            // A custom cycle already holds its own command list, which is added as is.
            if (instruction is CustomCycleInstruction commands)
            {
                foreach (var cmd in commands.InstrumentCommands)
                {
                    Commands.Add(cmd);
                }
            }
        }

        /// <summary>
        /// Detaches the timer handler only while it is attached, then empties the command list; the
        /// wrapped instruction is left untouched.
        /// </summary>
        public void Dispose()
        {
            if (_timerRunning)
            {
                _progressTimer.Stop();
                _progressTimer.Elapsed -= OnProgressTimerElapsed;
            }

            Commands.Clear();
        }

        public ObservableCollection<IInstrumentCommandBase> Commands { get; private set; }

        private string _icon;

        public string Icon
        {
            get { return _icon; }

            set
            {
                if (_icon == value) return;
                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }

        public string IconImageBrush { get; set; }

        private Brush _iconBackground;

        public Brush IconBackground
        {
            get { return _iconBackground; }
            set
            {
                if (!Equals(value, _iconBackground))
                {
                    _iconBackground = value;
                    RaisePropertyChanged(() => IconBackground);
                }
            }
        }

        private string _name;

        public string Name
        {
            get { return _name; }

            set
            {
                if (_name == value) return;
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Changing the flag also resets CanEdit to false, and Duration is re-announced because it
        /// returns zero for a disabled item; UpdateCommands then lets subclasses refresh commands
        /// whose availability depends on this flag.
        /// </summary>
        public virtual bool IsEnabled
        {
            get { return _instruction.IsEnabled; }

            set
            {
                if (_instruction.IsEnabled == value) return;
                _instruction.IsEnabled = value;
                CanEdit = false;
                RaisePropertyChanged(() => IsEnabled);
                RaisePropertyChanged(() => Duration);
                UpdateCommands();
            }
        }

        public bool IsLocked
        {
            get { return _instruction.IsLocked; }

            set
            {
                if (_instruction.IsLocked == value) return;
                _instruction.IsLocked = value;
                RaisePropertyChanged(() => IsLocked);
            }
        }

        public bool IsHidden
        {
            get { return _instruction.IsHidden; }

            set
            {
                if (_instruction.IsHidden == value) return;
                _instruction.IsHidden = value;
                RaisePropertyChanged(() => IsHidden);
            }
        }

        private bool _canEdit;

        public bool CanEdit
        {
            get { return _canEdit; }

            set
            {
                if (_canEdit == value) return;
                _canEdit = value;
                RaisePropertyChanged(() => CanEdit);
            }
        }

        private bool _hasCycles;

        public bool HasCycles
        {
            get { return _hasCycles; }

            set
            {
                if (_hasCycles == value) return;
                _hasCycles = value;
                RaisePropertyChanged(() => HasCycles);
            }
        }

        private int _ordinal;

        public int Ordinal
        {
            get { return _ordinal; }

            set
            {
                if (_ordinal == value) return;
                _ordinal = value;
                RaisePropertyChanged(() => Ordinal);
            }
        }

        private bool _isInEditMode;

        public bool IsInEditMode
        {
            get { return _isInEditMode; }

            set
            {
                if (_isInEditMode == value) return;
                _isInEditMode = value;
                RaisePropertyChanged(() => IsInEditMode);
            }
        }

        bool _isActiveAndRunning;

        /// <summary>
        /// Becoming active restarts the start time and takes the highlight brush from application
        /// resources; TryFindResource yields null when the key is missing, which clears the
        /// background. Becoming inactive leaves the brush as it was.
        /// </summary>
        public bool IsActiveAndRunning
        {
            get
            {
                return _isActiveAndRunning;
            }
            set
            {
                if (_isActiveAndRunning != value)
                {
                    _isActiveAndRunning = value;

                    if (value == true)
                    {
                        _startTime = DateTime.Now;
                        IconBackground = Application.Current.TryFindResource("ActiveProtocolItemBackgroundBrush") as Brush;
                    }

                    RaisePropertyChanged(() => IsActiveAndRunning);
                }
            }
        }

        bool _isComplete;

        /// <summary>
        /// Unlike the other setters this one has no equality check, so every assignment raises a
        /// change notification.
        /// </summary>
        public bool IsComplete
        {
            get { return _isComplete; }

            set
            {
                _isComplete = value;
                RaisePropertyChanged(() => IsComplete);
            }
        }

        /// <summary>
        /// The getter reads the instruction, but the setter first copies the value into the
        /// ColumnPosition field, even when the position is unchanged, and only then writes the
        /// instruction and notifies.
        /// </summary>
        public int Position
        {
            get { return _instruction.Position; }
            set
            {
                _columnPosition = value;

                if (_instruction.Position == value)
                    return;

                _instruction.Position = value;
                RaisePropertyChanged(() => Position);
            }
        }

        decimal _columnPosition;

        /// <summary>
        /// Only the field changes here; no change notification is raised.
        /// </summary>
        public decimal ColumnPosition
        {
            get { return _columnPosition; }
            set
            {
                if (_columnPosition == value) return;
                _columnPosition = value;
            }
        }

        private double _numberOfProtocolSteps;

        /// <summary>
        /// Total expected minutes for the current sub-step, used as the progress maximum; the
        /// comparison against double.Epsilon means only an exactly equal value is skipped.
        /// </summary>
        public double NumberOfProtocolSteps
        {
            get { return _numberOfProtocolSteps; }
            set
            {
                if (Math.Abs(_numberOfProtocolSteps - value) < double.Epsilon) return;
                _numberOfProtocolSteps = value;

                RaisePropertyChanged(() => NumberOfProtocolSteps);
            }
        }

        private double _currentProtocolStep;
        /// <summary>
        /// Elapsed minutes for the current sub-step, written by the timer handler or reset to zero
        /// by SetCurrentStatus.
        /// </summary>
        public double CurrentProtocolStep
        {
            get { return _currentProtocolStep; }
            set
            {
                if (Math.Abs(_currentProtocolStep - value) < double.Epsilon) return;
                _currentProtocolStep = value;

                RaisePropertyChanged(() => CurrentProtocolStep);
            }
        }

        private ProtocolSubInstruction _currentOperation;

        public ProtocolSubInstruction CurrentOperation
        {
            get { return _currentOperation; }
            set
            {
                if (_currentOperation == value) return;

                _currentOperation = value;
                RaisePropertyChanged(() => CurrentOperation);
            }
        }

        private string _currentStatus;

        /// <summary>
        /// Each distinct status is also written to the trace log.
        /// </summary>
        public string CurrentStatus
        {
            get { return _currentStatus; }
            set
            {
                if (_currentStatus == value) return;

                _currentStatus = value;
                RaisePropertyChanged(() => CurrentStatus);
                TraceHelper.WriteInfo("Current Status: " + CurrentStatus);
            }
        }

        private int _currentCycle;
        public int CurrentCycle
        {
            get { return _currentCycle; }
            set
            {
                if (_currentCycle == value) return;

                _currentCycle = value;
                RaisePropertyChanged(() => CurrentCycle);
            }
        }

        private int _cycleCount;

        public int CycleCount
        {
            get { return _cycleCount; }
            set
            {
                if (_cycleCount == value) return;

                _cycleCount = value;
                RaisePropertyChanged(() => CycleCount);
            }
        }

        public IXfeAssay Assay
        {
            get { return _assay; }
        }

        private bool _isEditable;

        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }

            set
            {
                if (_isEditable == value) return;

                _isEditable = value;
                RaisePropertyChanged(() => IsEditable);
            }
        }

        bool _isDuplicable;
        public bool IsDuplicable
        {
            get
            {
                return true;
            }
            set
            {
                if (_isDuplicable == value) return;

                _isDuplicable = value;
                RaisePropertyChanged(() => IsDuplicable);
            }
        }

        public InstructionBase Instruction
        {
            get { return _instruction; }
        }

        /// <summary>
        /// Computes the minutes since _startTime on each tick. Once that reaches
        /// NumberOfProtocolSteps, the timer stops and detaches before writing any progress, so the
        /// last CurrentProtocolStep stays just below the total. For example, with a 2-minute mix
        /// the ticks write about 0.017, 0.033 and so on, until the tick at about 120 seconds stops
        /// the timer. With a total of zero, the first tick stops the timer without writing
        /// progress.
        /// </summary>
        void OnProgressTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                TimeSpan diff = DateTime.Now - _startTime;

                if (NumberOfProtocolSteps <= diff.TotalMinutes && _timerRunning == true)
                {
                    _progressTimer.Stop();
                    _progressTimer.Elapsed -= OnProgressTimerElapsed;
                    _timerRunning = false;

                    return;
                }

                CurrentProtocolStep = diff.TotalMinutes;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Called for each run sub-step. It starts the progress timer when none is running. For a
        /// measurement period it also records the cycle, the operation and the step's expected
        /// minutes; loop is zero based, so loop 0 shows cycle 1. Other instruction types only get
        /// the timer start here, and protocolIndex is not read.
        /// </summary>
        public virtual void SetCurrentStatus(int loop, int protocolIndex, ProtocolSubInstruction instruction, int EstimateDuration = 0)
        {
            try
            {
                // Stop leaves Enabled false, so after a sub-step that stopped the timer, the next
                // call restarts it with a fresh start time.
                if (_progressTimer.Enabled == false && _timerRunning == false)
                {
                    _progressTimer.Enabled = true;
                    _progressTimer.Start();
                    _progressTimer.Elapsed += OnProgressTimerElapsed;
                    _timerRunning = true;
                    _startTime = DateTime.Now;
                }

                MeasurementPeriod period;

                if ((period = _instruction as MeasurementPeriod) != null)
                {
                    CurrentCycle = loop + 1;
                    CurrentOperation = instruction;
                    CycleCount = period.LoopCount;

                    // Sub-steps that wait on the instrument take their total from
                    // EstimateDuration, reset progress and stop the timer just started above, so
                    // their bar does not advance with time.
                    switch (instruction)
                    {
                        case ProtocolSubInstruction.MixTime:
                            NumberOfProtocolSteps = period.MixTime.TotalMinutes;
                            CurrentStatus = $"{CurrentOperation}: Cycle {CurrentCycle} of {CycleCount}";
                            break;
                        case ProtocolSubInstruction.WaitTime:
                            NumberOfProtocolSteps = period.WaitTime.TotalMinutes;
                            CurrentStatus = $"{CurrentOperation}: Cycle {CurrentCycle} of {CycleCount}";
                            break;
                        case ProtocolSubInstruction.MeasurementTime:
                            NumberOfProtocolSteps = period.MeasureTime.TotalMinutes;
                            CurrentStatus = $"{CurrentOperation}: Cycle {CurrentCycle} of {CycleCount}";
                            break;
                        case ProtocolSubInstruction.Equilibrating:
                            // Length of the whole period: for LoopCount 3 with a 2-minute wait, a
                            // 1-minute mix and a 0.5-minute measure this is 3 times 3.5, or 10.5,
                            // shown as 'Equilibrating: 10.5 min'.
                            NumberOfProtocolSteps = (period.LoopCount * (period.WaitTime.TotalMinutes + period.MixTime.TotalMinutes + period.MeasureTime.TotalMinutes));
                            CurrentStatus = $"Equilibrating: {NumberOfProtocolSteps} min";
                            break;

                        // Loading keeps the timer running, so progress counts up toward
                        // EstimateDuration.
                        case ProtocolSubInstruction.LoadingCNCCartridges:
                            NumberOfProtocolSteps = EstimateDuration;
                            CurrentStatus = $"{instruction}";
                            break;
                        case ProtocolSubInstruction.LiquidLevelSenseTips:
                            NumberOfProtocolSteps = EstimateDuration;
                            CurrentProtocolStep = 0;

                            if (_timerRunning == true)
                            {
                                _progressTimer.Stop();
                                _progressTimer.Elapsed -= OnProgressTimerElapsed;
                                _timerRunning = false;
                            }

                            CurrentStatus = $"{instruction}";
                            break;
                        case ProtocolSubInstruction.MeasuringLiquidLevel:
                            NumberOfProtocolSteps = EstimateDuration;
                            CurrentProtocolStep = 0;

                            if (_timerRunning == true)
                            {
                                _progressTimer.Stop();
                                _progressTimer.Elapsed -= OnProgressTimerElapsed;
                                _timerRunning = false;
                            }

                            CurrentStatus = $"{instruction}";
                            break;
                        case ProtocolSubInstruction.Disengage:
                            NumberOfProtocolSteps = EstimateDuration;
                            CurrentProtocolStep = 0;

                            if (_timerRunning == true)
                            {
                                _progressTimer.Stop();
                                _progressTimer.Elapsed -= OnProgressTimerElapsed;
                                _timerRunning = false;
                            }

                            CurrentStatus = $"{instruction}";
                            break;
                        // With a zero total, the first timer tick stops the timer.
                        case ProtocolSubInstruction.InstallCNCManifold:
                            NumberOfProtocolSteps = 0;
                            CurrentStatus = $"{instruction}";
                            break;
                        case ProtocolSubInstruction.EjectingCNCCartridges:
                            NumberOfProtocolSteps = EstimateDuration;
                            CurrentProtocolStep = 0;

                            if (_timerRunning == true)
                            {
                                _progressTimer.Stop();
                                _progressTimer.Elapsed -= OnProgressTimerElapsed;
                                _timerRunning = false;
                            }

                            CurrentStatus = $"{instruction}";
                            break;
                        // Only the status changes here; the previous total and timer state carry
                        // over.
                        case ProtocolSubInstruction.RemovingCNCManifold:
                            CurrentStatus = $"{CurrentOperation}";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        /// <summary>
        /// Hook invoked from the IsEnabled setter; the base does nothing.
        /// </summary>
        protected virtual void UpdateCommands()
        {
        }

        /// <summary>
        /// The first matching type wins, so a type that passes more than one of these checks takes
        /// the earlier icon key; unmatched instructions fall back to the equilibrate key.
        /// </summary>
        private static string GetIcon(InstructionBase pi)
        {
            string icon = string.Empty;

            if (pi is CalibrationInstruction)
            {
                icon = "Protocol_Equilibrate_Icon";
            }
            else if (pi is InjectionInstruction)
            {
                icon = "Protocol_Injection_Icon";
            }
            else if (pi is MeasurementInstruction)
            {
                icon = "Protocol_Measure_Icon";
            }
            else
            {
                icon = "Protocol_Equilibrate_Icon";
            }

            return icon;
        }

        /// <summary>
        /// Checks types in the same order as GetIcon, but calibration maps to a different key here
        /// and unmatched types get an empty string.
        /// </summary>
        private static string GetIconImageBrush(InstructionBase iB)
        {
            if (iB is CalibrationInstruction)
            {
                return "Protocol_Calibrate_White_Icon";
            }
            else if (iB is InjectionInstruction)
            {
                return "Protocol_Injection_Icon";
            }
            else if (iB is MeasurementInstruction)
            {
                return "Protocol_Measure_Icon";
            }
            else
                return "";
        }

        private static Brush GetIconBackground(InstructionBase pi)
        {
            return new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Zero whenever IsEnabled is false; the check goes through the virtual property, so a
        /// calibration item reports zero when its equilibrate flag is off.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (!IsEnabled) return TimeSpan.FromSeconds(0);
                return AssayHelper.GetTotalDuration(_instruction);
            }
        }
    }

    /// <summary>
    /// Editable measurement row: the cycle count and sub-step times are read from and written to
    /// the measurement period, and three relay commands change the cycle count.
    /// </summary>
    public class MeasurementViewItem : ProtocolViewItem
    {
        private readonly MeasurementPeriod _measurementPeriod;

        public MeasurementViewItem(MeasurementPeriod measurementPeriod, IXfeAssay assay) : base(measurementPeriod, assay)
        {
            _measurementPeriod = measurementPeriod;

            DecreaseCyclesCommand = new RelayCommand(ExecuteDecreaseCycles, CanDecreaseCycles);
            IncreaseCyclesCommand = new RelayCommand(ExecuteIncreaseCycles, CanIncreaseCycles);
            AdjustCyclesCommand = new RelayCommand(ExecuteAdjustCycles, CanAdjustCycles);

            // Seeds the base cycle count from the period. The hiding CycleCount below reads the
            // period directly, while code that goes through the base type sees this seeded value
            // and whatever SetCurrentStatus writes later.
            HasCycles = true;
            base.CycleCount = _measurementPeriod.LoopCount;
        }

        public override string Label
        {
            get
            {
                // A count of 5 gives '5 ' followed by the localized cycles text, and zero or less
                // gives the localized no-measurement text.
                if (CycleCount <= 0)
                {
                    return TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("no_measurement");
                }

                return CycleCount + " " + TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("protocol_cycles");
            }
        }

        /// <summary>
        /// Hides the base property so edits go straight to the period's LoopCount; each change
        /// re-announces the derived values through UpdateInstruction.
        /// </summary>
        public new int CycleCount
        {
            get { return _measurementPeriod.LoopCount; }
            set
            {
                if (_measurementPeriod.LoopCount == value) return;
                _measurementPeriod.LoopCount = value;

                // Lowering the count to zero leaves MeasureAfterInjection as it is; only a count
                // above zero can turn it back on.
                if (_measurementPeriod is InjectionInstruction)
                {
                    InjectionInstruction injectionInstruction = (InjectionInstruction)_measurementPeriod;

                    // If we are RE-enabling measurement cycles, re-enable 
                    // measure after injection.
                    if (!injectionInstruction.MeasureAfterInjection && injectionInstruction.LoopCount > 0)
                    {
                        injectionInstruction.MeasureAfterInjection = true;
                    }
                }

                UpdateInstruction();
            }
        }

        public TimeSpan WaitTime
        {
            get { return _measurementPeriod.WaitTime; }
            set
            {
                if (_measurementPeriod.WaitTime == value) return;
                _measurementPeriod.WaitTime = value;
                UpdateInstruction();
            }
        }

        public TimeSpan MixTime
        {
            get { return _measurementPeriod.MixTime; }
            set
            {
                if (_measurementPeriod.MixTime == value) return;
                _measurementPeriod.MixTime = value;
                UpdateInstruction();
            }
        }

        public TimeSpan MeasureTime
        {
            get { return _measurementPeriod.MeasureTime; }
            set
            {
                if (_measurementPeriod.MeasureTime == value) return;
                _measurementPeriod.MeasureTime = value;
                UpdateInstruction();
            }
        }

        /// <summary>
        /// Re-queries all three commands so their buttons follow the new count or enable state.
        /// </summary>
        protected override void UpdateCommands()
        {
            base.UpdateCommands();

            DecreaseCyclesCommand.OnCanExecuteChanged();
            IncreaseCyclesCommand.OnCanExecuteChanged();
            AdjustCyclesCommand.OnCanExecuteChanged();
        }

        public RelayCommand AdjustCyclesCommand { get; private set; }

        /// <summary>
        /// Follows IsEnabled; ExecuteAdjustCycles does nothing here, which leaves the action to
        /// overrides.
        /// </summary>
        public virtual bool CanAdjustCycles(object arg)
        {
            bool retVal = false;

            try
            {
                retVal = IsEnabled;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return retVal;
        }

        public virtual void ExecuteAdjustCycles(object arg)
        {
        }

        public RelayCommand DecreaseCyclesCommand { get; private set; }

        /// <summary>
        /// Disabled at zero, so this command cannot make the loop count negative.
        /// </summary>
        public virtual bool CanDecreaseCycles(object arg)
        {
            bool retVal = false;

            try
            {
                if (CycleCount > 0)
                    retVal = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// After the change, UpdateCommands re-evaluates all three commands, so the decrease button
        /// disables on reaching zero. Failures go to ExceptionHelper.ShowException, not the
        /// HandleException used by the query methods.
        /// </summary>
        public virtual void ExecuteDecreaseCycles(object arg)
        {
            try
            {
                CycleCount--;
                UpdateCommands();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        public RelayCommand IncreaseCyclesCommand { get; private set; }

        /// <summary>
        /// Allows another cycle only below 99, and only if the assay's total time plus one more
        /// mix, wait and measure stays within 12 hours. For example, a total of 11 h 50 min plus a
        /// 15-minute cycle gives about 12.08 hours, so the command disables. If the duration lookup
        /// throws, the exception is handled and the result remains true.
        /// </summary>
        public virtual bool CanIncreaseCycles(object arg)
        {
            bool retVal = true;

            try
            {
                if (CycleCount >= 99)
                {
                    retVal = false;
                    return retVal;
                }

                var totalTime = AssayHelper.GetAssayTotalTimeDuration(Assay as XfeAssay);
                totalTime += MeasureTime;
                totalTime += MixTime;
                totalTime += WaitTime;

                if ((totalTime.TotalHours) > 12)
                {
                    retVal = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }

            return retVal;
        }

        public virtual void ExecuteIncreaseCycles(object arg)
        {
            try
            {
                CycleCount++;
                UpdateCommands();
            }
            catch (Exception ex)
            {
                ExceptionHelper.ShowException(ex);
            }
        }

        /// <summary>
        /// Raises notifications for every value that depends on the period, including Duration and
        /// Label, since these are computed from it rather than stored.
        /// </summary>
        private void UpdateInstruction()
        {
            RaisePropertyChanged(() => CycleCount);
            RaisePropertyChanged(() => WaitTime);
            RaisePropertyChanged(() => MixTime);
            RaisePropertyChanged(() => MeasureTime);
            RaisePropertyChanged(() => Duration);
            RaisePropertyChanged(() => Label);
        }
    }

    /// <summary>
    /// Injection row: the cycle count is copied once from the instruction at construction, and the
    /// label is empty.
    /// </summary>
    public class InjectionViewItem : ProtocolViewItem
    {
        readonly InjectionInstruction _injection;

        public InjectionViewItem(InjectionInstruction instruction, IXfeAssay assay) : base(instruction, assay)
        {
            _injection = instruction;
            CycleCount = instruction.LoopCount;
        }

        public override string Label
        {
            get { return string.Empty; }
        }
    }

    /// <summary>
    /// Calibration row whose enable switch is the instruction's equilibrate-after-calibrate flag
    /// instead of its IsEnabled.
    /// </summary>
    public class CalibrationViewItem : ProtocolViewItem
    {
        readonly CalibrationInstruction _calibration;

        public CalibrationViewItem(CalibrationInstruction instruction, IXfeAssay assay) : base(instruction, assay)
        {
            _calibration = instruction;
            Name = TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("equilibration_command");
        }

        /// <summary>
        /// Unlike the base setter, this one does not reset CanEdit or call UpdateCommands.
        /// </summary>
        public override bool IsEnabled
        {
            get { return _calibration.EqualibrateAfterCalibrate; }

            set
            {
                if (_calibration.EqualibrateAfterCalibrate == value) return;
                _calibration.EqualibrateAfterCalibrate = value;
                RaisePropertyChanged(() => IsEnabled);
                RaisePropertyChanged(() => Duration);
            }
        }

        public override string Label
        {
            get { return string.Empty; }
        }

        public bool EqualibrateAfterCalibrate
        {
            get { return _calibration.EqualibrateAfterCalibrate; }
        }
    }

    /// <summary>
    /// Row for one command of a custom cycle; its icon and name come from the given command, while
    /// its flags come from the shared cycle instruction.
    /// </summary>
    public class CustomViewItem : ProtocolViewItem
    {
        public CustomViewItem(CustomCycleInstruction instruction, InstrumentCommandBase cmd, IXfeAssay assay) : base(instruction, assay)
        {
            // Replaces the resource key chosen by the base constructor with an image path.
            Icon = GetIcon(cmd);
            Name = GetName(cmd);
            // Writes IsEnabled through to the cycle instruction, so building a row enables the
            // whole instruction.
            IsEnabled = true;
            IsLocked = instruction.IsLocked;
            IsHidden = instruction.IsHidden;
        }

        /// <summary>
        /// Commands other than mix, measure and wait get just the folder path.
        /// </summary>
        private static string GetIcon(InstrumentCommandBase cmd)
        {
            string icon = @"/XFE.Presentation.Styles;component/Images/";

            if (cmd is MixCommand)
            {
                icon += @"mix-command-icon.png";
            }
            else if (cmd is MeasureCommand)
            {
                icon += @"measure-command-icon.png";
            }
            else if (cmd is WaitCommand)
            {
                icon += @"wait-command-icon.png";
            }

            return icon;
        }

        private static string GetName(InstrumentCommandBase cmd)
        {
            if (cmd is MixCommand)
            {
                return TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("mix");
            }
            else if (cmd is MeasureCommand)
            {
                return TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("measure");
            }
            else if (cmd is WaitCommand)
            {
                return TalnoZa.ViewModel.TalnoZaViewModelBase.GetUIString("wait");
            }
            else
                return "";
        }

        public override string Label
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Runs the base method first, which starts the timer, then sets the total to the sum of
        /// all command durations in the cycle. For commands of 2, 1 and 0.5 minutes the total is
        /// 3.5, and loop 1 shows 'Command  2 of 3: ' followed by the operation. Here the loop
        /// argument serves as the command index.
        /// </summary>
        public override void SetCurrentStatus(int loop, int protocolIndex, ProtocolSubInstruction instruction, int EstimateDuration = 0)
        {
            base.SetCurrentStatus(loop, protocolIndex, instruction, EstimateDuration);

            CustomCycleInstruction period;

            if ((period = _instruction as CustomCycleInstruction) != null)
            {
                try
                {
                    CurrentOperation = instruction;

                    TimeSpan duration = TimeSpan.FromMinutes(0);

                    foreach (InstrumentCommandBase t in period.InstrumentCommands)
                    {
                        duration = duration.Add(TimeSpan.FromMinutes(t.Duration.TotalMinutes));
                    }

                    NumberOfProtocolSteps = duration.TotalMinutes;
                    CurrentStatus = $"Command  {(loop + 1)} of {period.InstrumentCommands.Count}: {CurrentOperation}";
                }
                catch (Exception ex)
                {
                    ExceptionHelper.HandleException(ex);
                }
            }
        }
    }
}
