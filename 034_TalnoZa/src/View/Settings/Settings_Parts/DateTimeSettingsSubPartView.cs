/*
 * Code-behind for a date and time settings control. A one-second DispatcherTimer resets the view
 * model's form while the control is visible and has no unsaved edits, which keeps the displayed
 * clock current. Touch or mouse presses on the date selector open the calendar through
 * DisplayCalendar. Edits in the time-server box are saved at once, and Return dismisses the
 * on-screen keyboard. Handlers that use the view model read it from DataContext and stop when it
 * is missing or of another type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using TalnoZa.ViewModel.Settings.Settings_Parts;
using XFE.Infrastructure.Helpers;

namespace TalnoZa.View.Settings.Settings_Parts
{
    /// <summary>
    /// Interaction logic for DateTimeSettingsSubPartView.xaml
    /// </summary>
    public partial class DateTimeSettingsSubPartView : UserControl
    {
        /// <summary>
        /// Held in a field so the running timer stays referenced for the control's lifetime.
        /// </summary>
        private DispatcherTimer _dt;

        public DateTimeSettingsSubPartView()
        {
            InitializeComponent();
            // Make sure the clock on the settings is updated
            _dt = new DispatcherTimer();
            _dt.Interval = TimeSpan.FromSeconds(1);
            _dt.Tick += new EventHandler(Dispatcher_UpdateClock);
            _dt.Start();
        }

        private void Dispatcher_UpdateClock(object sender, EventArgs a)
        {
            DateTimeSettingsSubPartViewModel AVM = this.DataContext as DateTimeSettingsSubPartViewModel;
            // A dirty form is left alone so that the periodic reset does not overwrite values the
            // user has not saved yet.
            if (AVM == null || !this.IsVisible || AVM.IsDirty) return;
            AVM.ResetForm();
        }

        private void DateSelect_TouchDown(object sender, TouchEventArgs e)
        {
            DateTimeSettingsSubPartViewModel AVM = this.DataContext as DateTimeSettingsSubPartViewModel;
            if (AVM == null) return;
            AVM.DisplayCalendar = true;
        }

        private void DateSelect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            DateTimeSettingsSubPartViewModel AVM = this.DataContext as DateTimeSettingsSubPartViewModel;
            if (AVM == null) return;
            AVM.DisplayCalendar = true;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void WatermarkTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            DateTimeSettingsSubPartViewModel AVM = this.DataContext as DateTimeSettingsSubPartViewModel;
            if (AVM == null) return;
            // This runs on every text change, so each keystroke saves the time server.
            AVM.SaveTimeServer();
        }

        private void WatermarkTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            HideKeyboard(e);
        }

        /// <summary>
        /// Moves the focus away and resets the on-screen keyboard when Return is pressed.
        /// </summary>
        /// <param name="e"></param>
        private void HideKeyboard(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Moving focus to HelpButton takes it off the text box before the keyboard is
                // reset.
                HelpButton.Focus();
                KeyboardHelper.ResetKeyboard();
            }
        }
    }
}
