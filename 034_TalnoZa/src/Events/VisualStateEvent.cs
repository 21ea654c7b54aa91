/*
 * Attached string property that moves a FrameworkElement into the visual state of that name, with
 * transitions. Setting it on anything that is not a FrameworkElement throws.
 */
using System;
using System.Windows;

namespace TalnoZa.Events
{
    public class VisualStateEvent
    {
        public static readonly DependencyProperty StateProperty =
            DependencyProperty.RegisterAttached("State", typeof(string), typeof(VisualStateEvent),
                new UIPropertyMetadata(null, StateChanged));


        public static string GetState(DependencyObject obj)
        {
            return (string)obj.GetValue(StateProperty);
        }

        public static void SetState(DependencyObject obj, string value)
        {
            obj.SetValue(StateProperty, value);
        }

        /// <summary>
        /// Runs on every change, including the first assignment. "Error" is checked before the type
        /// test, so that value causes no state change and never throws, even on a
        /// non-FrameworkElement.
        /// </summary>
        internal static void StateChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if ((string)args.NewValue == "Error")
            {
                return;
            }

            FrameworkElement senderControl = sender as FrameworkElement;
            if (sender is FrameworkElement == false)
            {
                throw new Exception("State is only supported on FrameworkElement.");
            }

            VisualStateManager.GoToElementState(senderControl, (string)args.NewValue, true);
        }
    }
}
