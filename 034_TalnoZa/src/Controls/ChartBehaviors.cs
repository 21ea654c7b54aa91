/*
 * Defines an attached property that puts a ChartStripsBehavior on an Infragistics XamDataChart
 * from XAML. Each change first detaches the previous behavior from the chart and then attaches the
 * new one.
 */
namespace TalnoZa.Controls
{
    using System.Windows;
    using Infragistics.Controls.Charts;

    public class ChartBehaviors : DependencyObject
    {
        /// <summary>
        /// The default is null. The callback casts the target to XamDataChart, so setting this
        /// property on any other element stores the value but attaches nothing.
        /// </summary>
        public static readonly DependencyProperty ChartStripsProperty =
            DependencyProperty.RegisterAttached("ChartStrips", typeof(ChartStripsBehavior), typeof(ChartBehaviors),
            new PropertyMetadata(null, (o, e) => CursorTooltipChanged(o as XamDataChart, e.OldValue as ChartStripsBehavior, e.NewValue as ChartStripsBehavior)));

        public static ChartStripsBehavior GetChartStrips(DependencyObject target)
        {
            return target.GetValue(ChartStripsProperty) as ChartStripsBehavior;
        }

        public static void SetChartStrips(DependencyObject target, ChartStripsBehavior behavior)
        {
            target.SetValue(ChartStripsProperty, behavior);
        }

        /// <summary>
        /// A null old or new value is skipped. Clearing the property therefore only detaches, and a
        /// first assignment only attaches.
        /// </summary>
        private static void CursorTooltipChanged(XamDataChart chart, ChartStripsBehavior oldValue, ChartStripsBehavior newValue)
        {
            if (chart == null)
            {
                return;
            }

            if (oldValue != null)
            {
                oldValue.OnDetach(chart);
            }

            if (newValue != null)
            {
                newValue.OnAttach(chart);
            }
        }
    }
}
