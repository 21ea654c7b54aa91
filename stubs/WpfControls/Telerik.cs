// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls, .Data, .DragDrop, .DragDrop.Behaviors,
// .Controls.DataVirtualization): the numeric up-down and list box over the nearest WPF controls, and the drag-and-drop
// manager over WPF's own drag and drop. Only what TalnoZa names.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using Telerik.Windows.DragDrop.Behaviors;

[assembly: XmlnsPrefix("http://schemas.telerik.com/2008/xaml/presentation", "telerik")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.DataVirtualization")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Data")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.DragDrop")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.DragDrop.Behaviors")]

namespace Telerik.Windows.Controls
{
    /// <summary>A text box holding a number kept between Minimum and Maximum, shown with NumberFormatInfo.</summary>
    public class RadNumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?),
            typeof(RadNumericUpDown), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (o, e) => ((RadNumericUpDown)o).ShowValue(), (o, v) => ((RadNumericUpDown)o).Clamp((double?)v)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double),
            typeof(RadNumericUpDown), new PropertyMetadata(double.MinValue, (o, e) => o.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double),
            typeof(RadNumericUpDown), new PropertyMetadata(double.MaxValue, (o, e) => o.CoerceValue(ValueProperty)));

        public static readonly DependencyProperty NumberFormatInfoProperty = DependencyProperty.Register("NumberFormatInfo",
            typeof(NumberFormatInfo), typeof(RadNumericUpDown), new PropertyMetadata(null, (o, e) => ((RadNumericUpDown)o).ShowValue()));

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public NumberFormatInfo NumberFormatInfo
        {
            get { return (NumberFormatInfo)GetValue(NumberFormatInfoProperty); }
            set { SetValue(NumberFormatInfoProperty, value); }
        }

        private NumberFormatInfo Format => NumberFormatInfo ?? CultureInfo.CurrentCulture.NumberFormat;

        private object Clamp(double? value)
        {
            return value.HasValue ? Math.Max(Minimum, Math.Min(Maximum, value.Value)) : value;
        }

        private void ShowValue()
        {
            Text = Value.HasValue ? Value.Value.ToString("N", Format) : string.Empty;
        }

        /// <summary>Typed text becomes the value when the box loses focus; text that is no number is put back.</summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Only losing focus commits typed text here, and there are no spin buttons and no
            // arrow-key or mouse-wheel steps, all of which Telerik's control offers.
            base.OnLostKeyboardFocus(e);
            double typed;
            if (string.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (double.TryParse(Text, NumberStyles.Number, Format, out typed))
                Value = typed;
            ShowValue();
        }
    }

    public class RadListBox : ListBox
    {
        public static readonly DependencyProperty DragDropBehaviorProperty = DependencyProperty.Register("DragDropBehavior",
            typeof(ListBoxDragDropBehavior), typeof(RadListBox));

        /// <summary>
        /// This value is only stored in the stub: nothing calls the behavior's CanStartDrag,
        /// CanDrop or Drop, so items never move, where RadListBox uses its behavior to drag items
        /// within and between lists.
        /// </summary>
        public ListBoxDragDropBehavior DragDropBehavior
        {
            get { return (ListBoxDragDropBehavior)GetValue(DragDropBehaviorProperty); }
            set { SetValue(DragDropBehaviorProperty, value); }
        }
    }
}

namespace Telerik.Windows.Data
{
    public class QueryableCollectionView : ListCollectionView
    {
        public QueryableCollectionView(IList sourceCollection) : base(sourceCollection)
        {
        }
    }
}

namespace Telerik.Windows.Controls.DataVirtualization
{
    public class VirtualQueryableCollectionView : Telerik.Windows.Data.QueryableCollectionView
    {
        /// <summary>
        /// This is a plain ListCollectionView holding every item at once, where Telerik's virtual
        /// view loads items on demand in pages.
        /// </summary>
        public VirtualQueryableCollectionView(IList sourceCollection) : base(sourceCollection)
        {
        }
    }
}

namespace Telerik.Windows.DragDrop
{
    public delegate void DragInitializeEventHandler(object sender, DragInitializeEventArgs e);

    public delegate void DragDropCompletedEventHandler(object sender, DragDropCompletedEventArgs e);

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public class DragInitializeEventArgs : RoutedEventArgs
    {
        public DragInitializeEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DragDropEffects AllowedEffects { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// Nothing here reads this value, so no drag visual is shown, where Telerik's manager shows
        /// it under the mouse during the drag.
        /// </summary>
        public object DragVisual { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragInitializeEventHandler)genericHandler)(genericTarget, this);
        }
    }

    public class DragDropCompletedEventArgs : RoutedEventArgs
    {
        public DragDropCompletedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public DragDropEffects Effects { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragDropCompletedEventHandler)genericHandler)(genericTarget, this);
        }
    }

    public class DragEventArgs : RoutedEventArgs
    {
        public DragEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        public object Data { get; set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragEventHandler)genericHandler)(genericTarget, this);
        }
    }

    public static class DragDropPayloadManager
    {
        public static DataObject GeneratePayload(object dataConverter)
        {
            // The converter argument is ignored and an empty DataObject is returned, where
            // Telerik's payload uses the converter to give the data in other formats on request.
            return new DataObject();
        }
    }

    /// <summary>
    /// Drag-and-drop through WPF: a mouse drag past the system distance on a drag source raises DragInitialize from the
    /// element under the mouse; when a handler gave data, WPF's DoDragDrop carries it and DragDropCompleted follows.
    /// A WPF drop on a drop target is raised again as Drop with the dropped data.
    /// </summary>
    public static class DragDropManager
    {
        public static readonly RoutedEvent DragInitializeEvent = EventManager.RegisterRoutedEvent("DragInitialize",
            RoutingStrategy.Bubble, typeof(DragInitializeEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DragDropCompletedEvent = EventManager.RegisterRoutedEvent("DragDropCompleted",
            RoutingStrategy.Bubble, typeof(DragDropCompletedEventHandler), typeof(DragDropManager));

        public static readonly RoutedEvent DropEvent = EventManager.RegisterRoutedEvent("Drop",
            RoutingStrategy.Bubble, typeof(DragEventHandler), typeof(DragDropManager));

        private static Point? pressedAt;

        public static void AddDragInitializeHandler(DependencyObject element, DragInitializeEventHandler handler)
        {
            // A drag starts here on any element that is given this handler, where Telerik's
            // manager also needs DragDropManager.AllowDrag set to true on the source.
            var source = (UIElement)element;
            source.AddHandler(DragInitializeEvent, handler);
            source.PreviewMouseLeftButtonDown -= OnPressed;
            source.PreviewMouseLeftButtonDown += OnPressed;
            source.PreviewMouseMove -= OnMoved;
            source.PreviewMouseMove += OnMoved;
        }

        public static void AddDragDropCompletedHandler(DependencyObject element, DragDropCompletedEventHandler handler)
        {
            ((UIElement)element).AddHandler(DragDropCompletedEvent, handler);
        }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler)
        {
            var target = (UIElement)element;
            // Adding the handler turns on drop here, where with Telerik's manager the target must
            // set AllowDrop itself.
            target.AllowDrop = true;
            target.AddHandler(DropEvent, handler);
            target.Drop -= OnDropped;
            target.Drop += OnDropped;
        }

        private static void OnPressed(object sender, MouseButtonEventArgs e)
        {
            pressedAt = e.GetPosition((IInputElement)sender);
        }

        private static void OnMoved(object sender, MouseEventArgs e)
        {
            var source = (UIElement)sender;
            if (e.LeftButton != MouseButtonState.Pressed || pressedAt == null) return;
            Vector moved = e.GetPosition(source) - pressedAt.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;
            pressedAt = null;

            var start = new DragInitializeEventArgs(DragInitializeEvent, e.OriginalSource);
            (e.OriginalSource as UIElement ?? source).RaiseEvent(start);
            if (start.Data == null) return;
            DragDropEffects effects = System.Windows.DragDrop.DoDragDrop(source, start.Data, start.AllowedEffects);
            source.RaiseEvent(new DragDropCompletedEventArgs(DragDropCompletedEvent, source) { Effects = effects });
        }

        private static void OnDropped(object sender, System.Windows.DragEventArgs e)
        {
            ((UIElement)sender).RaiseEvent(new DragEventArgs(DropEvent, sender) { Data = e.Data });
        }
    }
}

namespace Telerik.Windows.DragDrop.Behaviors
{
    public class DragDropState
    {
        public IEnumerable DraggedItems { get; set; }

        public int InsertIndex { get; set; }

        public bool IsSameControl { get; set; }
    }

    /// <summary>The rules of a list box's drag and drop, which a subclass narrows; the list's owner orders its items.</summary>
    public class ListBoxDragDropBehavior
    {
        public virtual bool CanStartDrag(DragDropState state)
        {
            return true;
        }

        public virtual bool CanDrop(DragDropState state)
        {
            return true;
        }

        /// <summary>
        /// This method is empty here, where Telerik's behavior inserts the dragged items into the
        /// target list at InsertIndex.
        /// </summary>
        public virtual void Drop(DragDropState state)
        {
        }
    }
}
