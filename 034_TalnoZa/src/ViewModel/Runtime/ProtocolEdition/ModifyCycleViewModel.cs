/*
 * Drives a dialog that changes how many cycles one protocol instruction runs. SetProtocolItem must
 * be called first: it loads the item's name, duration and cycle counts, subscribes to the item's
 * changes and starts a five-second timer that closes the dialog after two minutes. Each add or
 * remove step adjusts the shown total time and publishes a ProtocolTimeChangeEvent. Save sends the
 * new count to the controller through ServiceProxy and publishes a ProtocolItemEditEvent, while
 * Cancel or a rejected save publishes the opposite time change to undo what was announced.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Client.Domain.Assay;
using XFE.Client.Domain.Assay.Protocol;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Events;
using XFE.Infrastructure.Interfaces;
using TalnoZa.ViewModel.Messages;

namespace TalnoZa.ViewModel.Runtime.ProtocolEdition
{
    /// <summary>
    /// NonShared makes MEF create a separate instance for every import, so each dialog gets fresh
    /// counters, flags and its own timer.
    /// </summary>
    [Export(typeof(ModifyCycleViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ModifyCycleViewModel : MessagesBaseViewModel
    {
        /// <summary>
        /// Seconds left before the dialog closes itself; the TimeElapsed setter recomputes it on
        /// each tick.
        /// </summary>
        private int _aliveTime = 120;
        /// <summary>
        /// Set at the end of SetProtocolItem; until then IsDirty drops assignments, so loading the
        /// initial cycle count does not mark the dialog changed.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Loaded values: Save compares the count to decide whether to call the controller, and
        /// RevertTimeChange measures the time delta against the duration.
        /// </summary>
        private int _orginalCycleCount;
        private TimeSpan _originalTime;
        private ProtocolViewItem _currentProtocolItem;
        private int _maxCycleCount = 99;
        private bool _isDirty;
        private int _timeElapsed;
        /// <summary>
        /// Lower bound for removal, kept equal to the item's CurrentCycle so the count cannot drop
        /// below the current cycle.
        /// </summary>
        private int _minCycleCount;
        private int _cycleCount;
        private string _instructionName;
        private TimeSpan _totalProtocolTime;
        private string _totalProtocolTimeString;
        private TimeSpan _oldTotalProtocolTime;
        private string _currentStep;
        private string _icon = string.Empty;
        private Brush _iconbackground;
        private Visibility _injectIconVisibility = Visibility.Collapsed;
        private Visibility _measureIconVisibility = Visibility.Collapsed;
        private Visibility _currentStepVisibility = Visibility.Collapsed;
        /// <summary>
        /// Stays null when SetAssay receives an IXfeAssay that is not an XfeAssay.
        /// </summary>
        private XfeAssay Assay;
        private DispatcherTimer _keepAliveTimer;

        public ModifyCycleViewModel()
        {
            Title = "Modify Cycles";
            SaveCommand = new RelayCommand(ExecuteSave, CanSave);
            AddCyclesCommand = new RelayCommand(x => ExecuteAddCycles(),
                x => CanAddCycles());
            RemoveCyclesCommand = new RelayCommand(x => ExecuteRemoveCycles(),
                x => CanRemoveCycles());
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set {
                // Assignments before initialization are ignored; the setter raises no
                // PropertyChanged and only re-queries Save and Cancel.
                if (_initialized)
                {
                    _isDirty = value;
                    UpdateCommands();
                }
            }
        }

        public int TimeElapsed
        {
            get { return _timeElapsed; }
            private set {
                _timeElapsed = value;
                // Counts down in 5-second steps: after 4 ticks AliveTime is 120 - 20 = 100, and
                // after 24 ticks it reaches 0, the tick on which the dialog closes.
                AliveTime = 120 - (value * 5);
                RaisePropertyChanged(() => TimeElapsed);
            } 
        }

        public int AliveTime
        {
            get { return _aliveTime; }
            set {
                _aliveTime = value;
                RaisePropertyChanged(() => AliveTime);
            }
        }

        public int MinCycleCount
        {
            get { return _minCycleCount; }
            private set {
                _minCycleCount = value;
                RaisePropertyChanged(() => MinCycleCount);
            } 
        }

        public int MaxCycleCount
        {
            get { return _maxCycleCount; }
            private set {
                _maxCycleCount = value;
                RaisePropertyChanged(() => MaxCycleCount);
            } 
        }

        /// <summary>
        /// Direction of the latest step, read by ReCalculateProtocolTime; both are false while
        /// SetProtocolItem assigns the initial count, so that assignment changes no time.
        /// </summary>
        public bool isCycleAdded { get; set; }
        public bool isCycleRemoved { get; set; }

        public int CycleCount
        {
            get { return _cycleCount; }
            set {
                // Returning early on an unchanged value keeps ReCalculateProtocolTime from
                // publishing a time change and keeps the dialog from turning dirty.
                if (_cycleCount == value)
                    return;

                _cycleCount = value;
                RaisePropertyChanged(() => CycleCount);
                // Relies on isCycleAdded or isCycleRemoved having been set before the assignment
                // to choose between adding and subtracting.
                ReCalculateProtocolTime();
                IsDirty = true;
            } 
        }

        public string InstructionName
        {
            get { return _instructionName; }
            private set {
                _instructionName = value;
                RaisePropertyChanged(() => InstructionName);
            }
        }

        public TimeSpan TotalProtocolTime
        {
            get { return _totalProtocolTime; }
            private set {
                _totalProtocolTime = value;
                RaisePropertyChanged(() => TotalProtocolTime);
                // Only the Hours and Minutes components are shown and seconds are forced to zero:
                // 1 h 35 min 40 s shows as 01:35:00, and 25 hours shows 01 because Hours excludes
                // whole days.
                TotalProtocolTimeString = string.Format("{0:00}:{1:00}:{2:00}", value.Hours, value.Minutes, 0);
            } 
        }

        public string TotalProtocolTimeString
        {
            get { return _totalProtocolTimeString; }
            set {
                _totalProtocolTimeString = value;
                RaisePropertyChanged(() => TotalProtocolTimeString);
            }
        }

        public TimeSpan OldTotalProtocolTime
        {
            get { return _oldTotalProtocolTime; }
            private set {
                _oldTotalProtocolTime = value;
                RaisePropertyChanged(() => OldTotalProtocolTime);
            } 
        }

        public string CurrentStep
        {
            get { return _currentStep; }
            private set {
                _currentStep = value;
                RaisePropertyChanged(() => CurrentStep);
            } 
        }

        public string Icon
        {
            get { return _icon; }
            private set
            {
                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }

        public Brush IconBackground
        {
            get { return _iconbackground; }
            set
            {
 				// Raises no PropertyChanged, so a bound view sees only the value present when it
 				// reads; SetProtocolItem assigns it once.
 				_iconbackground = value;
            }
        }
        
        public Visibility InjectIconVisibility
        {
            get { return _injectIconVisibility; }
            set
            {
                _injectIconVisibility = value;
                RaisePropertyChanged(() => InjectIconVisibility);
            }
        }

        public Visibility MeasureIconVisibility
        {
            get { return _measureIconVisibility; }
            set
            {
                _measureIconVisibility = value;
                RaisePropertyChanged(() => MeasureIconVisibility);
            }
        }

        public Visibility CurrentStepVisibility
        {
            get { return _currentStepVisibility; }
            set 
            {
                _currentStepVisibility = value;
                RaisePropertyChanged(() => CurrentStepVisibility);
            }
        }

        #region Commands

        public RelayCommand SaveCommand { get; private set; }

        private bool CanSave(object arg)
        {
            // Saving is refused once the edited total exceeds 12 hours, for example at 12 h 10
            // min, whatever the dirty state.
            if (TotalProtocolTime.TotalHours > 12)
                return false;
            return _isDirty;
        }

        private void ExecuteSave(object arg)
        {
            // A count back at its loaded value sends nothing to the controller; the matching add
            // and remove steps have then cancelled out their published time changes.
            if (CycleCount != _orginalCycleCount)
            {
                if (UpdateProtocol())
                {
                    // Minutes gained relative to the loaded duration: 90 min loaded and 100 min
                    // now gives a TimeDelta of 10, negative when cycles were removed.
                    var timeDelta = TotalProtocolTime.TotalMinutes - _originalTime.TotalMinutes;
                    EventAggregator.GetEvent<ProtocolItemEditEvent>().Publish(new ProtocolEditEventArgs
                    {
                        NewCycleCount = CycleCount,
                        OldCycleCount = _orginalCycleCount,
                        ProtocolIndex = _currentProtocolItem.Ordinal,
                        TimeDelta = timeDelta
                    });
                }
                else
                {
                    // Publishes the inverse of the time changes already announced, so listeners
                    // return to the original total before the message appears.
                    RevertTimeChange();
                    DialogService.ShowMessage("The new Number of Cycles was not accepted by the controller.", "OK");
                }
            }

            // Reached on every path, including a rejected save, so Save always closes the dialog.
            Close(this);
        }

        protected override void ExecuteCancelCommand(object arg)
        {
            var bExit = true;
            // Only a dirty dialog asks for confirmation; answering no keeps it open with the edits
            // intact.
            if (IsDirty)
            {
                if (!DialogService.Question(GetUIString("Cancel"), GetUIString("protocol_edit_CancelChangesMessage"),
                    GetUIString("Yes_Label"), GetUIString("no")))
                    bExit = false;
            }
            if (bExit)
            {
                // Undoes any published time change even if the dialog never became dirty.
                RevertTimeChange();
                Close(this);
            }
        }

        public RelayCommand AddCyclesCommand { get; private set; }

        private bool CanAddCycles()
        {
            var ret = false;
            // The maximum is exclusive here: at 98 one more cycle may be added, at 99 none.
            if (CycleCount < MaxCycleCount)
                ret = true;
            return ret;
        }

        private void ExecuteAddCycles()
        {
            // The flags must be set before the increment because the CycleCount setter reads them
            // through ReCalculateProtocolTime.
            isCycleAdded = true;
            isCycleRemoved = false;
            CycleCount++;
        }

        public RelayCommand RemoveCyclesCommand { get; private set; }

        private bool CanRemoveCycles()
        {
            var ret = false;
            // With CurrentCycle 3 the count can go down to 3 but not to 2.
            if (CycleCount > MinCycleCount)
                ret = true;
            return ret;
        }

        private void ExecuteRemoveCycles()
        {
            isCycleRemoved = true;
            isCycleAdded = false;
            CycleCount--;
        }
        #endregion

        #region PublicFunctions
        /// <summary>
        /// Assigns CycleCount while _initialized is still false and both direction flags are false,
        /// so loading neither marks the dialog dirty nor publishes a time change. Must run before
        /// any command is used.
        /// </summary>
        public void SetProtocolItem(ProtocolViewItem protocolViewItem, TimeSpan totalRunTimeSpan)
        {
            _currentProtocolItem = protocolViewItem;
            InstructionName = _currentProtocolItem.Name;
            CurrentStep = _currentProtocolItem.CurrentStatus;
            if (!string.IsNullOrEmpty(CurrentStep))
                CurrentStepVisibility = Visibility.Visible;
            OldTotalProtocolTime = _currentProtocolItem.Duration;
            TotalProtocolTime = _currentProtocolItem.Duration;
            _originalTime = _currentProtocolItem.Duration;
            CycleCount = _currentProtocolItem.CycleCount;
            MinCycleCount = _currentProtocolItem.CurrentCycle;
            _orginalCycleCount = _currentProtocolItem.CycleCount;
            Icon = _currentProtocolItem.Icon;
            IconBackground = _currentProtocolItem.IconBackground;
            // Exact type comparison, so a subclass of InjectionViewItem or MeasurementViewItem
            // shows neither icon.
            if (_currentProtocolItem.GetType() == typeof(InjectionViewItem))
                InjectIconVisibility = Visibility.Visible;
            else if (_currentProtocolItem.GetType() == typeof(MeasurementViewItem))
                MeasureIconVisibility = Visibility.Visible;

            // Keeps MinCycleCount and CurrentStep following the item while the dialog is open;
            // Dispose detaches this handler.
            _currentProtocolItem.PropertyChanged += protocolViewItem_PropertyChanged;

            _keepAliveTimer = new DispatcherTimer();
            _keepAliveTimer.Tick += KeepAliveTimer_Tick;
            _keepAliveTimer.Interval = TimeSpan.FromSeconds(5);
            _keepAliveTimer.Start();
            _initialized = true;
        }

        public void SetAssay(IXfeAssay assay)
        {
            Assay = assay as XfeAssay;
        }
        #endregion

        #region PrivateFunctions

        void KeepAliveTimer_Tick(object sender, EventArgs e)
        {
            TimeElapsed++;
            // The combined test reduces to TimeElapsed > 23, so the dialog closes on the 24th
            // tick, 120 seconds after SetProtocolItem started the timer.
            if ((TimeElapsed >= 21) && (TimeElapsed != 21) && (TimeElapsed > 23))
            {
                _keepAliveTimer.Stop();
                Close(this); //close itself, so no more interactions.
            }
        }

        void protocolViewItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsComplete")
            {
            }
            else if (e.PropertyName == "CurrentCycle")
            {
                // Raising the minimum as the run advances stops removal of cycles the item has
                // already reached.
                MinCycleCount = _currentProtocolItem.CurrentCycle;
            }
            else if(e.PropertyName == "CurrentStatus")
            {
                CurrentStep = _currentProtocolItem.CurrentStatus;
            }
        }

        private void ReCalculateProtocolTime()
        {
            try
            {
                // Only MeasurementPeriod instructions change the total; for any other instruction
                // the count changes but the time does not.
                var item = _currentProtocolItem.Instruction as MeasurementPeriod;
                if (item != null)
                {
                    // One cycle's length, for example measure 3 min + mix 2 min + wait 1 min gives
                    // 6 min added or removed per step.
                    var timeDiffNums = item.MeasureTime + item.MixTime + item.WaitTime;

                    var timeEventArgs = new ProtocolTimeChangeEventArgs();
                    timeEventArgs.TimeChange = timeDiffNums;

                    if (isCycleAdded)
                    {
                        TotalProtocolTime = TotalProtocolTime + timeDiffNums;
                        timeEventArgs.IsAddition = true;

                        EventAggregator.GetEvent<ProtocolTimeChangeEvent>().Publish(timeEventArgs);
                    }
                    else if (isCycleRemoved)
                    {
                        TotalProtocolTime = TotalProtocolTime - timeDiffNums;
                        timeEventArgs.IsAddition = false;
                        EventAggregator.GetEvent<ProtocolTimeChangeEvent>().Publish(timeEventArgs);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Update the protocol after changes have been made in session.
        /// </summary>
        /// <returns>True. If protocol has been updated successfully.</returns>
        private bool UpdateProtocol()
        {
            // Returns false without contacting anything when no item is loaded or no service proxy
            // exists; a thrown call also counts as rejection.
            if (_currentProtocolItem == null || ServiceProxy == null)
                return false;

            try
            {
                
                // The controller's answer decides the outcome: false makes ExecuteSave revert the
                // time and show the rejection message.
                return ServiceProxy.ModifyInstructionNumCycles(_currentProtocolItem.Ordinal, CycleCount);
            }
            catch (Exception)
            {
            }
            return false;

        }

        private void UpdateCommands()
        {
            SaveCommand.OnCanExecuteChanged();
            CancelCommand.OnCanExecuteChanged();
        }

        private void RevertTimeChange()
        {
            // Example: loaded 90 min and now 100 min gives a +10 min delta, published as a
            // 10-minute removal; a negative delta is published as an addition of its absolute
            // value.
            var delta = TotalProtocolTime - _originalTime;
            if (delta == TimeSpan.Zero)
                return;
            var timeEventArgs = new ProtocolTimeChangeEventArgs();
            timeEventArgs.TimeChange = delta.Duration();
            timeEventArgs.IsAddition = delta < TimeSpan.Zero;
            EventAggregator.GetEvent<ProtocolTimeChangeEvent>().Publish(timeEventArgs);
            // Resets the total after publishing, so a second call finds a zero delta and publishes
            // nothing.
            TotalProtocolTime = _originalTime;
        }

        #endregion

        #region Public interface

        public override void Dispose()
        {
            try
            {
                // Base disposal runs first, then the item and timer handlers are detached so
                // neither calls back into this instance.
                base.Dispose();
                if (_currentProtocolItem != null)
                {
                    _currentProtocolItem.PropertyChanged -= protocolViewItem_PropertyChanged;
                }
                if (_keepAliveTimer != null)
                {
                    _keepAliveTimer.Tick -= KeepAliveTimer_Tick;
                }
            }
            catch (Exception e)
            {
                // Failures during disposal go to ExceptionHelper instead of reaching the caller.
                ExceptionHelper.HandleException(e);
            }
        }

        #endregion
    }
}
