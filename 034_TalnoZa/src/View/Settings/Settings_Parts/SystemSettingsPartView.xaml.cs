/*
 * Slides grids named "gd" into place from the side when the settings tab selection changes. The
 * selection handler compares the newly selected index with the stored previous one, walks the
 * visual tree below this control with the recursive iterator, and gives each matching grid a fresh
 * animated TranslateTransform. The fields prev and curr are the only state kept between selection
 * events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TalnoZa.View.Settings.Settings_Parts
{
    /// <summary>
    /// Interaction logic for SystemSettingsPartView.xaml
    /// </summary>
    public partial class SystemSettingsPartView : UserControl
    {
        int prev = -1, curr = -1;
        public SystemSettingsPartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lazy depth-first walk: each matching child is yielded before its own descendants, and a
        /// null root yields nothing.
        /// </summary>
        public IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
            where T : DependencyObject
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
        private void SystemSettingsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            curr = (sender as TabControl).SelectedIndex;


            curr = (sender as TabControl).SelectedIndex;
            // Selecting the same index again starts no animation.
            if (prev != curr)
            {
                foreach (Grid c in FindVisualChildren<Grid>(this))
                {
                    if (c.Name == "gd")
                    {
                        DoubleAnimation move = null;
                        // Moving to a lower index, e.g. from 2 to 0, starts the grid 300 units to
                        // the right and slides it to 0; a higher index starts at -300. On the
                        // first selection prev is -1, so the grid comes from the left.
                        if (prev > curr)
                            move = new DoubleAnimation() { From = 300, To = 0, Duration = TimeSpan.FromSeconds(.3) };
                        else
                            move = new DoubleAnimation() { From = -300, To = 0, Duration = TimeSpan.FromSeconds(.3) };

                        // Keeps Y at 0 for one second.
                        DoubleAnimation animation = new DoubleAnimation()
                        {
                            From = 0,
                            To = 0,
                            Duration = TimeSpan.FromSeconds(1)
                        };

                        TranslateTransform trans = new TranslateTransform();
                        trans.BeginAnimation(TranslateTransform.XProperty, move);
                        trans.BeginAnimation(TranslateTransform.YProperty, animation);
                        c.RenderTransform = trans;
                        // Records the index so the next change can choose its direction.
                        prev = curr;
                    }
                }
            }
        }

    }
}
