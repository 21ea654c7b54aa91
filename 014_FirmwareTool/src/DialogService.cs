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
            return MessageBox.Show(text + "\n\n" + yesText + ": Yes     " + noText + ": No", title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
