/*
 * Slides each Grid named "gd" horizontally into place over 0.3 seconds when the diagnostic tests
 * tab changes. Moving to a lower tab index brings it in from the right, and moving to a higher one
 * brings it in from the left. prev and curr hold the previous and current selected indices. Both
 * start at -1, so the first selection of tab 0 or later counts as a move forward.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;


namespace TalnoZa.View.Settings.Settings_Parts
{
    /// <summary>
    /// Interaction logic for DiagnosticTestPartView.xaml
    /// </summary>
    public partial class DiagnosticTestPartView : UserControl
    {
        int prev = -1;
        int curr = -1;

        public DiagnosticTestPartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks the visual tree depth-first, yielding each matching node before its descendants; a
        /// null root yields nothing.
        /// </summary>
        public IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void DiagnosticTestsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            curr = (sender as TabControl).SelectedIndex;
            curr = (sender as TabControl).SelectedIndex;
            // Reselecting the same index leaves the grids where they are.
            if (prev != curr)
            {
                foreach (Grid myGrid in FindVisualChildren<Grid>(this))
                {
                    if (myGrid.Name == "gd")
                    {
                        DoubleAnimation bdouble = null;
                        // Going from tab 2 to tab 0 gives prev 2 > curr 0, so the grid starts 300
                        // to the right and slides back to 0.
                        if (prev > curr)
                        {
                            bdouble = new DoubleAnimation
                            {
                                From = 300,
                                To = 0,
                                Duration = TimeSpan.FromSeconds(0.3)
                            };
                        }
                        else
                        {
                            bdouble = new DoubleAnimation
                            {
                                From = -300,
                                To = 0,
                                Duration = TimeSpan.FromSeconds(0.3)
                            };
                        }
                        // Animating Y from 0 to 0 keeps the grid from moving vertically.
                        DoubleAnimation bob = new DoubleAnimation
                        {
                            From = 0,
                            To = 0,
                            Duration = TimeSpan.FromSeconds(1.0)
                        };
                        // Each grid gets a new transform, which replaces any RenderTransform it
                        // already had.
                        TranslateTransform trans = new TranslateTransform();
                        trans.BeginAnimation(TranslateTransform.XProperty, bdouble);
                        trans.BeginAnimation(TranslateTransform.YProperty, bob);
                        myGrid.RenderTransform = trans;
                        // prev advances only when a "gd" grid is found, so without one the next
                        // change is still compared against the old index.
                        prev = curr;
                    }
                }
            }
        }
    }
}
