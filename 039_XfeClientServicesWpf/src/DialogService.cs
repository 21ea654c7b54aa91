using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using XFE.Infrastructure.Interfaces.Services;

namespace XFE.Client.Services.Wpf
{
    /// <summary>
    /// The touchscreen program's dialogs: WPF message boxes, and where the caller names the buttons a small window of
    /// the text and one button per answer, modal over the program's window. Shown on the UI thread whatever thread asks.
    /// </summary>
    [Export(typeof(IDialogService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DialogService : IDialogService
    {
        public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            OnUiThread(() => Owner() == null ? MessageBox.Show(message, title, buttons, image) : MessageBox.Show(Owner(), message, title, buttons, image));
        }

        public void ShowMessage(string message, string caption)
        {
            Show(caption, message, MessageBoxButton.OK);
        }

        public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            return OnUiThread(() => MessageBox.Show(message, title, buttons, image, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly));
        }

        public bool Question(string title, string text, string yesText, string noText)
        {
            return Ask(title, text, SystemIcons.Question, yesText, noText) == 0;
        }

        public bool? Question(string title, string text, string yesText, string noText, string cancelText)
        {
            int answer = Ask(title, text, SystemIcons.Question, yesText, noText, cancelText);
            return answer == 0 ? true : answer == 1 ? false : (bool?)null;
        }

        public void Show(string title, string message)
        {
            Show(title, message, MessageBoxButton.OK);
        }

        public MessageBoxResult Show(string title, string message, MessageBoxButton buttons)
        {
            return OnUiThread(() => Owner() == null ? MessageBox.Show(message, title, buttons) : MessageBox.Show(Owner(), message, title, buttons));
        }

        public bool WarningQuestion(string title, string text, string yesText, string noText)
        {
            return Ask(title, text, SystemIcons.Warning, yesText, noText) == 0;
        }

        public void ShowWarning(string title, string message, string okText)
        {
            Ask(title, message, SystemIcons.Warning, okText);
        }

        public void ShowSuccess(string title, string message, string okText)
        {
            Ask(title, message, SystemIcons.Information, okText);
        }

        /// <summary>
        /// The formats (.xlsx, GraphPad Prism) and the drives (USB, network: checked where available) to save to;
        /// null when cancelled, which a required save does not offer.
        /// </summary>
        public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable)
        {
            return OnUiThread(() =>
            {
                var choices = new[]
                {
                    new CheckBox { Content = "Excel workbook (.xlsx)" },
                    new CheckBox { Content = "GraphPad Prism (.pzfx)" },
                    new CheckBox { Content = "USB drive", IsEnabled = usbAvailable, IsChecked = usbAvailable },
                    new CheckBox { Content = "Network drive", IsEnabled = networkAvailable, IsChecked = networkAvailable }
                };
                var panel = new StackPanel();
                foreach (CheckBox choice in choices)
                {
                    choice.Margin = new Thickness(0, 0, 0, 8);
                    panel.Children.Add(choice);
                }
                if (Dialog(title, message, null, panel, okText, saveRequired ? null : cancelText) != 0)
                    return null;
                return new[] { true }.Concat(choices.Select(c => c.IsChecked == true)).ToArray();
            });
        }

        /// <summary>Closes the given window, or each open window that is a T when none is given.</summary>
        public void CloseDialog<T>(object window)
        {
            OnUiThread(() =>
            {
                foreach (Window open in window != null ? new[] { (Window)window } : Application.Current.Windows.OfType<T>().Cast<Window>().ToArray())
                    open.Close();
                return 0;
            });
        }

        /// <summary>Shows the text with a button per answer; the index of the one pressed, -1 when the window was closed.</summary>
        private static int Ask(string title, string text, Icon icon, params string[] answers)
        {
            return OnUiThread(() => Dialog(title, text, icon, null, answers));
        }

        /// <summary>
        /// Shows a window of the icon, the text, the content and a button per label (a null label is no button); the
        /// index of the button pressed, -1 when the window was closed.
        /// </summary>
        private static int Dialog(string title, string text, Icon icon, UIElement content, params string[] labels)
        {
            var body = new StackPanel { Margin = new Thickness(16), MaxWidth = 600 };
            var top = new DockPanel { Margin = new Thickness(0, 0, 0, 16) };
            if (icon != null)
                top.Children.Add(new System.Windows.Controls.Image
                {
                    Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()),
                    Width = 32, Height = 32, Margin = new Thickness(0, 0, 16, 0), VerticalAlignment = VerticalAlignment.Top
                });
            top.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap });
            body.Children.Add(top);
            if (content != null)
                body.Children.Add(content);
            var row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            body.Children.Add(row);
            Window owner = Owner();
            var dialog = new Window
            {
                Title = title, Content = body, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false, Owner = owner,
                WindowStartupLocation = owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
            };
            int pressed = -1;
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i] == null)
                    continue;
                int index = i;
                var button = new Button { Content = labels[i], MinWidth = 100, Padding = new Thickness(8), Margin = new Thickness(8, 0, 0, 0), IsDefault = i == 0 };
                button.Click += (sender, e) =>
                {
                    pressed = index;
                    dialog.Close();
                };
                row.Children.Add(button);
            }
            dialog.ShowDialog();
            return pressed;
        }

        /// <summary>The program's window when it is up, to own the dialogs.</summary>
        private static Window Owner()
        {
            Window main = Application.Current != null ? Application.Current.MainWindow : null;
            return main != null && main.IsLoaded ? main : null;
        }

        private static T OnUiThread<T>(Func<T> show)
        {
            var dispatcher = Application.Current.Dispatcher;
            return dispatcher.CheckAccess() ? show() : dispatcher.Invoke(show);
        }
    }
}
