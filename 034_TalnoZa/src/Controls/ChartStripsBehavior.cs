/*
 * Draws strip markers over an Infragistics XamDataChart by placing templated ContentControls in a
 * Grid named "StripInfoLines" that is a child of the chart's parent Grid. OnAttach subscribes to
 * chart, axis-collection and axis events. Each of those events, and any change to or replacement
 * of the Strips collection, calls RefreshStrips, which empties that Grid and rebuilds it from
 * Strips. Each strip is cloned and its positions converted from data values to pixels, so the
 * caller's StripInfo objects keep their data values.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using System.Linq;
using System.Collections.ObjectModel;

namespace TalnoZa.Controls
{
	public class ChartStripsBehavior : DependencyObject
	{
		/// <summary>
		/// The attached chart; RefreshStrips returns without drawing while it is null, and OnDetach
		/// clears it.
		/// </summary>
		private XamDataChart _owner;

		/// <summary>
		/// The change callback moves the CollectionChanged handler from the old collection to the
		/// new one, so adding or removing strips redraws.
		/// </summary>
		public static readonly DependencyProperty StripsProperty = DependencyProperty.Register("Strips",
			typeof (ObservableCollection<StripInfo>), typeof (ChartStripsBehavior), new PropertyMetadata(null,
				(o, e) =>
					((ChartStripsBehavior) o).OnStripsChanged(e.OldValue as ObservableCollection<StripInfo>,
						e.NewValue as ObservableCollection<StripInfo>)));

		public ChartStripsBehavior()
		{
			// Setting this fires OnStripsChanged, but its RefreshStrips returns early because no
			// chart is attached yet.
			Strips = new ObservableCollection<StripInfo>();
		}

		public ObservableCollection<StripInfo> Strips
		{
			get { return (ObservableCollection<StripInfo>) GetValue(StripsProperty); }
			set { SetValue(StripsProperty, value); }
		}

		public DataTemplate StripTemplate { get; set; }

		private void OnStripsChanged(ObservableCollection<StripInfo> oldValue, ObservableCollection<StripInfo> newValue)
		{
			if (oldValue != null)
			{
				oldValue.CollectionChanged -= StripsCollectionChanged;
			}

			if (newValue != null)
			{
				newValue.CollectionChanged += StripsCollectionChanged;
			}

			RefreshStrips();
		}

		private void StripsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RefreshStrips();
		}

		public void OnAttach(XamDataChart chart)
		{
			// Attaching to a second chart first unhooks the previous one.
			if (_owner != null) OnDetach(_owner);

			_owner = chart;

			_owner.WindowRectChanged += OwnerWindowRectChanged;
			_owner.SizeChanged += OwnerSizeChanged;
			_owner.Axes.CollectionChanged += AxesCollectionChanged;
			_owner.Axes.CollectionResetting += AxesCollectionResetting;

			// Here only the first NumericXAxis gets size and range handlers; axes added later are
			// hooked in AxesCollectionChanged.
			var xAxis = _owner.Axes.Where(axis => axis is NumericXAxis).FirstOrDefault();
			if (xAxis != null)
			{
				xAxis.SizeChanged += AxisSizeChanged;
				xAxis.RangeChanged += AxisRangeChanged;
			}

			RefreshStrips();
		}

		private void OwnerSizeChanged(object sender, SizeChangedEventArgs e)
		{
			RefreshStrips();
		}

		private void AxesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (Axis axis in e.OldItems)
				{
					axis.SizeChanged -= AxisSizeChanged;
					axis.RangeChanged -= AxisRangeChanged;
				}
			}

			if (e.NewItems != null)
			{
				foreach (Axis axis in e.NewItems)
				{
					axis.SizeChanged += AxisSizeChanged;
					axis.RangeChanged += AxisRangeChanged;
				}
			}
			RefreshStrips();
		}

		private void AxisSizeChanged(object sender, SizeChangedEventArgs e)
		{
			RefreshStrips();
		}

		private void AxisRangeChanged(object sender, AxisRangeChangedEventArgs e)
		{
			RefreshStrips();
		}

		/// <summary>
		/// A reset carries no OldItems, so handlers are removed from the axes still in the
		/// collection.
		/// </summary>
		private void AxesCollectionResetting(object sender, EventArgs e)
		{
			foreach (Axis axis in _owner.Axes)
			{
				axis.SizeChanged -= AxisSizeChanged;
				axis.RangeChanged -= AxisRangeChanged;
			}

			RefreshStrips();
		}

		private void OwnerWindowRectChanged(object sender, RectChangedEventArgs e)
		{
			RefreshStrips();
		}

		private void GetAxes(out Axis xAxis, out Axis yAxis)
		{
			if (_owner == null)
			{
				xAxis = null;
				yAxis = null;
				return;
			}

			// The X axis may be numeric, category or category date-time, but the Y axis must be a
			// NumericYAxis; a chart lacking either draws nothing.
			xAxis = _owner.Axes.Where(
				axis => axis is NumericXAxis || axis is CategoryXAxis || axis is CategoryDateTimeXAxis).FirstOrDefault();
			yAxis = _owner.Axes.Where(axis => axis is NumericYAxis).FirstOrDefault();

		}

		private void ClearExisting(Axis xAxis)
		{
			// Empties the "StripInfoLines" Grid; the axis argument is not read.
			if (_owner == null || !(_owner.Parent is FrameworkElement)) return;

			var grid = _owner.Parent as Grid;
			Grid childCanvas = null;
			if (grid == null) return;
			foreach (UIElement ele in grid.Children)
			{
				if (ele is Grid && ((Grid)ele).Name.Equals("StripInfoLines"))
					childCanvas = ele as Grid;
			}
			if (childCanvas == null) return;


			// The children are copied to a list first, so removal does not change the collection
			// being enumerated.
			childCanvas.Children.OfType<UIElement>().Select(child => child).ToList().ForEach(ele => childCanvas.Children.Remove(ele));

		}

		public void RefreshStrips()
		{
			Axis xAxis, yAxis;

			GetAxes(out xAxis, out yAxis);

			if (xAxis == null || yAxis == null || _owner == null || xAxis.Parent == null) return;

			var grid = _owner.Parent as Grid;
			Grid childCanvas = null;
			if (grid == null) return;
			foreach (UIElement ele in grid.Children)
			{
				if (ele is Grid && ((Grid)ele).Name.Equals("StripInfoLines"))
						childCanvas = ele as Grid;
			}
		    if (childCanvas == null) return;

            ClearExisting(xAxis);

	        // The viewport is the X axis's own size at origin (0, 0), so positions are measured
	        // from the axis's top-left corner.
	        var viewportRect = GetViewportRect(xAxis);

			foreach (StripInfo strip in Strips)
			{
				StripInfo stripInFrame = strip.Clone();

				// A NaN StartX becomes the viewport's left edge, a NaN EndX its right edge and a
				// NaN StartY its top; otherwise each value is scaled through the chart's current
				// WindowRect, so zooming and panning move the strips.
				stripInFrame.StartX = double.IsNaN(stripInFrame.StartX) ? viewportRect.Left : xAxis.GetScaledValue(stripInFrame.StartX, new ScalerParams(_owner.WindowRect, viewportRect, false));
				stripInFrame.EndX = double.IsNaN(stripInFrame.EndX) ? viewportRect.Right : xAxis.GetScaledValue(stripInFrame.EndX, new ScalerParams(_owner.WindowRect, viewportRect, false));
				stripInFrame.StartY = double.IsNaN(stripInFrame.StartY) ? viewportRect.Top : yAxis.GetScaledValue(stripInFrame.StartY, new ScalerParams(_owner.WindowRect, viewportRect, false));

				if (stripInFrame.StripTemplate == null)
					stripInFrame.StripTemplate = StripTemplate;

				// A strip is drawn only when it has a template and finite start coordinates; EndX
				// is not used for placement but is reachable through the bound Content.
				if (stripInFrame.StripTemplate != null && !double.IsNaN(stripInFrame.StartY) && !double.IsInfinity(stripInFrame.StartY) && !double.IsNaN(stripInFrame.StartX) && !double.IsInfinity(stripInFrame.StartX))
				{
					var lineEnd = new ContentControl { ContentTemplate = stripInFrame.StripTemplate, Content = stripInFrame };
					// The left and top margins place the control at the scaled start point inside
					// the Grid.
					lineEnd.Margin = new Thickness(stripInFrame.StartX, stripInFrame.StartY, 0, 0);
				    // Only a strictly positive X is added, so a NaN StartX, mapped to 0, is never
				    // drawn.
				    if (stripInFrame.StartX > 0)
				    {
				        childCanvas.Children.Add(lineEnd);
				    }
				}
			}
		}

		private Rect GetViewportRect(Axis axis)
		{
			return new Rect(0, 0, axis.ActualWidth, axis.ActualHeight);
		}

		public void OnDetach(XamDataChart chart)
		{
			// Detaching a chart other than the attached one does nothing.
			if (_owner != chart) return;

			_owner.WindowRectChanged -= OwnerWindowRectChanged;
			_owner.SizeChanged -= OwnerSizeChanged;
			_owner.Axes.CollectionChanged -= AxesCollectionChanged;
			_owner.Axes.CollectionResetting -= AxesCollectionResetting;

			Axis xAxis, yAxis;

			GetAxes(out xAxis, out yAxis);

			// If either axis is missing, this returns with _owner still set and the drawn strips
			// left in place.
			if (xAxis == null || yAxis == null) return;

			xAxis.RangeChanged -= AxisRangeChanged;
			xAxis.SizeChanged -= AxisSizeChanged;
		    ClearExisting(xAxis);

			_owner = null;
		}
	}
}
