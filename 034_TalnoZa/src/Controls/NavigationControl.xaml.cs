/*
 * A WPF navigation control that exposes next-button text, back-button text and next-button
 * visibility as dependency properties, so they can be set or bound from XAML. The static
 * constructor registers all three properties, and the CLR properties read and write through those
 * registrations. WPF calls the matching static callback whenever a value changes. Only the
 * visibility callback acts on the element tree, by showing or collapsing NextButton.
 */
using System;
using System.Windows;
using XFE.Infrastructure.Diagnostics;
using XFE.Infrastructure.Interfaces;

namespace TalnoZa.Controls
{

    /// <summary>
    /// Interaction logic for NavigationControl.xaml
    /// </summary>
    public partial class NavigationControl : IXfeMinotaurNavigationControl
    {
        /// <summary>
        /// The static constructor assigns this once, and the runtime runs it before the first
        /// instance exists, so the field is set before InitializeComponent applies XAML values.
        /// </summary>
        public static readonly DependencyProperty NextButtonTextProperty;
        public static readonly DependencyProperty IsNextButtonVisibleProperty;

        public static readonly DependencyProperty BackButtonTextProperty;


        public NavigationControl()
        {
            InitializeComponent();
        }

        public string NextButtonText
        {
            // Returns null until a value is set, because the registered default is null.
            get => (string)GetValue(NextButtonTextProperty);
            set => SetValue(NextButtonTextProperty, value);
        }

        /// <summary>
        /// Each registration supplies a default value and a change callback: null for both text
        /// properties and false for IsNextButtonVisible.
        /// </summary>
        static NavigationControl()
        {
            #region BackButtonTextProperty

            var metadataBackButton = new FrameworkPropertyMetadata(null, BackButtonTextPropertyChanged);
            BackButtonTextProperty = DependencyProperty.Register("BackButtonText", typeof(string), typeof(NavigationControl), metadataBackButton);

            #endregion

            #region NextButtonTextProperty

            var metadataNextButton = new FrameworkPropertyMetadata(null, NextButtonTextPropertyChanged);
            NextButtonTextProperty = DependencyProperty.Register("NextButtonText", typeof(string), typeof(NavigationControl), metadataNextButton);

            #endregion

            #region IsNextButtonVisibleProperty

            var metadataIsNextButtonVisible = new FrameworkPropertyMetadata(false, IsNextButtonVisiblePropertyChanged);
            IsNextButtonVisibleProperty = DependencyProperty.Register("IsNextButtonVisible", typeof(bool), typeof(NavigationControl), metadataIsNextButtonVisible);

            #endregion




        }

        /// <summary>
        /// WPF passes the control whose value changed as d, and an exception from the casts goes to
        /// ExceptionHelper.HandleException instead of propagating.
        /// </summary>
        private static void NextButtonTextPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var xnav = (NavigationControl)d;
                var newvalue = (string)e.NewValue;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }

        public bool IsNextButtonVisible
        {
            get => (bool)GetValue(IsNextButtonVisibleProperty);
            set => SetValue(IsNextButtonVisibleProperty, value);
        }


        /// <summary>
        /// WPF calls this only when the value actually changes, so while IsNextButtonVisible stays
        /// at its default of false, this method never sets NextButton's visibility.
        /// </summary>
        private static void IsNextButtonVisiblePropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var xnav = (NavigationControl)d;
                var newvalue = (bool)e.NewValue;
                if (newvalue)
                {
                    xnav.NextButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Collapsed rather than Hidden, so the button also gives up its layout space.
                    xnav.NextButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            catch (Exception)
            {
            }
        }

        public string BackButtonText
        {
            get => (string)GetValue(BackButtonTextProperty);
            set => SetValue(BackButtonTextProperty, value);
        }

        private static void BackButtonTextPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var xnav = (NavigationControl)d;
                var newvalue = (string)e.NewValue;
            }
            catch (Exception ex)
            {
                ExceptionHelper.HandleException(ex);
            }
        }
    }
}
