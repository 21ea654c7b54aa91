namespace TalnoZa.Controls
{
  using System;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Input;
  using System.Windows.Media;

  using Infragistics.Controls;
  using Infragistics.Controls.Charts;

  using Infragistics.Math.Calculators;

  using XFE.Infrastructure.Diagnostics;
  using XFE.Infrastructure.Helpers;
  using XFE.Infrastructure.Interfaces;
  using XFE.Presentation.Infrastructure.Model;

  using TalnoZa.ViewModel.Runtime;

  /// <summary>
  /// Interaction logic for XfeLineChart.xaml
  /// </summary>
  public partial class XfeLineChart
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="XfeLineChart"/> class.
    /// </summary>
    public XfeLineChart()
    {
      this.InitializeComponent();
      // Immediate applies the zoom or pan window while dragging rather than after the drag ends.
      this.primaryChart.WindowResponse = WindowResponse.Immediate;
      this.secondaryChart.WindowResponse = WindowResponse.Immediate;
      // Both charts start with no drag interaction, both mode buttons unchecked and the settings
      // panel closed. This uses named elements, so it must follow InitializeComponent.
      this.SetDragMode(InteractionState.None);
    }

    #region public PROPERTIES

    /// <summary>
    /// Value binded to LineChart's YAxisMin property
    /// </summary>
    public static readonly DependencyProperty YAxisMin1Property = DependencyProperty.Register("YAxisMin1", typeof(double), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      0d,
      YAxisMin1PropertyChanged));

    /// <summary>
    /// YAxisMin for primaryChart items
    /// </summary>
    public double YAxisMin1
    {
      get
      {
        return (double)GetValue(YAxisMin1Property);
      }

      set
      {
        SetValue(YAxisMin1Property, value);
      }
    }

    /// <summary>
    /// Handles changes to the YAxisMin1 property.
    /// </summary>
    private static void YAxisMin1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var value = (double)e.NewValue;
        // The callback runs only on a real change. A value equal to the default of 0 never reaches
        // the axis, which keeps its own minimum.
        xfe.yAxis1.MinimumValue = value;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's YAxisMin2 property
    /// </summary>
    public static readonly DependencyProperty YAxisMin2Property = DependencyProperty.Register("YAxisMin2", typeof(double), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      0d,
      YAxisMin2PropertyChanged));

    /// <summary>
    /// YAxisMin for secondaryChart items
    /// </summary>
    public double YAxisMin2
    {
      get
      {
        return (double)GetValue(YAxisMin2Property);
      }

      set
      {
        SetValue(YAxisMin2Property, value);
      }
    }

    /// <summary>
    /// Handles changes to the YAxisMin2 property.
    /// </summary>
    private static void YAxisMin2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var value = (double)e.NewValue;
        xfe.yAxis2.MinimumValue = value;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's YAxisMax1 property
    /// </summary>
    public static readonly DependencyProperty YAxisMax1Property = DependencyProperty.Register("YAxisMax1", typeof(double), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      1d,
      YAxisMax1PropertyChanged));

    /// <summary>
    /// YAxisMax for primaryChart items
    /// </summary>
    public double YAxisMax1
    {
      get
      {
        return (double)GetValue(YAxisMax1Property);
      }

      set
      {
        SetValue(YAxisMax1Property, value);
      }
    }

    /// <summary>
    /// Handles changes to the YAxisMax1 property.
    /// </summary>
    private static void YAxisMax1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var value = (double)e.NewValue;
        xfe.yAxis1.MaximumValue = value;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's YAxisMax2 property
    /// </summary>
    public static readonly DependencyProperty YAxisMax2Property = DependencyProperty.Register("YAxisMax2", typeof(double), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      0d,
      YAxisMax2PropertyChanged));

    /// <summary>
    /// YAxisMax for secondaryChart items
    /// </summary>
    public double YAxisMax2
    {
      get
      {
        return (double)GetValue(YAxisMax2Property);
      }

      set
      {
        SetValue(YAxisMax2Property, value);
      }
    }

    /// <summary>
    /// Handles changes to the YAxisMax2 property.
    /// </summary>
    private static void YAxisMax2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var value = (double)e.NewValue;
        // With this default of 0, yAxis2 keeps its own maximum until a different value is set,
        // because the callback runs only on a change.
        xfe.yAxis2.MaximumValue = value;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's XAxisMax property
    /// </summary>
    public static readonly DependencyProperty XAxisMaxProperty = DependencyProperty.Register("XAxisMax", typeof(double), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      1d,
      XAxisMaxPropertyChanged));

    /// <summary>
    /// XAxisMax
    /// </summary>
    public double XAxisMax
    {
      get
      {
        return (double)GetValue(XAxisMaxProperty);
      }

      set
      {
        SetValue(XAxisMaxProperty, value);
      }
    }

    /// <summary>
    /// Handles changes to the XAxisMax property. Both x axes start at zero.
    /// </summary>
    private static void XAxisMaxPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var value = (double)e.NewValue;
        // Both x axes start at zero and share one maximum, so the two stacked charts cover the
        // same x range.
        xfe.xAxis1.MinimumValue = 0d;
        xfe.xAxis2.MinimumValue = 0d;
        xfe.xAxis1.MaximumValue = value;
        xfe.xAxis2.MaximumValue = value;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's DataSource property
    /// </summary>
    public static readonly DependencyProperty ItemsSource1Property = DependencyProperty.Register("ItemsSource1", typeof(ObservableCollection<WellGroupViewModel>), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      null,
      ItemsSource1PropertyChanged));

    /// <summary>
    /// Value binded to LineChart's DataSource property
    /// </summary>
    public ObservableCollection<WellGroupViewModel> ItemsSource1
    {
      get
      {
        return (ObservableCollection<WellGroupViewModel>)GetValue(ItemsSource1Property);
      }

      set
      {
        SetValue(ItemsSource1Property, value);
      }
    }

    /// <summary>
    /// ItemsSource dependency property for the data in the Primary Chart
    /// </summary>
    /// <param name="d"> </param>
    /// <param name="e"> </param>
    private static void ItemsSource1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = d as XfeLineChart;
        if (xfe == null)
        {
          return;
        }

        var oldvalue = e.OldValue as ObservableCollection<WellGroupViewModel>;
        if (oldvalue != null)
        {
          // ToList takes a snapshot, so the loop is not disturbed if the collection changes while
          // it runs.
          foreach (var wellGroupViewModel in oldvalue.ToList())
          {
            xfe.CleanSeries(true, wellGroupViewModel);
          }

          // The handler is removed from the old collection before the new one is hooked, so later
          // changes to the old collection no longer reach this chart.
          xfe.UnSetCollectionChangedEvent(true, oldvalue);
        }

        var newvalue = e.NewValue as ObservableCollection<WellGroupViewModel>;
        if (newvalue == null)
        {
          return;
        }

        TraceHelper.WriteInfo("Primary Series: {0} items", newvalue.Count);

        // AddSeries skips excluded and background groups, so the count traced above can exceed the
        // number of series drawn.
        foreach (var wellGroupViewModel in newvalue.ToList())
        {
          xfe.AddSeries(true, wellGroupViewModel);
        }

        // Existing groups are added first and the handler is hooked afterwards. Each group present
        // now is added once, and later groups arrive through Add events.
        xfe.SetCollectionChangedEvent(true, newvalue);
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Sets the CollectionChanged event for the series.
    /// </summary>
    /// <param name="Primary">True if it is the primary series would be e.OldValue for the other series</param>
    /// <param name="obj"> The variable to track. </param>
    private void SetCollectionChangedEvent(bool Primary, ObservableCollection<WellGroupViewModel> obj)
    {
      if (Primary)
      {
        // The flag picks the handler. UnSetCollectionChangedEvent must get the same flag to remove
        // the same handler.
        obj.CollectionChanged += this.PrimaryDataCollectionChanged;
      }
      else
      {
        obj.CollectionChanged += this.SecondaryDataCollectionChanged;
      }
    }

    /// <summary>
    /// Sets the CollectionChanged event for the series.
    /// </summary>
    /// <param name="obj"> The variable to track. </param>
    private void SetDisplayPeriodCollectionChanged(ObservableCollection<IDisplayPeriod> obj)
    {
      obj.CollectionChanged += this.DisplayPeriodCollectionChanged;
    }

    /// <summary>
    /// Un sets the CollectionChanged event for the series.
    /// </summary>
    /// <param name="Primary">  </param>
    /// <param name="obj">  The variable to track. </param>
    private void UnSetCollectionChangedEvent(bool Primary, ObservableCollection<WellGroupViewModel> obj)
    {
      if (Primary)
      {
        obj.CollectionChanged -= this.PrimaryDataCollectionChanged;
      }
      else
      {
        obj.CollectionChanged -= this.SecondaryDataCollectionChanged;
      }
    }

    /// <summary>
    /// Un sets the CollectionChanged event for the series.
    /// </summary>
    /// <param name="obj">  The variable to track. </param>
    private void UnSetDisplayPeriodCollectionChanged(ObservableCollection<IDisplayPeriod> obj)
    {
      obj.CollectionChanged -= this.DisplayPeriodCollectionChanged;
    }

    /// <summary>
    /// Un sets the "PropertyChanged" event for the series.
    /// </summary>
    /// <param name="obj">  The variable to track. </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Code that is appropriately tested")]
    private void UnSetDisplayPeriodPropertyChanged(IDisplayPeriod obj)
    {
      obj.PropertyChanged -= this.displayPeriod_PropertyChanged;
    }

    /// <summary>
    /// Gets or sets the data source for the secondary chart
    /// </summary>
    public static readonly DependencyProperty ItemsSource2Property = DependencyProperty.Register("ItemsSource2", typeof(ObservableCollection<WellGroupViewModel>), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      null,
      ItemsSource2PropertyChanged));

    /// <summary>
    /// ItemsSource for the secondary chart
    /// </summary>
    public ObservableCollection<WellGroupViewModel> ItemsSource2
    {
      get
      {
        return (ObservableCollection<WellGroupViewModel>)GetValue(ItemsSource2Property);
      }

      set
      {
        SetValue(ItemsSource2Property, value);
      }
    }

    /// <summary>
    /// ItemsSource dependency property for the data in the Secondary Chart
    /// </summary>
    /// <param name="d"> </param>
    /// <param name="e"> </param>
    private static void ItemsSource2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = d as XfeLineChart;
        if (xfe == null)
        {
          return;
        }

        var oldvalue = e.OldValue as ObservableCollection<WellGroupViewModel>;
        if (oldvalue != null)
        {
          foreach (var wellGroupViewModel in oldvalue.ToList())
          {
            xfe.CleanSeries(false, wellGroupViewModel);
          }

          xfe.UnSetCollectionChangedEvent(false, oldvalue);
        }

        var newvalue = e.NewValue as ObservableCollection<WellGroupViewModel>;
        if (newvalue == null)
        {
          return;
        }

        TraceHelper.WriteInfo("Primary Series: {0} items", newvalue.Count);

        foreach (var wellGroupViewModel in newvalue.ToList())
        {
          xfe.AddSeries(false, wellGroupViewModel);
        }

        xfe.SetCollectionChangedEvent(false, newvalue);
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Gets or sets the Collection with the injection period
    /// </summary>
    public static readonly DependencyProperty DisplayPeriodsProperty = DependencyProperty.Register("DisplayPeriods", typeof(ObservableCollection<IDisplayPeriod>), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      null,
      DisplayPeriodsPropertyChanged));

    /// <summary>
    /// DisplayPeriods for the LineCharts
    /// </summary>
    public ObservableCollection<IDisplayPeriod> DisplayPeriods
    {
      get
      {
        return (ObservableCollection<IDisplayPeriod>)GetValue(DisplayPeriodsProperty);
      }

      set
      {
        SetValue(DisplayPeriodsProperty, value);
      }
    }

    /// <summary>
    /// DisplayPeriodsProperty dependency property handler.
    /// </summary>
    /// <param name="d"> </param>
    /// <param name="e"> </param>
    private static void DisplayPeriodsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var newvalue = e.NewValue as ObservableCollection<IDisplayPeriod>;
        var oldvalue = e.OldValue as ObservableCollection<IDisplayPeriod>;
        if (oldvalue != null)
        {
          foreach (var period in oldvalue.ToList())
          {
            // Detaches the handler that CreateStripInfo attached to each period, so replaced
            // periods no longer trigger RefreshAxis.
            xfe.UnSetDisplayPeriodPropertyChanged(period);
          }

          // clear all Display Periods
          xfe.ClearInjection();
          // Off the UI thread, ClearInjection and the AddInjection calls below are each queued on
          // the dispatcher at the same priority. The clear therefore still runs before the new
          // strips are added.
          xfe.UnSetDisplayPeriodCollectionChanged(oldvalue);
        }

        if (newvalue == null)
        {
          return;
        }

        TraceHelper.WriteInfo("Display Periods: {0} items", newvalue.Count);
        foreach (var period in newvalue.ToList())
        {
          xfe.AddInjection(period);
        }

        xfe.SetDisplayPeriodCollectionChanged(newvalue);
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's IsLevelMode property
    /// </summary>
    public static readonly DependencyProperty IsLevelModeProperty = DependencyProperty.Register("IsLevelMode", typeof(bool), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      false,
      IsLevelModePropertyChanged));

    /// <summary>
    /// IsLevelMode
    /// </summary>
    public bool IsLevelMode
    {
      get
      {
        return (bool)GetValue(IsLevelModeProperty);
      }

      set
      {
        SetValue(IsLevelModeProperty, value);
      }
    }

    private static void IsLevelModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        // In level mode the labels show O2 and pH instead of the OCR and ECAR rates. The XAML
        // holds the rate labels because this callback does not run for the default false.
        if ((bool)e.NewValue)
        {
          xfe.grid1Label.Text = "O2 (mmHg)";
          xfe.grid2Label.Text = "pH";
        }
        else
        {
          xfe.grid1Label.Text = "OCR (pmol/min)";
          xfe.grid2Label.Text = "ECAR (mpH/min)";
        }
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Value binded to LineChart's IsWellMode property
    /// </summary>
    public static readonly DependencyProperty IsWellModeProperty = DependencyProperty.Register("IsWellMode", typeof(bool), typeof(XfeLineChart), new FrameworkPropertyMetadata(
      false,
      IsWellModePropertyChanged));

    /// <summary>
    /// Well Mode enabled disables the error bars.
    /// </summary>
    public bool IsWellMode
    {
      get
      {
        return (bool)GetValue(IsWellModeProperty);
      }

      set
      {
        SetValue(IsWellModeProperty, value);
      }
    }

    /// <summary>
    ///   Handles changes to the IsWellMode property. Disable Error bars because they will be injections already
    /// </summary>
    private static void IsWellModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        if ((bool)e.NewValue && xfe != null)
        {
          xfe.ErrorBarCheckBox.IsEnabled = false;
          // Well mode forces the error bars off and locks the checkbox. The two-way IsChecked
          // binding carries the change to ErrorBarCheckBox.
          xfe.ShowErrorBars = false;
        }
        else
        {
          if (xfe != null)
          {
            // Leaving well mode only re-enables the checkbox. ShowErrorBars stays false until the
            // user checks it again.
            xfe.ErrorBarCheckBox.IsEnabled = true;
          }
        }
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// ShowErrorBarsProperty dependency property
    /// </summary>
    public static readonly DependencyProperty ShowErrorBarsProperty = DependencyProperty.Register("ShowErrorBars", typeof(bool), typeof(XfeLineChart), new FrameworkPropertyMetadata(
        true,
        ShowErrorBarsPropertyChanged));

    /// <summary>
    /// Value binded to LineChart's ShowErrorBars property
    /// </summary>
    public bool ShowErrorBars
    {
      get
      {
        return (bool)GetValue(ShowErrorBarsProperty);
      }

      set
      {
        SetValue(ShowErrorBarsProperty, value);
      }
    }

    /// <summary>
    /// Handles changes to the ShowErrorBars property.
    /// </summary>
    private static void ShowErrorBarsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      try
      {
        var xfe = (XfeLineChart)d;
        var showError = (bool)e.NewValue;
        XfeLineChart.SetShowErrors(xfe, showError);
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Method to set the show error bars on the series
    /// </summary>
    /// <param name="xfe">Object to set the error bars</param>
    /// <param name="showError">show the error bars or not</param>
    private static void SetShowErrors(XfeLineChart xfe, bool showError)
    {
      if (xfe != null && xfe.primaryChart != null && xfe.primaryChart.Series != null)
      {
        foreach (var serie in xfe.primaryChart.Series)
        {
          // Only the vertical bars are toggled; horizontal bars stay at None as set in
          // AddErrorBars. Series that are not ScatterSeries are skipped.
          if (serie is ScatterSeries)
          {
            ((ScatterSeries)serie).ErrorBarSettings.EnableErrorBarsVertical = showError? EnableErrorBars.Both : EnableErrorBars.None;
          }
        }

        foreach (var serie in xfe.secondaryChart.Series)
        {
          if (serie is ScatterSeries)
          {
            ((ScatterSeries)serie).ErrorBarSettings.EnableErrorBarsVertical = showError ? EnableErrorBars.Both : EnableErrorBars.None;
          }
        }
      }
    }

    /// <summary>
    /// Handlers the gesture.
    /// </summary>
    /// <param name="sender"> </param>
    /// <param name="e"> </param>
    private void OnGesture(object sender, StylusSystemGestureEventArgs e)
    {
      if (!(sender is FrameworkElement))
      {
        TraceHelper.WriteDebug("bad element");
        return;
      }

      TraceHelper.WriteDebug("Gesture: {0}", e.SystemGesture);

      // Only the listed gestures are accepted, and none of them does anything. Any other value
      // throws ArgumentOutOfRangeException.
      switch (e.SystemGesture)
      {
        case SystemGesture.None:
        case SystemGesture.Tap:
        case SystemGesture.RightTap:
        case SystemGesture.Drag:
        case SystemGesture.RightDrag:
        case SystemGesture.HoldEnter:
        case SystemGesture.HoldLeave:
        case SystemGesture.HoverEnter:
        case SystemGesture.HoverLeave:
        case SystemGesture.Flick:
        case SystemGesture.TwoFingerTap:
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
    #endregion public PROPERTIES

    #region protected methods

    /// <summary>
    /// Handles collectionchanged events from the datasource.
    /// </summary>
    /// <param name="sender"> object that triggered the event </param>
    /// <param name="e"> </param>
    private void PrimaryDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          // A null item, or one that is not a WellGroupViewModel, reaches AddSeries as null. The
          // resulting exception is caught there and passed to ExceptionHelper.
          foreach (var item in e.NewItems)
          {
            this.AddSeries(true, item as WellGroupViewModel);
          }

          break;
        // Reset removes only scatter series from this chart; any other series stay.
        case NotifyCollectionChangedAction.Reset:
          this.ClearChart(this.primaryChart);

          break;
        // Removed, replaced and moved groups leave the chart unchanged. Their series stay until a
        // Reset or a new ItemsSource1.
        case NotifyCollectionChangedAction.Remove:
        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          break;
        default:
          // NotifyCollectionChangedAction has only the five values above, so this is reached only
          // for a value cast from outside that range.
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Handlers the series collection changed.
    /// </summary>
    /// <param name="sender"> </param>
    /// <param name="e"> </param>
    private void SecondaryDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          foreach (var item in e.NewItems)
          {
            this.AddSeries(false, item as WellGroupViewModel);
          }

          break;
        case NotifyCollectionChangedAction.Reset:
          this.ClearChart(this.secondaryChart);
          break;
        case NotifyCollectionChangedAction.Remove:
        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Handlers the DisplayPeriodCollectionChanged event.
    /// </summary>
    /// <param name="sender"> </param>
    /// <param name="e"> </param>
    private void DisplayPeriodCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          foreach (var item in e.NewItems)
          {
            this.AddInjection(item as IDisplayPeriod);
          }

          break;
        case NotifyCollectionChangedAction.Reset:
          // A period Reset also rebuilds the primary chart's scatter series from ItemsSource1,
          // besides clearing the strips. The secondary chart is left as it is.
          this.ClearChart(this.primaryChart);
          if (this.ItemsSource1 != null)
          {
            foreach (var wellGroupViewModel in this.ItemsSource1.ToList())
            {
              this.AddSeries(true, wellGroupViewModel);
            }
          }
          this.ClearInjection();
          break;
        case NotifyCollectionChangedAction.Remove:
        case NotifyCollectionChangedAction.Replace:
        case NotifyCollectionChangedAction.Move:
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    /// <summary>
    /// Clears the display chart of the series.
    /// </summary>
    /// <param name="chart">  The chart to clear. </param>
    private void ClearChart(XamDataChart chart)
    {
      if (chart.Series != null && chart.Series.Count > 0)
      {
        // Walks backwards so RemoveAt does not shift indices still to be visited. For example,
        // with 3 series, removing index 2 leaves 0 and 1 where they were.
        for (int i = chart.Series.Count - 1; i >= 0; i--)
        {
          if (chart.Series[i] is ScatterSeries)
          {
            chart.Series.RemoveAt(i);
          }
        }
      }
    }

    /// <summary>
    /// Handlers a series change to the combined data.
    /// </summary>
    /// <param name="primarySeries">True if it is the primary chart</param>
    /// <param name="series">  The series. </param>
    private void AddSeries(bool primarySeries, WellGroupViewModel series)
    {
      TraceHelper.WriteInfo("Entering LoadSeries method");

      try
      {
        // _lock is static, so AddSeries and CleanSeries are serialized across every chart
        // instance. Monitor is re-entrant on the same thread, so the dispatched re-entry can take
        // it again.
        lock (_lock)
        {
          // Excluded and background groups never get a series; CleanSeries skips the same groups.
          if (series.IsExcluded)
          {
            return;
          }

          if (series.IsBackground)
          {
            return;
          }

          // dispatch
          if (!Application.Current.Dispatcher.CheckAccess())
          {
            // Off the UI thread the call is queued asynchronously on the application dispatcher
            // and this call returns at once, so the series appears later. The lock is released on
            // return and taken again when the queued call runs.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                  this.AddSeries(primarySeries, series);
                  return;
                }));
            return;
          }

          TraceHelper.WriteInfo(
              "Adding Series {0} with {1} points", series.GroupName, series.Data.Count);

          var scatterSeries = new ScatterSeries();

          scatterSeries.ItemsSource = series.Data;
          // Tag keeps the view model on the series, so a series in chart.Series maps back to its
          // group.
          scatterSeries.Tag = series;

          // Data1 and Data2 name the x and y properties of the items in series.Data.
          scatterSeries.XMemberPath = "Data1";
          scatterSeries.YMemberPath = "Data2";

          scatterSeries.MarkerType = MarkerType.Diamond;
          scatterSeries.MarkerBrush =
              ColorHelper.GetBrushFromRGB(
                  series.GroupColor);
          scatterSeries.Thickness = 1;
          scatterSeries.Brush = ColorHelper.GetBrushFromRGB(series.GroupColor);

          // The axes must belong to the chart the series is added to below, hence the same flag
          // for both.
          scatterSeries.XAxis = primarySeries ? this.xAxis1 : this.xAxis2;
          scatterSeries.YAxis = primarySeries ? this.yAxis1 : this.yAxis2;

          scatterSeries.Title = series.GroupName;

          scatterSeries.TrendLineZIndex = 100;
          scatterSeries.TrendLineThickness = 1;
          // SimpleAverage over a period of 1 averages a single value, which is the point itself,
          // so the trend line joins the markers in item order. For example, y values 5, 8, 6 give
          // a trend line through 5, 8 and 6.
          scatterSeries.TrendLineType = TrendLineType.SimpleAverage;
          scatterSeries.TrendLinePeriod = 1;
          scatterSeries.Resolution = 1.5;
          scatterSeries.Visibility = Visibility.Visible;

          // AddErrorBars copies scatterSeries.Brush into the error bar strokes and gives its
          // calculators scatterSeries.ItemsSource, so it must run after Brush and ItemsSource are
          // set. A Brush assigned to the series later does not change the bar strokes.
          AddErrorBars(scatterSeries);

          if (primarySeries)
          {
            if (this.primaryChart.Series != null)
            {
              this.primaryChart.Series.Add(scatterSeries);
            }
          }
          else
          {
            if (this.secondaryChart.Series != null)
            {
              this.secondaryChart.Series.Add(scatterSeries);
            }
          }
        }
      }
      catch (Exception ex)
      {
        TraceHelper.WriteError("Error occured in LoadSeries method.");
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Clears all series of the primary or secondary chart.
    /// </summary>
    /// <param name="primarySeries">True if it is the primary chart</param>
    /// <param name="series">  The series. </param>
    private void CleanSeries(bool primarySeries, WellGroupViewModel series)
    {
      TraceHelper.WriteInfo("Entering LoadSeries method");

      try
      {
        lock (_lock)
        {
          // These checks run before the dispatch, so a skipped group is never queued.
          if (series.IsExcluded)
          {
            return;
          }

          if (series.IsBackground)
          {
            return;
          }

          // dispatch
          if (!Application.Current.Dispatcher.CheckAccess())
          {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
              this.CleanSeries(primarySeries, series);
              return;
            }));
            return;
          }

          if (primarySeries)
          {
            if (this.primaryChart.Series != null)
            {
              // This clears every series on the chart, not only this group's and not only scatter
              // series, which differs from ClearChart. Called once per group, it empties the whole
              // chart on the first group that is neither excluded nor background.
              this.primaryChart.Series.Clear();
            }
          }
          else
          {
            if (this.secondaryChart.Series != null)
            {
              this.secondaryChart.Series.Clear();
            }
          }
        }
      }
      catch (Exception ex)
      {
        TraceHelper.WriteError("Error occured in LoadSeries method.");
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Removes the injection markers.
    /// </summary>
    private void ClearInjection()
    {
      try
      {
        // dispatch
        if (!Application.Current.Dispatcher.CheckAccess())
        {
          Application.Current.Dispatcher.BeginInvoke(new Action(() =>
          {
            this.ClearInjection();
            return;
          }));
          return;
        }

        // Handlers come off before Clear so the removed strips can no longer call RefreshStrips.
        // Period handlers on the IDisplayPeriod objects are removed by
        // DisplayPeriodsPropertyChanged, not here.
        foreach (var stripInfo in this.InfoStrips.Strips)
        {
          stripInfo.PropertyChanged -= this.stripInfo_PropertyChanged;
        }

        this.InfoStrips.Strips.Clear();
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Shared by every chart instance, not held per instance.
    /// </summary>
    private static object _lock = new object();

    /// <summary>
    /// Sets the error bars on the Series
    /// </summary>
    /// <param name="scatterSeries">Series where the error bard are going to be added</param>
    private void AddErrorBars(ScatterSeries scatterSeries)
    {
      ScatterErrorBarSettings errBars = new ScatterErrorBarSettings();
      errBars.EnableErrorBarsHorizontal = EnableErrorBars.None;
      // The initial state follows ShowErrorBars at creation time. Later toggles go through
      // SetShowErrors.
      errBars.EnableErrorBarsVertical = ShowErrorBars ? EnableErrorBars.Both : EnableErrorBars.None;
      errBars.HorizontalErrorBarCapLength = 10;
      errBars.HorizontalStroke = scatterSeries.Brush;
      errBars.HorizontalStrokeThickness = 2;
      errBars.VerticalStroke = scatterSeries.Brush;
      errBars.VerticalErrorBarCapLength = 10;
      errBars.VerticalStrokeThickness = 2;

      errBars.VerticalCalculator = new DataCalculator { ItemsSource = scatterSeries.ItemsSource, ValueMemberPath = "DataError2" };
      // Both calculators read per-point error values from the items the series plots: DataError2
      // for the vertical bars and DataError1 for the horizontal ones.
      errBars.HorizontalCalculator = new DataCalculator { ItemsSource = scatterSeries.ItemsSource, ValueMemberPath = "DataError1" };

      scatterSeries.ErrorBarSettings = errBars;
    }

    /// <summary>
    /// Add an Display Periods to the chart.
    /// </summary>
    /// <param name="injection">  The injection. </param>
    private void AddInjection(IDisplayPeriod injection)
    {
      try
      {
        // A null period is ignored.
        if (injection == null)
        {
          return;
        }

        // dispatch
        if (!Application.Current.Dispatcher.CheckAccess())
        {
          Application.Current.Dispatcher.BeginInvoke(new Action(() =>
          {
            this.AddInjection(injection);
            return;
          }));
          return;
        }

        TraceHelper.WriteInfo("Adding injection period to the runtime chart");
        // Every strip added here has its header shown, so it uses the marker template with the
        // port label.
        this.InfoStrips.Strips.Add(this.CreateStripInfo(injection, true));
        // The axes re-evaluate their range after the strip is added, and the strips are redrawn
        // against that range.
        this.xAxis1.UpdateRange(true);
        this.xAxis2.UpdateRange(true);
        this.InfoStrips.RefreshStrips();
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }
    #endregion

    #region private methods
    /// <summary>
    /// Handles PropertyChanged event for the Injection Periods.
    /// </summary>
    /// <param name="sender">  The sender. </param>
    /// <param name="e">  The <see cref="PropertyChangedEventArgs"/> instance containing the event data. </param>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Code that is appropriately tested")]
    private void displayPeriod_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.RefreshAxis();
    }

    /// <summary>
    /// Creates the <see cref="StripInfo" /> that is used to render the PeriodStrip.
    /// </summary>
    /// <param name="injection">  The injection. </param>
    /// <param name="showHeader"> </param>
    /// <returns> A PeriodStrip plottable info structure. </returns>
    private StripInfo CreateStripInfo(IDisplayPeriod injection, bool showHeader)
    {
      var info = new StripInfo
      {
        AllowMultiple = true,
        Label = this.GetInjectionLabel(injection),
        LabelMargin = injection.LabelMargin,
        Tag = injection.ProtocolIndex,
        Description = injection.Description,
        IsHeaderVisible = showHeader
      };

      // InjectionMarker draws the line with the port label; InjectionLine draws only the line.
      info.StripTemplate = showHeader ? this.InjectionMarkerTemplate : this.InjectionLineTemplate;

      // set up the binding
      XfeHelper.BindingHelper(info, "Start", StripInfo.StartXProperty, injection);
      XfeHelper.BindingHelper(info, "IsEstimated", StripInfo.IsEstimatedProperty, injection);
      XfeHelper.BindingHelper(info, "LabelMargin", StripInfo.LabelMarginProperty, injection);

      // The two subscriptions are undone in different places: the period handler in
      // DisplayPeriodsPropertyChanged, the strip handler in ClearInjection.
      injection.PropertyChanged += this.displayPeriod_PropertyChanged;
      info.PropertyChanged += this.stripInfo_PropertyChanged;

      return info;
    }

    /// <summary>
    /// Refreshes the axis by "resetting" the axis ranges so they are recalculated before redrawing.
    /// </summary>
    private void RefreshAxis()
    {
      // dispatch
      if (!Application.Current.Dispatcher.CheckAccess())
      {
        // Off the UI thread the refresh is queued on the dispatcher and runs later; this call
        // returns at once.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
          this.RefreshAxis();
          return;
        }));
        return;
      }

      this.xAxis1.UpdateRange(true);
      this.xAxis2.UpdateRange(true);
      this.InfoStrips.RefreshStrips();
    }

    /// <summary>
    /// Maps ports 1 to 4 to the letters A to D; for example, port 3 gives "C". Any other port, or a
    /// period that is not an InjectionDisplayPeriod, is labelled "?".
    /// </summary>
    private string GetInjectionLabel(IDisplayPeriod injection)
    {
      string label = "?";
      var timeStrip = injection as InjectionDisplayPeriod;
      if (timeStrip != null)
      {
        var port = timeStrip.Port;
        if (port == 1)
        {
          label = "A";
        }
        else if (port == 2)
        {
          label = "B";
        }
        else if (port == 3)
        {
          label = "C";
        }
        else if (port == 4)
        {
          label = "D";
        }
      }

      return label;
    }

    /// <summary>
    /// Handles the PropertyChanged event of the stripInfo control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="PropertyChangedEventArgs" /> instance containing the event data. </param>
    private void stripInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.InfoStrips.RefreshStrips();
      this.xAxis1.UpdateRange(true);
      this.xAxis2.UpdateRange(true);
    }
    #endregion private methods

    #region Handlers

    /// <summary>
    /// Handles the ZoomOutChartClick.
    /// </summary>
    /// <param name="sender">  zoomout button sender. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance that invoke the event. </param>
    private void ZoomOutChartClick(object sender, RoutedEventArgs e)
    {
      try
      {
        // Resetting the zoom also closes the settings panel, as every toolbar action does.
        SettingsButton.IsChecked = false;
        this.primaryChart.ResetZoom();
        this.secondaryChart.ResetZoom();
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Handles the Click event of the PanMode.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void PanModeClick(object sender, RoutedEventArgs e)
    {
      SettingsButton.IsChecked = false;
      // primaryChart stands for both charts because SetDragMode always sets them together.
      // Clicking the active mode again turns dragging off.
      if (this.primaryChart.DefaultInteraction == InteractionState.DragPan)
      {
        this.SetDragMode(InteractionState.None);
      }
      else
      {
        this.SetDragMode(InteractionState.DragPan);
      }
    }

    /// <summary>
    /// Handles the Click event of the ZoomMode.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void ZoomModeClick(object sender, RoutedEventArgs e)
    {
      SettingsButton.IsChecked = false;
      if (this.primaryChart.DefaultInteraction == InteractionState.DragZoom)
      {
        this.SetDragMode(InteractionState.None);
      }
      else
      {
        this.SetDragMode(InteractionState.DragZoom);
      }
    }

    /// <summary>
    /// Sets the drag mode.
    /// </summary>
    /// <param name="mode">  The mode. </param>
    private void SetDragMode(InteractionState mode)
    {
      try
      {
        SettingsButton.IsChecked = false;
        this.primaryChart.DefaultInteraction = mode;
        this.secondaryChart.DefaultInteraction = mode;
        // Clicking a RadioButton cannot uncheck it, so both buttons are set here. With
        // InteractionState.None neither stays checked.
        this.dragPan.IsChecked = mode == InteractionState.DragPan;
        this.dragZoom.IsChecked = mode == InteractionState.DragZoom;
      }
      catch (Exception ex)
      {
        XFE.Infrastructure.Diagnostics.ExceptionHelper.HandleException(ex);
      }
    }

    /// <summary>
    /// Gets the data injection line template.
    /// </summary>
    /// <value> The data injection line template. </value>
    private DataTemplate InjectionLineTemplate
    {
      get
      {
        // Looked up on first use and cached. A missing key makes FindResource throw. A resource of
        // another type gives null, which is not cached, so it is looked up again next time.
        return this._injectionLineTemplate
               ?? (this._injectionLineTemplate = this.FindResource("InjectionLine") as DataTemplate);
      }
    }

    /// <summary>
    /// Gets the data injection marker template.
    /// </summary>
    /// <value> The data injection marker template. </value>
    private DataTemplate InjectionMarkerTemplate
    {
      get
      {
        return this._injectionMarkerTemplate
               ?? (this._injectionMarkerTemplate = this.FindResource("InjectionMarker") as DataTemplate);
      }
    }

    /// <summary>
    /// Set when SettingsButton loses focus and cleared by the first panel handler that reopens the
    /// panel. A press inside the panel that took the focus away reopens it once.
    /// </summary>
    bool _hasLostFocus = false;

    /// <summary>
    /// Set by the panel border on a press and read by the outer Grid when the same press bubbles up
    /// to it, so that press does not close the panel. It is cleared on every Grid press, so it
    /// covers one press only.
    /// </summary>
    bool _keepFocus = false;
    private DataTemplate _injectionLineTemplate;
    private DataTemplate _injectionMarkerTemplate;

    /// <summary>
    /// Handles the LostFocus event of the SettingsButton control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void SettingsButton_LostFocus(object sender, RoutedEventArgs e)
    {
      // Losing focus closes the panel and records that it happened, so the panel handlers below
      // can tell this close apart and reopen the panel.
      this._hasLostFocus = true;
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the GotFocus event of the OCR control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void OCR_GotFocus(object sender, RoutedEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the GotFocus event of the ECAR control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void ECAR_GotFocus(object sender, RoutedEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the MouseDown event of the primaryChart control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void PrimaryChart_MouseDown(object sender, MouseButtonEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the TouchDown event of the primaryChart control.
    /// </summary>
    /// <param name="sender">  The <see cref="object"/> instance containing the event data. </param>
    /// <param name="e">  The <see cref="TouchEventArgs"/> instance containing the event data. </param>
    private void PrimaryChart_TouchDown(object sender, TouchEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the TouchDown event of the secondaryChart control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="TouchEventArgs" /> instance containing the event data. </param>
    private void SecondaryChart_TouchDown(object sender, TouchEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the MouseDown event of the secondaryChart control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void SecondaryChart_MouseDown(object sender, MouseButtonEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the MouseDown event of the Grid control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // The Grid is the outermost element, so its handler runs last in the bubble, after
      // Border_MouseDown_1 has had the chance to set _keepFocus.
      if (!this._keepFocus)
      {
        SettingsButton.IsChecked = false;
      }

      this._keepFocus = false;
    }

    /// <summary>
    /// Handles the TouchDown event of the Grid control.
    /// </summary>
    /// <param name="sender">  The sender. </param>
    /// <param name="e">  The <see cref="TouchEventArgs" /> instance containing the event data. </param>
    private void Grid_TouchDown(object sender, TouchEventArgs e)
    {
      if (!this._keepFocus)
      {
        SettingsButton.IsChecked = false;
      }

      this._keepFocus = false;
    }

    /// <summary>
    /// Handles the Checked event of the CheckBox control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
      // Each panel handler below follows the same pattern: reopen only after a focus loss, then
      // consume the flag.
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the Unchecked event of the CheckBox control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the Unchecked event of the CheckBox_Unchecked_1 control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void CheckBox_Unchecked_1(object sender, RoutedEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the Checked event of the CheckBox_Checked_1 control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="RoutedEventArgs" /> instance containing the event data. </param>
    private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the Checked event of the ErrorBarCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void ErrorBarCheckBox_Checked(object sender, RoutedEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the Unchecked event of the ErrorBarCheckBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
    private void ErrorBarCheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the TextBlock control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the TextBlock_MouseDown_1 control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void TextBlock_MouseDown_1(object sender, MouseButtonEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the TextBlock_MouseDown_2 control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void TextBlock_MouseDown_2(object sender, MouseButtonEventArgs e)
    {
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the Border_MouseDown_1 control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void Border_MouseDown_1(object sender, MouseButtonEventArgs e)
    {
      // Marks this press as inside the panel for Grid_MouseDown further up the bubble.
      this._keepFocus = true;
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the TouchDown event of the Border control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="TouchEventArgs" /> instance containing the event data. </param>
    private void Border_TouchDown(object sender, TouchEventArgs e)
    {
      this._keepFocus = true;
      if (this._hasLostFocus)
      {
        SettingsButton.IsChecked = true;
        this._hasLostFocus = false;
      }
    }

    /// <summary>
    /// Handles the MouseDown event of the ControlPad control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="MouseButtonEventArgs" /> instance containing the event data. </param>
    private void ControlPad_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // The settings panel is nested in controlPad. A press inside the panel therefore reaches
      // this handler after Border_MouseDown_1 and before Grid_MouseDown.
      SettingsButton.IsChecked = false;
    }

    /// <summary>
    /// Handles the TouchDown event of the ControlPad control.
    /// </summary>
    /// <param name="sender">  The source of the event. </param>
    /// <param name="e">  The <see cref="TouchEventArgs" /> instance containing the event data. </param>
    private void ControlPad_TouchDown(object sender, TouchEventArgs e)
    {
      SettingsButton.IsChecked = false;
    }
    #endregion
  }
}
