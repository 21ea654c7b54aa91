/*
 * View models for a diagnostics test list: TalnoZaTestHeader represents a group and holds its
 * TalnoZaTest items in Tests, while each TalnoZaTest keeps a Header reference back to its group.
 * Checking or unchecking a test adds or subtracts its duration from the header's EstimatedTime,
 * and a test's IsCurrent state is copied to the header. The header's pass, fail, cancelled and
 * complete getters report true only once CurrentTestIndex equals SelectedTestCount, so a run
 * advances CurrentTestIndex, which re-raises each of those notifications. Both classes raise
 * PropertyChanged through a name-, array- or expression-based helper.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.ViewModel;
using XFE.Infrastructure;
using XFE.Infrastructure.Commands;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces.Services;
using TalnoZa.Annotations;

namespace TalnoZa.ViewModel.Diagnostics
{
  public class TalnoZaTestHeader : INotifyPropertyChanged
  {
    /// <summary>
    /// Optional owner; when set, every change of IsChecked asks it to recompute its select-all
    /// state through CheckSelectAll.
    /// </summary>
    public TalnoZaTestBase _parent = null;

    private ObservableCollection<TalnoZaTest> _tests = null;
    public string TestName { get; set; }

    public ObservableCollection<TalnoZaTest> Tests
    {
      get { return _tests; }
      set
      {
        _tests = value;
        RaisePropertyChanged(() => Tests);
      }
    }
    private bool _isExpanded = false;
    public bool IsExpanded
    {
      get { return _isExpanded; }
      set 
      {
        _isExpanded = value;
        RaisePropertyChanged(() => IsExpanded);
      }
    }

    private bool _isPass = false;
    /// <summary>
    /// Reports true only when the stored flag is set and CurrentTestIndex equals SelectedTestCount;
    /// the setter ignores changes while the fail flag is set, so a failed group cannot be marked
    /// passing until IsFail is cleared.
    /// </summary>
    public bool IsPass
    {
      get
      {
        if(_isPass && _currentTestIndex == _selectedTestCount) {
          return true;
        }
        return false;
      }
      set 
      {
        if(_isPass != value && !_isFail) {
          _isPass = value;
          RaisePropertyChanged(() => IsPass);
        }
      }
    }
    private bool _isCancelled = false;
    public bool IsCancelled
    {
      get
      {
        if(_isCancelled && _currentTestIndex == _selectedTestCount) {
          return true;
        }
        return false;
      }
      set
      {
        if(_isCancelled != value) {
          _isCancelled = value;
          RaisePropertyChanged(() => IsCancelled);
        }
      }
    }

    private bool _isComplete = false;
    public bool IsComplete
    {
      get
      {
        if(_isComplete && _currentTestIndex == _selectedTestCount) {
          return true;
        }
        return false;
      }
      set
      {
        if(_isComplete != value) {
          _isComplete = value;
          RaisePropertyChanged(() => IsComplete);
        }
      }
    }

    private bool _displayDuration = false;
    public bool DisplayDuration
    {
      get { return _displayDuration; }
      set 
      {
        if(_displayDuration != value) {
          // Clearing is accepted only on the last index before the count is reached, e.g. with
          // SelectedTestCount 3 only at CurrentTestIndex 2; setting true is always accepted.
          if (!value && (_currentTestIndex != _selectedTestCount - 1)) {
            return;
          } else {
            _displayDuration = value;
            RaisePropertyChanged(() => DisplayDuration);
          }
        }
      }
    }

    private bool _testRunning = false;
    public bool TestRunning
    {
      get { return _testRunning; }
      set 
      {
        if(_testRunning != value) {
          // Same rule as DisplayDuration: false is kept only when CurrentTestIndex equals
          // SelectedTestCount minus one.
          if (!value && (_currentTestIndex != _selectedTestCount - 1)) {
            return;
          } else {
            _testRunning = value;
            RaisePropertyChanged(() => TestRunning);
          }
        }
      }
    }

    private bool _isFail = false;
    public bool IsFail
    {
      get
      {
        // Reads the Tests collection rather than the stored flag, so this is true once the index
        // reaches the count and any child test has failed; Tests must be assigned before this is
        // read.
        if((_currentTestIndex == _selectedTestCount) && Tests.Any(k => k.IsFail == true)) {
          return true;
        }
        return false;
      }
      set
      {
        if(_isFail != value) {
          _isFail = value;
          RaisePropertyChanged(() => IsFail);
          // Marking the group failed also clears the pass flag and notifies it here, because the
          // IsPass setter refuses any change while the fail flag is set.
          if(_isFail) {
            _isPass = false;
            RaisePropertyChanged(() => IsPass);
          }
        }
      }
    }
    
    private bool _isChecked = false;
    public bool IsChecked
    {
      get { return _isChecked; }
      set 
      {
        if(value != _isChecked) {
          _isChecked = value;
          RaisePropertyChanged(() => IsChecked);
          if(_parent != null) {
            _parent.CheckSelectAll();
          }
        }
      }
    }

    private int _currentTestIndex = 0;
    public int CurrentTestIndex
    {
      get { return _currentTestIndex; }
      set 
      {
        // Also raises every index-dependent property, since their getters compare against this
        // value and bound views would otherwise keep stale results.
        if(_currentTestIndex != value) {
          _currentTestIndex = value;
          RaisePropertyChanged(() => CurrentTestIndex);
          RaisePropertyChanged(() => IsPass);
          RaisePropertyChanged(() => IsFail);
          RaisePropertyChanged(() => DisplayDuration);
          RaisePropertyChanged(() => IsCancelled);
          RaisePropertyChanged(() => IsComplete);
          RaisePropertyChanged(() => TestRunning);
        }
      }
    }

    /// <summary>
    /// (int)10E5 is 1,000,000, so with the index starting at 0 the result getters stay false until
    /// the count is set.
    /// </summary>
    private int _selectedTestCount = (int)10E5;
    public int SelectedTestCount
    {
      get { return _selectedTestCount; }
      set 
      {
        if(_selectedTestCount != value) {
          // Values above 1,000,000 have that amount removed, e.g. 1,000,004 is stored as 4;
          // exactly 1,000,000 is kept as is.
          if(value > 1E6) {
            _selectedTestCount = value - (int)1E6;
          } else {
            _selectedTestCount = value;
          }
          RaisePropertyChanged(() => SelectedTestCount);
        }
      }
    }

    private TimeSpan _estimatedTime;
    public TimeSpan EstimatedTime
    {
      get { return _estimatedTime; }
      set 
      {
        _estimatedTime = value;
        RaisePropertyChanged(() => EstimatedTime);
      }
    }

    private bool _isCurrent;
    public bool IsCurrent
    {
      get { return _isCurrent; }
      set 
      {
        if(_isCurrent != value) {
          _isCurrent = value;
          RaisePropertyChanged(() => IsCurrent);
        }
      }
    }

    #region ' Constructors '

    public TalnoZaTestHeader()
    {
      AbortTestCommand = new RelayCommand(ExecuteAbortTest, CanAbortTest);
      // DisplayDuration and IsPass go from false to true here, which their guards allow; IsChecked
      // has no parent yet, so no CheckSelectAll call occurs.
      DisplayDuration = true;
      IsPass = true;
      IsChecked = true;
      TestRunning = false;
    }

    #endregion

    #region ' Public Methods '

    public void Reset()
    {
      // IsFail is cleared first because the IsPass setter ignores changes while the fail flag is
      // set.
      IsFail = false;
      IsPass = true;
      IsComplete = false;
      IsCancelled = false;
      DisplayDuration = true;
      // Restoring the count before the TestRunning assignment means TestRunning is cleared only if
      // CurrentTestIndex is then 999,999.
      SelectedTestCount = (int)10E5;
      TestRunning = false;
      // Set last so the index-dependent notifications fire after the flags are restored; the loop
      // then resets each child test and needs Tests to be non-null.
      CurrentTestIndex = 0;
      foreach (var test in Tests) {
          test.Reset();
        }
    }

    #endregion

    #region ' INotifyPropertyChanged '

    /// <summary>
    /// Applies NonSerialized to the event's backing field, so subscribers are not serialized with
    /// the object.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void RaisePropertyChanged(string propertyName)
    {
      // Copying the delegate to a local means an unsubscribe on another thread between the check
      // and the call cannot leave a null handler.
      var handler = PropertyChanged;
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    protected void RaisePropertyChanged(params string[] propertyNames)
    {
      // A null array is rejected; an empty one raises nothing.
      if (propertyNames == null) {
        throw new ArgumentNullException("propertyNames");
      }
      foreach (var name in propertyNames) {
        RaisePropertyChanged(name);
      }
    }

    protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
    {
      // Takes the name from a lambda such as () => Tests via Prism's PropertySupport, keeping
      // notifications in step with property renames.
      var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
      RaisePropertyChanged(propertyName);
    }

    #endregion
    
    #region ' AbortTestCommand '

    /// <summary>
    /// Gets and sets the AbortTest Command for this class.
    /// This is a RelayCommand
    /// </summary>
    public RelayCommand AbortTestCommand { get; private set; }

    /// <summary>
    /// The method that determines if the command can execute.
    /// </summary>
    /// <param name="arg"></param>
    protected virtual bool CanAbortTest(object arg)
    {
      // The command is always enabled.
      return true;
    }
    
    /// <summary>
    /// Called when the AbortTestCommand has been executed.
    /// </summary>
    /// <param name="arg"></param>
    protected virtual void ExecuteAbortTest(object arg)
    {
      
    }
    #endregion AbortTestCommand

  }

  public class TalnoZaTest : INotifyPropertyChanged
  {
    /// <summary>
    /// Owning group; must be non-null, because IsChecked and IsCurrent write to it.
    /// </summary>
    public TalnoZaTestHeader Header;

    private bool _isChecked;

    private bool _isComplete;
    private bool _isCancelled;
    private bool _displayDuration;
    private bool _testRunning;
    private bool _isPass;
    private bool _isFail;

    private int _progressBarMaximum = (int)10E5;

    private int _progressBarCurrentValue = 0;
    private bool _isCurrent;

    /// <summary>
    /// Supplies TestDuration; must be set before IsChecked changes or EstimatedTime is read.
    /// </summary>
    public ITestInterface Test { get; set; }

    private bool _isWait = false;

    #region ' Constructors '

    /// <summary>
    /// The test starts unchecked, so nothing is added to the header's estimate until IsChecked is
    /// set true.
    /// </summary>
    public TalnoZaTest(TalnoZaTestHeader xmth)
    {
      Header = xmth;
      DisplayDuration = true;    
      TestRunning = false;
      AbortTestCommand = new RelayCommand(ExecuteAbortTest, CanAbortTest);
    }

    #endregion
    
    public TimeSpan EstimatedTime
    {
      get { return Test.TestDuration; }
    }

    public bool IsChecked
    {
      get { return _isChecked; }
      set
      {
        // Only a real change adjusts the header, so starting from zero its EstimatedTime equals
        // the sum of checked tests: durations of 2 and 3 minutes, both checked, give 5; unchecking
        // the first leaves 3.
        if (value != _isChecked)
        {
          _isChecked = value;
          RaisePropertyChanged(() => IsChecked);
          if (_isChecked)
            Header.EstimatedTime = Header.EstimatedTime.Add(Test.TestDuration);
          else
            Header.EstimatedTime = Header.EstimatedTime.Subtract(Test.TestDuration);

        }
      }
    }

    public bool IsComplete
    {
      get { return _isComplete; }
      set
      {
        _isComplete = value;
        RaisePropertyChanged(() => IsComplete);
        // Completion, like cancelling or passing below, returns the progress bar to zero.
        if (_isComplete)
          ProgressBarCurrentValue = 0;
      }
    }
    public bool IsCancelled
    {
      get { return _isCancelled; }
      set
      {
        _isCancelled = value;
        RaisePropertyChanged(() => IsCancelled);
        if (_isCancelled)
          ProgressBarCurrentValue = 0;
      }
    }

    public bool DisplayDuration
    {
      get { return _displayDuration; }
      set
      {
        _displayDuration = value;
        RaisePropertyChanged(() => DisplayDuration);
      }
    }

    public bool TestRunning
    {
      get { return _testRunning; }
      set
      {
        _testRunning = value;
        RaisePropertyChanged(() => TestRunning);
      }
    }

    public bool IsPass
    {
      get { return _isPass; }
      set
      {
        _isPass = value;
        RaisePropertyChanged(() => IsPass);
        if (_isPass)
          ProgressBarCurrentValue = 0;
        // Runs on every assignment, true or false, so Reset also clears IsCurrent and, through it,
        // the header's flag.
        IsCurrent = false;
      }
    }

    public bool IsFail
    {
      get { return _isFail; }
      set
      {
        if(_isFail != value) {
          _isFail = value;
          RaisePropertyChanged(() => IsFail);
          // Unlike IsPass, the current flag is cleared only when the fail state actually changes.
          IsCurrent = false;
        }
      }
    }

    public int ProgressBarCurrentValue
    {
      get { return _progressBarCurrentValue; }
      set
      {
        _progressBarCurrentValue = value;
        RaisePropertyChanged(() => ProgressBarCurrentValue);
      }
    }

    public int ProgressBarMaximum
    {
      get { return _progressBarMaximum; }
      set
      {
        _progressBarMaximum = value;
        RaisePropertyChanged(()=>ProgressBarMaximum);
      }
    }

    public bool IsCurrent
    {
      get { return _isCurrent; }
      set 
      {
        if(_isCurrent != value) {
          _isCurrent = value;
          RaisePropertyChanged(()=>IsCurrent);
          // Copies the state to the header, so the header shows whichever of its tests changed
          // IsCurrent last.
          Header.IsCurrent = _isCurrent;
        }
      }
    }

    public bool IsWait 
    {
      get { return _isWait; }
      set
      {
        if(_isWait != value) {
          _isWait = value;
          RaisePropertyChanged(() => IsWait);
        }
      }
    }

    #region ' Public Methods '

    public void Reset()
    {
      // The chained assignment sets IsFail first, then IsPass; both end false.
      IsPass = IsFail = false;
      IsCancelled = false;
      IsComplete = false;
      DisplayDuration = true;
      TestRunning = false;
      ProgressBarCurrentValue = 0;
      // Restores the same 1,000,000 maximum the field starts with.
      ProgressBarMaximum = (int)10E5;
    }

    #endregion

    #region ' INotifyPropertyChanged '

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void RaisePropertyChanged(string propertyName)
    {
      var handler = PropertyChanged;
      if (handler != null) {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    protected void RaisePropertyChanged(params string[] propertyNames)
    {
      if (propertyNames == null) {
        throw new ArgumentNullException("propertyNames");
      }
      foreach (var name in propertyNames) {
        RaisePropertyChanged(name);
      }
    }

    protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
    {
      var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
      RaisePropertyChanged(propertyName);
    }

    #endregion
    
    #region ' AbortTestCommand '

    /// <summary>
    /// Gets and sets the AbortTest Command for this class.
    /// This is a RelayCommand
    /// </summary>
    public RelayCommand AbortTestCommand { get; private set; }

    /// <summary>
    /// The method that determines if the command can execute.
    /// </summary>
    /// <param name="arg"></param>
    protected virtual bool CanAbortTest(object arg)
    {
      return true;
    }
    
    /// <summary>
    /// Called when the AbortTestCommand has been executed.
    /// </summary>
    /// <param name="arg"></param>
    protected virtual void ExecuteAbortTest(object arg)
    {
      // Only writes a trace entry; no test state is changed.
      TraceHelper.WriteInfo("A");
    }
    #endregion AbortTestCommand

  }
}
