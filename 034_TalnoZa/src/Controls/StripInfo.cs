/*
 * Describes one strip as a WPF dependency object: its extent along X (StartX to EndX), a plain
 * StartY, a label with its margin, a description, estimated and header-visible flags, and a
 * DataTemplate for drawing it. The X positions, label, margin, description and both flags are
 * dependency properties, so they can be bound, while AllowMultiple is a plain field that reports
 * its changes through INotifyPropertyChanged instead. Each instance gets a Guid when it is built,
 * and Clone copies the settings into a new instance that keeps the same Guid, so a copy and its
 * source can be matched by Id.
 */
namespace TalnoZa.Controls
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Windows;

    using Microsoft.Practices.Prism.ViewModel;

    using XFE.Infrastructure.Diagnostics;

    public class StripInfo : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only in a constructor and never changed afterwards, so Id stays stable for the
        /// object's whole life.
        /// </summary>
        private readonly Guid _id;
        private bool _allowMultiple;

        /// <summary>
        /// A new strip gets a fresh Guid, so no two strips made this way share an Id.
        /// </summary>
        public StripInfo()
        {
            _id = Guid.NewGuid();
            // NaN matches the registered default but is stored as a local value; until both StartX
            // and EndX are given real numbers, Width is NaN too.
            StartX = double.NaN;
            EndX = double.NaN;
            StartY = double.NaN;
            IsEstimated = false;
        }

        /// <summary>
        /// Used only by Clone so the copy carries the source's Id instead of a new one.
        /// </summary>
        private StripInfo(Guid id)
        {
            _id = id;
            StartX = double.NaN;
            EndX = double.NaN;
            StartY = double.NaN;
            IsEstimated = false;
        }

        public Guid Id
        {
            get { return _id; }
        }

        public object Tag { get; set; }

        /// <summary>
        /// The only property here that raises PropertyChanged; changes to the dependency properties
        /// do not reach this event.
        /// </summary>
        public bool AllowMultiple
        {
            get { return _allowMultiple; }
            set
            {
                // Returning early on an unchanged value means listeners are only told about real
                // changes.
                if (_allowMultiple == value) return;
                _allowMultiple = value;

                RaisePropertyChanged(() => AllowMultiple);
            }
        }


        /// <summary>
        /// The default of NaN marks the start as not yet placed.
        /// </summary>
        public static readonly DependencyProperty StartXProperty =
            DependencyProperty.Register("StartX", typeof(double), typeof(StripInfo),
                new FrameworkPropertyMetadata(double.NaN, StartXPropertyChanged));

        public double StartX
        {
            get { return (double)GetValue(StripInfo.StartXProperty); }
            set { SetValue(StripInfo.StartXProperty, value); }
        }

        private static void StartXPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
        }


        public static readonly DependencyProperty EndXProperty =
            DependencyProperty.Register("EndX", typeof(double), typeof(StripInfo),
                new FrameworkPropertyMetadata(double.NaN, EndXPropertyChanged));

        public double EndX
        {
            get { return (double)GetValue(EndXProperty); }
            set { SetValue(EndXProperty, value); }
        }

        private static void EndXPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(StripInfo),
                new FrameworkPropertyMetadata(string.Empty, LabelPropertyChanged));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        private static void LabelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty LabelMarginProperty =
            DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(StripInfo),
                new FrameworkPropertyMetadata(new Thickness(), LabelMarginPropertyChanged));

        public Thickness LabelMargin
        {
            get { return (Thickness)GetValue(LabelMarginProperty); }
            set { SetValue(LabelMarginProperty, value); }
        }

        private static void LabelMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(StripInfo),
                new FrameworkPropertyMetadata(string.Empty, DescriptionPropertyChanged));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private static void DescriptionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }


        public static readonly DependencyProperty IsEstimatedProperty =
            DependencyProperty.Register("IsEstimated", typeof(bool), typeof(StripInfo),
                new FrameworkPropertyMetadata(false, IsEstimatedPropertyChanged));

        public bool IsEstimated
        {
            get { return (bool)GetValue(StripInfo.IsEstimatedProperty); }
            set { SetValue(StripInfo.IsEstimatedProperty, value); }
        }

        private static void IsEstimatedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Any exception from the casts is passed to ExceptionHelper.HandleException instead of
            // leaving the property change callback.
            try
            {
                var stripInfo = (StripInfo)d;
                var isEstimated = (bool)e.NewValue;

            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }



        public static readonly DependencyProperty IsHeaderVisibleProperty =
            DependencyProperty.Register("IsHeaderVisible", typeof(bool), typeof(StripInfo),
                new FrameworkPropertyMetadata(false, IsHeaderVisiblePropertyChanged));

        public bool IsHeaderVisible
        {
            get { return (bool)GetValue(StripInfo.IsHeaderVisibleProperty); }
            set { SetValue(StripInfo.IsHeaderVisibleProperty, value); }
        }

        private static void IsHeaderVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var stripInfo = (StripInfo)d;
                var isHeaderVisible = (bool)e.NewValue;

            }
            catch (Exception ex)
            {
                // Same handling as in IsEstimatedPropertyChanged: an exception from the casts goes
                // to ExceptionHelper.HandleException.
                ExceptionHelper.HandleException(ex);
            }
        }
        /// <summary>
        /// A plain CLR property, so unlike StartX it cannot be bound as a target and raises no
        /// change notice.
        /// </summary>
        public double StartY { get; set; }

        public double Width
        {
            // Math.Abs makes the width independent of direction: StartX 40 and EndX 10 give 30,
            // the same as StartX 10 and EndX 40.
            get { return Math.Abs(EndX - StartX); }
        }

        public DataTemplate StripTemplate { get; set; }

        /// <summary>
        /// Tag and IsHeaderVisible are not copied, so the clone has Tag null and IsHeaderVisible
        /// false whatever the source held.
        /// </summary>
        public StripInfo Clone()
        {
            // The private constructor reuses the source's Guid, so the clone compares equal to its
            // source by Id.
            var stripInfo = new StripInfo(_id)
            {
                StartX = StartX,
                StartY = StartY,
                EndX = EndX,
                Label = Label,
                LabelMargin = LabelMargin,
                StripTemplate = StripTemplate,
                AllowMultiple = AllowMultiple,
                IsEstimated = IsEstimated,
                Description = Description
            };

            return stripInfo;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Reading the handler into a local first means a subscriber removed after the null
            // check cannot cause a call on null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Prism's PropertySupport takes the property name from the lambda body, so AllowMultiple's
        /// setter passes () =&gt; AllowMultiple rather than a string literal.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            string propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            RaisePropertyChanged(propertyName);
        }
    }
}
