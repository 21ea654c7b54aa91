/*
 * Shows the firmware tool's dialogs as standard WPF message boxes, exported through MEF as its
 * IDialogService. Each method hands its title and text to MessageBox.Show, which takes the message
 * first and the caption second, so the two are swapped on the way through. The Question methods
 * turn the box's result into a bool or a nullable bool. GetFileFormat throws, and CloseDialog
 * returns at once.
 */
using System.ComponentModel.Composition;
using System.Windows;
using XFE.Infrastructure.Interfaces.Services;

namespace FirmwareTool
{
    /// <summary>
    /// The tool's message boxes (App and ShellViewModel take them from the service locator): WPF message boxes, the
    /// desktop ones in front of every window, as ShellViewModel shows them from its background workers.
    /// </summary>
    [Export(typeof(IDialogService))]
    public class DialogService : IDialogService
    {
        public void Show(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            MessageBox.Show(message, title, buttons, image);
        }

        public void ShowMessage(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }

        public MessageBoxResult ShowOnDesktop(string title, string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            return MessageBox.Show(message, title, buttons, image, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly);
        }

        public bool Question(string title, string text, string yesText, string noText)
        {
            // A WPF message box cannot relabel its buttons, so the caller's labels are written
            // into the text and tied to Yes and No. For example, the labels "Load" and "Skip" add
            // the line "Load: Yes     Skip: No". Only Yes returns true.
            return MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public bool? Question(string title, string text, string yesText, string noText, string cancelText)
        {
            var result = MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No     " + cancelText + ": Cancel", title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            // Cancel becomes null, so callers can tell a cancel apart from a No. Yes gives true
            // and No gives false.
            return result == MessageBoxResult.Cancel ? (bool?)null : result == MessageBoxResult.Yes;
        }

        public void Show(string title, string message)
        {
            MessageBox.Show(message, title);
        }

        public MessageBoxResult Show(string title, string message, MessageBoxButton buttons)
        {
            return MessageBox.Show(message, title, buttons);
        }

        public bool WarningQuestion(string title, string text, string yesText, string noText)
        {
            // This uses the same labelling as Question but shows the warning icon instead.
            return MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        public void ShowWarning(string title, string message, string okText)
        {
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void ShowSuccess(string title, string message, string okText)
        {
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>The firmware tool saves no result files: it has no file-format dialog.</summary>
        public bool[] GetFileFormat(string title, string message, string okText, string cancelText, bool saveRequired, bool usbAvailable, bool networkAvailable)
        {
            throw new System.NotSupportedException("The firmware tool has no file-format dialog.");
        }

        /// <summary>The firmware tool opens no dialog windows of its own besides message boxes.</summary>
        public void CloseDialog<T>(object window)
        {
        }
    }
}
