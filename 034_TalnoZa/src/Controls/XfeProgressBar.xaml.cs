/*
 * A ProgressBar that can fill itself over time: while both IsRunning and TimeBased are true, a
 * DispatcherTimer adds 1 to Value on every tick. The static constructor registers both flags as
 * bool dependency properties that default to false. Each change callback, like the constructor,
 * goes through ControlTimer, the one place that starts or stops the timer. Ticks run on the UI
 * thread, so Value is changed there directly. RangeBase keeps Value between Minimum and Maximum,
 * so ticks after Maximum is reached leave the bar full.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using XFE.Infrastructure.Diagnostics;

namespace TalnoZa.Controls
{
  /// <summary>
  /// Interaction logic for XfeProgressBar.xaml
  /// </summary>
  public partial class XfeProgressBar: System.Windows.Controls.ProgressBar
  {
 
    static XfeProgressBar()
    {
      FrameworkPropertyMetadata fpmTimeBased = new FrameworkPropertyMetadata(false, new PropertyChangedCallback(TimeBasedPropertyChanged));

      TimeBasedProperty = DependencyProperty.Register("TimeBased", typeof(bool), typeof(XfeProgressBar), fpmTimeBased);    

      FrameworkPropertyMetadata fpmIsRunning = new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsRunningPropertyChanged));

      IsRunningProperty = DependencyProperty.Register("IsRunning", typeof(bool), typeof(XfeProgressBar), fpmIsRunning);
    }

    public XfeProgressBar():base()
    {
      InitializeComponent();
      _timer = new DispatcherTimer(); 
      _timer.Tick += new EventHandler(OnTimer);
      // Controls how fast the progress bar will increment. The smaller the interval the faster it increments.
      _timer.Interval = new TimeSpan(0, 0, 1); 
      // The timer state follows IsRunning and TimeBased from the start.
      ControlTimer();
    }

    /// <summary>
    /// With the one-second interval and the ProgressBar default range of 0 to 100, an empty bar
    /// fills in about 100 ticks, roughly 100 seconds.
    /// </summary>
    private void OnTimer(object sender, EventArgs e)
    {
      if (_timer.IsEnabled)
      {
        Value += 1;
      }
    }

    private DispatcherTimer _timer;

   
    public static readonly DependencyProperty IsRunningProperty;

    public bool IsRunning
    {
      get { return (bool)GetValue(IsRunningProperty); }
      set { SetValue(IsRunningProperty, value); }
    }

    /// <summary>
    /// Exceptions raised while reacting to the change go to ExceptionHelper.HandleException instead
    /// of escaping from SetValue.
    /// </summary>
    private static void IsRunningPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        XfeProgressBar pb = ((XfeProgressBar)d);
        bool newVal = (bool)e.NewValue;

        pb.ControlTimer();
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
 
    }

    /// <summary>
    /// Both flags must be true for the timer to run. For example, IsRunning true with TimeBased
    /// false stops the timer, and Value keeps whatever it had reached.
    /// </summary>
    private void ControlTimer()
    {
      if (IsRunning && TimeBased)
      {
        _timer.IsEnabled = true;
        _timer.Start();
        return;
      }
      _timer.IsEnabled = false;
      _timer.Stop();
    }

    public static readonly DependencyProperty TimeBasedProperty;
      

    public bool TimeBased
    {
      get { return (bool)GetValue(TimeBasedProperty); }
      set { SetValue(TimeBasedProperty, value); }
    }

    private static void TimeBasedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        XfeProgressBar pb = ((XfeProgressBar)d); 
        bool newVal = (bool)e.NewValue;
        pb.ControlTimer();
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }

    }




  }
}
