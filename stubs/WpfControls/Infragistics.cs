// Stand-in for Infragistics for WPF (Infragistics.Controls.Charts XamDataChart with its axes, scatter series and error
// bars, Infragistics.Math.Calculators, Infragistics.Windows.DataPresenter): the chart over a WPF control that holds its
// axes and series, with the zoom window and the axes' value-to-pixel scaling. Plain: the chart draws nothing.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsPrefix("http://schemas.infragistics.com/xaml", "ig")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Math.Calculators")]
[assembly: XmlnsPrefix("http://infragistics.com/DataPresenter", "igDP")]
[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Controls
{
    /// <summary>
    /// This class is empty in the stub, so it shows nothing, where the real XamZoombar is a range
    /// slider for zooming.
    /// </summary>
    public class XamZoombar : Control
    {
    }
}

namespace Infragistics.Controls.Charts
{
    public enum InteractionState
    {
        None,
        DragZoom,
        DragPan
    }

    public enum WindowResponse
    {
        Deferred,
        Immediate
    }

    public enum MarkerType
    {
        None,
        Diamond
    }

    public enum TrendLineType
    {
        None,
        SimpleAverage
    }

    public enum EnableErrorBars
    {
        None,
        Both
    }

    public class RectChangedEventArgs : EventArgs
    {
        public RectChangedEventArgs(Rect oldRect, Rect newRect)
        {
            OldRect = oldRect;
            NewRect = newRect;
        }

        public Rect OldRect { get; private set; }

        public Rect NewRect { get; private set; }
    }

    public class AxisRangeChangedEventArgs : EventArgs
    {
        public AxisRangeChangedEventArgs(double oldMinimumValue, double minimumValue, double oldMaximumValue, double maximumValue)
        {
            OldMinimumValue = oldMinimumValue;
            MinimumValue = minimumValue;
            OldMaximumValue = oldMaximumValue;
            MaximumValue = maximumValue;
        }

        public double OldMinimumValue { get; private set; }

        public double MinimumValue { get; private set; }

        public double OldMaximumValue { get; private set; }

        public double MaximumValue { get; private set; }
    }

    /// <summary>The zoom window (unit rectangle) and the pixel viewport that a value is scaled into.</summary>
    public class ScalerParams
    {
        public ScalerParams(Rect windowRect, Rect viewportRect, bool isInverted)
        {
            WindowRect = windowRect;
            ViewportRect = viewportRect;
            IsInverted = isInverted;
        }

        public Rect WindowRect { get; private set; }

        public Rect ViewportRect { get; private set; }

        public bool IsInverted { get; private set; }
    }

    public class AxisCollection : ObservableCollection<Axis>
    {
        /// <summary>Raised before a reset empties the collection, while the old axes are still in it.</summary>
        public event EventHandler<EventArgs> CollectionResetting;

        protected override void ClearItems()
        {
            CollectionResetting?.Invoke(this, EventArgs.Empty);
            base.ClearItems();
        }
    }

    public class SeriesCollection : ObservableCollection<Series>
    {
    }

    public abstract class Axis : Control
    {
        public event EventHandler<AxisRangeChangedEventArgs> RangeChanged;

        public abstract double GetScaledValue(double unscaledValue, ScalerParams p);

        protected void OnRangeChanged(AxisRangeChangedEventArgs e)
        {
            RangeChanged?.Invoke(this, e);
        }

        /// <summary>Places a unit position (0..1 along the axis) in the viewport through the zoom window.</summary>
        protected static double Scale(double unit, ScalerParams p, bool vertical)
        {
            if (p.IsInverted) unit = 1 - unit;
            return vertical
                ? p.ViewportRect.Top + p.ViewportRect.Height * (1 - unit - p.WindowRect.Top) / p.WindowRect.Height
                : p.ViewportRect.Left + p.ViewportRect.Width * (unit - p.WindowRect.Left) / p.WindowRect.Width;
        }
    }

    /// <summary>
    /// A linear axis. Its range is MinimumValue..MaximumValue where set, else the span of the data of the chart's scatter
    /// series that use it.
    /// </summary>
    public abstract class NumericAxisBase : Axis
    {
        private double minimumValue = double.NaN;
        private double maximumValue = double.NaN;

        public double MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; UpdateRange(true); }
        }

        public double MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; UpdateRange(true); }
        }

        public double ActualMinimumValue { get; private set; }

        public double ActualMaximumValue { get; private set; }

        protected abstract bool IsVertical { get; }

        /// <summary>Works the range out again; true when it changed (RangeChanged is raised then).</summary>
        public bool UpdateRange(bool immediate)
        {
            double[] data = DataValues();
            double min = !double.IsNaN(minimumValue) ? minimumValue : data.Length > 0 ? data.Min() : 0;
            // Here the range is the exact minimum and maximum of the data, where the chart's own
            // numeric axes widen an automatic range to round tick intervals.
            double max = !double.IsNaN(maximumValue) ? maximumValue : data.Length > 0 ? data.Max() : min;
            if (min == ActualMinimumValue && max == ActualMaximumValue) return false;
            var e = new AxisRangeChangedEventArgs(ActualMinimumValue, min, ActualMaximumValue, max);
            ActualMinimumValue = min;
            ActualMaximumValue = max;
            OnRangeChanged(e);
            return true;
        }

        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            double span = ActualMaximumValue - ActualMinimumValue;
            return Scale(span == 0 ? 0.5 : (unscaledValue - ActualMinimumValue) / span, p, IsVertical);
        }

        private double[] DataValues()
        {
            var chart = Parent as XamDataChart;
            if (chart == null) return new double[0];
            return chart.Series.OfType<ScatterSeries>()
                .Where(s => s.ItemsSource != null && (IsVertical ? s.YAxis == this : s.XAxis == this))
                .SelectMany(s => s.ItemsSource.Cast<object>().Select(item => MemberValue(item, IsVertical ? s.YMemberPath : s.XMemberPath)))
                .Where(v => !double.IsNaN(v)).ToArray();
        }

        private static double MemberValue(object item, string memberPath)
        {
            var property = item == null || memberPath == null ? null : item.GetType().GetProperty(memberPath);
            object value = property == null ? null : property.GetValue(item, null);
            return value == null ? double.NaN : Convert.ToDouble(value);
        }
    }

    public class NumericXAxis : NumericAxisBase
    {
        protected override bool IsVertical => false;
    }

    public class NumericYAxis : NumericAxisBase
    {
        protected override bool IsVertical => true;
    }

    /// <summary>An axis with one slot per item of its ItemsSource; a value is an item index, placed mid-slot.</summary>
    public abstract class CategoryAxisBase : Axis
    {
        public IEnumerable ItemsSource { get; set; }

        public override double GetScaledValue(double unscaledValue, ScalerParams p)
        {
            int count = ItemsSource == null ? 0 : ItemsSource.Cast<object>().Count();
            return count == 0 ? double.NaN : Scale((unscaledValue + 0.5) / count, p, false);
        }
    }

    public class CategoryXAxis : CategoryAxisBase
    {
    }

    public class CategoryDateTimeXAxis : CategoryAxisBase
    {
    }

    public abstract class Series : Control
    {
        /// <summary>
        /// This is a plain property here rather than a dependency property as in the chart, so a
        /// XAML Binding cannot target it. Setting it or changing the collection's items does not
        /// update the axes' ranges, which follow only changes to Series and to MinimumValue or
        /// MaximumValue.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }

        public object Title { get; set; }

        public Brush Brush { get; set; }

        public double Thickness { get; set; }

        public double Resolution { get; set; }
    }

    public interface IErrorBarCalculator
    {
    }

    public class ScatterErrorBarSettings
    {
        public EnableErrorBars EnableErrorBarsHorizontal { get; set; }

        public EnableErrorBars EnableErrorBarsVertical { get; set; }

        public int HorizontalErrorBarCapLength { get; set; }

        public int VerticalErrorBarCapLength { get; set; }

        public Brush HorizontalStroke { get; set; }

        public Brush VerticalStroke { get; set; }

        public double HorizontalStrokeThickness { get; set; }

        public double VerticalStrokeThickness { get; set; }

        public IErrorBarCalculator HorizontalCalculator { get; set; }

        public IErrorBarCalculator VerticalCalculator { get; set; }
    }

    public class ScatterSeries : Series
    {
        public NumericXAxis XAxis { get; set; }

        public NumericYAxis YAxis { get; set; }

        public string XMemberPath { get; set; }

        public string YMemberPath { get; set; }

        public MarkerType MarkerType { get; set; }

        public Brush MarkerBrush { get; set; }

        public TrendLineType TrendLineType { get; set; }

        public int TrendLinePeriod { get; set; }

        public double TrendLineThickness { get; set; }

        public int TrendLineZIndex { get; set; }

        public ScatterErrorBarSettings ErrorBarSettings { get; set; }
    }

    /// <summary>A chart holding its axes (as logical children) and series, with the zoom window in unit coordinates.</summary>
    public class XamDataChart : Control
    {
        private static readonly Rect FullWindow = new Rect(0, 0, 1, 1);
        private Rect windowRect = FullWindow;

        public XamDataChart()
        {
            Axes = new AxisCollection();
            Series = new SeriesCollection();
            Axes.CollectionChanged += AxesChanged;
            Axes.CollectionResetting += (s, e) => Axes.ToList().ForEach(RemoveLogicalChild);
            Series.CollectionChanged += (s, e) => Axes.OfType<NumericAxisBase>().ToList().ForEach(axis => axis.UpdateRange(true));
        }

        public event EventHandler<RectChangedEventArgs> WindowRectChanged;

        public AxisCollection Axes { get; }

        public SeriesCollection Series { get; }

        /// <summary>
        /// This value is only stored, since the stub handles no mouse input, so WindowRect changes
        /// only when code sets it, where the real chart zooms or pans on a drag.
        /// </summary>
        public InteractionState DefaultInteraction { get; set; }

        public WindowResponse WindowResponse { get; set; }

        public Rect WindowRect
        {
            get { return windowRect; }
            set
            {
                if (windowRect == value) return;
                var e = new RectChangedEventArgs(windowRect, value);
                windowRect = value;
                WindowRectChanged?.Invoke(this, e);
            }
        }

        protected override IEnumerator LogicalChildren => Axes.GetEnumerator();

        public void ResetZoom()
        {
            WindowRect = FullWindow;
        }

        private void AxesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (Axis axis in e.OldItems) RemoveLogicalChild(axis);
            if (e.NewItems != null)
                foreach (Axis axis in e.NewItems) AddLogicalChild(axis);
        }
    }
}

namespace Infragistics.Math.Calculators
{
    /// <summary>Takes the error values of the items from the member that ValueMemberPath names.</summary>
    public class DataCalculator : Infragistics.Controls.Charts.IErrorBarCalculator
    {
        /// <summary>
        /// Both properties are only stored: nothing here reads them or works out error values, and
        /// no error bars are drawn.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }

        public string ValueMemberPath { get; set; }
    }
}

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// This class is empty in the stub, so it shows no records and has none of the real grid's
    /// properties, such as DataSource, so setting them in XAML fails.
    /// </summary>
    public class XamDataGrid : Control
    {
    }
}
